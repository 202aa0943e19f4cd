using UnityEngine;

/// <summary>
/// The popup at the end of a battle.
/// </summary>
public class GameOverPopup : MonoBehaviour
{
	// 포커스를 잃으면 위에 뜬 팝업이 탭을 받는다.
	public void SetFocus(bool focus)
	{
		Util.SetLayer(transform, focus ? LayerType.Popup : LayerType.UI);
	}
}
