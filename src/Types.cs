public delegate void ConfirmEventHandler(bool confirm);
public delegate void CloseEventHandler();
public delegate void OpponentFoundEventHandler(UserData opponent);

public enum PopupAnimationType { Open, Close }

public enum PopupType { Purchase2, Purchase3 }

// The message of each is in ConfirmPopup.
public enum ConfirmPopupType { ConfirmUpgrade, InventoryIsFull, NotEnoughBattleDelay, NotEnoughBattlePower, NotEnoughUnitCount1, NotEnoughUnitCount2, NotFoundOpponent }

// The menus under "/UI Root/Menu", by name.
public enum GameMenu { Store }

// UI is Unity's own UI layer.
public enum LayerType { UI = 5, Popup = 8 }

// The order of UserData.assets.
public enum AssetType { Jewel, Gold, Heart }

public enum AssetGainReason { ChangeInStore }

public enum DictStringType { BuyNotEnoughGold, BuyNotEnoughHeart }

// The number is the count of units each side needs.
public enum PvPType { PVP5 }

public enum UnitTeam { Enemy }

public enum SystemOS { iOS, Android }

public enum GamePrefabType { Tile, Unit, CombatText, Bullet, Effect, UI }

public enum SystemPopupType { Notice }

public enum ItemID { Sword, FireEssence, IronOre, UpgradeStone }
