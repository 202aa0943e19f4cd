using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Opens and closes the popups and menus under "/UI Root", decides which layer takes the taps,
/// and keeps the skill list, the skill slot and the PvP buttons.
/// </summary>
public class UIManager : SingletonMono<UIManager>
{
	public UIFont jpnFont;
	public UIFont korFont;

	public List<PvPItemButton> pvpItems = new List<PvPItemButton>();
	public GameObject pvpContainer;
	public UILabel opponentName;

	public SkillItemButton[] skillItems;
	public UILabel skillSlot;
	SkillItemButton autoSkill;

	void Start()
	{
		// 스킬 목록을 유저의 스킬로 채운다.
		List<SkillDataInfo> skills = Singleton<DataManager>.Instance.userData.skills;
		for (int i = 0; i < skillItems.Length; i++)
			skillItems[i].SetSkillData(skills[i]);
	}

	// 팝업의 루트("Popup"의 부모)를 delay초 뒤에 켜거나 끈다.
	public void PopupAnimation(GameObject popup, PopupAnimationType type, float delay = 0f)
	{
		StartCoroutine(coPopupAnimation(popup.transform.parent.gameObject, type == PopupAnimationType.Open, delay));
	}

	IEnumerator coPopupAnimation(GameObject root, bool open, float delay)
	{
		for (float time = 0f; time < delay; time += Time.deltaTime)
			yield return null;
		root.SetActive(open);
	}

	// 팝업만 탭을 받고 전투는 멈춘다.
	public void FocusPopup(MonoBehaviour popup)
	{
		SetUICameraEventMask(LayerType.Popup);
		Util.SetLayer(popup.transform, LayerType.Popup);
		GameManager.Instance.SetPausePlayBattle(true);
	}

	public void ShowConfirmPopup(ConfirmPopupType type)
	{
		ConfirmPopup popup = FindObjectOfType<ConfirmPopup>();
		FocusPopup(popup);
		popup.ShowPopup(type);
	}

	public void ShowPopup(PopupType type, Object caller = null)
	{
		if (type == PopupType.Purchase2)
		{
			PurchasePopup2 popup = FindObjectOfType<PurchasePopup2>();
			FocusPopup(popup);
			popup.ShowPopup(caller);
		}
		else
		{
			PurchasePopup3 popup = FindObjectOfType<PurchasePopup3>();
			FocusPopup(popup);
			popup.ShowPopup();
		}
	}

	// 하트 구입 버튼
	public void OnClickHeart()
	{
		ShowPopup(PopupType.Purchase2);
	}

	public void SetUICameraEventMask(LayerType layer)
	{
		UICamera.eventReceiverMask = 1 << (int)layer;
	}

	public void AllPopupClose()
	{
		foreach (Transform popup in GameObject.Find("/UI Root/Popup").transform)
			popup.gameObject.SetActive(false);
		SetUICameraEventMask(LayerType.UI);
	}

	// "/UI Root/Menu" 아래에서 이름이 같은 메뉴만 켠다.
	public void ShowMenu(GameMenu menu)
	{
		foreach (Transform child in GameObject.Find("/UI Root/Menu").transform)
			child.gameObject.SetActive(child.name == menu.ToString());
	}

	public void SetPvPButtonsEnable()
	{
		foreach (PvPItemButton item in pvpItems)
			item.SetEnable();
	}

	// 찾은 상대를 보여준다. 찾기가 끝났으니 PvP 버튼을 다시 쓸 수 있다.
	public void ShowPvPContainer(PvPItemButton item)
	{
		UserData opponent = Singleton<DataManager>.Instance.opponentUserData;
		pvpContainer.SetActive(true);
		opponentName.text = string.Format("{0} ({1})", opponent.name, opponent.GetTotalBattlePower());
		SetPvPButtonsEnable();
		item.SetBattleButton();
	}

	// 누른 스킬을 자동 스킬로 정한다.
	public void OnClickSkillItem(GameObject sender)
	{
		autoSkill = sender.GetComponent<SkillItemButton>();
		foreach (SkillItemButton item in skillItems)
			item.setAuto.gameObject.SetActive(item == autoSkill);
		UpdateSkillSlot();
	}

	// 스킬 슬롯은 자동 스킬을 보여준다.
	public void UpdateSkillSlot()
	{
		if (autoSkill != null)
			skillSlot.text = autoSkill.skillData.detailInfo.title;
	}
}
