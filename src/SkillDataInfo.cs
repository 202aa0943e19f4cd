/// <summary>
/// A skill of the player's: level 0 is not learned yet, and each level raises the damage and the
/// price of the next one.
/// </summary>
public class SkillDataInfo
{
	public class DetailInfo
	{
		public string icon;
		public string title;
		public string valueText;
		public string coolTime;
		public int neeedAmount;	// 다음 레벨의 보석 가격
	}

	public string name;
	public int level;
	int damagePerLevel;
	float coolTime;

	public SkillDataInfo(string name, int damagePerLevel, float coolTime)
	{
		this.name = name;
		this.damagePerLevel = damagePerLevel;
		this.coolTime = coolTime;
	}

	public DetailInfo detailInfo
	{
		get
		{
			DetailInfo info = new DetailInfo();
			info.icon = name.ToLower();
			info.title = string.Format("{0} (lv {1})", Locale.Text(name), level);
			info.valueText = string.Format("{0} {1}", Locale.Text("Damage"), damagePerLevel * level);
			info.coolTime = string.Format("{0}{1}", coolTime, Locale.Text("s"));
			info.neeedAmount = (level + 1) * 50;
			return info;
		}
	}

	public void IncreaseLevel()
	{
		level++;
	}
}
