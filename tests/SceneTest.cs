/*
 * Base for the scene tests. It starts one PvP server on the first construction, then builds the
 * scene against Url and runs one frame before each test. Its helpers look up scene objects by full
 * path and read their label text, active state, components or child names.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on the example's scene after its first frame, with the server stand-in
// answering on 127.0.0.1.
public abstract class SceneTest
{
	protected const string Url = "http://127.0.0.1:18090";
	protected const string Purchase2 = "/UI Root/Popup/PopupPurchase2/Popup/";
	protected const string Purchase3 = "/UI Root/Popup/PopupPurchase3/Popup/";
	protected const string Confirm = "/UI Root/Popup/ConfirmPopup/Popup/";
	protected const string Upgrade = "/UI Root/Popup/PopupUpgrade/Popup/";
	/// <summary>
	/// Static, so it is shared by every test instance xUnit creates. It is started only once, on
	/// port 18090, which must match Url.
	/// </summary>
	static PvPServer server;

	protected SceneTest()
	{
		if (server == null)
		{
			server = new PvPServer(18090);
			server.Start();
		}
		GameScene.Build(Url);
		GameScene.Run(0.1f);
	}

	protected static UserData User { get { return Singleton<DataManager>.Instance.userData; } }

	protected static void Tap(string path) { GameScene.Tap(path); }

	protected static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	protected static bool Active(string path) { return GameObject.Find(path).activeInHierarchy; }

	protected static T Find<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }

	/// <summary>
	/// Lists only the direct children, by the name of each transform.
	/// </summary>
	protected static string[] Children(string path) { return GameObject.Find(path).transform.Cast<Transform>().Select(t => t.name).ToArray(); }
}
