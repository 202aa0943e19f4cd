using UnityEngine;

/// <summary>
/// Class responsible for handling weapon attachment points.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;
	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to this socket.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Attaching the current prefab again returns the existing child without re-creating it.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;
			// The old child is destroyed first; passing null only removes it.
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;

				Transform ct = mChild.transform;
				ct.parent = t;
				// Local values are reset after parenting so the child sits on the socket at unit
				// scale.
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
