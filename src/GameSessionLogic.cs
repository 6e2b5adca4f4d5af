using UnityEngine;

/// <summary>
/// The player's settings for the session.
/// </summary>
public class GameSessionLogic : MonoBehaviour {

	bool tiltOn;
	bool permaAcceleration;

	/// <summary>
	/// Steering by tilting the device instead of the left/right buttons.
	/// </summary>
	public bool TiltOn {
		get {
			return tiltOn;
		}
		set {
			tiltOn = value;
		}
	}

	/// <summary>
	/// Full throttle unless braking.
	/// </summary>
	public bool PermaAcceleration {
		get {
			return permaAcceleration;
		}
		set {
			permaAcceleration = value;
		}
	}
}
