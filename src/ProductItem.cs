/*
 * Shows a producible item with a timed collect button. The time of the last collection is saved in
 * PlayerPrefs under the item ID's name, and Init enables Get only when nothing is saved. While Get
 * is disabled, Update shows the remaining time until it reaches zero and then enables Get again.
 * OnClickGet adds one copy of the item and restarts the timer.
 */
using UnityEngine;

public class ProductItem : MonoBehaviour 
{
	public ItemID itemID;
	public UILabel title;
	public UISprite icon;
	public UILabel descript;
	public UIButton upgradeButton;
	public UILabel updgrade;
	public UILabel get;
	public UIButton getButton;

	bool isInited;
	int level = 1;
	
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isInited && !getButton.isEnabled)
		{
			string makeTime = PlayerPrefs.GetString(itemID.ToString());
			// GetProduceTimeMin returns 60, so the period is 3600 seconds from the saved time.
			if(Util.GetRemainSec24(makeTime, GetProduceTimeMin() * 60) > 0)
			{
				get.text = Util.GetDiffTime24(makeTime, GetProduceTimeMin() * 60);
			}
			else
			{
				getButton.isEnabled = true;
				get.text = Locale.Text("Get");
			}
		}
	}

	public void Init()
	{
		string makeTime = PlayerPrefs.GetString(itemID.ToString());
		// A saved time disables the button even if it has already expired; the next Update then
		// re-enables it.
		if(makeTime == string.Empty)
			getButton.isEnabled = true;
		else
			getButton.isEnabled = false;

		ItemInfo info = Singleton<ItemData>.Instance.GetItem(itemID);
		title.text = string.Format("{0} {1}(lv {2})", 
		                           info.GetItemName(), Locale.Text("Produce"), level);
		icon.spriteName = info.sprite;
		get.text = Locale.Text("Get");
		descript.text = string.Format(Locale.Text("It will be produced every {0} minutes."),
		                              GetProduceTimeMin());
		isInited = true;
	}

	public void OnClickUpgrade()
	{
	}

	public void OnClickGet()
	{
		ItemInfo info = Singleton<ItemData>.Instance.GetItem(itemID);

		SingletonMono<Inventory>.Instance.AddItem(info.Clone());

		getButton.isEnabled = false;
		PlayerPrefs.SetString(itemID.ToString(), Util.Now24());
	}

	int GetProduceTimeMin()
	{
		return 60;
	}
}
