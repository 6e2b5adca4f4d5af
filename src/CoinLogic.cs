using UnityEngine;

/// <summary>
/// Logic of a coin.
/// </summary>
public class CoinLogic : MonoBehaviour {

	/// <summary>
	/// Sends a new coin out from its spawn point by the offset.
	/// </summary>
	/// <param name="offset">How far from the spawn point the coin lands.</param>
	public void JustSpawned (Vector3 offset) {
		transform.position = transform.position + offset;
	}
}
