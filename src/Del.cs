using UnityEngine;

/// <summary>
/// Removes its object after just over 100 fixed steps; at the default 0.02 s step that is about 2
/// s.
/// </summary>
public class Del : MonoBehaviour
{
	int t;
	// Use this for initialization
	void Start () {
		t = 0;
	}
	
	void FixedUpdate () {
		t = t + 1;
		if (t > 100)
			Destroy (gameObject);
	}
}
