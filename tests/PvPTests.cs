/*
 * Drives the PvP search button through the scene that SceneTest builds, tapping it, stepping
 * frames and then reading labels, popups and game-manager flags. Team sets the user's slots and
 * units before a tap. AwaitAnswer steps frames until either the confirm popup or the opponent
 * container shows. The tests cover the button's registration and labels, the order of the
 * refusals, a search that waits for the battle before it finds an opponent, and a search whose
 * server gives no answer.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PvPTests : SceneTest
{
	/// <summary>
	/// Used for taps and as the prefix of the button's child labels.
	/// </summary>
	const string Button = "/UI Root/PvP/PVP5";

	static void Team(int slotCount, params int[] units)
	{
		User.slotCount = slotCount;
		// The unit list is replaced while the slot count is set on its own, so a test can leave
		// slots short, as Team(5, 30) does with one unit for five slots.
		User.units = new List<int>(units);
	}

	// Frames until the search has an answer, for ten seconds of real time at most.
	static void AwaitAnswer()
	{
		// The loop stops as soon as either answer shows, so the caller asserts on whichever one
		// arrived.
		for (int i = 0; i < 1000 && !Active(Confirm) && !Active("/UI Root/PvP/Container"); i++)
			GameScene.Run(0.1f);
	}

	[Fact]
	public void TheButtonRegistersAndReadsSearch()
	{
		Assert.Contains(Find<PvPItemButton>(Button), UIManager.Instance.pvpItems);
		Assert.Equal("Reward:", Text(Button + "/rewardLabel"));
		Assert.Equal("Search", Text(Button + "/buttonLabel"));
	}

	[Fact]
	public void ASearchIsRefusedForDelayPowerAndUnits()
	{
		// With the team the scene starts with, the power check refuses first.
		Tap(Button);
		Assert.Equal("You need a battle power of 20 or more.", Text(Confirm + "content"));
		Tap(Confirm + "Close");

		// One unit of power 30 passes the power check, but one unit for five slots is refused.
		Team(5, 30);
		Tap(Button);
		Assert.Equal("You need 5 characters in your slots.", Text(Confirm + "content"));
		Tap(Confirm + "Close");

		// The slots are still short, yet the delay message appears, so the delay is checked before
		// the slot count.
		User.SetLastPvPDateNow();
		Tap(Button);
		Assert.Equal("You can battle again a little later.", Text(Confirm + "content"));
		Tap(Confirm + "Close");
		// Closing the popup keeps the battle paused for a short time: still paused after 0.3
		// seconds, running again by 0.5, with the button enabled.
		GameScene.Run(0.3f);
		Assert.True(GameManager.Instance.pausePlayBattle);
		GameScene.Run(0.2f);
		Assert.False(GameManager.Instance.pausePlayBattle);
		Assert.True(Find<UIButton>(Button).isEnabled);
	}

	[Fact]
	public void ASearchWaitsForTheBattleThenFindsAnOpponent()
	{
		Team(5, 10, 10, 10, 10, 10);
		Tap(Button);
		HashSet<string> seen = new HashSet<string>();
		// Until the battle allows PvP, the label cycles through its dotted forms, and the set
		// keeps each distinct text once.
		while (!UnitManager.Instance.CanPvPNow())
		{
			seen.Add(Text(Button + "/buttonLabel"));
			GameScene.Run(0.1f);
		}
		Assert.Equal(new[] { "Searching", "Searching.", "Searching.." }, seen);

		AwaitAnswer();
		Assert.True(Active("/UI Root/PvP/Container"));
		UserData opponent = Singleton<DataManager>.Instance.opponentUserData;
		Assert.Equal(55, opponent.GetTotalBattlePower());
		// The opponent label shows the name followed by the total power in parentheses.
		Assert.Equal(opponent.name + " (55)", Text("/UI Root/PvP/Container/Opponent"));
		// A found opponent starts the delay, so a second tap is refused at once.
		Tap(Button);
		Assert.Equal("You can battle again a little later.", Text(Confirm + "content"));
	}

	[Fact]
	public void ASearchWithoutAnswerSaysNoOpponent()
	{
		Team(5, 10, 10, 10, 10, 10);
		Object.Destroy(GameObject.Find("/Field/Enemy"));
		// Requests go to a port where the search gets no answer.
		WWWManager.Instance.serverUrl = "http://127.0.0.1:1";
		GameScene.Run(0.1f);
		UICamera.Tap(GameObject.Find(Button));
		// The button stays disabled while a search is running.
		Assert.False(Find<UIButton>(Button).isEnabled);
		AwaitAnswer();
		Assert.Equal("No opponent was found.", Text(Confirm + "content"));
		Assert.Equal("Search", Text(Button + "/buttonLabel"));
		Assert.False(GameManager.Instance.searchingOpponent);
		Assert.True(Find<UIButton>(Button).isEnabled);
		Assert.True(User.CanPvP());
		// The private static handler field must be null again after the failed search.
		Assert.Null(typeof(WWWManager).GetField("opponentFoundEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
	}
}
