using UnityEngine;

/// <summary>
/// A bullet on the field.
/// </summary>
public class Bullet : MonoBehaviour
{
	public Vector3 GetCurPos()
	{
		return transform.position;
	}
}
