using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EngineScriptTests : SceneTest
{
	[Fact]
	public void AutoDestroyRemovesTheObjectOnTheFrameAfterItsTime()
	{
		Find<AutoDestroy>("/Field/Enemy").autoDestroyTime = 0.35f;
		Host.Frame(0.1f);
		Host.Frame(0.1f);
		Host.Frame(0.1f);
		Assert.NotNull(GameObject.Find("/Field/Enemy"));
		Host.Frame(0.1f);
		Assert.Null(GameObject.Find("/Field/Enemy"));
	}

	[Fact]
	public void FPSDisplayDrawsTheSmoothedFrameTime()
	{
		Host.Frame(0.02f);
		Assert.Equal(new[] { "11.0 ms (91 fps)" }, GUI.labels);
		for (int i = 0; i < 200; i++)
			Host.Frame(0.02f);
		Assert.Equal(new[] { "20.0 ms (50 fps)" }, GUI.labels);
	}

	[Fact]
	public void EquipItemsEquipsTheKnownIDsAndRemovesItself()
	{
		TextWriter output = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		GameScene.Build(Url);
		GameScene.Run(0.1f);
		Console.SetOut(output);

		InvEquipment equipment = Find<InvEquipment>("/Player");
		InvGameItem weapon = equipment.GetItem(InvBaseItem.Slot.Weapon);
		Assert.Equal("Sword", weapon.baseItem.name);
		Assert.InRange((int)weapon.quality, 0, 11);
		Assert.InRange(weapon.itemLevel, 1, 10);
		Assert.Equal("Shield", equipment.GetItem(InvBaseItem.Slot.Shield).baseItem.name);
		Assert.Contains("Can't resolve the item ID of 99", log.ToString());
		Assert.Null(Find<EquipItems>("/Player"));
	}

	[Fact]
	public void EquipRandomItemEquipsAnItemOfTheFirstDatabase()
	{
		InvEquipment equipment = Find<InvEquipment>("/Player");
		InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield };
		InvGameItem[] before = slots.Select(equipment.GetItem).ToArray();
		Tap("/UI Root/RandomItem");
		InvGameItem equipped = slots.Select(equipment.GetItem).Except(before).Single();
		Assert.Same(InvDatabase.list[0].items[equipped.id], equipped.baseItem);
	}

	[Fact]
	public void SlotTapsMoveItemsBetweenStorageAndEquipment()
	{
		Tap("/UI Root/Storage/Slot0");
		Tap("/UI Root/Equipment/Weapon");
		Assert.Equal("Axe", Text("/UI Root/Equipment/Weapon/label"));
		Assert.Equal("", Text("/UI Root/Storage/Slot0/label"));

		// Without storage or equipment a slot shows nothing and hands the sword back.
		Find<UIStorageSlot>("/UI Root/Storage/Slot1").storage = null;
		Find<UIEquipmentSlot>("/UI Root/Equipment/Shield").equipment = null;
		Tap("/UI Root/Storage/Slot1");
		Tap("/UI Root/Equipment/Shield");
		Assert.Equal("", Text("/UI Root/Equipment/Shield/label"));
		Tap("/UI Root/Storage/Slot0");
		Assert.Equal("Sword", Text("/UI Root/Storage/Slot0/label"));
	}

	[Fact]
	public void AnEquippedItemHangsUnderItsAttachmentPoint()
	{
		Assert.Equal(new[] { "Sword" }, Children("/Player/RightHand"));
		Transform axe = ((GameObject)Resources.Load("Items/Axe")).transform;
		axe.localPosition = new Vector3(1, 2, 3);
		axe.localScale = new Vector3(2, 2, 2);
		axe.localRotation = new Quaternion(1, 0, 0, 0);

		Tap("/UI Root/Storage/Slot0");
		Tap("/UI Root/Equipment/Weapon");
		Assert.Equal(new[] { "Axe" }, Children("/Player/RightHand"));
		Transform hung = GameObject.Find("/Player/RightHand/Axe").transform;
		Assert.Equal(Vector3.zero, hung.localPosition);
		Assert.Equal(Quaternion.identity, hung.localRotation);
		Assert.Equal(Vector3.one, hung.localScale);
	}
}
