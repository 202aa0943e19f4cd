/*
 * Holds the item catalog in a list. GetItem returns the first entry with the given ID, or null
 * when none matches.
 */
using System.Collections.Generic;

/// <summary>
/// The game's items.
/// </summary>
public class ItemData
{
	/// <summary>
	/// Only the Sword stacks singly, which makes it upgradable equipment. GetItem returns shared
	/// objects, so callers Clone an entry before changing it.
	/// </summary>
	List<ItemInfo> items = new List<ItemInfo>
	{
		new ItemInfo { itemID = ItemID.Sword, sprite = "sword", name = "Sword", attack = 10, essenceID = ItemID.FireEssence, materialID = ItemID.IronOre, stoneID = ItemID.UpgradeStone },
		new ItemInfo { itemID = ItemID.FireEssence, sprite = "fire_essence", name = "Fire Essence", maxStack = 99 },
		new ItemInfo { itemID = ItemID.IronOre, sprite = "iron_ore", name = "Iron Ore", maxStack = 99 },
		new ItemInfo { itemID = ItemID.UpgradeStone, sprite = "upgrade_stone", name = "Upgrade Stone", maxStack = 99 },
	};

	public ItemInfo GetItem(ItemID id)
	{
		return items.Find(item => item.itemID == id);
	}
}
