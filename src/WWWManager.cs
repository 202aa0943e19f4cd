using UnityEngine;
using System.Collections;
using Newtonsoft.Json;

/// <summary>
/// Asks the game's server for what the game needs from it.
/// </summary>
public class WWWManager : SingletonMono<WWWManager>
{
	public static event OpponentFoundEventHandler opponentFoundEvent;

	public string serverUrl;

	public void GetOpponent(PvPType pvpType)
	{
		StartCoroutine(coGetOpponent(pvpType));
	}

	// The server answers a UserData, or null when it has no opponent; an error counts as none.
	IEnumerator coGetOpponent(PvPType pvpType)
	{
		WWW www = new WWW(serverUrl + "/opponent?pvpType=" + pvpType);
		while (!www.isDone)
			yield return null;

		UserData opponent = null;
		if (www.error == null)
			opponent = JsonConvert.DeserializeObject<UserData>(www.text);
		else
			Debug.LogWarning("GetOpponent: " + www.error);

		if (opponentFoundEvent != null)
			opponentFoundEvent(opponent);
	}
}
