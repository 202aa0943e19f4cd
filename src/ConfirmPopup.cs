using UnityEngine;

/// <summary>
/// A message with confirm and close; the listeners hear which one was tapped.
/// </summary>
public class ConfirmPopup : MonoBehaviour
{
	public static event ConfirmEventHandler confirmPopupEvent;
	public static event CloseEventHandler closePopupEvent;

	public UILabel content;

	// In the order of ConfirmPopupType.
	static readonly string[] messages =
	{
		"The item may not be upgraded.\r\nDo you want to try?",
		"Your inventory is full.",
		"You can battle again a little later.",
		"You need a battle power of 20 or more.",
		"You need 5 characters in your slots.",
		"You need more characters in your slots.",
		"No opponent was found.",
	};

	public void ShowPopup(ConfirmPopupType type)
	{
		content.text = Locale.Text(messages[(int)type]);
		UIManager.Instance.PopupAnimation(GameObject.Find("/UI Root/Popup/ConfirmPopup/Popup"), PopupAnimationType.Open);
	}

	public void OnClickConfirm()
	{
		Close(true);
	}

	public void OnClickClose()
	{
		Close(false);
	}

	// Taps go back to the UI; resuming the battle is left to the listeners.
	void Close(bool confirm)
	{
		UIManager.Instance.SetUICameraEventMask(LayerType.UI);
		UIManager.Instance.PopupAnimation(GameObject.Find("/UI Root/Popup/ConfirmPopup/Popup"), PopupAnimationType.Close);

		if (confirmPopupEvent != null)
			confirmPopupEvent(confirm);

		if (closePopupEvent != null)
			closePopupEvent();
	}
}
