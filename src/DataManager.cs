using UnityEngine;
using System;

/// <summary>
/// The player's data, the opponent's, and how assets are spent, gained and priced in jewels.
/// </summary>
public class DataManager
{
	public const int AD_SHOW_DELAY_TIME = 300;	// 광고 사이의 대기 시간(초)

	public static SystemLanguage language = SystemLanguage.English;

	public UserData userData = new UserData();
	public UserData opponentUserData;

	public int GetAsset(AssetType type)
	{
		return userData.assets[(int)type];
	}

	public bool IsConsumeableAsset(AssetType type, int amount)
	{
		return GetAsset(type) >= amount;
	}

	public void ConsumeAsset(AssetType type, int amount)
	{
		userData.assets[(int)type] -= amount;
	}

	public void IncreaseAsset(AssetType type, int amount, AssetGainReason reason)
	{
		userData.assets[(int)type] += amount;
		Debug.Log(string.Format("{0} +{1} ({2})", type, amount, reason));
	}

	// 골드 100개(올림)와 하트 1개는 보석 1개와 10개에 해당한다.
	public static int GetJewelAmountByAsset(AssetType type, int amount)
	{
		if (type == AssetType.Gold)
			return (amount + 99) / 100;
		if (type == AssetType.Heart)
			return amount * 10;
		return amount;
	}

	// 열린 슬롯에 들어간 캐릭터 수
	public int GetSlotUnitCount()
	{
		return Math.Min(userData.units.Count, userData.slotCount);
	}

	// The type's name ends with the count: PVP5 needs 5.
	public int GetNeedPvPUnitCount(PvPType pvpType)
	{
		return int.Parse(pvpType.ToString().Substring(3));
	}
}
