using UnityEngine;

/// <summary>
/// The battle's pause and the state of a PvP search.
/// </summary>
public class GameManager : SingletonMono<GameManager>
{
	public PvPType pvpType;
	public bool searchingOpponent;
	public bool pausePlayBattle;

	public void SetPausePlayBattle(bool pause)
	{
		pausePlayBattle = pause;
	}

	// 상대를 찾는 동안 PvP 버튼을 막는다.
	public void SearchingOpponent()
	{
		searchingOpponent = true;
		foreach (PvPItemButton item in UIManager.Instance.pvpItems)
			item.SetDisable();
	}

	public void PvPOver(UnitTeam winner)
	{
		searchingOpponent = false;
		Singleton<DataManager>.Instance.opponentUserData = null;
		Debug.Log("PvP over, winner: " + winner);
	}
}
