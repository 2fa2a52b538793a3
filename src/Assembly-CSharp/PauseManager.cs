/*
 * Pauses the game by setting the time scale to 0, and resumes it by setting it back to 1.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour
{
	public void PauseGame()
	{
		Time.timeScale = 0f;
	}

	public void ResumeGame()
	{
		Time.timeScale = 1f;
	}
}
