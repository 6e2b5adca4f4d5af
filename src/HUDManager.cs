using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Race HUD: on-screen buttons, settings screen, race time, place and results.
/// </summary>
public class HUDManager : MonoBehaviour {

	//On-screen buttons
	public VirtualBttn vLeft;
	public VirtualBttn vRight;
	public VirtualBttn vGo;
	public VirtualBttn vBrake;
	public RectTransform vItem;

	public GameObject SettingsScreen;

	//Labels
	public Text timeText;
	public Text positionText;
	public Text resultsText;

	public AudioSource cancelSound;

	/// <summary>
	/// Plays the cancel sound.
	/// </summary>
	public void PlayCancelSound () {
		cancelSound.Play();
	}

	/// <summary>
	/// Shows the race time.
	/// </summary>
	/// <param name="seconds">Race time in seconds.</param>
	public void RefreshTime (float seconds) {
		timeText.text = FormatTime((int)(seconds * 100.0f));
	}

	/// <summary>
	/// Shows the player's place.
	/// </summary>
	/// <param name="index">0-based place.</param>
	public void RefreshPosition (int index) {
		positionText.text = (index + 1).ToString();
	}

	/// <summary>
	/// Shows the results, one line a racer in the given order.
	/// </summary>
	/// <param name="results">[0]racerID, [1]coins, [2]time in hundredths.</param>
	/// <param name="pcID">The player's id.</param>
	public void ShowResutls (int[][] results, int pcID) {
		string[] lines = new string[results.Length];
		for (int i = 0; i < results.Length; i++) {
			lines[i] = string.Format("{0}. Racer {1} {2} {3} coins{4}", i + 1, results[i][0], FormatTime(results[i][2]), results[i][1], results[i][0] == pcID ? " (you)" : "");
		}
		resultsText.text = string.Join("\n", lines);
	}

	/// <summary>
	/// Formats a time in hundredths of a second as m:ss.ff.
	/// </summary>
	string FormatTime (int hundredths) {
		return string.Format("{0}:{1:00}.{2:00}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
	}
}
