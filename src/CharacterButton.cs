using UnityEngine;

/// <summary>
/// A character slot; the first locked one can be bought with jewels.
/// </summary>
public class CharacterButton : MonoBehaviour
{
	public int slotIndex;
	public UILabel label;

	void Start()
	{
		UpdateLabel();
	}

	void UpdateLabel()
	{
		label.text = Locale.Text(slotIndex < Singleton<DataManager>.Instance.userData.slotCount ? "Open" : "Locked");
	}

	// 슬롯마다 보석 100개씩 비싸진다.
	public int GetNeedAmount()
	{
		return slotIndex * 100;
	}

	void OnClick()
	{
		if (slotIndex == Singleton<DataManager>.Instance.userData.slotCount)
			UIManager.Instance.ShowPopup(PopupType.Purchase2, this);
	}

	public void SetOpen()
	{
		Singleton<DataManager>.Instance.userData.slotCount++;
		UpdateLabel();
	}
}
