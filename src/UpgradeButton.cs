using UnityEngine;

/// <summary>
/// An upgrade paid with gold; a shortfall can be bought with jewels.
/// </summary>
public class UpgradeButton : MonoBehaviour
{
	public int level = 1;
	public UILabel label;

	// 레벨마다 골드 100개씩 비싸진다.
	public int GetNeedAmount()
	{
		return level * 100;
	}

	void OnClick()
	{
		OnClickUpgrade(false);
	}

	// purchased: PurchasePopup2 has already paid for it.
	public void OnClickUpgrade(bool purchased)
	{
		if (!purchased)
		{
			if (!Singleton<DataManager>.Instance.IsConsumeableAsset(AssetType.Gold, GetNeedAmount()))
			{
				UIManager.Instance.ShowPopup(PopupType.Purchase2, this);
				return;
			}
			Singleton<DataManager>.Instance.ConsumeAsset(AssetType.Gold, GetNeedAmount());
		}

		level++;
		label.text = string.Format("{0} {1}", level, Locale.Text("lv"));
	}
}
