/*
 * Tests that rebuild the example race scene for each test and drive the game scripts through the
 * stub engine, then check HUD labels, coin clones, settings effects and captured console output.
 * Each test sets the Time and Input statics, sends engine messages with Program.Send or
 * SendMessage, and presses virtual buttons by calling their handlers. The scene list, clock and
 * input are static and shared by every test, so parallel runs are turned off and the constructor
 * clears the scene and resets them before building anew.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/JOBS.md, then the rules the jobs rest on, on the example's race scene.
/// </summary>
public class JobTests {

	readonly HUDManager hud;
	readonly InputManager input;
	readonly RaceManager race;
	readonly GameSessionLogic session;
	readonly CoinsSpawner spawner;
	readonly Racer[] racers;
	readonly Waypoint[] waypoints;

	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test and no button
	/// press, coin or lap carries over.
	/// </summary>
	public JobTests () {
		// Every GameObject made through the public constructor gets a Transform, so this reaches
		// each object; the array is taken before Destroy shrinks the scene list.
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>()) {
			UnityEngine.Object.Destroy(t.gameObject);
		}
		Time.timeScale = 1.0f;
		// Half a second a frame: one Update at timeScale 1 shows (int)(0.5 * 100) = 50 hundredths,
		// which FormatTime writes as "0:00.50".
		Time.unscaledDeltaTime = 0.5f;
		Input.keyDown = KeyCode.None;
		GameObject core = Program.BuildScene();
		// Awake goes to every object before Start, in the engine's order, so references set up in
		// Awake exist when Start runs.
		Program.Send("Awake");
		Program.Send("Start");
		hud = GameObject.FindGameObjectWithTag("GameHUD").GetComponent<HUDManager>();
		input = core.GetComponent<InputManager>();
		race = core.GetComponent<RaceManager>();
		session = GameObject.FindGameObjectWithTag("GameSession").GetComponent<GameSessionLogic>();
		spawner = UnityEngine.Object.FindObjectsOfType<CoinsSpawner>()[0];
		racers = core.GetComponent<GameManager>().Players;
		waypoints = UnityEngine.Object.FindObjectsOfType<Waypoint>();
	}

	/// <summary>
	/// The coins spawned so far, taken out of the scene.
	/// </summary>
	static CoinLogic[] TakeCoins () {
		// The stub's Instantiate names each copy after its source plus "(Clone)", so this picks
		// spawned coins and leaves the source coins. Destroying them means the next call returns
		// only newer coins.
		CoinLogic[] coins = UnityEngine.Object.FindObjectsOfType<CoinLogic>().Where(c => c.gameObject.name.EndsWith("(Clone)")).ToArray();
		foreach (CoinLogic c in coins) {
			UnityEngine.Object.Destroy(c.gameObject);
		}
		return coins;
	}

	static int Prefab (CoinLogic coin) {
		// Reads the fifth character of the clone's name as a digit, e.g. '2' gives 2; the tests
		// use it as the coin tier, 0 to 3.
		return coin.gameObject.name[4] - '0';
	}

	static string[] Output (Action act) {
		TextWriter stdout = Console.Out;
		StringWriter captured = new StringWriter();
		Console.SetOut(captured);
		try {
			// Console.Out is restored in finally even when act throws, so later tests still write
			// to the real output.
			act();
		}
		finally {
			Console.SetOut(stdout);
		}
		// Empty entries are dropped, so a run that writes nothing gives an empty array.
		return captured.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
	}

	static void Press (VirtualBttn button) {
		// The button stays pressed until Release is called for it.
		button.OnPointerDown(new PointerEventData());
	}

	static void Release (VirtualBttn button) {
		button.OnPointerUp(new PointerEventData());
	}

	[Fact]
	public void FixedCoinsFollowTheTierBands () {
		// With 4000 spots, each tier's share is measured finely enough to check it against its
		// percentage with a margin of 4 points.
		spawner.fixedPositions = Enumerable.Range(0, 4000).Select(i => new Vector3(i, 0.5f, 0.0f)).ToArray();
		spawner.SpawnFixedCoins(3);
		CoinLogic[] coins = TakeCoins();
		Assert.Equal(spawner.fixedPositions, coins.Select(c => c.transform.position));
		int[] expected = { 10, 25, 35, 30 };
		for (int tier = 0; tier < 4; tier++) {
			// For example, 1400 tier-2 coins out of 4000 give 35%, which is inside 31 to 39.
			Assert.InRange(coins.Count(c => Prefab(c) == tier) * 100.0 / coins.Length, expected[tier] - 4, expected[tier] + 4);
		}
	}

	[Fact]
	public void LostCoinsSpreadInTheirPattern () {
		spawner.SpawnLostCoins(5, new Vector3(3.0f, 7.0f, 4.0f));
		CoinLogic[] coins = TakeCoins();
		// Five lost coins are expected to give three coins, tier 1 then two tier 0. All three sit
		// at y 1.2 whatever the input y is, one 0.5 along x and two 0.354 off diagonally (0.5 ×
		// 0.7071).
		Assert.Equal(new[] { 1, 0, 0 }, coins.Select(Prefab));
		Assert.Equal(new[] { new Vector3(3.5f, 1.2f, 4.0f), new Vector3(3.0f - 0.354f, 1.2f, 4.0f - 0.354f), new Vector3(3.0f - 0.354f, 1.2f, 4.0f + 0.354f) },
			coins.Select(c => c.transform.position));
	}

	[Fact]
	public void LapCoinRisesAboveThePoint () {
		spawner.SpawnLapCoin(new Vector3(1.0f, 2.0f, 3.0f), 2);
		CoinLogic coin = Assert.Single(TakeCoins());
		Assert.Equal(2, Prefab(coin));
		Assert.Equal(new Vector3(1.0f, 2.5f, 3.0f), coin.transform.position);
	}

	[Fact]
	public void CoinRulesAtTheEdges () {
		// A new array holds 2000 zero vectors, which is enough to check tier shares at tier
		// arguments 0 and 4.
		spawner.fixedPositions = new Vector3[2000];
		spawner.SpawnFixedCoins(0);
		Assert.DoesNotContain(TakeCoins(), c => Prefab(c) == 3);
		spawner.SpawnFixedCoins(4);
		Assert.All(TakeCoins(), c => Assert.Equal(0, Prefab(c)));
		spawner.SpawnLostCoins(0, Vector3.zero);
		spawner.SpawnLostCoins(10, Vector3.zero);
		Assert.Empty(TakeCoins());
		// Tier arguments -1 and 9 are expected to give tiers 0 and 3, the ends of the range.
		spawner.SpawnLapCoin(Vector3.zero, -1);
		spawner.SpawnLapCoin(Vector3.zero, 9);
		Assert.Equal(new[] { 0, 3 }, TakeCoins().Select(Prefab));
	}

	[Fact]
	public void GizmosMarkTheSpawnSpots () {
		// SendMessage reaches OnDrawGizmos by reflection even if it is private. One yellow sphere
		// of radius 1 is expected for each fixed position, and none when the spawner is disabled
		// or has no positions.
		string[] spheres = Output(() => spawner.gameObject.SendMessage("OnDrawGizmos"));
		Assert.Equal(spawner.fixedPositions.Select(p => "Gizmos.DrawSphere " + p + " radius 1 " + Color.yellow), spheres);
		spawner.enabled = false;
		Assert.Empty(Output(() => spawner.gameObject.SendMessage("OnDrawGizmos")));
		spawner.enabled = true;
		spawner.fixedPositions = null;
		Assert.Empty(Output(() => spawner.gameObject.SendMessage("OnDrawGizmos")));
	}

	[Fact]
	public void ControlLayoutFollowsSettings () {
		RectTransform brake = hud.vBrake.GetComponent<RectTransform>();
		session.TiltOn = true;
		session.PermaAcceleration = true;
		input.CheckSettings();
		// With tilt and constant throttle on, the left, right and go buttons are hidden, and the
		// item and brake buttons move to the positions asserted below.
		Assert.False(hud.vLeft.gameObject.activeSelf || hud.vRight.gameObject.activeSelf || hud.vGo.gameObject.activeSelf);
		Assert.Equal(new Vector2(130.0f, 70.0f), hud.vItem.anchoredPosition);
		Assert.Equal(new Vector2(-66.0f, 68.0f), brake.anchoredPosition);
		session.TiltOn = false;
		session.PermaAcceleration = false;
		input.CheckSettings();
		Assert.True(hud.vLeft.gameObject.activeSelf && hud.vRight.gameObject.activeSelf && hud.vGo.gameObject.activeSelf);
		Assert.Equal(new Vector2(142.0f, 200.0f), hud.vItem.anchoredPosition);
		Assert.Equal(new Vector2(-154.0f, 134.0f), brake.anchoredPosition);
	}

	[Fact]
	public void SteeringFollowsButtonsOrTiltWithinFullLock () {
		Press(hud.vLeft);
		// Left alone gives -1, both held cancel to 0, and right alone gives 1.
		Assert.Equal(-1.0f, input.XInput);
		Press(hud.vRight);
		Assert.Equal(0.0f, input.XInput);
		Release(hud.vLeft);
		Assert.Equal(1.0f, input.XInput);
		session.TiltOn = true;
		input.CheckSettings();
		Input.acceleration = new Vector3(0.05f, -0.5f, 0.3f);
		// With tilt on, an x acceleration of 0.05 is expected to steer 0.3, and ±0.5 is expected
		// to stop at full lock ±1.
		Assert.Equal(0.3f, input.XInput, 4);
		Input.acceleration = new Vector3(0.5f, -0.9f, 0.0f);
		Assert.Equal(1.0f, input.XInput);
		Input.acceleration = new Vector3(-0.5f, -0.9f, 0.0f);
		Assert.Equal(-1.0f, input.XInput);
	}

	[Fact]
	public void ThrottleFollowsGoAndBrake () {
		Press(hud.vGo);
		Assert.Equal(1.0f, input.YInput);
		Press(hud.vBrake);
		Assert.Equal(0.0f, input.YInput);
		Release(hud.vGo);
		Assert.Equal(-1.0f, input.YInput);
		session.PermaAcceleration = true;
		input.CheckSettings();
		// With constant throttle, holding brake still gives -1; once it is released, throttle is 1
		// even though Go is not held.
		Assert.Equal(-1.0f, input.YInput);
		Release(hud.vBrake);
		Assert.Equal(1.0f, input.YInput);
	}

	[Fact]
	public void ItemButtonRunsTheLastActionUntilDisabled () {
		string ran = "";
		input.SetPlayerAction(() => ran += "first");
		input.SetPlayerAction(() => ran += "second");
		// Only the last action set runs.
		input.PlayerActs();
		Assert.Equal("second", ran);
		input.gameObject.SendMessage("OnDisable");
		// After OnDisable, PlayerActs is expected to throw NullReferenceException.
		Assert.Throws<NullReferenceException>(() => input.PlayerActs());
	}

	[Fact]
	public void EscapePausesOrClosesSettings () {
		Input.keyDown = KeyCode.Escape;
		hud.SettingsScreen.SetActive(true);
		// Input.keyDown stays Escape for both Updates: the first one, with settings open, plays
		// the cancel sound on the GameHUD object and closes settings without pausing, and the
		// second one pauses.
		Assert.Equal(new[] { "AudioSource.Play GameHUD" }, Output(() => input.gameObject.SendMessage("Update")));
		Assert.False(hud.SettingsScreen.activeSelf);
		Assert.Equal(1.0f, Time.timeScale);
		input.gameObject.SendMessage("Update");
		Assert.Equal(0.0f, Time.timeScale);
	}

	[Fact]
	public void PausedRaceClockStandsStill () {
		race.CheckTime = true;
		Program.Send("Update");
		Input.keyDown = KeyCode.Escape;
		Program.Send("Update");
		Input.keyDown = KeyCode.None;
		Program.Send("Update");
		// Once timeScale is 0, deltaTime is 0.5 × 0 = 0, so the label keeps the first frame's
		// 0:00.50.
		Assert.Equal("0:00.50", hud.timeText.text);
	}

	[Fact]
	public void StandingsAndClockReachTheHud () {
		Program.Send("Update");
		// Until CheckTime is set, the label is never written, so it stays null.
		Assert.Null(hud.timeText.text);
		race.CheckTime = true;
		Program.Send("Update");
		Assert.Equal("0:00.50", hud.timeText.text);
		// The player is racer 0, and a 0-based place of 2 shows as "3".
		Assert.Equal("3", hud.positionText.text);
		Assert.Equal(2, race.WhoIsWinner());
	}

	[Fact]
	public void StandingsRankLapsThenWaypointsThenNearness () {
		racers[1].targetWaypoint = waypoints[2];
		Program.Send("Update");
		Assert.Equal(racers[2].transform, race.GetBetterRacer(0));
		Assert.Equal(1, race.WhoIsWinner());
		racers[0].targetWaypoint = waypoints[3];
		racers[0].NotFollowingPath = true;
		Program.Send("Update");
		// Racer 0 targets a later waypoint, but while NotFollowingPath is set it is expected to
		// stay third.
		Assert.Equal("3", hud.positionText.text);
		race.ReportLap(0);
		Program.Send("Update");
		// A finished lap is expected to outrank any waypoint lead.
		Assert.Equal(0, race.WhoIsWinner());
	}

	[Fact]
	public void LapsAreCountedPerRacer () {
		// ReportLap is expected to return the racer's running lap count, and PCLaps the player's.
		Assert.Equal(1, race.ReportLap(1));
		Assert.Equal(2, race.ReportLap(1));
		Assert.Equal(0, race.PCLaps());
		race.ReportLap(0);
		Assert.Equal(1, race.PCLaps());
	}

	[Fact]
	public void FinishedRaceShowsResults () {
		race.CheckTime = true;
		race.ReportLap(0);
		Program.Send("Update");
		race.SetRacerFinishTime(0);
		race.FinishRace(2);
		Assert.Equal(0, race.WhoIsWinner());
		Assert.All(racers, r => Assert.True(r.FinishedRace));
		string[] lines = hud.resultsText.text.Split('\n');
		Assert.Equal(3, lines.Length);
		// The player's line carries " (you)" because its racer id matches pcID in ShowResutls.
		Assert.Equal("1. Racer 0 0:00.50 0 coins (you)", lines[0]);
	}

	[Fact]
	public void FinishKeepsFirstTimeAndPlayersPlace () {
		racers[0].transform.position = new Vector3(0.0f, 0.0f, 3.0f);
		racers[1].CoinsHeld = 4;
		racers[2].CoinsHeld = 7;
		race.CheckTime = true;
		Program.Send("Update");
		race.SetRacerFinishTime(0);
		Program.Send("Update");
		// The second finish time, taken a frame later, is expected not to replace the first, so
		// racer 0 keeps 0:00.50 but ends second.
		race.SetRacerFinishTime(0);
		race.FinishRace(3);
		string[] lines = hud.resultsText.text.Split('\n');
		Match[] rows = lines.Select(l => Regex.Match(l, @"^\d\. Racer (\d) (\d+):(\d\d)\.(\d\d) (\d+) coins")).ToArray();
		Assert.Equal("2. Racer 0 0:00.50 0 coins (you)", lines[1]);
		Assert.All(rows, r => Assert.Equal(racers[int.Parse(r.Groups[1].Value)].CoinsHeld, int.Parse(r.Groups[5].Value)));
		// Turns m:ss.ff back into hundredths, e.g. 0:01.00 gives 0 × 6000 + 1 × 100 + 0 = 100.
		Func<Match, int> hundredths = r => int.Parse(r.Groups[2].Value) * 6000 + int.Parse(r.Groups[3].Value) * 100 + int.Parse(r.Groups[4].Value);
		Assert.True(hundredths(rows[2]) > hundredths(rows[1]));
	}

	[Fact]
	public void RacersAreLookedUp () {
		Program.Send("Update");
		Assert.Same(racers[1], race.GetRacer(1));
		Assert.Same(racers[1].transform, race.GetBetterRacer(0));
		// Index 2 is expected to have no racer ahead, and an index past the racers is expected to
		// give null too.
		Assert.Null(race.GetBetterRacer(2));
		Assert.Null(race.GetBetterRacer(7));
	}
}
