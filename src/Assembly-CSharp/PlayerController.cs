/*
 * Moves the player with a steady forward force and touch steering. Update spins the model and
 * records how far a single touch has moved sideways since it began. FixedUpdate applies the
 * forward force, plus a fixed sideways velocity change whose direction comes from the sign of that
 * drag.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	private void Start()
	{
		this.rb = base.GetComponent<Rigidbody>();
	}

	private void Update()
	{
		base.transform.Rotate(0f, this.rotSpeed, 0f);
		// Zero or several touches leave moveSpeed as it was.
		if (Input.touchCount == 1)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began)
			{
				this.touchStartPos = touch.position;
			}
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				this.touchMove = touch.position;
				// Only the sign is used later, so a 5-pixel drag and a 200-pixel drag to the right
				// give the same push.
				this.moveSpeed = this.touchMove.x - this.touchStartPos.x;
			}
			if (touch.phase == TouchPhase.Ended)
			{
				// Without this reset the last drag direction would keep pushing after the finger
				// lifts.
				this.moveSpeed = 0f;
			}
		}
	}

	private void FixedUpdate()
	{
		this.rb.AddForce(0f, 0f, this.forwardForce * Time.deltaTime);
		if (this.moveSpeed > 0f)
		{
			// VelocityChange ignores mass: at 38 with a 0.02 s step, this adds 0.76 units/s each
			// step.
			this.rb.AddForce(this.sidewaysForce * Time.deltaTime, 0f, 0f, ForceMode.VelocityChange);
		}
		if (this.moveSpeed < 0f)
		{
			this.rb.AddForce(-this.sidewaysForce * Time.deltaTime, 0f, 0f, ForceMode.VelocityChange);
		}
	}

	public float forwardForce = 700f;

	public float sidewaysForce = 38f;

	public float rotSpeed = 3f;

	public float moveSensitivity = 5f;

	private Rigidbody rb;

	private Vector2 touchStartPos;

	private Vector2 touchMove;

	private float moveSpeed;

	private Vector3 moveDirection;
}
