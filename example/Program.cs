/*
 * Plays the engine's part: BuildScene fills the stub scene with the session, HUD, managers,
 * waypoints, racers and coin spawner, then Main sends Awake and Start to every object, draws the
 * spawner's gizmos and runs four frames. Each frame sets the clock and device input before Update
 * reaches the scripts, then prints the HUD's time and place, InputManager's axes and the time
 * scale. Scripts find one another through tags and components, so the whole scene is built before
 * any message is sent.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part on the stand-in in stubs/UnityEngine. It builds the objects a
/// race scene holds, sends them the engine's messages and feeds the device input.
/// </summary>
public static class Program {

	/// <summary>
	/// Builds the objects of a race scene and returns the one holding GameManager, InputManager and
	/// RaceManager.
	/// </summary>
	public static GameObject BuildScene () {
		GameObject session = new GameObject("GameSession");
		session.tag = "GameSession";
		session.AddComponent<GameSessionLogic>();

		GameObject hudObject = new GameObject("GameHUD");
		// Main finds the HUD through this tag.
		hudObject.tag = "GameHUD";
		HUDManager hud = hudObject.AddComponent<HUDManager>();
		hud.vLeft = UI<VirtualBttn>("Left");
		hud.vRight = UI<VirtualBttn>("Right");
		hud.vGo = UI<VirtualBttn>("Go");
		hud.vBrake = UI<VirtualBttn>("Brake");
		hud.vItem = UI<RectTransform>("Item");
		hud.SettingsScreen = UI<RectTransform>("Settings").gameObject;
		hud.SettingsScreen.SetActive(false);
		hud.timeText = UI<Text>("Time");
		hud.positionText = UI<Text>("Position");
		hud.resultsText = UI<Text>("Results");
		hud.cancelSound = hudObject.AddComponent<AudioSource>();

		GameObject core = new GameObject("GameManager");
		GameManager gameManager = core.AddComponent<GameManager>();
		core.AddComponent<InputManager>();
		core.AddComponent<RaceManager>();

		//Waypoints 0-3 ten units apart; the racers drive to waypoint 1 from 10, 8 and 6 units off
		Waypoint[] waypoints = new Waypoint[4];
		for (int i = 0; i < waypoints.Length; i++) {
			waypoints[i] = new GameObject("Waypoint " + i).AddComponent<Waypoint>();
			waypoints[i].id = i;
			waypoints[i].transform.position = new Vector3(0.0f, 0.0f, 10.0f * i);
		}
		gameManager.players = new Racer[3];
		for (int i = 0; i < gameManager.players.Length; i++) {
			GameObject racerObject = new GameObject("Racer " + i);
			// Racer 0 gets the player's CharacterController; the other two are plain Racers.
			Racer racer = i == 0 ? racerObject.AddComponent<CharacterController>() : racerObject.AddComponent<Racer>();
			racer.RacerID = i;
			// With four waypoints, a lap's last id is 3.
			racer.LastWaypoint = waypoints.Length - 1;
			racer.targetWaypoint = waypoints[1];
			racer.transform.position = new Vector3(0.0f, 0.0f, 2.0f * i);
			gameManager.players[i] = racer;
		}

		CoinsSpawner spawner = new GameObject("CoinsSpawner").AddComponent<CoinsSpawner>();
		spawner.coinObj = new GameObject[4];
		for (int i = 0; i < spawner.coinObj.Length; i++) {
			spawner.coinObj[i] = new GameObject("Coin" + i);
			spawner.coinObj[i].AddComponent<CoinLogic>();
		}
		spawner.fixedPositions = new Vector3[] { new Vector3(5.0f, 0.5f, 5.0f), new Vector3(-5.0f, 0.5f, 15.0f), new Vector3(5.0f, 0.5f, 25.0f) };
		return core;
	}

	/// <summary>
	/// Sends an engine message to every object of the scene.
	/// </summary>
	public static void Send (string message) {
		// Each object has exactly one Transform, because AddComponent swaps a RectTransform in for
		// the plain one, so each object gets the message once. The list is taken before the loop,
		// so objects made during a message only get the next Send.
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>()) {
			t.gameObject.SendMessage(message);
		}
	}

	static T UI<T> (string name) where T : Component, new() {
		GameObject uiObject = new GameObject(name);
		uiObject.AddComponent<RectTransform>();
		// When T is RectTransform, as for Item and Settings, this finds the one just added; any
		// other T is added beside it.
		return uiObject.GetComponent<T>() ?? uiObject.AddComponent<T>();
	}

	static void Main () {
		GameObject core = BuildScene();
		Send("Awake");
		Send("Start");
		UnityEngine.Object.FindObjectsOfType<CoinsSpawner>()[0].gameObject.SendMessage("OnDrawGizmos");

		RaceManager race = core.GetComponent<RaceManager>();
		InputManager input = core.GetComponent<InputManager>();
		HUDManager hud = GameObject.FindGameObjectWithTag("GameHUD").GetComponent<HUDManager>();
		race.CheckTime = true;
		// Go stays pressed through every frame, since nothing calls OnPointerUp.
		hud.vGo.OnPointerDown(new PointerEventData());
		// Four frames of 0.25 s make one second of real time. deltaTime is this value times
		// timeScale, so it drops to zero once the scale is 0.
		for (int frame = 1; frame <= 4; frame++) {
			Time.unscaledDeltaTime = 0.25f;
			if (frame == 3) {
				hud.vRight.OnPointerDown(new PointerEventData());
			}
			// GetKeyDown sees Escape on frame 4 only; every other frame resets it to None.
			Input.keyDown = frame == 4 ? KeyCode.Escape : KeyCode.None;
			Send("Update");
			Console.WriteLine("Frame {0}: time {1}, place {2}, XInput {3}, YInput {4}, time scale {5}",
				frame, hud.timeText.text, hud.positionText.text, input.XInput, input.YInput, Time.timeScale);
		}
	}
}
