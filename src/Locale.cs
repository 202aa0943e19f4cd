/// <summary>
/// The texts shown to the player. The keys are the English texts, and English is the one
/// language the game carries, so a key is its own text.
/// </summary>
public static class Locale
{
	// In the order of DictStringType; {0} is the amount that is short.
	static readonly string[] dictStrings =
	{
		"You need {0} more gold.\r\nDo you want to buy it with jewels?",
		"You need {0} more heart.\r\nDo you want to buy it with jewels?",
	};

	public static string Text(string key)
	{
		return key;
	}

	public static string Text(DictStringType type)
	{
		return dictStrings[(int)type];
	}
}
