using UnityEngine;

/// <summary>
/// Race manager.
/// </summary>
public class RaceManager : MonoBehaviour
{

	HUDManager hudManager;

	/// <summary>
	/// Race control structure. [0]racerID, [1]race progress, [2]time to finish race
	/// </summary>
	int[][] raceControl;

	/// <summary>
	/// The racers list.
	/// </summary>
	Racer[] racersList;

	/// <summary>
	/// The i iterator.
	/// </summary>
	int i;

	int pcID;
	int pcLastPos; //PC last race position

	bool checkTime; //Use for stoping timer after goal.

	float raceTime;

	bool raceEnded;


	void Awake ()
	{
		hudManager = GameObject.FindGameObjectWithTag ("GameHUD").GetComponent<HUDManager> ();
	}


	// Use this for initialization
	void Start ()
	{

		Racer[] tmpRacers = GetComponent<GameManager> ().Players;

		raceControl = new int[tmpRacers.Length][];

		racersList = new Racer[tmpRacers.Length];

		// Racer ids must run 0..Length-1 so each one indexes racersList; a duplicate id leaves a
		// slot null.
		for (i = 0; i < raceControl.Length; i++) {
			raceControl [i] = new int[3];
			raceControl [i] [0] = i; //Racer's id
			raceControl [i] [1] = 0; // Laps
			raceControl [i] [2] = -1; // Race completion time
			racersList [tmpRacers [i].RacerID] = tmpRacers [i];
			if (tmpRacers [i] is CharacterController) {
				pcID = i;
			}
		}

		// Position index 9 assumes a ten-racer grid; it is overwritten when the player finishes.
		pcLastPos = 9; //PC starts last
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (!raceEnded) {

			/// <summary>
			/// Time counter
			/// </summary>
			if (checkTime) {
				raceTime += Time.deltaTime;
				hudManager.RefreshTime (raceTime);
			}


			///<summary>
			///Bubble sort. Lets the positions adjust.
			///[0]racerID, [1]laps, [2]timeToFinish
			/// </summary>
			bool ctrl = true;
			int[] swap;
			// First pass orders entries by laps, descending; later passes only reorder entries
			// with equal laps, so lap count always ranks first.
			while (ctrl) {
				ctrl = false;
				for (int k= 0; k< raceControl.Length -1; k++) {
					if (raceControl [k] [1] < raceControl [k + 1] [1]) {
						swap = raceControl [k + 1];
						raceControl [k + 1] = raceControl [k];
						raceControl [k] = swap;
						ctrl = true;
					}
				}
			}



			///<summary>
			///Bubble sort. Lets the positions adjust.
			///Compares to same values checking who is the leader by closeness to next waypoint.
			/// </summary>

			ctrl = true;
			Racer evalA;
			Racer evalB;
			while (ctrl) {
				ctrl = false;
				for (int k= 0; k< raceControl.Length -1; k++) {
					if (raceControl [k] [1] == raceControl [k + 1] [1]) {

						evalA = racersList [raceControl [k] [0]];
						evalB = racersList [raceControl [k + 1] [0]];

						// Within equal laps, a higher target waypoint id ranks ahead, unless the
						// racer behind is off the path.
						if (evalA.targetWaypoint.id < evalB.targetWaypoint.id && !evalB.NotFollowingPath) {
							swap = raceControl [k + 1];
							raceControl [k + 1] = raceControl [k];
							raceControl [k] = swap;
							ctrl = true;
						}
					}
				}
			}





			/// Same laps, same waypoints, the one furthest from the waypoint
			/// is the samllest in the race chart... so let's invert that.
			ctrl = true;
			Vector3 targetPos;
			while (ctrl) {
				ctrl = false;
				for (int k= 0; k< raceControl.Length -1; k++) {
					if (raceControl [k] [1] == raceControl [k + 1] [1]) {
                                    
						evalA = racersList [raceControl [k] [0]];
						evalB = racersList [raceControl [k + 1] [0]];
                                    
						if (evalA.targetWaypoint.id == evalB.targetWaypoint.id && !evalB.NotFollowingPath) {
							targetPos = evalA.targetWaypoint.transform.position;
							// Same lap and waypoint: the racer closer to the waypoint is moved
							// ahead.
							if (Vector3.Distance (evalA.RealPosition, targetPos) > Vector3.Distance (evalB.RealPosition, targetPos)) {
                                            

								swap = raceControl [k + 1];
								raceControl [k + 1] = raceControl [k];
								raceControl [k] = swap;
								ctrl = true;
							}
						}
					}
				}
			}



			///<summary>
			///Gives info to HUD manager to display and shows race position.
			/// </summary>
			int posindex = 0;
			// Setting i to Length ends the loop once the player is found; posindex is 0-based.
			for (i = 0; i < raceControl.Length; i++) {
				if (raceControl [i] [0] == pcID) {
					posindex = i;
					i = raceControl.Length;
				}
			}
			hudManager.RefreshPosition (posindex);
		}
	}
	
	/// <summary>
	/// Informs laps.
	/// </summary>
	/// <returns>The laps.</returns>
	/// <param name="racerID">Racer I.</param>
	public int ReportLap (int racerID)
	{
		for (int i = 0; i < raceControl.Length; i++) {
			if (raceControl [i] [0] == racerID) {
				raceControl [i] [1]++;
				return raceControl [i] [1];
			}
		}
		return 0;
	}

	/// <summary>
	/// Sets the racer finish time.
	/// </summary>
	/// <param name="racerID">Racer I.</param>
	public void SetRacerFinishTime (int racerID)
	{
		for (int i = 0; i < raceControl.Length; i++) {
							if (raceControl[i][0] == racerID){
								// Only the first finish time is kept, stored in hundredths of a
								// second rounded up, so a repeat report cannot overwrite it.
								if(raceControl[i][2] < 0){
									raceControl[i][2] = Mathf.CeilToInt(raceTime *100.0f);
								}
								racersList[raceControl[i][0]].FinishedRace = true;
								if(raceControl[i][0] == pcID){
									// Records the player's slot at the moment of finishing so
									// FinishRace can put the player back there after re-sorting by
									// time.
									pcLastPos = i;
								}
								return;
							}
				}
	}


	/// <summary>
	/// Sets race remaining positions times based on last position time CPU RUBBERBANDING
	/// Sends results to HUD.
	/// </summary>
	/// <param name="targetLaps">Target laps.</param>
	public void FinishRace (int targetLaps)
	{
		int waypointTime = 320; // Average value that could be original using distance.
		int timeDiff = 0;//time diff use for randomizing the difference between racer times.
		int randomGap =0;
				
		Racer racer = null;
		// targetLaps drops by one here, so a racer's remaining laps is taken as targetLaps - 1
		// minus laps done.
		targetLaps--;
		for (int i = 0; i < raceControl.Length; i++) {
			if (raceControl [i] [2] < 0) { 
				randomGap += Random.Range(50,201); // RUBBERBAND RANGE
				racer = racersList [raceControl [i] [0]];
				// Estimated remaining time, in hundredths: (remaining laps × waypoints per lap +
				// waypoints left in this lap) × 320, plus 5–99 of noise. Example: 1 lap left, 10
				// waypoints, target 4 gives (10 + 6) × 320 = 5120, before noise.
				timeDiff = ((targetLaps - raceControl [i] [1]) * racer.LastWaypoint + (racer.LastWaypoint - racer.targetWaypoint.id)) * waypointTime + Random.Range(5,100);
				// randomGap keeps growing down the order, so each later unfinished racer gets a
				// larger spread.
				timeDiff += randomGap;

				raceControl [i] [2] = Mathf.CeilToInt (raceTime * 100.0f) + timeDiff;
				racer.FinishedRace = true;
			}
		}
		bool ctrl = true;
		int[] swap;

		while (ctrl) {
			ctrl = false;
			for (int k= 0; k< raceControl.Length -1; k++) {
				// Sorts ascending by finish time, with estimated times included.
				if (raceControl [k] [2] > raceControl [k + 1] [2]) {
					swap = raceControl [k + 1];
					raceControl [k + 1] = raceControl [k];
					raceControl [k] = swap;
					ctrl = true;
				}
			}
		}


		// If the time sort moved the player, the player is swapped back to the slot recorded at
		// finish.
		if(raceControl[pcLastPos][0] != pcID ){
			for (int j = 0; j < raceControl.Length; j++) {
				if (raceControl [j] [0] == pcID) {
					swap = raceControl [pcLastPos];
					raceControl [pcLastPos] = raceControl [j];
					raceControl [j] = swap;
				
								// After the swap, later entries are pushed so each time is
								// strictly greater than the one before it, adding 50–200.
								for(int b=pcLastPos+1; b < raceControl.Length; b++){
									if(raceControl [b] [2] <= raceControl [b - 1] [2]){
									raceControl [b] [2] = raceControl [b - 1] [2] + Random.Range(50,201);
								}
							}

					j = raceControl.Length;
				}
			}
		}

		/// <summary>
		/// Give racer's final coin score.
		/// </summary>
		for (int i = 0; i < raceControl.Length; i++) {
			// Slot [1] now holds coins instead of laps, so the entries sent to the HUD hold coin
			// totals.
			raceControl [i] [1] = racersList [raceControl [i] [0]].CoinsHeld;
		}

		hudManager.ShowResutls (raceControl, pcID);
		raceEnded = true;
	}



	/// <summary>
	/// Tell PC laps.
	/// </summary>
	/// <returns>The PC laps.</returns>
	public int PCLaps ()
	{
		int pclaps = 0;
		for (i = 0; i < raceControl.Length; i++) {
			if (raceControl [i] [0] == pcID) {
				pclaps = raceControl [i] [1];
				i = raceControl.Length;
			}
		}
		return pclaps;
	}

	/// <summary>
	/// Gets the racer.
	/// </summary>
	/// <returns>The racer.</returns>
	/// <param name="id">Racer ID.</param>
	public Racer GetRacer (int id)
	{
		return racersList [id];
	}

	/// <summary>
	/// Gets the better racer. FInds out who is the better racer from ref racer recevied.
	/// </summary>
	/// <returns>The better racer.</returns>
	public Transform GetBetterRacer (int id)
	{
		for (i = 0; i < raceControl.Length; i++) {
			if (raceControl [i] [0] == id) {
				// The leader has no one ahead, so this returns null, as it does for an unknown id.
				if (i > 0) {
					return racersList [raceControl [i - 1] [0]].transform;
				} else {
					return null;
				}
			}
		}
		return null;
	}
		
	public bool CheckTime {
		get {
			return checkTime;
		}
		set {
			checkTime = value;
		}
	}

	public int WhoIsWinner ()
	{
		return raceControl [0] [0];
	}

}
