using UnityEngine;

/// <summary>
/// A unit on the field.
/// </summary>
public class Unit : MonoBehaviour
{
	public Vector3 GetCurPos()
	{
		return transform.position;
	}
}
