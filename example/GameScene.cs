/*
 * Builds in code the objects, components, button taps and Resources prefabs that the game's
 * scripts look up by path, then runs frames and prints what the player can see. Build must run
 * first: it resets the host and sets the player's data in the DataManager singleton, then creates
 * objects by path through Node. Node reuses an object already at a path, so several Add calls on
 * one path put several components on one object. Run steps the host in 0.1 s frames with a real
 * sleep between them. Tap sends one tap and runs one frame. Print reads the assets, slots, units
 * and inventory, then the text of the active labels.
 */
using System;
using System.Reflection;
using System.Threading;
using UnityEngine;

/// <summary>
/// The host's part: builds in code what the game's scene holds (the objects that the scripts find
/// by path, their components, public fields and button taps, and the prefabs in Resources), and
/// runs its frames. The example and the tests share it.
/// </summary>
public static class GameScene
{
	// Finds or makes each object of a "/A/B/C" path, on the UI layer.
	public static GameObject Node(string path)
	{
		// A leading slash anchors the search at a root object. An object found here is returned as
		// it is, keeping its layer and components.
		GameObject go = GameObject.Find(path);
		if (go != null)
			return go;
		// For "/A/B/C", cut is 4, so the name is "C" and the parent "/A/B" is found or made by
		// recursion. For "/A", cut is 0, so the object stays at the root.
		int cut = path.LastIndexOf('/');
		go = new GameObject(path.Substring(cut + 1));
		if (cut > 0)
			go.transform.parent = Node(path.Substring(0, cut)).transform;
		// The layer is set only on objects made here, and it matches the mask Build gives
		// UICamera.eventReceiverMask.
		go.layer = (int)LayerType.UI;
		return go;
	}

	/// <summary>
	/// Several calls on one path give one object several components, as for "/Field/Enemy" and
	/// "/Player".
	/// </summary>
	static T Add<T>(string path) where T : Component, new()
	{
		return Node(path).AddComponent<T>();
	}

	// A tap on the button runs target's method, as NGUI's onClick set in a scene does.
	static UIButton Button(string path, MonoBehaviour target, string method)
	{
		UIButton button = Add<UIButton>(path);
		// Each call adds another UIButton to the object at path. For the PvP and skill paths, that
		// object already holds other components.
		EventDelegate.Add(button.onClick, new EventDelegate(target, method));
		return button;
	}

	// Gives each unset UILabel and UISprite field of owner an object named after it under path.
	static void Widgets(MonoBehaviour owner, string path)
	{
		// GetFields with no flags returns only public fields. A field that already holds a value
		// is skipped, so a caller can set some fields first. For example, CharacterButton's label
		// becomes a UILabel at "/UI Root/Characters/Slot0/label".
		foreach (FieldInfo field in owner.GetType().GetFields())
		{
			if (field.GetValue(owner) != null)
				continue;
			// Only the exact UILabel and UISprite types match. Fields of any other type, including
			// subclasses, stay unset.
			if (field.FieldType == typeof(UILabel))
				field.SetValue(owner, Add<UILabel>(path + "/" + field.Name));
			else if (field.FieldType == typeof(UISprite))
				field.SetValue(owner, Add<UISprite>(path + "/" + field.Name));
		}
	}

	// A popup's root at "/UI Root/Popup/name" holds the component and starts closed; its
	// widgets and buttons are under "Popup".
	static T Popup<T>(string name) where T : MonoBehaviour, new()
	{
		T popup = Add<T>("/UI Root/Popup/" + name);
		// The widgets go under the child "Popup", whose parent is the root that
		// UIManager.PopupAnimation turns on and off.
		Widgets(popup, "/UI Root/Popup/" + name + "/Popup");
		popup.gameObject.SetActive(false);
		return popup;
	}

	/// <summary>
	/// Makes a loose object at the scene root that shows name in a UILabel and adds it to Resources
	/// under path. It serves as an item's attachment.
	/// </summary>
	static GameObject Prefab(string path, string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<UILabel>().text = name;
		Resources.Add(path, go);
		return go;
	}

	public static void Build(string serverUrl)
	{
		Host.Reset();
		DataManager.language = SystemLanguage.English;
		// Taps reach only the UI layer until a popup takes focus and UIManager moves the mask to
		// the Popup layer.
		UICamera.eventReceiverMask = 1 << (int)LayerType.UI;
		DataManager data = Singleton<DataManager>.Instance;
		// The player starts with 3000 jewels, 500 gold and no hearts, in AssetType order. Units of
		// power 10 and 8 fill the list, UserData opens one slot, and there is no opponent.
		data.userData = new UserData { name = "Player", assets = new[] { 3000, 500, 0 } };
		data.userData.units.AddRange(new[] { 10, 8 });
		data.opponentUserData = null;

		GameObject managers = Node("/Managers");
		managers.AddComponent<GameManager>();
		managers.AddComponent<UnitManager>();
		managers.AddComponent<WWWManager>().serverUrl = serverUrl;
		managers.AddComponent<SoundManager>().audioSource = managers.AddComponent<AudioSource>();
		// SoundManager.playSound loads "Sounds/" plus a name, so this clip answers
		// playSound("button", ...).
		Resources.Add("Sounds/button", new AudioClip { name = "button" });

		// 3초 뒤에 끝나는 전투
		Add<Unit>("/Field/Enemy");
		// Unit, UILabel and AutoDestroy share the one object at "/Field/Enemy". While the Unit is
		// there, UnitManager.CanPvPNow is false.
		Add<UILabel>("/Field/Enemy").text = "Enemy";
		Add<AutoDestroy>("/Field/Enemy");

		// NGUI's inventory example: the player's equipment, a storage and their slots.
		InvDatabase database = Add<InvDatabase>("/Database");
		database.items.Add(new InvBaseItem { id = 0, name = "Sword", slot = InvBaseItem.Slot.Weapon, attachment = Prefab("Items/Sword", "Sword") });
		database.items.Add(new InvBaseItem { id = 1, name = "Axe", slot = InvBaseItem.Slot.Weapon, attachment = Prefab("Items/Axe", "Axe") });
		database.items.Add(new InvBaseItem { id = 2, name = "Shield", slot = InvBaseItem.Slot.Shield, attachment = Prefab("Items/Shield", "Shield") });
		// IDs 0 and 2 name the Sword and the Shield; 99 matches no entry in the database.
		Add<EquipItems>("/Player").itemIDs = new[] { 0, 2, 99 };
		InvEquipment equipment = Add<InvEquipment>("/Player");
		Add<InvAttachmentPoint>("/Player/RightHand").slot = InvBaseItem.Slot.Weapon;
		Add<InvAttachmentPoint>("/Player/LeftHand").slot = InvBaseItem.Slot.Shield;
		UIItemStorage storage = Add<UIItemStorage>("/UI Root/Storage");
		// Storage slot 0 holds the Axe, database entry 1, and slot 1 stays empty.
		storage.items[0] = new InvGameItem(1, database.items[1]);
		for (int i = 0; i < 2; i++)
		{
			UIStorageSlot slot = Add<UIStorageSlot>("/UI Root/Storage/Slot" + i);
			slot.storage = storage;
			slot.slot = i;
			Widgets(slot, "/UI Root/Storage/Slot" + i);
		}
		// Each kind gets one slot named after the enum, such as "/UI Root/Equipment/Weapon".
		foreach (InvBaseItem.Slot kind in new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield })
		{
			UIEquipmentSlot slot = Add<UIEquipmentSlot>("/UI Root/Equipment/" + kind);
			slot.equipment = equipment;
			slot.slot = kind;
			Widgets(slot, "/UI Root/Equipment/" + kind);
		}
		Add<EquipRandomItem>("/UI Root/RandomItem").equipment = equipment;

		UIManager ui = Add<UIManager>("/UI Root");
		ui.jpnFont = new UIFont { name = "Japanese" };
		ui.korFont = new UIFont { name = "Korean" };
		Add<FPSDisplay>("/UI Root/FPS");
		Button("/UI Root/Heart", ui, "OnClickHeart");
		Node("/UI Root/Menu/Battle");
		Add<UILabel>("/UI Root/Menu/Store").text = "Store";
		// Store starts inactive, and UIManager.ShowMenu(GameMenu.Store) turns it on. Battle has no
		// component, and ShowMenu turns it off at that point.
		Node("/UI Root/Menu/Store").SetActive(false);

		Inventory inventory = Add<Inventory>("/UI Root/Inventory");
		Button("/UI Root/Inventory/Expand", inventory, "OnClickExpand");
		// Each item is a Clone, so levelling the inventory's Sword leaves the ItemData entry
		// unchanged. AddItem stacks both Iron Ores in one slot, giving Sword x1, Fire Essence x1,
		// Iron Ore x2 and Upgrade Stone x1.
		inventory.AddItem(Singleton<ItemData>.Instance.GetItem(ItemID.Sword).Clone());
		foreach (ItemID id in new[] { ItemID.FireEssence, ItemID.IronOre, ItemID.IronOre, ItemID.UpgradeStone })
			inventory.AddItem(Singleton<ItemData>.Instance.GetItem(id).Clone());

		ProductItem product = Add<ProductItem>("/UI Root/Product");
		product.itemID = ItemID.IronOre;
		Widgets(product, "/UI Root/Product");
		// Widgets runs first and fills only the UILabel and UISprite fields. The two UIButton
		// fields get their buttons here.
		product.getButton = Button("/UI Root/Product/get", product, "OnClickGet");
		product.upgradeButton = Button("/UI Root/Product/updgrade", product, "OnClickUpgrade");

		for (int i = 0; i < 5; i++)
		{
			CharacterButton character = Add<CharacterButton>("/UI Root/Characters/Slot" + i);
			character.slotIndex = i;
			Widgets(character, "/UI Root/Characters/Slot" + i);
		}
		// UpgradeButton's level starts at 1, so the first upgrade costs 100 gold, which the
		// player's 500 covers.
		Widgets(Add<UpgradeButton>("/UI Root/Upgrade"), "/UI Root/Upgrade");
		UnitItem knight = Add<UnitItem>("/UI Root/Units/Knight");
		knight.power = 10;
		knight.price = 300;
		// UnitItem keeps the button's GameObject rather than the UIButton. Its Start also calls
		// Util.AddClickEvent with the same method.
		knight.buyButton = Button("/UI Root/Units/Knight/Buy", knight, "OnClickBuy").gameObject;

		// There is one button per skill in UserData. UIManager.Start pairs buttons and skills by
		// index, so this count must not exceed the user's skill count.
		ui.skillItems = new SkillItemButton[2];
		for (int i = 0; i < 2; i++)
		{
			string path = "/UI Root/Skills/Skill" + i;
			SkillItemButton skill = ui.skillItems[i] = Add<SkillItemButton>(path);
			// This UIButton sits on the skill's own object, beside the one that Button puts on its
			// buttonLabel child.
			Add<UIButton>(path);
			Widgets(skill, path);
			Button(path + "/buttonLabel", skill, "OnClickUpgrade");
		}
		ui.skillSlot = Add<UILabel>("/UI Root/SkillSlot");

		PvPItemButton pvp = Add<PvPItemButton>("/UI Root/PvP/PVP5");
		pvp.pvpType = PvPType.PVP5;
		pvp.button = Button("/UI Root/PvP/PVP5", pvp, "OnClickMatch");
		Widgets(pvp, "/UI Root/PvP/PVP5");
		ui.pvpContainer = Node("/UI Root/PvP/Container");
		ui.opponentName = Add<UILabel>("/UI Root/PvP/Container/Opponent");
		// The container starts hidden, and UIManager.ShowPvPContainer shows it once an opponent is
		// found.
		ui.pvpContainer.SetActive(false);

		PopupUpgrade upgrade = Popup<PopupUpgrade>("PopupUpgrade");
		string popup = "/UI Root/Popup/PopupUpgrade/Popup";
		upgrade.addButton = Button(popup + "/addButton", upgrade, "OnClickAdd");
		upgrade.subButton = Button(popup + "/subButton", upgrade, "OnClickSub");
		upgrade.closeButton = Button(popup + "/closeButton", upgrade, "Close");
		Button(popup + "/Upgrade", upgrade, "OnClickUpgrade");
		PurchasePopup2 purchase2 = Popup<PurchasePopup2>("PopupPurchase2");
		Button("/UI Root/Popup/PopupPurchase2/Popup/Purchase", purchase2, "OnClickPurchase");
		Button("/UI Root/Popup/PopupPurchase2/Popup/Close", purchase2, "OnClickClose");
		PurchasePopup3 purchase3 = Popup<PurchasePopup3>("PopupPurchase3");
		Button("/UI Root/Popup/PopupPurchase3/Popup/storeButton", purchase3, "OnClickStore");
		Button("/UI Root/Popup/PopupPurchase3/Popup/Close", purchase3, "OnClickClose");
		ConfirmPopup confirm = Popup<ConfirmPopup>("ConfirmPopup");
		Button("/UI Root/Popup/ConfirmPopup/Popup/Confirm", confirm, "OnClickConfirm");
		Button("/UI Root/Popup/ConfirmPopup/Popup/Close", confirm, "OnClickClose");

		// PopupSystem sits at the root, outside "/UI Root", and its own object is added to
		// Resources as the "Prefabs/UI/PopupSystem" prefab.
		PopupSystem system = Add<PopupSystem>("/PopupSystem");
		Widgets(system, "/PopupSystem");
		Resources.Add("Prefabs/UI/PopupSystem", system.gameObject);
	}

	// Real time a frame takes, so that requests to the server can answer.
	public static int frameMilliseconds = 10;

	// Frames of 0.1 s.
	public static void Run(float seconds)
	{
		// seconds is rounded to tenths, with at least one frame. 3 s gives 30 frames, and 0.04 s
		// rounds to 0 but still gives 1. Math.Round sends halves to even, so 0.25 s gives 2.
		for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 10)); i++)
		{
			Host.Frame(0.1f);
			// Program raises this sleep to 100 ms.
			Thread.Sleep(frameMilliseconds);
		}
	}

	public static void Tap(string path)
	{
		// The 0.1 s frame after the tap lets the handlers' effects show before any Print.
		UICamera.Tap(GameObject.Find(path));
		Run(0.1f);
	}

	// The texts of the active labels by path, what OnGUI drew, and the player's data that no
	// label shows.
	public static void Print()
	{
		DataManager data = Singleton<DataManager>.Instance;
		UserData user = data.userData;
		// units lists every owned unit's power, including units beyond the open slots. items lists
		// only the slots that hold an item.
		Console.WriteLine(string.Format("Player: jewel {0}, gold {1}, heart {2}; {3} slots, units {4}; items {5}", data.GetAsset(AssetType.Jewel), data.GetAsset(AssetType.Gold), data.GetAsset(AssetType.Heart),
			user.slotCount, string.Join(" ", user.units), string.Join(", ", SingletonMono<Inventory>.Instance.slots.FindAll(s => s.item != null).ConvertAll(s => s.item.name + " lv " + s.item.level + " x" + s.count))));
		// Labels with empty text or an inactive parent are skipped. Line breaks become spaces, so
		// each label takes one output line.
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			if (label.gameObject.activeInHierarchy && label.text != "")
				Console.WriteLine(PathOf(label.transform) + ": " + label.text.Replace("\r\n", " "));
		foreach (string text in GUI.labels)
			Console.WriteLine("GUI: " + text);
	}

	static string PathOf(Transform t)
	{
		// Walks up to the root, so a label named "label" under "/UI Root/Upgrade" prints as "/UI
		// Root/Upgrade/label", the same form Node and Tap take.
		return (t.parent == null ? "" : PathOf(t.parent)) + "/" + t.name;
	}
}
