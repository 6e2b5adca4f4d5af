using UnityEngine;

/// <summary>
/// Game manager: holds the race's racers and pauses the game.
/// </summary>
public class GameManager : MonoBehaviour {

	/// <summary>
	/// The race's racers, set in the scene; each one's RacerID is its index here.
	/// </summary>
	public Racer[] players;

	public Racer[] Players {
		get {
			return players;
		}
	}

	/// <summary>
	/// Pauses the game.
	/// </summary>
	public void PauseGame () {
		Time.timeScale = 0.0f;
	}
}
