using UnityEngine;

/// <summary>
/// A traffic car: it drives to target at a steady speed and, once there, on to the next of the
/// Point_car standing at it, so it follows the chain of points.
/// </summary>
public class Ai_Car : MonoBehaviour
{
	public Res_Car res_Car;
	public int i;
	public Vector3 target;

	void FixedUpdate()
	{
		Vector3 direction = target - transform.position;
		direction.y = 0;
		if (direction.magnitude < 1f) {
			foreach (Point_car point in FindObjectsOfType<Point_car> ()) {
				if (Vector3.Distance (new Vector3 (point.transform.position.x, target.y, point.transform.position.z), target) < 1f) {
					target = new Vector3 (point.next.transform.position.x, target.y, point.next.transform.position.z);
					break;
				}
			}
			return;
		}
		transform.rotation = Quaternion.LookRotation (direction);
		transform.Translate (Vector3.forward * 8f * Time.deltaTime);
	}
}
