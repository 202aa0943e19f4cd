/*
 * Drives the item upgrade popup. Open stores the item, sets the stone count to zero and fills
 * every label from the item and the current inventory counts, caching how many essences, materials
 * and stones are owned and needed. The add and sub buttons change the stone count, and each stone
 * raises the success chance from the item's base value up to a cap. OnClickUpgrade closes with a
 * confirmed result when nothing is short, asking for one more confirmation at level 5 or higher.
 * When something is short, it prices the shortfall in jewels and opens PurchasePopup2, whose
 * purchase calls back into DoPurchase. ExecuteUpgrade spends the items and rolls the result into
 * upgradeSuccess.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PopupUpgrade : SingletonMono<PopupUpgrade>
{
	/// <summary>
	/// Raised by Close with the popup's result; listeners receive true only when the upgrade was
	/// chosen.
	/// </summary>
	public static event ConfirmEventHandler confirmPopupEvent;

	public UILabel content;
	public UISprite itemIcon;
	public UILabel itemName;
	public UILabel itemLevel;
	public UILabel itemValue;
	public UILabel upgradeLevel;
	public UILabel upgradeValue;
	public UISprite itemIcon2;
	public UILabel itemName2;
	public UISprite essenceIcon;
	public UILabel essenceName;
	public UISprite meterialIcon;
	public UILabel meterialName;
	public UISprite stoneIcon;
	public UILabel stoneName;
	public UILabel stoneAmountContent;
	public UILabel changeName;
	public UILabel changePercentage;
	public UILabel upgradeTitle;
	public UIButton addButton;
	public UIButton subButton;
	public UIButton closeButton;

	/// <summary>
	/// Number of stones the player has chosen to add; Reset sets it to zero and each add or sub
	/// click changes it by one.
	/// </summary>
	public int stoneAmount;

	ItemInfo itemInfo;

	float percentagePerStone = 5f;	// 다이아몬드 늘어나는 만큼 증가하는 확률
	/// <summary>
	/// Upper bound for currentPercentage, applied by the clamp in SetPercentage.
	/// </summary>
	float MAX_UPGRADE_PERCENTAGE = 90f;

	float basePercentage;	// 기본 확률
	public float currentPercentage;	// 현재 최종 확률

	/// <summary>
	/// Owned and needed counts cached by SetInfo; HasEnoughItem and the shortfall math read these
	/// copies, and within this class only SetInfo refreshes them.
	/// </summary>
	public int needMaterialAmount;
	public int haveMaterialAmount;
	public int needEssenceAmount;
	public int haveEssenceAmount;
	public int haveStoneAmount;
	/// <summary>
	/// Written only by ExecuteUpgrade, and left unchanged when the items were not enough.
	/// </summary>
	public bool upgradeSuccess;

	ItemInfo essenceItem;
	ItemInfo meterialItem;
	ItemInfo stoneItem;

	/// <summary>
	/// Shortfalls and their jewel price, computed in OnClickUpgrade; PurchasePopup2 reads
	/// jewelAmountForBuy when it opens, and DoPurchase buys exactly these counts.
	/// </summary>
	public int needToBuyEssenceAmount;
	public int needToBuyMaterialAmount;
	public int needToBuyStoneAmount;
	public int jewelAmountForBuy;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Forced every frame so these buttons stay on the Popup layer even after other code
		// relayers the popup.
		addButton.gameObject.layer = (int)LayerType.Popup;
		subButton.gameObject.layer = (int)LayerType.Popup;
		closeButton.gameObject.layer = (int)LayerType.Popup;
	}

	// 버튼을 클릭해서 강화창을 띄운다.
	public void Open(ItemInfo itemInfo)
	{
		this.itemInfo = itemInfo;
		// Reset runs before SetInfo so the percentage that SetInfo computes starts from zero
		// stones.
		Reset();
		SetInfo();

		GameObject popup = GameObject.Find("/UI Root/Popup/PopupUpgrade/Popup");
		UIManager.Instance.PopupAnimation(popup, PopupAnimationType.Open);
	}

	void Reset()
	{
		stoneAmount = 0;
		addButton.isEnabled = true;
		subButton.isEnabled = false;
	}

	// 강화창 정보 업데이트
	void SetInfo()
	{
		content.text = Locale.Text("Do you want to upgrade the item?");

		// 현재 장비정보
		itemIcon.spriteName = itemInfo.sprite;
		itemName.text = itemInfo.GetItemName();
		itemLevel.text = string.Format("{0} {1}", itemInfo.level, Locale.Text("lv"));
		itemValue.text = itemInfo.GetTooltip(false);

		// 레벨 업 시 장비정보
		upgradeLevel.text = string.Format("{0} {1}", itemInfo.level + 1, Locale.Text("lv"));
		upgradeValue.text = itemInfo.GetTooltip(true);

		// 강화 장비
		itemIcon2.spriteName = itemInfo.sprite;
		itemName2.text = itemInfo.GetItemName() + "(1/1)";

		// 강화명 정보
		essenceItem = Singleton<ItemData>.Instance.GetItem(itemInfo.GetNeedEssenceItemID());
		essenceIcon.spriteName = essenceItem.sprite;
		haveEssenceAmount = SingletonMono<Inventory>.Instance.GetItemCount(itemInfo.GetNeedEssenceItemID());
		needEssenceAmount = itemInfo.GetNeedEssenceCount();
		// White when the owned count covers the need, grey (139/255 per channel) when short; the
		// material label below follows the same rule.
		if(haveEssenceAmount >= needEssenceAmount)
			essenceName.color = new Color(1, 1, 1);
		else
			essenceName.color = new Color(139f/255f, 139f/255f, 139f/255f);
		essenceName.text = essenceItem.GetItemName() + string.Format("({0}/{1})", haveEssenceAmount, needEssenceAmount);

		meterialItem = Singleton<ItemData>.Instance.GetItem(itemInfo.GetNeedMaterialItemID());
		meterialIcon.spriteName = meterialItem.sprite;
		haveMaterialAmount = SingletonMono<Inventory>.Instance.GetItemCount(itemInfo.GetNeedMaterialItemID());
		needMaterialAmount = itemInfo.GetNeedMeterialCount();
		if(haveMaterialAmount >= needMaterialAmount)
			meterialName.color = new Color(1, 1, 1);
		else
			meterialName.color = new Color(139f/255f, 139f/255f, 139f/255f);
		meterialName.text = meterialItem.GetItemName() + string.Format("({0}/{1})", haveMaterialAmount, needMaterialAmount);

		haveStoneAmount = SingletonMono<Inventory>.Instance.GetItemCount(itemInfo.GetNeedStoneItemID());
		stoneItem = Singleton<ItemData>.Instance.GetItem(itemInfo.GetNeedStoneItemID());
		stoneIcon.spriteName = stoneItem.sprite;
		stoneName.text = stoneItem.GetItemName();

		// 성공 항목은 기본 확률을 노출
		changeName.text = Locale.Text("Success");
		// currentPercentage is first set to the base and shown, then SetPercentage below
		// recomputes it with the current stoneAmount, so the chosen stones still count when
		// DoPurchase reruns this method.
		basePercentage = itemInfo.GetBaseUpgradeSuccessPercentage();
		currentPercentage = basePercentage;
		UpdateChangePercentage();

		// 업그레이드 타이틀
		upgradeTitle.text = Locale.Text("Upgrade Item");


		// 표시용 스톤 개수 업데이트
		UpdateStoneAmount();

		// 표시용 확률 업데이트
		SetPercentage();
	}

	void UpdateChangePercentage()
	{
		changePercentage.text = string.Format("{0:F1}%", currentPercentage);
	}

	/// <summary>
	/// With the default false, a plain close sends false to confirmPopupEvent listeners.
	/// </summary>
	public void Close(bool confirm = false)
	{
		GameObject popup = GameObject.Find("/UI Root/Popup/PopupUpgrade/Popup");
		UIManager.Instance.PopupAnimation(popup, PopupAnimationType.Close);

		if (confirmPopupEvent != null)
			confirmPopupEvent(confirm);
	}

	// 현재 결정된 다이아몬드의 갯수로 현재 확률을 결정한다.
	void SetPercentage()
	{
		// Example: base 60 with 3 stones gives 60 + 5 × 3 = 75; base 80 with 3 stones gives 95,
		// which is clamped to 90.
		currentPercentage = Mathf.Clamp(basePercentage + (percentagePerStone * stoneAmount), 0f, MAX_UPGRADE_PERCENTAGE);
		UpdateChangePercentage();
	}

	/// <summary>
	/// Returns true while below the cap, even when one more stone would overshoot it; the clamp in
	/// SetPercentage absorbs the excess.
	/// </summary>
	bool CanAddStone()
	{
		if (currentPercentage < MAX_UPGRADE_PERCENTAGE)
			return true;
		else
			return false;
	}

	// 추가 버튼 클릭
	public void OnClickAdd()
	{
		// The add button is disabled only when a click finds the cap already reached, and that
		// click adds no stone. Example: with base 80, the first two clicks add stones (85, then
		// 90) and the third disables the button.
		if (CanAddStone())
			stoneAmount += 1;
		else
			addButton.isEnabled = false;

		subButton.isEnabled = true;

		SetPercentage();
		UpdateStoneAmount();
	}

	// 뺼셈 버튼 클릭
	public void OnClickSub()
	{
		// At zero the click only disables the sub button, so the count never goes negative.
		if (stoneAmount > 0)
		{
			stoneAmount -= 1;
			addButton.isEnabled = true;
		}
		else
			subButton.isEnabled = false;

		SetPercentage();
		UpdateStoneAmount();
	}

	void UpdateStoneAmount()
	{
		stoneAmountContent.text = stoneAmount.ToString() + " " + Locale.Text("ea");
	}

	/// <summary>
	/// The stone need is the chosen stoneAmount, so with no stones chosen only essence and material
	/// decide the result.
	/// </summary>
	bool HasEnoughItem()
	{
		if(haveEssenceAmount < needEssenceAmount)
			return false;

		if(haveMaterialAmount < needMaterialAmount)
			return false;

		if(haveStoneAmount < stoneAmount)
			return false;

		return true;
	}

	// 인벤토리에 필요한 재료가 있는지 확인후 없다면 리턴하고, 
	// 있다면 재료 아이템을 감소시키고 확률에 따라 강화 결과를 정한다.
	public void ExecuteUpgrade()
	{
		if(HasEnoughItem())
		{
			SingletonMono<Inventory>.Instance.ConsumeItem(essenceItem.itemID, needEssenceAmount);
			SingletonMono<Inventory>.Instance.ConsumeItem(meterialItem.itemID, needMaterialAmount);
			SingletonMono<Inventory>.Instance.ConsumeItem(stoneItem.itemID, stoneAmount);

			// 확률에 따라 변화
			int random = UnityEngine.Random.Range(0, 101);
			if (currentPercentage >= random)
				upgradeSuccess = true;
			else
				upgradeSuccess = false;
		}
	}

	/// <summary>
	/// With enough items, the popup closes with true, going through a confirm popup first at level
	/// 5 or higher. Otherwise it offers to buy what is missing, provided the inventory has room for
	/// all of it.
	/// </summary>
	public void OnClickUpgrade()
	{
		if(HasEnoughItem())
		{
			if (itemInfo.level >= 5)
			{
				UIManager.Instance.ShowConfirmPopup(ConfirmPopupType.ConfirmUpgrade);
				// OnConfirmUpgradeEvent unsubscribes itself, so each click adds one handler that
				// runs once.
				ConfirmPopup.confirmPopupEvent += OnConfirmUpgradeEvent;
			}
			else
			{
				Close(true);
			}
		}
		else
		{
			// A surplus gives a negative difference that clamps to 0, so only missing items are
			// bought; 9999 caps each count.
			needToBuyEssenceAmount = Mathf.Clamp(needEssenceAmount - haveEssenceAmount, 0, 9999);
			needToBuyMaterialAmount = Mathf.Clamp(needMaterialAmount - haveMaterialAmount, 0, 9999);
			needToBuyStoneAmount = Mathf.Clamp(stoneAmount - haveStoneAmount, 0, 9999);

			bool canBuyAll = false;
			// Each lookup receives the slots already found for the earlier items. The three checks
			// run in order and stop at the first null, which means that item cannot be added.
			List<InventoryItemSlot> prevSlot = new List<InventoryItemSlot>();
			InventoryItemSlot buySlot = SingletonMono<Inventory>.Instance.GetAddItemSlot(essenceItem.itemID, needToBuyEssenceAmount, prevSlot);
			if(buySlot != null)
			{
				prevSlot.Add(buySlot);
				buySlot = SingletonMono<Inventory>.Instance.GetAddItemSlot(meterialItem.itemID, needToBuyMaterialAmount, prevSlot);
				if(buySlot != null)
				{
					prevSlot.Add(buySlot);
					buySlot = SingletonMono<Inventory>.Instance.GetAddItemSlot(stoneItem.itemID, needToBuyStoneAmount, prevSlot);
					if(buySlot != null)
					{
						canBuyAll = true;
					}
				}
			}

			if(canBuyAll)
			{
				// 젬으로 획득가능한 경우.
				jewelAmountForBuy = needToBuyEssenceAmount * 100;
				jewelAmountForBuy += needToBuyMaterialAmount * 100;
				jewelAmountForBuy += needToBuyStoneAmount * 300;

				// Subscribed before the popup opens, so OnClosePopupEvent runs when PurchasePopup2
				// closes, whether or not anything was bought.
				PurchasePopup2.closePopupEvent += OnClosePopupEvent;
				UIManager.Instance.ShowPopup(PopupType.Purchase2, this);
			}
			else
			{
				// 인벤토리 부족메시지 출력.
				UIManager.Instance.ShowConfirmPopup(ConfirmPopupType.InventoryIsFull);
				// OnConfirmEvent unsubscribes itself when the inventory-full popup answers.
				ConfirmPopup.confirmPopupEvent += OnConfirmEvent;
			}
		}
	}

	void OnConfirmUpgradeEvent(bool confirm)
	{
		ConfirmPopup.confirmPopupEvent -= OnConfirmUpgradeEvent;

		if (confirm)
		{
			// Invoke finds SetFocus by its name string, so renaming that method silently breaks
			// this call.
			Invoke("SetFocus", 0.3f);
			Close(true);
		}
	}

	/// <summary>
	/// Whatever the answer, focus returns to this popup 0.3 s later and the stone count and
	/// percentage are redrawn.
	/// </summary>
	void OnConfirmEvent(bool confirm)
	{
		ConfirmPopup.confirmPopupEvent -= OnConfirmEvent;
		Invoke("SetFocus", 0.3f);

		UpdateStoneAmount();
		SetPercentage();
	}

	/// <summary>
	/// Points the UI camera back at the Popup layer, moves the whole PopupUpgrade tree onto it and
	/// keeps the battle paused.
	/// </summary>
	void SetFocus()
	{
		UIManager.Instance.SetUICameraEventMask(LayerType.Popup);
		Util.SetLayer(GameObject.Find("/UI Root/Popup/PopupUpgrade").transform, LayerType.Popup);
		GameManager.Instance.SetPausePlayBattle(true);
	}

	// 부족한 재료를 구입해서 인벤토리에 넣는다.
	public void DoPurchase()
	{
		// Adds one cloned item per missing unit; PurchasePopup2 has already spent the jewels
		// before calling this.
		for (int i = 0; i < needToBuyEssenceAmount; i++)
		{
			ItemInfo item = Singleton<ItemData>.Instance.GetItem(essenceItem.itemID).Clone();
			SingletonMono<Inventory>.Instance.AddItem(item);
		}

		for (int i = 0; i < needToBuyMaterialAmount; i++)
		{
			ItemInfo item = Singleton<ItemData>.Instance.GetItem(meterialItem.itemID).Clone();
			SingletonMono<Inventory>.Instance.AddItem(item);
		}

		for (int i = 0; i < needToBuyStoneAmount; i++)
		{
			ItemInfo item = Singleton<ItemData>.Instance.GetItem(stoneItem.itemID).Clone();
			SingletonMono<Inventory>.Instance.AddItem(item);
		}

		// SetInfo reloads the owned counts so HasEnoughItem sees the bought items; it does not
		// reset stoneAmount.
		SetInfo();
	}

	/// <summary>
	/// PurchasePopup2.OnClickClose skips restoring the UI layer and unpausing when this popup is
	/// its caller. This handler instead refocuses the Popup layer and keeps the battle paused.
	/// </summary>
	void OnClosePopupEvent()
	{
		PurchasePopup2.closePopupEvent -= OnClosePopupEvent;

		UIManager.Instance.SetUICameraEventMask(LayerType.Popup);
		Util.SetLayer(GameObject.Find("/UI Root/Popup/PopupUpgrade/Popup").transform, LayerType.Popup);
		GameManager.Instance.SetPausePlayBattle(true);
	}

	public bool IsOpen()
	{
		return gameObject.activeSelf;
	}
}
