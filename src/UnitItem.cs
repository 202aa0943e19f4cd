using UnityEngine;

/// <summary>
/// A character in the store, bought with jewels through its buy button.
/// </summary>
public class UnitItem : MonoBehaviour
{
	public int power;	// 캐릭터의 전투력
	public int price;	// 보석 가격
	public GameObject buyButton;

	void Start()
	{
		Util.AddClickEvent(buyButton, "OnClickBuy");
	}

	public int GetNeedAmount()
	{
		return price;
	}

	public void OnClickBuy()
	{
		UIManager.Instance.ShowPopup(PopupType.Purchase2, this);
	}

	public void DoPurchase()
	{
		if (Singleton<DataManager>.Instance.IsConsumeableAsset(AssetType.Jewel, price))
		{
			Singleton<DataManager>.Instance.ConsumeAsset(AssetType.Jewel, price);
			Singleton<DataManager>.Instance.userData.units.Add(power);
		}
		else
			UIManager.Instance.ShowPopup(PopupType.Purchase3);
	}
}
