using System.Collections.Generic;

/// <summary>
/// A player's data; the server answers an opponent in the same fields.
/// </summary>
public class UserData
{
	const int PVP_DELAY_SEC = 600;	// PvP 사이의 대기 시간

	public string name = "";
	public int[] assets = new int[3];	// AssetType 순서
	public int slotCount = 1;	// 열린 캐릭터 슬롯 수
	public List<int> units = new List<int>();	// 가진 캐릭터의 전투력, 앞에서부터 슬롯에 들어간다
	public List<SkillDataInfo> skills = new List<SkillDataInfo> { new SkillDataInfo("Fireball", 30, 5f), new SkillDataInfo("Thunder", 50, 8f) };
	public string lastPvPDate = "";

	public bool CanPvP()
	{
		return lastPvPDate == "" || Util.GetRemainSec24(lastPvPDate, PVP_DELAY_SEC) <= 0;
	}

	// 슬롯에 들어간 캐릭터의 전투력 합
	public int GetTotalBattlePower()
	{
		int power = 0;
		for (int i = 0; i < units.Count && i < slotCount; i++)
			power += units[i];
		return power;
	}

	public void SetLastPvPDateNow()
	{
		lastPvPDate = Util.Now24();
	}
}
