/*
 * Tests the upgrade popup opened by tapping inventory slot 0, which holds the sword, and the timed
 * product item. An upgrade may succeed or fail, so the level assertions branch on the popup's
 * upgradeSuccess flag. Give clones the catalogue item once per copy, so every added item is its
 * own object. Materials that are short are either bought with jewels through the purchase popup,
 * or refused when the inventory has no room for them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class UpgradeTests : SceneTest
{
	static Inventory Inventory { get { return SingletonMono<Inventory>.Instance; } }
	static ItemInfo Sword { get { return Inventory.slots[0].item; } }

	static void Give(ItemID id, int count)
	{
		// One AddItem per copy.
		for (int i = 0; i < count; i++)
			Inventory.AddItem(Singleton<ItemData>.Instance.GetItem(id).Clone());
	}

	[Fact]
	public void TheUpgradePopupShowsTheItemAndItsChance()
	{
		// Removing one ore leaves 1 of the 2 needed, so the ore label turns grey while the essence
		// label, at 1 of 1, stays white.
		Inventory.ConsumeItem(ItemID.IronOre, 1);
		Tap("/UI Root/Inventory/Slot0");
		// While the popup is open, only the popup layer receives input.
		Assert.Equal(1 << (int)LayerType.Popup, UICamera.eventReceiverMask);
		// The two arrays pair each expected text with the child label it is read from.
		Assert.Equal(new[] { "Sword", "1 lv", "2 lv", "Attack +10", "Attack +20", "Fire Essence(1/1)", "Iron Ore(1/2)", "Upgrade Stone", "70.0%", "0 ea" },
			new[] { "itemName", "itemLevel", "upgradeLevel", "itemValue", "upgradeValue", "essenceName", "meterialName", "stoneName", "changePercentage", "stoneAmountContent" }
				.Select(name => Text(Upgrade + name)));
		Assert.Equal(new Color(1, 1, 1), Find<UILabel>(Upgrade + "essenceName").color);
		Assert.Equal(new Color(139f / 255f, 139f / 255f, 139f / 255f), Find<UILabel>(Upgrade + "meterialName").color);

		// Five taps give 4 stones and 90%, up from 70%, so each stone adds 5 points; the fifth tap
		// finds the add button already disabled.
		for (int i = 0; i < 5; i++)
			Tap(Upgrade + "addButton");
		Assert.Equal("90.0%", Text(Upgrade + "changePercentage"));
		Assert.Equal("4 ea", Text(Upgrade + "stoneAmountContent"));
		Assert.False(Find<UIButton>(Upgrade + "addButton").isEnabled);
		// Five taps take the count back to 0, and the sub button disables itself at zero.
		for (int i = 0; i < 5; i++)
			Tap(Upgrade + "subButton");
		Assert.Equal("70.0%", Text(Upgrade + "changePercentage"));
		Assert.Equal("0 ea", Text(Upgrade + "stoneAmountContent"));
		Assert.False(Find<UIButton>(Upgrade + "subButton").isEnabled);
	}

	[Fact]
	public void AnItemIsUpgradedWithItsMaterials()
	{
		// One upgrade with one added stone uses up the starting essence, ore and stones.
		Tap("/UI Root/Inventory/Slot0");
		Tap(Upgrade + "addButton");
		Tap(Upgrade + "Upgrade");
		Assert.False(Active(Upgrade));
		Assert.Equal(0, Inventory.GetItemCount(ItemID.FireEssence) + Inventory.GetItemCount(ItemID.IronOre) + Inventory.GetItemCount(ItemID.UpgradeStone));
		Assert.Equal(SingletonMono<PopupUpgrade>.Instance.upgradeSuccess ? 2 : 1, Sword.level);

		// From level 5 on, the confirm popup asks first.
		Sword.level = 5;
		// Opening the popup consumes nothing: the essence is still 5 until the confirm is tapped.
		Give(ItemID.FireEssence, 5);
		Give(ItemID.IronOre, 10);
		Tap("/UI Root/Inventory/Slot0");
		Tap(Upgrade + "Upgrade");
		Assert.Equal("The item may not be upgraded.\r\nDo you want to try?", Text(Confirm + "content"));
		Assert.Equal(5, Inventory.GetItemCount(ItemID.FireEssence));
		Tap(Confirm + "Confirm");
		Assert.Equal(0, Inventory.GetItemCount(ItemID.FireEssence) + Inventory.GetItemCount(ItemID.IronOre));
		Assert.Equal(SingletonMono<PopupUpgrade>.Instance.upgradeSuccess ? 6 : 5, Sword.level);
	}

	[Fact]
	public void MissingMaterialsAreBoughtWithJewels()
	{
		// One ore short plus two stones to buy gives a purchase popup for 400 jewels.
		Inventory.ConsumeItem(ItemID.IronOre, 1);
		Tap("/UI Root/Inventory/Slot0");
		Tap(Upgrade + "addButton");
		Tap(Upgrade + "addButton");
		Tap(Upgrade + "Upgrade");
		Assert.Equal("400", Text(Purchase2 + "amount"));
		Tap(Purchase2 + "Purchase");
		Assert.Equal(2600, User.assets[0]);
		// After buying, the stones and the ore are complete and the upgrade popup stays open for
		// input.
		Assert.Equal(2, Inventory.GetItemCount(ItemID.UpgradeStone));
		Assert.Equal("Iron Ore(2/2)", Text(Upgrade + "meterialName"));
		Assert.True(Active(Upgrade));
		Assert.Equal(1 << (int)LayerType.Popup, UICamera.eventReceiverMask);

		// With no slot for the ore, the inventory says it is full instead.
		Tap(Upgrade + "closeButton");
		// The five extra swords leave no slot for the ore, so no purchase popup is offered.
		Inventory.ConsumeItem(ItemID.IronOre, 2);
		Give(ItemID.Sword, 5);
		Tap("/UI Root/Inventory/Slot0");
		Tap(Upgrade + "Upgrade");
		Assert.Equal("Your inventory is full.", Text(Confirm + "content"));
		Assert.False(Active(Purchase2));
	}

	[Fact]
	public void ProductItemGivesAnItemEverySixtyMinutes()
	{
		GameObject.Find("/UI Root/Product").SendMessage("Init");
		Assert.Equal("Iron Ore Produce(lv 1)", Text("/UI Root/Product/title"));
		Assert.Equal("It will be produced every 60 minutes.", Text("/UI Root/Product/descript"));
		Assert.Equal("Get", Text("/UI Root/Product/get"));

		// The ore count goes from 2 to 3: the first tap gives one ore and starts the 60-minute
		// countdown, and the second tap gives nothing.
		Tap("/UI Root/Product/get");
		Tap("/UI Root/Product/get");
		Assert.Equal(3, Inventory.GetItemCount(ItemID.IronOre));
		// Either value is accepted because a second may tick over before the read.
		Assert.Matches("^(60m 0s|59m 59s)$", Text("/UI Root/Product/get"));
		DateTime made = DateTime.Parse(PlayerPrefs.GetString("IronOre"));
		Assert.InRange((DateTime.Now - made).TotalSeconds, 0, 2);

		// Backdating the stored stamp by 60 minutes, in the same text format, makes the next frame
		// show Get again.
		PlayerPrefs.SetString("IronOre", DateTime.Now.AddMinutes(-60).ToString("yyyy-MM-dd HH:mm:ss"));
		GameScene.Run(0.1f);
		Assert.Equal("Get", Text("/UI Root/Product/get"));
		Assert.True(Find<UIButton>("/UI Root/Product/get").isEnabled);
	}
}
