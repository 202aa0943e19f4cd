// Stand-in for NGUI's inventory example classes that InvEquipment.cs, UIStorageSlot.cs and
// InvAttachmentPoint.cs build on, written from those files.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 10;
	public GameObject attachment;
}

public class InvGameItem
{
	public enum Quality { Rusty, Plain, Common, Fine, Good, Sharp, Strong, Rare, Noble, Heroic, Mythic, Ancient }

	public int id;
	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }

	public static InvBaseItem FindByID(int id) { return list.SelectMany(db => db.items).FirstOrDefault(item => item.id == id); }
}

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] items = new InvGameItem[3];

	public InvGameItem Equip(InvGameItem item) { return Replace(item.baseItem.slot, item); }

	// An item of another slot is handed back. Otherwise the slot's item is, and the attachment
	// points of the slot show the new item's prefab.
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot)
			return item;
		InvGameItem prev = items[(int)slot];
		items[(int)slot] = item;
		foreach (InvAttachmentPoint point in GetComponentsInChildren<InvAttachmentPoint>())
			if (point.slot == slot)
				point.Attach(item != null ? item.baseItem.attachment : null);
		return prev;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot) { return items[(int)slot]; }
}

public class UIItemStorage : MonoBehaviour
{
	public InvGameItem[] items = new InvGameItem[4];

	public InvGameItem GetItem(int slot) { return items[slot]; }

	public InvGameItem Replace(int slot, InvGameItem item)
	{
		InvGameItem prev = items[slot];
		items[slot] = item;
		return prev;
	}
}

// A tap swaps the item held on the cursor with the slot's item; the label names the slot's item.
public abstract class UIItemSlot : MonoBehaviour
{
	static InvGameItem cursorItem;
	public UILabel label;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick() { cursorItem = Replace(cursorItem); }

	void Update() { label.text = observedItem != null ? observedItem.baseItem.name : ""; }
}
