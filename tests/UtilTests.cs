/*
 * Exercises Util's time, text, scene-object, popup, device and texture helpers on the built scene.
 * Stamps are written relative to now in 24-hour text. A second may tick between writing a stamp
 * and reading the result, so numbers go through Near and strings list both possible values. The
 * object tests register their own prefabs with Resources and build nodes under /Field, then step
 * frames where a change only takes effect later.
 */
using System;
using UnityEngine;
using Xunit;

public class UtilTests : SceneTest
{
	/// <summary>
	/// A negative number of seconds gives a stamp in the past.
	/// </summary>
	static string Stamp24(int seconds) { return DateTime.Now.AddSeconds(seconds).ToString("yyyy-MM-dd HH:mm:ss"); }

	// A second may pass between making a stamp and reading it.
	static void Near(int expected, int actual) { Assert.InRange(actual, expected - 1, expected); }

	[Fact]
	public void TimeHelpersCountFromStamps()
	{
		Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", Util.Now24());
		// 70 seconds gone out of 300 leaves 230 seconds, shown as 3m 50s.
		Assert.Contains(Util.GetDiffTime24(Stamp24(-70), 300), new[] { "3m 50s", "3m 49s" });
		Near(230, Util.GetRemainSec24(Stamp24(-70), 300));
		// 370 seconds gone out of 300 gives -70, so the remainder is not clamped at zero.
		Near(-70, Util.GetRemainSec24(Stamp24(-370), 300));
		Near(43270, Util.GetDiffSec(Stamp24(-43270)));
		Assert.Contains(Util.GetDiffTime(Stamp24(-70), 0), new[] { "3m 50s", "3m 49s" });
		Near(-70, -Util.GetDiffSec(Stamp24(-70)));
		// 65 seconds gone out of 200 leaves 135 seconds, shown as 2m 15s.
		Assert.Contains(Util.GetRemainTime(Stamp24(-65), 200), new[] { "2m 15s", "2m 14s" });
		Assert.Equal("0s", Util.GetRemainTime(Stamp24(60), 200));
		Assert.True(Util.IsElapseTime(Stamp24(-70), 60));
		Assert.False(Util.IsElapseTime(Stamp24(-70), 300));
		Assert.True(Util.IsElapseTime(Stamp24(60), 300));
		// Adding 90 seconds moves the clock by one minute and thirty seconds.
		Assert.Equal("2026-01-01 13:01:30", Util.GetAddedTime("2026-01-01 13:00:00", 90));
		Assert.True(Util.IsOverTime(Stamp24(-10)));
		Assert.False(Util.IsOverTime(Stamp24(60)));
		// Counts the seconds up to a future stamp.
		Near(86523, Util.GetRemainSecs(Stamp24(86523)));
		Assert.True(Util.IsOverTime(Stamp24(-70), 60));
		Assert.False(Util.IsOverTime(Stamp24(-70), 300));
		Assert.True(Util.IsOverTime(Stamp24(110), 300));
	}

	[Fact]
	public void TextHelpersMeasureAndSetFonts()
	{
		// The result, 2, equals the number of '\n' characters in this three-line text.
		Assert.Equal(2, Util.GetLineCount("a\nb\r\nc"));
		Assert.True(Util.IsEnglish("Search 1-2%"));
		Assert.False(Util.IsEnglish("검색"));
		// Four characters measure 6, so the Hangul syllable weighs more than each Latin character
		// or the space.
		Assert.Equal(6, Util.GetTextLength("ab 가"));

		UILabel japanese = GameScene.Node("/UI Root/Fonts/Japanese").AddComponent<UILabel>();
		UILabel english = GameScene.Node("/UI Root/Fonts/Japanese/English").AddComponent<UILabel>();
		UILabel name = GameScene.Node("/UI Root/Fonts/AllyName").AddComponent<UILabel>();
		japanese.text = name.text = "検索";
		english.text = "Search";
		DataManager.language = SystemLanguage.Japanese;
		// Running it a second time leaves the same fonts and sizes that the assertions expect.
		Util.SetFont(GameObject.Find("/UI Root/Fonts").transform);
		Util.SetFont(GameObject.Find("/UI Root/Fonts").transform);
		Assert.Same(UIManager.Instance.jpnFont, japanese.bitmapFont);
		Assert.Equal(22, japanese.fontSize);
		// A child under the Japanese node still gets the Korean font at size 14 for its Latin
		// text.
		Assert.Same(UIManager.Instance.korFont, english.bitmapFont);
		Assert.Equal(14, english.fontSize);
		Assert.Null(name.bitmapFont);
		Assert.Equal(16, name.fontSize);
	}

	[Fact]
	public void ObjectHelpersWorkOnTheScene()
	{
		Unit a = GameScene.Node("/Field/A").AddComponent<Unit>();
		Unit b = GameScene.Node("/Field/B").AddComponent<Unit>();
		Bullet bullet = GameScene.Node("/Field/Bullet").AddComponent<Bullet>();
		a.transform.position = new Vector3(1, 2, 9);
		b.transform.position = new Vector3(4, 6, 0);
		// Only x and y count, squared and without a root: a 3 by 4 gap gives 25, and the bullet at
		// the origin to b gives 16 + 36 = 52.
		Assert.Equal(25f, Util.Distance(a, b));
		Assert.Equal(52f, Util.Distance(bullet, b));
		Assert.Equal(5f, Util.Distance(a, GameObject.Find("/Field")));

		// Each prefab is registered under Prefabs/ and named after the part of its path that
		// follows the slash.
		foreach (string path in new[] { "Tile/TileGrass", "Unit/Unit", "Unit/Damage", "Bullet/Bullet", "Effect/Hit" })
			Resources.Add("Prefabs/" + path, new GameObject(path.Substring(path.IndexOf('/') + 1)));
		((GameObject)Resources.Load("Prefabs/Unit/Unit")).SetActive(false);
		Assert.Equal("TileGrass", Util.CreateGameObject(GamePrefabType.Tile, "grass").name);
		// The Unit prefab was made inactive, yet the created object is active.
		Assert.True(Util.CreateGameObject(GamePrefabType.Unit).activeSelf);
		Assert.Equal("Damage", Util.CreateGameObject(GamePrefabType.CombatText).name);
		Assert.Equal("Bullet", Util.CreateGameObject(GamePrefabType.Bullet).name);
		Assert.Equal("Hit", Util.CreateGameObject(GamePrefabType.Effect, "Hit").name);
		Assert.NotNull(Util.CreateGameObject(GamePrefabType.UI, "PopupSystem").GetComponent<PopupSystem>());

		Transform field = GameObject.Find("/Field").transform;
		GameObject inner = GameScene.Node("/Field/A/Inner");
		Util.SetLayer(field, LayerType.Popup);
		// The root keeps layer 5 while its descendants at every depth are moved to the popup
		// layer.
		Assert.Equal(new[] { 5, 8, 8 }, new[] { field.gameObject.layer, a.gameObject.layer, inner.layer });
		// Without the third argument only the direct children are deactivated; with true, deeper
		// nodes are deactivated too.
		Util.SetActiveChild(field, false);
		Assert.True(field.gameObject.activeSelf && inner.activeSelf);
		Assert.False(a.gameObject.activeSelf);
		Util.SetActiveChild(field, false, true);
		Assert.False(inner.activeSelf);
		Util.DestroyChild(field);
		// Children are gone only after a frame has run.
		Host.Frame(0.1f);
		Assert.Empty(Children("/Field"));

		UISprite bar = GameScene.Node("/UI Root/Bar").AddComponent<UISprite>();
		bar.height = 100;
		UIManager.Instance.StartCoroutine(Util.UIWidgetHeightSizeTo(bar, 40, 0.5f));
		Host.Frame(0.1f);
		// One 0.1-second frame into a 0.5-second animation, the height has moved away from 100 but
		// has not reached 40.
		Assert.InRange(bar.height, 41, 98);
		GameScene.Run(0.5f);
		Assert.Equal(40, bar.height);
	}

	[Fact]
	public void ShowPopupAndDeviceHelpers()
	{
		Util.ShowPopup(SystemPopupType.Notice, "Saved");
		Assert.Equal("Notice", Text("/UI Root/PopupSystem/title"));
		Assert.Equal("Saved", Text("/UI Root/PopupSystem/description"));
		Assert.True(Util.isShowSystemPopup);

		// The OS is chosen from the device name, and the real name is put back so later tests see
		// it.
		string device = SystemInfo.deviceName;
		SystemInfo.deviceName = "Kim's iPhone";
		Assert.Equal(SystemOS.iOS, Util.GetOS());
		SystemInfo.deviceName = "Galaxy S24";
		Assert.Equal(SystemOS.Android, Util.GetOS());
		SystemInfo.deviceName = device;

		Texture2D source = new Texture2D(4, 4, TextureFormat.RGBA32, false);
		Color[] pixels = new Color[16];
		// Red holds the column and green the row of each pixel in the 4 by 4 source.
		for (int i = 0; i < 16; i++)
			pixels[i] = new Color(i % 4, i / 4, 0);
		source.SetPixels(pixels, 0);
		Texture2D scaled = Util.ScaleTexture(source, 2, 2);
		Assert.Equal(new[] { new Color(0, 0, 0), new Color(1.5f, 0, 0), new Color(0, 1.5f, 0), new Color(1.5f, 1.5f, 0) }, scaled.GetPixels(0));
		// The float is written with two decimals.
		Assert.Equal("3.14", Util.ToString(3.14159f));
	}
}
