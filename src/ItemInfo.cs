using UnityEngine;

/// <summary>
/// An item: equipment is upgraded a level at a time with its essence, material and stone;
/// the other items are those and stack up to maxStack in a slot.
/// </summary>
public class ItemInfo
{
	public ItemID itemID;
	public string sprite;
	public string name;
	public int level = 1;
	public int maxStack = 1;
	public int attack;	// 레벨당 공격력
	public ItemID essenceID;
	public ItemID materialID;
	public ItemID stoneID;

	public string GetItemName()
	{
		return Locale.Text(name);
	}

	public string GetTooltip(bool nextLevel)
	{
		return string.Format("{0} +{1}", Locale.Text("Attack"), attack * (nextLevel ? level + 1 : level));
	}

	public ItemID GetNeedEssenceItemID()
	{
		return essenceID;
	}

	public int GetNeedEssenceCount()
	{
		return level;
	}

	public ItemID GetNeedMaterialItemID()
	{
		return materialID;
	}

	public int GetNeedMeterialCount()
	{
		return level * 2;
	}

	public ItemID GetNeedStoneItemID()
	{
		return stoneID;
	}

	// 레벨 1은 70%, 레벨마다 10%씩 낮아져 10%까지
	public float GetBaseUpgradeSuccessPercentage()
	{
		return Mathf.Clamp(80f - level * 10f, 10f, 100f);
	}

	public ItemInfo Clone()
	{
		return (ItemInfo)MemberwiseClone();
	}
}
