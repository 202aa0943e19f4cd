using UnityEngine;

/// <summary>
/// One slot of the inventory: an item and how many of it.
/// </summary>
public class InventoryItemSlot : MonoBehaviour
{
	public ItemInfo item;
	public int count;

	// 장비(겹치지 않는 아이템)를 누르면 강화창을 연다.
	void OnClick()
	{
		if (item != null && item.maxStack == 1)
			SingletonMono<Inventory>.Instance.OpenUpgrade(this);
	}
}
