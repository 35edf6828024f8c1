using UnityEngine;

/// <summary>
/// Runs in edit mode, so the object snaps to its target in the Scene view too.
/// </summary>
[ExecuteInEditMode]
public class Follow : MonoBehaviour {

    public Transform toFollow;
	public Vector3 offset = Vector3.zero;

	public bool followX = true;
	public bool followY = true;
	public bool followZ = true;
	public bool followRotation = true;

	void OnEnable()
	{
		LateUpdate ();
	}

	void OnDisable()
	{
		LateUpdate ();
	}

	void LateUpdate(){
        if (toFollow == null)
            return;

		// The offset is expressed in the parent's space, so it scales and rotates with the parent;
		// at the scene root it is taken in world space.
		var result = toFollow.position + (transform.parent ? transform.parent.TransformVector(offset) : offset);

		// Axes that are not followed keep this object's current world coordinate.
		if (!followX)
			result.x = transform.position.x;
		if (!followY)
			result.y = transform.position.y;
		if (!followZ)
			result.z = transform.position.z;


		transform.position = result;

		if (followRotation) {
			transform.rotation = toFollow.rotation;
		}
	}
}
