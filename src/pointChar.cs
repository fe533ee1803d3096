using UnityEngine;

public class pointChar : MonoBehaviour {
	private Transform parent;

	// Use this for initialization
	void Start () {
		parent = GameObject.Find("player_detected").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Follows player_detected on X and Z only, keeping its own height.
		gameObject.transform.position = new Vector3(parent.position.x,gameObject.transform.position.y,parent.position.z);
	}
}
