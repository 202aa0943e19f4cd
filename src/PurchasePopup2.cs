/*
 * Jewel purchase prompt shared by several callers. ShowPopup records the caller and, according to
 * its type, sets the jewel price and message. OnClickPurchase later checks the same types to
 * decide what the payment does, and when jewels fall short it closes and opens PurchasePopup3
 * instead. Every close raises closePopupEvent.
 */
using UnityEngine;

public class PurchasePopup2 : MonoBehaviour
{
	public static event CloseEventHandler closePopupEvent;
	/// <summary>
	/// Set by ShowPopup; a null caller stands for buying hearts.
	/// </summary>
	UnityEngine.Object caller;

	public UILabel title;
	public UILabel content;
	public UISprite assetType;
	public UILabel amount;

	int needAmount;

	int heartAmount;

	int needToConsumeGold;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnClickPurchase()
	{
		if (caller is UnitItem)
		{
			// UnitItem is handled before the jewel check: the popup closes and the unit item's own
			// DoPurchase runs.
			OnClickClose();
			GetUnitItem().DoPurchase();
		}
		else if (Singleton<DataManager>.Instance.IsConsumeableAsset(AssetType.Jewel, needAmount))
		{
			Singleton<DataManager>.Instance.ConsumeAsset(AssetType.Jewel, needAmount);

			if (caller is CharacterButton)
			{
				GetCharacterButton().SetOpen();
			}
			else if (caller is UpgradeButton)
			{
				// needToConsumeGold was captured as all the gold owned when the popup opened, so
				// the existing gold is spent along with the jewels that cover the shortfall.
				Singleton<DataManager>.Instance.ConsumeAsset(AssetType.Gold, needToConsumeGold);
				GetUpgradeButton().OnClickUpgrade(true);
			}
			else if (caller is SkillItemButton)
			{
				GetSkillItem().DoPurchase();
			}
            else if (caller is PopupUpgrade)
            {
                SingletonMono<PopupUpgrade>.Instance.DoPurchase();
            }
			else if (caller is Inventory)
			{
				SingletonMono<Inventory>.Instance.DoExpand();
			}
			else if (caller == null)
			{
				Singleton<DataManager>.Instance.IncreaseAsset(AssetType.Heart, heartAmount, AssetGainReason.ChangeInStore);
			}

			// For these callers, the popup closes only after the caller's action has run.
			OnClickClose();
		}
		else
		{
			OnClickClose();
			
			if (caller is GameOverPopup)
			{
				GetGameOverPopup().SetFocus(false);
			}

			UIManager.Instance.ShowPopup(PopupType.Purchase3);
		}
	}

	public void OnClickClose()
	{
		// For PopupUpgrade the camera mask and pause stay as they are, and
		// PopupUpgrade.OnClosePopupEvent refocuses its own layer.
		if (!(caller is PopupUpgrade))
		{
			UIManager.Instance.SetUICameraEventMask(LayerType.UI);
			GameManager.Instance.SetPausePlayBattle(false);
		}
		
		GameObject popup = GameObject.Find("/UI Root/Popup/PopupPurchase2/Popup");
		UIManager.Instance.PopupAnimation(popup, PopupAnimationType.Close);

		if (closePopupEvent != null)
		{
			closePopupEvent();
		}
	}

	public void ShowPopup(UnityEngine.Object caller)
	{
		// Pauses the battle on open; OnClickClose unpauses unless the caller is PopupUpgrade.
		GameManager.Instance.SetPausePlayBattle(true);
		this.caller = caller;

		if (caller is CharacterButton)
		{
			needAmount = GetCharacterButton().GetNeedAmount();
			content.text = Locale.Text("Do you want to buy the slot?");
		}
		else if (caller is UpgradeButton)
		{
			// Example: an upgrade costing 500 gold with 320 owned gives need 180, which
			// GetJewelAmountByAsset prices in jewels and the message shows.
			int need = GetUpgradeButton().GetNeedAmount() - Singleton<DataManager>.Instance.GetAsset(AssetType.Gold);
			needAmount = DataManager.GetJewelAmountByAsset(AssetType.Gold, need);
			content.text = string.Format(Locale.Text(DictStringType.BuyNotEnoughGold), need);
			needToConsumeGold = Singleton<DataManager>.Instance.GetAsset(AssetType.Gold);
		}
		else if (caller is UnitItem)
		{
			needAmount = GetUnitItem().GetNeedAmount();
			content.text = Locale.Text("Do you want to buy the character?");
		}
		else if (caller is SkillItemButton)
		{
			needAmount = GetSkillItem().GetNeedAmount();
			content.text = Locale.Text("Do you want to upgrade the skill?");
		}
		else if (caller is PopupUpgrade)
		{
			needAmount = SingletonMono<PopupUpgrade>.Instance.jewelAmountForBuy;
			content.text = Locale.Text("You have not enough items for the item upgrade.\r\nDo you want to buy them?");
		}
		else if (caller is Inventory)
		{
			needAmount = SingletonMono<Inventory>.Instance.GetJewelAmountForSlotExpand();
			content.text = Locale.Text("Do you want to expand your inventory?");
		}
		else if (caller == null)
		{
			// A null caller buys a single heart.
			heartAmount = 1;
			needAmount = DataManager.GetJewelAmountByAsset(AssetType.Heart, heartAmount);
			content.text = string.Format(Locale.Text(DictStringType.BuyNotEnoughHeart), heartAmount);
		}

		assetType.spriteName = "jewel";
		amount.text = needAmount.ToString();
		
		GameObject popup = GameObject.Find("/UI Root/Popup/PopupPurchase2/Popup");
		UIManager.Instance.PopupAnimation(popup, PopupAnimationType.Open, 0.05f);
	}

	CharacterButton GetCharacterButton()
	{
		// Each getter is only called after the matching is check, so the cast always succeeds.
		return (CharacterButton)caller;
	}

	UpgradeButton GetUpgradeButton()
	{
		return (UpgradeButton)caller;
	}
	
	GameOverPopup GetGameOverPopup()
	{
		return (GameOverPopup)caller;
	}
	
	UnitItem GetUnitItem()
	{
		return (UnitItem)caller;
	}
	
	SkillItemButton GetSkillItem()
	{
		return (SkillItemButton)caller;
	}
}
