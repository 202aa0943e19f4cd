using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PurchaseTests : SceneTest
{
	[Fact]
	public void AHeartIsBoughtWithJewels()
	{
		Tap("/UI Root/Heart");
		Assert.Equal("You need 1 more heart.\r\nDo you want to buy it with jewels?", Text(Purchase2 + "content"));
		Assert.Equal("10", Text(Purchase2 + "amount"));
		Assert.True(GameManager.Instance.pausePlayBattle);

		int closed = 0;
		CloseEventHandler onClose = () => closed++;
		PurchasePopup2.closePopupEvent += onClose;
		Tap(Purchase2 + "Purchase");
		PurchasePopup2.closePopupEvent -= onClose;
		Assert.Equal(new[] { 2990, 500, 1 }, User.assets);
		Assert.False(Active(Purchase2));
		Assert.Equal(1, closed);
		Assert.Equal(1 << (int)LayerType.UI, UICamera.eventReceiverMask);
		Assert.False(GameManager.Instance.pausePlayBattle);
	}

	[Fact]
	public void TheInventoryIsExpandedWithJewels()
	{
		Tap("/UI Root/Inventory/Expand");
		Assert.Equal("Do you want to expand your inventory?", Text(Purchase2 + "content"));
		Assert.Equal("100", Text(Purchase2 + "amount"));
		Tap(Purchase2 + "Purchase");
		Assert.Equal(2900, User.assets[0]);
		Assert.Equal(12, Children("/UI Root/Inventory").Length - 1);
	}

	[Fact]
	public void WithoutEnoughJewelsTheStoreIsOffered()
	{
		User.assets[0] = 5;
		Tap("/UI Root/Heart");
		Tap(Purchase2 + "Purchase");
		GameScene.Run(0.1f);
		Assert.False(Active(Purchase2));
		Assert.Equal("You have not enough jewel.\r\nDo you want to get more?", Text(Purchase3 + "content"));
		Assert.Equal("Enter Shop", Text(Purchase3 + "storeButton"));
		Assert.Equal(new[] { 5, 500, 0 }, User.assets);
	}

	[Fact]
	public void PurchasePopup3TellsWhetherTheStoreWasEntered()
	{
		List<bool> heard = new List<bool>();
		ConfirmEventHandler onConfirm = heard.Add;
		PurchasePopup3.confirmPopupEvent += onConfirm;
		UIManager.Instance.ShowPopup(PopupType.Purchase3);
		GameScene.Run(0.1f);
		Tap(Purchase3 + "Close");
		Assert.False(Active(Purchase3));
		UIManager.Instance.ShowPopup(PopupType.Purchase3);
		Tap("/UI Root/Heart");
		GameScene.Run(0.1f);
		Tap(Purchase3 + "storeButton");
		PurchasePopup3.confirmPopupEvent -= onConfirm;

		Assert.Equal(new[] { false, true }, heard);
		Assert.False(Active(Purchase3) || Active(Purchase2));
		Assert.True(Active("/UI Root/Menu/Store"));
		Assert.False(Active("/UI Root/Menu/Battle"));
	}

	[Fact]
	public void ConfirmPopupTellsConfirmThenClose()
	{
		List<string> heard = new List<string>();
		ConfirmEventHandler onConfirm = confirm => heard.Add("confirm " + confirm);
		CloseEventHandler onClose = () => heard.Add("close");
		ConfirmPopup.confirmPopupEvent += onConfirm;
		ConfirmPopup.closePopupEvent += onClose;
		UIManager.Instance.ShowConfirmPopup(ConfirmPopupType.InventoryIsFull);
		Assert.Equal("Your inventory is full.", Text(Confirm + "content"));
		Tap(Confirm + "Confirm");
		Assert.False(Active(Confirm));
		UIManager.Instance.ShowConfirmPopup(ConfirmPopupType.NotFoundOpponent);
		Tap(Confirm + "Close");
		ConfirmPopup.confirmPopupEvent -= onConfirm;
		ConfirmPopup.closePopupEvent -= onClose;
		Assert.Equal(new[] { "confirm True", "close", "confirm False", "close" }, heard);
	}

	[Fact]
	public void OnlyTheFirstLockedCharacterSlotIsBought()
	{
		Tap("/UI Root/Characters/Slot2");
		Assert.False(Active(Purchase2));
		Tap("/UI Root/Characters/Slot1");
		Assert.Equal("Do you want to buy the slot?", Text(Purchase2 + "content"));
		Assert.Equal("100", Text(Purchase2 + "amount"));
		Tap(Purchase2 + "Purchase");
		Assert.Equal(2900, User.assets[0]);
		Assert.Equal(2, User.slotCount);
		Assert.Equal("Open", Text("/UI Root/Characters/Slot1/label"));
	}

	[Fact]
	public void UpgradesPayGoldAndBuyTheShortfallWithJewels()
	{
		Tap("/UI Root/Upgrade");
		Assert.Equal(400, User.assets[1]);
		Assert.Equal("2 lv", Text("/UI Root/Upgrade/label"));

		User.assets[1] = 150;
		Tap("/UI Root/Upgrade");
		Assert.Equal("You need 50 more gold.\r\nDo you want to buy it with jewels?", Text(Purchase2 + "content"));
		Assert.Equal("1", Text(Purchase2 + "amount"));
		Tap(Purchase2 + "Purchase");
		Assert.Equal(new[] { 2999, 0, 0 }, User.assets);
		Assert.Equal("3 lv", Text("/UI Root/Upgrade/label"));
	}

	[Fact]
	public void ACharacterIsBoughtByUnitItemItself()
	{
		Tap("/UI Root/Units/Knight/Buy");
		Assert.Equal("Do you want to buy the character?", Text(Purchase2 + "content"));
		Assert.Equal("300", Text(Purchase2 + "amount"));
		Tap(Purchase2 + "Purchase");
		Assert.Equal(2700, User.assets[0]);
		Assert.Equal(new[] { 10, 8, 10 }, User.units);

		User.assets[0] = 100;
		Tap("/UI Root/Units/Knight/Buy");
		Tap(Purchase2 + "Purchase");
		Assert.Equal(new[] { 10, 8, 10 }, User.units);
		Assert.Equal(100, User.assets[0]);
		GameScene.Run(0.1f);
		Assert.True(Active(Purchase3));
	}

	[Fact]
	public void SkillsAreShownChosenAndUpgraded()
	{
		string row = "/UI Root/Skills/Skill0/";
		Assert.Equal("fireball", Find<UISprite>(row + "icon").spriteName);
		Assert.Equal(new[] { "Fireball (lv 0)", "Damage 0", "5s", "50", "Learn" },
			new[] { Text(row + "title"), Text(row + "damage"), Text(row + "cooltime"), Text(row + "amount"), Text(row + "buttonLabel") });

		Tap("/UI Root/Skills/Skill1");
		Assert.False(Active(row + "setAuto"));
		Assert.True(Active("/UI Root/Skills/Skill1/setAuto"));
		Tap("/UI Root/Skills/Skill0");
		Assert.True(Active(row + "setAuto"));
		Assert.Equal("Fireball (lv 0)", Text("/UI Root/SkillSlot"));

		Tap(row + "buttonLabel");
		Assert.Equal("Do you want to upgrade the skill?", Text(Purchase2 + "content"));
		Assert.Equal("50", Text(Purchase2 + "amount"));
		Tap(Purchase2 + "Purchase");
		Assert.Equal(2950, User.assets[0]);
		Assert.Equal(new[] { "Fireball (lv 1)", "Damage 30", "100", "Upgrade" },
			new[] { Text(row + "title"), Text(row + "damage"), Text(row + "amount"), Text(row + "buttonLabel") });
		Assert.Equal("Fireball (lv 1)", Text("/UI Root/SkillSlot"));
	}

	[Fact]
	public void GameOverPopupGivesUpFocusWhenJewelsAreShort()
	{
		GameOverPopup gameOver = GameScene.Node("/UI Root/GameOver").AddComponent<GameOverPopup>();
		GameObject revive = GameScene.Node("/UI Root/GameOver/Revive");
		gameOver.SetFocus(true);
		User.assets[0] = 0;
		// PurchasePopup2 has no price of its own for a GameOverPopup: the last one stands.
		Tap("/UI Root/Heart");
		Tap(Purchase2 + "Close");
		UIManager.Instance.ShowPopup(PopupType.Purchase2, gameOver);
		GameScene.Run(0.1f);
		Tap(Purchase2 + "Purchase");
		Assert.Equal((int)LayerType.UI, revive.layer);
		GameScene.Run(0.1f);
		Assert.True(Active(Purchase3));
	}
}
