using UnityEngine;

/// <summary>
/// The system message that Util.ShowPopup puts under "/UI Root".
/// </summary>
public class PopupSystem : MonoBehaviour
{
	public UILabel title;
	public UILabel description;

	public void ShowPopup(SystemPopupType type, string description)
	{
		title.text = Locale.Text(type.ToString());
		this.description.text = description;
	}
}
