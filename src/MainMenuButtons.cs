/*
 * Button handlers for the menu screens. They switch between the main, options, level select and
 * exit canvases by enabling their Canvas components, and move the EventSystem selection to each
 * screen's default control so keyboard and gamepad navigation keep working. Pause state lives in
 * MenuFunctionality's static fields: QuickStart and Continue toggle it, and SinglePlayer and
 * MultiPlayer set its mode flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class MainMenuButtons : MonoBehaviour {
	public GameObject mainMenu;
	public GameObject optionsMenu;
	public GameObject levelSelectMenu;
	public GameObject exitMenu;
	public GameObject menuBackground;

	public GameObject mainMenuDefault;
	public GameObject optionsDefault;
	public GameObject levelSelectDefault;
	public GameObject exitDefault;
	public GameObject quickStartButton;
	public Button[] continueButtons = new Button[2];

	void Start () {
		SetMenuDefault ();
	}

	public void LevelSelect() {
		mainMenu.GetComponent<Canvas> ().enabled = false;
		levelSelectMenu.GetComponent<Canvas> ().enabled = true;
		EventSystem.current.SetSelectedGameObject (levelSelectDefault);
	}

	public void QuickStart() {
		// Invoke waits on scaled time, so this 0.2 second delay depends on the Time.timeScale that
		// TogglePause below sets.
		Invoke("DisableAllMenus", 0.2f);
		// Every continue button is enabled once a game has started, so the menu can resume play
		// later.
		foreach (Button buttonTemp in continueButtons) {
			buttonTemp.interactable = true;
		}
		Canvas levelSelectCanvas = levelSelectMenu.GetComponent<Canvas> ();
		if (levelSelectCanvas.enabled) {
			levelSelectCanvas.enabled = false;
		}
		// The pause is toggled before the scene load so that time runs again in the new scene.
		MenuFunctionality.TogglePause ();
		SceneManager.LoadScene ("LoadScene");
	}

	public void Continue() {
		MenuFunctionality.TogglePause ();
		DisableAllMenus ();
	}

	public void Options() {
		mainMenu.GetComponent<Canvas> ().enabled = false;
		optionsMenu.GetComponent<Canvas> ().enabled = true;
		EventSystem.current.SetSelectedGameObject (optionsDefault);
	}

	/// <summary>
	/// The exit confirmation opens on top and leaves the main menu visible; Return closes it again.
	/// </summary>
	public void Exit() {
		exitMenu.GetComponent<Canvas> ().enabled = true;
		EventSystem.current.SetSelectedGameObject (exitDefault);
	}

	/// <summary>
	/// Every canvas is hidden before Application.Quit, which does nothing when running in the
	/// editor.
	/// </summary>
	public void Leave() {
		mainMenu.GetComponent<Canvas> ().enabled = false;
		menuBackground.GetComponent<Canvas>().enabled = false;
		optionsMenu.GetComponent<Canvas> ().enabled = false;
		levelSelectMenu.GetComponent<Canvas> ().enabled = false;
		exitMenu.GetComponent<Canvas> ().enabled = false;
		Application.Quit ();
	}

	public void Return() {
		exitMenu.GetComponent<Canvas> ().enabled = false;
		SetMenuDefault ();
	}

	public void Back() {
		mainMenu.GetComponent<Canvas> ().enabled = true;
		optionsMenu.GetComponent<Canvas> ().enabled = false;
		levelSelectMenu.GetComponent<Canvas> ().enabled = false;
		SetMenuDefault ();
	}

	public void SinglePlayer() {
		MenuFunctionality.singlePlayer = true;
	}

	public void MultiPlayer() {
		MenuFunctionality.singlePlayer = false;
	}

	private void DisableAllMenus() {
		mainMenu.GetComponent<Canvas> ().enabled = false;
		menuBackground.GetComponent<Canvas>().enabled = false;
		optionsMenu.GetComponent<Canvas> ().enabled = false;
		levelSelectMenu.GetComponent<Canvas> ().enabled = false;
		exitMenu.GetComponent<Canvas> ().enabled = false;
		EventSystem.current.SetSelectedGameObject (null);
	}

	/// <summary>
	/// Selects the main menu's default button when it is interactable, and otherwise falls back to
	/// the quick start button, so a control is always selected.
	/// </summary>
	private void SetMenuDefault() {
		if (mainMenuDefault.GetComponent<Button> ().interactable) {
			EventSystem.current.SetSelectedGameObject (mainMenuDefault);
		} else {
			EventSystem.current.SetSelectedGameObject (quickStartButton);
		}
	}
}
