// Stand-in for the car-physics asset's two classes that the game uses: the car controller and its
// touch pedal. Fields only; the asset's driving physics is not rebuilt, so the car does not drive.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public float maxspeed;
	public float steeringWheelMaximumsteerAngle;
	public float acceleration;
}

public class RCCUIController : MonoBehaviour
{
	public bool pressing;
}
