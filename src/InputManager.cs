using UnityEngine;

/// <summary>
/// Manages game input options and calls player actions
/// </summary>
public class InputManager : MonoBehaviour {
	
	//Game core objects
	GameSessionLogic sessionLogic;
	GameManager gameManager;
	HUDManager hudManager;

	//Axes related
	Vector3 deviceReferencePosition;
	Vector3 deviceCurrentPosition;

	//Virtual buttons
	VirtualBttn vLeft;
	VirtualBttn vRight;
	VirtualBttn vGo;
	VirtualBttn vBrake;
	RectTransform vItem;

	//Class action
	System.Action playerAction;

	//Internal
	private float h;
	private float v;
	private bool useAccelerometer;
	private bool permaGo;

	/// <summary>
	/// Awake initializes stuff
	/// </summary>
	void Awake () {
		gameManager = GetComponent<GameManager>();
		hudManager = GameObject.FindGameObjectWithTag("GameHUD").GetComponent<HUDManager>();
		vLeft = hudManager.vLeft;
		vRight = hudManager.vRight;
		vGo = hudManager.vGo;
		vBrake = hudManager.vBrake;
		vItem = hudManager.vItem;
		sessionLogic = GameObject.FindGameObjectWithTag("GameSession").GetComponent<GameSessionLogic>();
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		CheckSettings ();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(!hudManager.SettingsScreen.activeSelf){
				PauseGame();
			}
			else{
				hudManager.PlayCancelSound();
				hudManager.SettingsScreen.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable(){
		playerAction = null;
	}


	/// <summary>
	/// Checks the settings.
	/// </summary>
	public void CheckSettings (){
		useAccelerometer = sessionLogic.TiltOn;
		permaGo = sessionLogic.PermaAcceleration;
		// Tilt mode hides the left/right buttons and moves the item button; the reference tilt is
		// reset so steering starts centred.
		if(useAccelerometer){
			vLeft.gameObject.SetActive(false);
			vRight.gameObject.SetActive(false);
			vItem.anchoredPosition = new Vector2(130.0f, 70.0f);
			ResetAxes();
		}
		else{
			vLeft.gameObject.SetActive(true);
			vRight.gameObject.SetActive(true);
			vItem.anchoredPosition = new Vector2(142.0f, 200.0f);
		}

		// With permanent acceleration the go button is hidden and brake takes its place, since
		// YInput treats "not braking" as full throttle.
		if(permaGo){
			vGo.gameObject.SetActive(false);
			vBrake.GetComponent<RectTransform>().anchoredPosition = new Vector2(-66.0f, 68.0f);
		}
		else{
			vGo.gameObject.SetActive(true);
			vBrake.GetComponent<RectTransform>().anchoredPosition = new Vector2(-154.0f, 134.0f);
		}
	}

	/// <summary>
	/// Sets the player action.
	/// </summary>
	/// <param name="pCallback">Which action to call.</param>
	public void SetPlayerAction (System.Action pCallback){
		playerAction = pCallback;

	}


	/// <summary>
	/// Horizontal axis output.
	/// </summary>
	public float XInput {
		get{ 
			h = 0.0f;
			if(useAccelerometer){
				// Tilt is measured against a fixed reference of (0, -0.9, 0), so only the x offset
				// from that steers.
				deviceCurrentPosition = Input.acceleration - deviceReferencePosition;
				// Tilt is scaled by 6 and clamped to [-1, 1]; an x offset of 0.1 gives h = 0.6,
				// and any offset of about 0.167 or more gives full lock.
				h = Mathf.Clamp(deviceCurrentPosition.x * 6.0f, -1.0f, 1.0f);
			}
			else{
				if(vLeft.Pressed){
					// Holding both buttons cancels to 0.
					h--; // left
				}
				if(vRight.Pressed){
					h++;
				}
			}
			return h;
		}
	}

	/// <summary>
	/// Vertical axis output
	/// </summary>
	public float YInput {
		get{ 
			v = 0.0f;
			// Permanent acceleration yields +1 unless braking, which yields -1; there is no
			// coasting value.
			if(permaGo){
				if(vBrake.Pressed){
					v--;
				}
				else{
					v++;
				}
			}
			else{
				if(vGo.Pressed){
					v++;
				}
				if(vBrake.Pressed){
					v--;
				}
			}
			return v;
		}
	}

	/// <summary>
	/// Activates active action
	/// </summary>
	public void PlayerActs(){
		// Throws if no action has been set, or after OnDisable has cleared it.
		playerAction();
	}

	/// <summary>
	/// Pauses the game.
	/// </summary>
	public void PauseGame(){
		gameManager.PauseGame();
	}


	/// <summary>
	/// Resets accelerometer input axes
	/// </summary>
	private void ResetAxes () {
		deviceReferencePosition = new Vector3(0.0f, -0.9f, 0.0f);
		deviceCurrentPosition = Vector3.zero;
	}


}
