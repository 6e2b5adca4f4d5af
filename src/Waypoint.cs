using UnityEngine;

/// <summary>
/// A point of the race path; ids rise along a lap.
/// </summary>
public class Waypoint : MonoBehaviour {

	public int id;
}
