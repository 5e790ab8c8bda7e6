/*
 * Holds game-wide static state, such as the pause flag, player mode, game speed and a shared
 * random generator, and pauses the game through Time.timeScale. Start locks landscape orientation,
 * shows or hides the main menu according to enabledOnStart, and pauses if the menu is shown.
 * Update sends Escape and two joystick buttons to EscapeMenu. EscapeMenu either lets a selected
 * input field take the key, or opens, closes or resets the menus.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class MenuFunctionality : MonoBehaviour {
	public static bool isPaused;
	public static bool singlePlayer = false;
	public static System.Random rnd = new System.Random ();
	public static GameObject mainCamera;
	public static bool bulletExists = false;
	public static float gameSpeed = 1f;
	public GameObject mainMenu;
	public GameObject optionsMenu;
	public GameObject levelSelectMenu;
	public GameObject exitMenu;
	public GameObject menuBackground;
	public Button continueButton;
	public Button quickStartButton;
	public bool enabledOnStart = true;
	public static bool escapedOnInputField = false;

	void Start () {
		Screen.orientation = ScreenOrientation.Landscape;
		if (quickStartButton == null) {
			quickStartButton = GameObject.Find ("QuickStartButton").GetComponent<Button> ();
		}
		mainMenu.GetComponent<Canvas>().enabled = enabledOnStart;
		menuBackground.GetComponent<Canvas> ().enabled = enabledOnStart;
		if (enabledOnStart) {
			// Showing the menu at start also pauses the game by setting the time scale to 0.
			TogglePause ();
		}
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton7) || Input.GetKeyDown(KeyCode.JoystickButton9)) {
			EscapeMenu ();
		}
	}

	/// <summary>
	/// Unpausing clears the UI selection and restores normal speed, or gameSpeed while bulletExists
	/// is set; for example, gameSpeed 0.5 with a bullet present gives timeScale 0.5.
	/// </summary>
	public static void TogglePause() {
		if (isPaused) {
			EventSystem.current.SetSelectedGameObject (null);
			Time.timeScale = 1f;
			if (bulletExists) {
				Time.timeScale = gameSpeed;
			}
			isPaused = false;
		} else {
			Time.timeScale = 0f;
			isPaused = true;
		}
	}

	public void EscapeMenu() {
		// When an input field is selected and has not been escaped yet, this press only schedules
		// setting escapedOnInputField and leaves the menus alone; a later press then takes the
		// menu branch.
		if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.GetComponent<InputField>() != null && !escapedOnInputField) {
			Invoke ("EscapeInputField", 0.1f);
		} else {
			escapedOnInputField = false;
			EventSystem.current.SetSelectedGameObject (quickStartButton.gameObject);
			// Play resumes only from the top-level main menu, with the exit dialog closed and
			// continue enabled. When paused anywhere else, the last branch returns to the main
			// menu and closes the sub-menus.
			if (isPaused && mainMenu.GetComponent<Canvas> ().enabled && !exitMenu.GetComponent<Canvas>().enabled && continueButton.interactable) {
				mainMenu.GetComponent<Canvas> ().enabled = false;
				menuBackground.GetComponent<Canvas> ().enabled = false;
				TogglePause ();
			} else if (!isPaused) {
				mainMenu.GetComponent<Canvas> ().enabled = true;
				menuBackground.GetComponent<Canvas> ().enabled = true;
				TogglePause ();
			} else {
				mainMenu.GetComponent<Canvas> ().enabled = true;
				menuBackground.GetComponent<Canvas>().enabled = true;
				optionsMenu.GetComponent<Canvas> ().enabled = false;
				levelSelectMenu.GetComponent<Canvas> ().enabled = false;
				exitMenu.GetComponent<Canvas> ().enabled = false;
			}
		}
	}

	public void EscapeInputField() {
		escapedOnInputField = true;
	}
}
