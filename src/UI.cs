using UnityEngine;

/// <summary>
/// The touch button that Control handles. Mode 0 (Control.Update) makes the collider that a new
/// touch begins on the button, not yet pressed; mode 1 (Control.LateUpdate) presses it (butt 1)
/// when the touch ends on that same collider.
/// </summary>
public static class UI
{
	public static string button;
	public static int butt;

	public static void ButtonPick(Camera cam, int mode)
	{
		foreach (Touch touch in Input.touches) {
			RaycastHit hit;
			if (!Physics.Raycast (cam.ScreenPointToRay (new Vector3 (touch.position.x, touch.position.y, 0)), out hit)) {
				continue;
			}
			if (mode == 0 && touch.phase == TouchPhase.Began) {
				button = hit.collider.name;
				butt = 0;
			}
			if (mode == 1 && touch.phase == TouchPhase.Ended && hit.collider.name == button) {
				butt = 1;
			}
		}
	}
}
