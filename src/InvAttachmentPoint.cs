using UnityEngine;

/// <summary>
/// This script is an example of how to visually attach an object to a bone.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	// Currently attached prefab
	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to the bone.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Attaching the same prefab again keeps the existing child instead of making a new one.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// Any new prefab, null included, first removes the current child.
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Object.Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform c = mChild.transform;
				c.parent = t;
				// Resets the local transform so the child sits exactly on the bone at unit scale.
				c.localPosition = Vector3.zero;
				c.localRotation = Quaternion.identity;
				c.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
