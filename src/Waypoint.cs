using UnityEngine;

/// <summary>
/// A node of the walkers' paths: AI walks on to one of possibleNodes and pauses at an action node.
/// </summary>
public class Waypoint : MonoBehaviour
{
	public bool actionNode;
	public GameObject[] possibleNodes;
}
