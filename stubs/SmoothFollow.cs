// Stand-in for the camera-follow script of the engine maker's standard assets: each LateUpdate the
// camera moves behind and above its target and looks at it.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;

	void LateUpdate()
	{
		if (!target)
			return;
		var behind = target.forward;
		behind.y = 0;
		transform.position = target.position - behind.normalized * distance + Vector3.up * height;
		transform.LookAt(target);
	}
}
