/*
 * Moves the on-foot character with CharacterController, using the cross-platform axes and W, A, S
 * and D, only while Control's by_auto_btn is inactive. The axes are copied into joy on each
 * physics step. Forward and backward speed scale with the square of the vertical axis, turning
 * scales with the square of the horizontal axis, and the matching animation is played.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Move_player : MonoBehaviour
{
	private CharacterController controller;
	private Animator animator;
	public Control control;
	public float speedMove = 0.1f;
	public float speedRotation = 3f;
	public Joy joy;
	private float speed = 5.0F;
	private float turnSpeed = 90.0F;
	private float jumpSpeed = 8.0F;
	private float gravity = 9.8F;
	private float vSpeed;
	public Vector2 pos;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		controller = GetComponent<CharacterController> ();
	}

	void FixedUpdate(){
		pos.x=CrossPlatformInputManager.GetAxis ("Horizontal");
		pos.y=CrossPlatformInputManager.GetAxis ("Vertical");
		joy.x = pos.x;
		joy.y = pos.y;
		if (control.by_auto_btn.activeSelf == false) {
			if (controller.isGrounded) {
				vSpeed = 0;
			}
			// Idle1 plays only when both axes are exactly zero.
			if (joy.x == 0 && joy.y == 0) {
				animator.Play ("Idle1");
			}
			if (joy.y > 0.5) {
				// For example, joy.y of 0.8 gives 5 times 0.64, which is 3.2 units per second
				// forward; at or below 0.5 there is no forward motion.
				Vector3 moveDirection = transform.forward * speed * joy.y* joy.y;
				// vSpeed is reset while grounded (above), so the downward pull grows only in a
				// fall.
				vSpeed -= gravity * Time.deltaTime;
				moveDirection.y = vSpeed;
				controller.Move(moveDirection * Time.deltaTime);
				animator.Play ("Walk1");
			} else if (joy.y < -0.5) {
				// Squaring removes the sign, so multiplying by -1 restores backward motion.
				Vector3 moveDirection = transform.forward * speed* joy.y* joy.y*(-1.0f);
				vSpeed -= gravity * Time.deltaTime;
				moveDirection.y = vSpeed;
				controller.Move(moveDirection * Time.deltaTime);
				animator.Play ("Walk1");
			} 
			// While backing up, the steering is mirrored: x below -0.25 adds positive yaw here but
			// negative yaw when not backing. With speedRotation 3 and x of -0.5, that is 0.75
			// degrees per step.
			if (joy.y < -0.25) {
				if (joy.x < -0.25) {
					transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y + speedRotation*joy.x * joy.x, 0);
					animator.Play ("Walk1");
				} else if (joy.x > 0.25) {
					transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y + speedRotation*joy.x * joy.x*(-1.0f), 0);
					animator.Play ("Walk1");
				}
			} else if (joy.x < -0.25) {
				transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y + speedRotation*joy.x * joy.x*(-1.0f), 0);
				animator.Play ("Walk1");
			} else if (joy.x > 0.25) {
				transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y + speedRotation*joy.x * joy.x, 0);
				animator.Play ("Walk1");
			}
			// Keyboard movement adds to any joystick movement in the same step, at the full speed
			// of 5.
			if (Input.GetKey (KeyCode.W)) {
				Vector3 moveDirection = transform.forward * speed;
				vSpeed -= gravity * Time.deltaTime;
				moveDirection.y = vSpeed;
				controller.Move(moveDirection * Time.deltaTime);
				animator.Play ("Walk1");
			}
			if (Input.GetKey (KeyCode.S)) {
				Vector3 moveDirection = transform.forward * speed*(-1.0f);
				vSpeed -= gravity * Time.deltaTime;
				moveDirection.y = vSpeed;
				controller.Move(moveDirection * Time.deltaTime);
				animator.Play ("Walk1");
			}
			if (Input.GetKey (KeyCode.A)) {
				transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y + speedRotation*(-1.0f), 0);
				animator.Play ("Walk1");
			}
			if (Input.GetKey (KeyCode.D)) {
				transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y + speedRotation, 0);
				animator.Play ("Walk1");
			}
		}
	}

}
