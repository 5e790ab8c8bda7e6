using UnityEngine;

public class MenuSoundScript : MonoBehaviour {

    public AudioSource menuSounds;
    public AudioClip[] sounds;

    // Use this for initialization
    void Start () {
        // Stops the device screen from dimming or sleeping while this runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void ButtonSound()
    {
        // Always plays sounds[0], so the array needs at least one clip.
        menuSounds.clip = sounds[0];
        menuSounds.Play();
    }
}
