using UnityEngine;

public class postranslate : MonoBehaviour {
	private Vector3 original;
	public Transform point;
	public float mapDiast;
	private Vector3 Direction;
	// Use this for initialization
	void Start () {
		original = gameObject.transform.position;
	
	}
	
	// Update is called once per frame
	void Update () {
		Direction = original - point.position ;
		// Within 270 units the object stays at its start; farther away it is placed 200 units from
		// point in the same direction.
		if (Direction.magnitude < 270) {
			transform.position = original;
		}
		else {
			Direction.Normalize();
			transform.position = point.position + Direction * 200;
		}

	}
}
