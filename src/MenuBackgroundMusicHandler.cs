/*
 * Plays the menu music only while the game is paused. Start applies the current
 * MenuFunctionality.isPaused state, and Update keeps the last value it saw so that Pause or
 * UnPause is called only when that flag changes.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class MenuBackgroundMusicHandler : MonoBehaviour {
	public AudioSource menuBG;

	private bool oldValue;

	void Start () {
		oldValue = MenuFunctionality.isPaused;
		if (MenuFunctionality.isPaused) {
			menuBG.UnPause ();
		} else {
			menuBG.Pause ();
		}
	}

	// Update is called once per frame
	void Update () {
		if (MenuFunctionality.isPaused != oldValue) {
			this.oldValue = MenuFunctionality.isPaused;

			if (MenuFunctionality.isPaused) {
				menuBG.UnPause ();
			} else {
				menuBG.Pause ();
			}
		}
	}
}
