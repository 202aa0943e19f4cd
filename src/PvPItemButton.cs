/*
 * One PvP match button per PvPType, registered with UIManager on Start. OnClickMatch checks, in
 * order, the PvP delay, a total battle power of at least 20 and the slot unit count for the type;
 * the first failure shows a popup and calls SetPvPButtonsEnable. If all pass, a coroutine animates
 * the label until UnitManager allows PvP and then requests an opponent. A found opponent is stored
 * and the PvP container shown; a missing one resets the button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PvPItemButton : MonoBehaviour 
{
	public PvPType pvpType;
	public UIButton button;

	public UILabel buttonLabel;
	public UILabel rewardLabel;

	// Use this for initialization
	void Start () 
	{
		UIManager.Instance.pvpItems.Add(this);

		rewardLabel.text = Locale.Text("Reward") + ":";
		buttonLabel.text = Locale.Text("Search");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnClickMatch()
	{
		if (!Singleton<DataManager>.Instance.userData.CanPvP())
		{
			// Only this failure subscribes a close handler, which unpauses the battle 0.5 s after
			// the popup closes.
			ConfirmPopup.closePopupEvent += OnCloseConfirm;
			UIManager.Instance.ShowConfirmPopup(ConfirmPopupType.NotEnoughBattleDelay);
			UIManager.Instance.SetPvPButtonsEnable();
		}
		else if (Singleton<DataManager>.Instance.userData.GetTotalBattlePower() < 20)
		{
			UIManager.Instance.ShowConfirmPopup(ConfirmPopupType.NotEnoughBattlePower);
			UIManager.Instance.SetPvPButtonsEnable();
		}
		else if (Singleton<DataManager>.Instance.GetSlotUnitCount() < Singleton<DataManager>.Instance.GetNeedPvPUnitCount(pvpType))
		{
			if (pvpType == PvPType.PVP5)
				UIManager.Instance.ShowConfirmPopup(ConfirmPopupType.NotEnoughUnitCount1);
			else
				UIManager.Instance.ShowConfirmPopup(ConfirmPopupType.NotEnoughUnitCount2);

			UIManager.Instance.SetPvPButtonsEnable();
		}
		else
		{
			StartCoroutine(coWaitForBattle());
		}
	}

	void OnCloseConfirm()
	{
		ConfirmPopup.closePopupEvent -= OnCloseConfirm;
		Invoke("ResumeBattle", 0.5f);
	}
	
	void ResumeBattle()
	{
		GameManager.Instance.SetPausePlayBattle(false);
	}

	IEnumerator coWaitForBattle()
	{
		float sumTime = 0f;
		string pvpString = Locale.Text("Searching");
		int count = 0;

		while (!UnitManager.Instance.CanPvPNow())
		{
			// count advances after about 0.3 s of frame time, and count % 3 cycles the label
			// through 0, 1 and 2 dots.
			if (sumTime < 0.3f)
				sumTime += Time.deltaTime;
			else
			{
				count++;
				sumTime = 0f;
			}

			if ((count % 3) == 0)
				buttonLabel.text = pvpString;
			else if ((count % 3) == 1)
				buttonLabel.text = pvpString + ".";
			else
				buttonLabel.text = pvpString + "..";

			yield return null;
		}

		GameManager.Instance.pvpType = pvpType;
		SoundManager.instance.playSound("button", 1f);

		GameManager.Instance.SearchingOpponent();
		// Subscribed before GetOpponent so the reply reaches OnOpponentFoundEvent, which
		// unsubscribes itself, leaving one handler per request.
		WWWManager.opponentFoundEvent += OnOpponentFoundEvent;
		WWWManager.Instance.GetOpponent(pvpType);
	}

	void OnConfirmPopupEvent(bool confirm)
	{
		if (confirm)
		{
			GameManager.Instance.PvPOver(UnitTeam.Enemy);
			ResetButton();
		}
	}

	void OnOpponentFoundEvent(UserData opponent)
	{
		WWWManager.opponentFoundEvent -= OnOpponentFoundEvent;
		if (opponent != null)
		{
			// The last PvP time is recorded only when an opponent was found.
			Singleton<DataManager>.Instance.userData.SetLastPvPDateNow();

			Singleton<DataManager>.Instance.opponentUserData = opponent;
			UIManager.Instance.ShowPvPContainer(this);
		}
		else
		{
			UIManager.Instance.ShowConfirmPopup(ConfirmPopupType.NotFoundOpponent);
			ResetButton();

			GameManager.Instance.searchingOpponent = false;
		}
	}

	public void SetBattleButton()
	{
	}

	public void ResetButton()
	{
		UIManager.Instance.SetPvPButtonsEnable();
		buttonLabel.text = Locale.Text("Search");
	}

	public void SetEnable()
	{
		button.isEnabled = true;
	}

	public void SetDisable()
	{
		button.isEnabled = false;
	}
}
