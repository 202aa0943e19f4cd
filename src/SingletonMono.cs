using UnityEngine;

/// <summary>
/// The one component of type T in the scene, found on first use.
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			// A destroyed instance compares equal to null, so a new scene's component is found.
			if (instance == null)
				instance = FindObjectOfType<T>();
			return instance;
		}
	}
}
