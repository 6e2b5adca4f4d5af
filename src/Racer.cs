using UnityEngine;

/// <summary>
/// A racer of the race, the player's or the computer's.
/// </summary>
public class Racer : MonoBehaviour {

	/// <summary>
	/// The waypoint the racer drives to next.
	/// </summary>
	public Waypoint targetWaypoint;

	int racerID; //Index in GameManager.Players
	bool notFollowingPath;
	bool finishedRace;
	int lastWaypoint; //Id of a lap's last waypoint
	int coinsHeld;

	/// <summary>
	/// The racer's index in GameManager.Players.
	/// </summary>
	public int RacerID {
		get {
			return racerID;
		}
		set {
			racerID = value;
		}
	}

	/// <summary>
	/// True while the racer is off the path, so it can't overtake in the standings.
	/// </summary>
	public bool NotFollowingPath {
		get {
			return notFollowingPath;
		}
		set {
			notFollowingPath = value;
		}
	}

	/// <summary>
	/// The racer's position in the world.
	/// </summary>
	public Vector3 RealPosition {
		get {
			return transform.position;
		}
	}

	/// <summary>
	/// Set by RaceManager once the racer has a finish time.
	/// </summary>
	public bool FinishedRace {
		get {
			return finishedRace;
		}
		set {
			finishedRace = value;
		}
	}

	/// <summary>
	/// The id of the last waypoint of a lap.
	/// </summary>
	public int LastWaypoint {
		get {
			return lastWaypoint;
		}
		set {
			lastWaypoint = value;
		}
	}

	/// <summary>
	/// The coins the racer holds.
	/// </summary>
	public int CoinsHeld {
		get {
			return coinsHeld;
		}
		set {
			coinsHeld = value;
		}
	}
}
