/*
 * Moves this object up or down at moveSpeed units per second. Entering a trigger tagged Bounce
 * flips its direction, so it shuttles between Bounce markers.
 */
using UnityEngine;

public class GroundMoveV : MonoBehaviour
{
	private void Update()
	{
		if (this.moveDown)
		{
			Vector3 position = base.transform.position;
			// Scaling by Time.deltaTime keeps the speed independent of frame rate: at speed 6 and
			// 60 fps, each frame moves 0.1 units.
			position.y -= this.moveSpeed * Time.deltaTime;
			base.transform.position = position;
			return;
		}
		Vector3 position2 = base.transform.position;
		position2.y += this.moveSpeed * Time.deltaTime;
		base.transform.position = position2;
	}

	private void OnTriggerEnter(Collider target)
	{
		if (target.tag == "Bounce")
		{
			this.moveDown = !this.moveDown;
		}
	}

	public float moveSpeed = 6f;

	[SerializeField]
	private bool moveDown;
}
