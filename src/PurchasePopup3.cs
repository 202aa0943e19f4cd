/*
 * Out-of-jewels prompt. The close button raises closePopupEvent and then confirmPopupEvent(false).
 * The store button raises only confirmPopupEvent(true), then closes every popup and opens the
 * Store menu.
 */
using UnityEngine;

public class PurchasePopup3 : MonoBehaviour 
{
	public static event CloseEventHandler closePopupEvent;
	public static event ConfirmEventHandler confirmPopupEvent;

	public UILabel content;
	public UILabel storeButton;

	// Use this for initialization
	void Start () 
	{
		// The texts are set once in Start, not each time ShowPopup runs.
		content.text = Locale.Text("You have not enough jewel.\r\nDo you want to get more?");
		storeButton.text = Locale.Text("Enter Shop");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ShowPopup()
	{
		GameObject popup = GameObject.Find("/UI Root/Popup/PopupPurchase3/Popup");
		UIManager.Instance.PopupAnimation(popup, PopupAnimationType.Open, 0.05f);
	}

	public void OnClickClose()
	{
		GameObject popup = GameObject.Find("/UI Root/Popup/PopupPurchase3/Popup");
		UIManager.Instance.PopupAnimation(popup, PopupAnimationType.Close);

		if (closePopupEvent != null)
		{
			closePopupEvent();
		}

		if (confirmPopupEvent != null)
		{
			confirmPopupEvent(false);
		}
	}

	public void OnClickStore()
	{
		GameObject popup = GameObject.Find("/UI Root/Popup/PopupPurchase3/Popup");
		UIManager.Instance.PopupAnimation(popup, PopupAnimationType.Close);
		
		if (confirmPopupEvent != null)
		{
			confirmPopupEvent(true);
		}

		// Listeners have already been told true before every popup closes here.
		UIManager.Instance.AllPopupClose();
		UIManager.Instance.ShowMenu(GameMenu.Store);
	}
}
