/*
 * Completes the level when an obstacle stays in this trigger. After 6 seconds it checks whether
 * the player died, and if not, shows the completion UI a second later.
 */
using UnityEngine;

public class EndTrigger : MonoBehaviour
{
	private void Start()
	{
		PlayerCollision.Die += this.StopComplete;
	}

	private void OnTriggerStay(Collider col)
	{
		if (col.CompareTag("obstacle"))
		{
			// OnTriggerStay fires every physics step, so each step queues another WaitaBit.
			base.Invoke("WaitaBit", 6f);
		}
	}

	private void WaitaBit()
	{
		if (!this.playerDie)
		{
			base.Invoke("CompleteLevel", 1f);
		}
	}

	private void CompleteLevel()
	{
		this.completeLevelUI.SetActive(true);
	}

	public void StopComplete()
	{
		this.playerDie = true;
		// Unsubscribing here means a later death cannot reach this object again.
		PlayerCollision.Die -= this.StopComplete;
	}

	public GameObject completeLevelUI;

	private bool playerDie;
}
