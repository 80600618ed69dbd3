/*
 * Holds game state in static flags and draws the title, score, game-over and level-complete text.
 * Start builds three GUIStyles from one loaded font and pauses input. Update moves between states
 * on Space (start), R (reload level 0 after death) and Escape (quit after level complete). OnGUI
 * reads the same flags each frame. This class never sets LEVEL_COMPLETE or SCORE, and never clears
 * PLAYER_ALIVE.
 */
using UnityEngine;

public partial class Registry : MonoBehaviour {

	public GUIStyle uiTextStyle;
	public GUIStyle titleTextStyle;
	public GUIStyle subtitleTextStyle;
	public GUIText textPrefab;

	/// <summary>
	/// Static, so these flags keep their values across a scene reload and are shared by every
	/// Registry instance.
	/// </summary>
	public static bool PLAYER_ALIVE = true;
	public static bool GAME_STARTED;
	public static bool LEVEL_COMPLETE;
	public static bool INPUT_PAUSED = true;
	public static string GAME_NAME = "Hot NATO";

	public string gameTitle = "";
	public string gameInstr = "Press Spacebar To Begin";

	public string firstObj = "";
	public string secondObj = "";

	public bool hasFirstObj = false;
	public bool hasSecondObj = false;

	public static int SCORE;

	public bool showTitle = true;

	GameObject objectiveCam1;
	GameObject objectiveCam2;

	void Start () {
		
		uiTextStyle = new GUIStyle();
		uiTextStyle.font = (Font) Resources.Load("font/font");
		uiTextStyle.fontSize = 32;
		uiTextStyle.normal.textColor = Color.white;
		uiTextStyle.wordWrap = true;
		
		titleTextStyle = new GUIStyle();
		titleTextStyle.font = (Font) Resources.Load("font/font");
		titleTextStyle.fontSize = 48;
		titleTextStyle.normal.textColor = Color.white;
		titleTextStyle.alignment = TextAnchor.MiddleCenter;
		titleTextStyle.wordWrap = true;

		subtitleTextStyle = new GUIStyle();
		subtitleTextStyle.font = (Font) Resources.Load("font/font");
		subtitleTextStyle.fontSize = 24;
		subtitleTextStyle.normal.textColor = Color.white;
		subtitleTextStyle.alignment = TextAnchor.MiddleCenter;
		subtitleTextStyle.wordWrap = true;

		// Re-pauses input on each scene start, since the static flag keeps whatever value it had
		// before a reload.
		SetInputPaused (true);
	}

	public static void SetInputPaused (bool paused) {
		INPUT_PAUSED = paused;
	}

	void Update () {

		//CHECK FOR SPACEBAR BEFORE GAME STARTS
		if (!GAME_STARTED) {
			if (Input.GetKeyDown (KeyCode.Space)) {
				GAME_STARTED = true;
				SetInputPaused (false);
				showTitle = false;
				// The objective cameras are found by name and hidden when play begins; the
				// references are kept so the restart branch can show them again.
				objectiveCam1 = GameObject.Find("_ObjectiveCam1");
				objectiveCam1.active = false;
				objectiveCam2 = GameObject.Find("_ObjectiveCam2");
				objectiveCam2.active = false;
	  		}
	   	}

		//RESET THE GAME AFTER PRESSING R AFTER GAME OVER
	  	if (!PLAYER_ALIVE) {
			if (Input.GetKeyDown (KeyCode.R)) {
				Application.LoadLevel (0);
				// These resets run after LoadLevel returns; as statics they carry into the
				// reloaded scene, where GAME_STARTED false lets Space start play again.
				PLAYER_ALIVE = true;
				GAME_STARTED = false;
				objectiveCam1.active = true;
				objectiveCam2.active = true;
	  		}
	   	}

	   	//EXIT GAME ON ESC AFTER LEVEL COMPLETE
	   	if (LEVEL_COMPLETE) {
	   		if (Input.GetKeyDown (KeyCode.Escape)) {
				Application.Quit();
	  		}
	   	}


	}


	void OnGUI () {

		// The two objective captions split the screen width into left and right halves.
		if (showTitle) {
			GUI.Label(new Rect(0, 150, Screen.width, 50), gameTitle, titleTextStyle);
			GUI.Label(new Rect(0, 200, Screen.width, 50), gameInstr, subtitleTextStyle);
			if (hasFirstObj) {
				GUI.Label(new Rect(0, 350, Screen.width/2, 50), firstObj, subtitleTextStyle);
			}
			if (hasSecondObj) {
				GUI.Label(new Rect(Screen.width/2, 350, Screen.width/2, 50), secondObj, subtitleTextStyle);
			}
		}

		// Blocks are not exclusive: the score stays drawn beneath the game-over or level-complete
		// text, because GAME_STARTED is still true.
		if (GAME_STARTED) {
			GUILayout.Label ("Score: " + SCORE, uiTextStyle);
		}

		if (!PLAYER_ALIVE) {
			GUI.Label(new Rect(0, 150, Screen.width, 50), "GAME OVER", titleTextStyle);
			GUI.Label(new Rect(0, 350, Screen.width, 50), "R to Restart", subtitleTextStyle);
		}

		if (LEVEL_COMPLETE) {
			GUI.Label(new Rect(0, 150, Screen.width, 50), "Level Complete!", titleTextStyle);
			GUI.Label(new Rect(0, 350, Screen.width, 50), "ESC to Exit", subtitleTextStyle);
		}
	}

}
