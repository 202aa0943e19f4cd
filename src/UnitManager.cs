using UnityEngine;

/// <summary>
/// Watches the units on the field.
/// </summary>
public class UnitManager : SingletonMono<UnitManager>
{
	// 필드에 유닛이 남아 있으면 전투가 끝나지 않았다.
	public bool CanPvPNow()
	{
		return FindObjectOfType<Unit>() == null;
	}
}
