using UnityEngine;

/// <summary>
/// Marker object whose renderer is hidden at start, so it exists only as a position.
/// </summary>
public class Point : MonoBehaviour
{

	// Use this for initialization
	void Start () {
		GetComponent<Renderer> ().enabled = false;
	}
	

}
