/*
 * Moves a CharacterController: the horizontal axis turns at 90 degrees per second, vertical drives
 * at 5 units per second, and space jumps while grounded.
 */
using UnityEngine;

public class movetest : MonoBehaviour {
	private float vSpeed = 0;
	private float speed = 5.0F;
	private float turnSpeed = 90.0F;
	private float jumpSpeed = 8.0F;
	private float gravity = 9.8F;
	
	void Update ()
	{
		
		transform.Rotate(0, Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime, 0);
		Vector3 forward = transform.forward * Input.GetAxis("Vertical") * speed;
		
		CharacterController controller = GetComponent<CharacterController>();
		if (controller.isGrounded)
		{	
			vSpeed = 0;
			if (Input.GetKeyDown("space")) {
				vSpeed = jumpSpeed;
			}
		}
		
		// Gravity applies even when grounded, so Move pushes down and keeps isGrounded true.
		vSpeed -= gravity * Time.deltaTime;
		forward.y=vSpeed;
		controller.Move(forward * Time.deltaTime);
	}
}
