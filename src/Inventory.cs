using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's item slots, made as children of this object. A tap on equipment opens its
/// upgrade; more slots are bought with jewels.
/// </summary>
public class Inventory : SingletonMono<Inventory>
{
	const int START_SLOT_COUNT = 8;
	const int EXPAND_SLOT_COUNT = 4;	// 한 번 확장할 때 늘어나는 슬롯 수

	public List<InventoryItemSlot> slots = new List<InventoryItemSlot>();
	InventoryItemSlot upgradeSlot;

	void Awake()
	{
		AddSlots(START_SLOT_COUNT);
	}

	void AddSlots(int count)
	{
		for (int i = 0; i < count; i++)
		{
			GameObject go = new GameObject("Slot" + slots.Count);
			go.transform.parent = transform;
			go.layer = gameObject.layer;
			slots.Add(go.AddComponent<InventoryItemSlot>());
		}
	}

	public int GetItemCount(ItemID id)
	{
		int count = 0;
		foreach (InventoryItemSlot slot in slots)
			if (slot.item != null && slot.item.itemID == id)
				count += slot.count;
		return count;
	}

	public void ConsumeItem(ItemID id, int count)
	{
		foreach (InventoryItemSlot slot in slots)
		{
			if (slot.item != null && slot.item.itemID == id)
			{
				int used = Mathf.Clamp(count, 0, slot.count);
				slot.count -= used;
				count -= used;
				if (slot.count == 0)
					slot.item = null;
			}
		}
	}

	// 같은 아이템이 count개 더 들어갈 슬롯, 없으면 빈 슬롯. claimed는 다른 아이템이 쓰기로 한 슬롯이다.
	public InventoryItemSlot GetAddItemSlot(ItemID id, int count, List<InventoryItemSlot> claimed)
	{
		foreach (InventoryItemSlot slot in slots)
			if (slot.item != null && slot.item.itemID == id && slot.count + count <= slot.item.maxStack && !claimed.Contains(slot))
				return slot;

		foreach (InventoryItemSlot slot in slots)
			if (slot.item == null && !claimed.Contains(slot))
				return slot;

		return null;
	}

	public void AddItem(ItemInfo item)
	{
		InventoryItemSlot slot = GetAddItemSlot(item.itemID, 1, new List<InventoryItemSlot>());
		if (slot == null)
		{
			Debug.LogWarning("The inventory is full: " + item.itemID);
			return;
		}

		if (slot.item == null)
			slot.item = item;
		slot.count++;
	}

	// 확장할수록 비싸진다: 8칸에서 100, 12칸에서 150
	public int GetJewelAmountForSlotExpand()
	{
		return slots.Count / EXPAND_SLOT_COUNT * 50;
	}

	public void OnClickExpand()
	{
		UIManager.Instance.ShowPopup(PopupType.Purchase2, this);
	}

	public void DoExpand()
	{
		AddSlots(EXPAND_SLOT_COUNT);
	}

	public void OpenUpgrade(InventoryItemSlot slot)
	{
		upgradeSlot = slot;
		UIManager.Instance.FocusPopup(SingletonMono<PopupUpgrade>.Instance);
		PopupUpgrade.confirmPopupEvent += OnConfirmUpgrade;
		SingletonMono<PopupUpgrade>.Instance.Open(slot.item);
	}

	// 강화창이 닫혔다: 확인이면 강화하고, 성공하면 레벨이 오른다.
	void OnConfirmUpgrade(bool confirm)
	{
		PopupUpgrade.confirmPopupEvent -= OnConfirmUpgrade;
		UIManager.Instance.SetUICameraEventMask(LayerType.UI);
		GameManager.Instance.SetPausePlayBattle(false);

		if (confirm)
		{
			SingletonMono<PopupUpgrade>.Instance.ExecuteUpgrade();
			if (SingletonMono<PopupUpgrade>.Instance.upgradeSuccess)
				upgradeSlot.item.level++;
		}
	}
}
