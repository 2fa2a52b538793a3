/*
 * Ends the game when the player stays in this trigger. Six seconds later, unless the Die event has
 * fired, it activates the missile, and it shows the final panel ten seconds after that.
 */
using UnityEngine;

public class FinalTrigger : MonoBehaviour
{
	private void Start()
	{
		PlayerCollision.Die += this.StopComplete;
	}

	private void OnTriggerStay(Collider col)
	{
		if (col.CompareTag("Player"))
		{
			// This fires every physics step while the player is inside, so each step queues
			// another WaitaBit call.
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
		this.missile.SetActive(true);
		// The final panel appears 17 seconds after the first call: 6, then 1, then 10.
		base.Invoke("Ending", 10f);
	}

	private void Ending()
	{
		this.finalPanel.SetActive(true);
	}

	public void StopComplete()
	{
		this.playerDie = true;
		PlayerCollision.Die -= this.StopComplete;
	}

	public GameObject missile;

	public GameObject finalPanel;

	private bool playerDie;
}
