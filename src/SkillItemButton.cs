/*
 * Shows one skill's icon, texts and price, labelled Learn at level 0 and Upgrade otherwise. The
 * upgrade click opens PurchasePopup2 with this button as caller. That popup reads the price
 * through GetNeedAmount, spends the jewels and calls DoPurchase, which raises the level and
 * redraws this item and the skill slots.
 */
using UnityEngine;

public class SkillItemButton : MonoBehaviour 
{
	public UISprite icon;
	public UILabel title;
	public UILabel damage;
	public UILabel cooltime;
	public UISprite setAuto;
	public UILabel buttonLabel;

	public UILabel amount;

	public SkillDataInfo skillData;

	public UILabel upgradeLabel;

	// Use this for initialization
	void Start () 
	{
		Util.AddClickEventToUIManager(gameObject, "OnClickSkillItem");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void SetSkillData(SkillDataInfo data)
	{
		skillData = data;
		UpdateItem();
	}

	public void UpdateItem()
	{
		icon.spriteName = skillData.detailInfo.icon;
		title.text = skillData.detailInfo.title;
		damage.text = skillData.detailInfo.valueText;
		cooltime.text = skillData.detailInfo.coolTime;

		if (skillData.level == 0)
			buttonLabel.text = Locale.Text("Learn");
		else
			buttonLabel.text = Locale.Text("Upgrade");

		amount.text = skillData.detailInfo.neeedAmount.ToString();
	}

	public int GetNeedAmount()
	{
		// The price is parsed back from the label that UpdateItem wrote, so it reflects the last
		// UpdateItem call.
		return int.Parse(amount.text);
	}

	public void OnClickUpgrade()
	{
		UIManager.Instance.ShowPopup(PopupType.Purchase2, this);

	}

	public void DoPurchase()
	{
		skillData.IncreaseLevel();
		UpdateItem();
		UIManager.Instance.UpdateSkillSlot();
	}

	void OnStoreConfirmPopupEvent(bool confirm)
	{
		// The layer is reset before the listener is removed, and the Store opens only when the
		// answer is true.
		Util.SetLayer(transform, LayerType.Popup);

		PurchasePopup3.confirmPopupEvent -= OnStoreConfirmPopupEvent;

		if (confirm)
		{
			UIManager.Instance.ShowMenu(GameMenu.Store);
		}
	}
}
