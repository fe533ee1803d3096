using UnityEngine;

/// <summary>
/// The camera rig that Control points at a view. With Switch on it eases after the target (the
/// chase views); with Switch off it takes the target's position and rotation at once.
/// </summary>
public class Cam : MonoBehaviour
{
	public Transform target;
	public bool Switch;

	void LateUpdate()
	{
		if (Switch) {
			transform.position = Vector3.Lerp (transform.position, target.position, 5f * Time.deltaTime);
			transform.rotation = Quaternion.Slerp (transform.rotation, target.rotation, 5f * Time.deltaTime);
		} else {
			transform.position = target.position;
			transform.rotation = target.rotation;
		}
	}
}
