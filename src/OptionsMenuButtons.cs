/*
 * Loads and edits three saved options: quality level, master volume and game speed. Each is
 * applied to Unity's settings or to MenuFunctionality.gameSpeed, shown in its label and written
 * back to PlayerPrefs. Volume is stored from 0 to 1 but shown on the volume slider's scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenuButtons : MonoBehaviour {
	public Slider volumeSlider;
	public Slider gameSpeedSlider;
	public Text qualityLevelText;
	public Text volumeLevelText;
	public Text gameSpeedText;
	public int qualityLevel;
	private int scale = 30;

	void Start () {
		// The slider's maximum sets the display scale; with a maximum of 30, a stored volume of
		// 0.4 shows as 12, and the "0." format rounds to a whole number.
		scale = (int) volumeSlider.maxValue;

		qualityLevel = PlayerPrefs.GetInt ("QualityLevel", QualitySettings.GetQualityLevel());
		QualitySettings.SetQualityLevel (qualityLevel);
		qualityLevelText.text = QualitySettings.names[qualityLevel];

		AudioListener.volume = PlayerPrefs.GetFloat("MasterVolume", 0.4f);
		volumeLevelText.text = (AudioListener.volume * scale).ToString("0.");
		volumeSlider.value = AudioListener.volume * scale;

		MenuFunctionality.gameSpeed = PlayerPrefs.GetFloat ("GameSpeed", 1f);
		gameSpeedSlider.value = MenuFunctionality.gameSpeed;
		gameSpeedText.text = "x" + MenuFunctionality.gameSpeed.ToString ("0.00");
	}
	
	public void DecreaseQuality() {
		// The level stays at 0 at the bottom, but the label and the saved value are still
		// refreshed.
		if (qualityLevel != 0) {
			qualityLevel--;
			QualitySettings.SetQualityLevel (qualityLevel);
		}
		qualityLevelText.text = QualitySettings.names [qualityLevel];
		PlayerPrefs.SetInt ("QualityLevel", qualityLevel);
	}

	public void IncreaseQuality() {
		// The upper bound is fixed at 5, which is also the index used into QualitySettings.names.
		if (qualityLevel < 5) {
			qualityLevel++;
			QualitySettings.SetQualityLevel (qualityLevel);
		}
		qualityLevelText.text = QualitySettings.names [qualityLevel];
		PlayerPrefs.SetInt ("QualityLevel", qualityLevel);
	}

	public void SetVolumeLevel() {
		// Converts back from the slider scale: slider 15 with scale 30 gives volume 0.5.
		AudioListener.volume = (volumeSlider.value / scale);
		volumeLevelText.text = (AudioListener.volume * scale).ToString("0.");
		PlayerPrefs.SetFloat ("MasterVolume", AudioListener.volume);
	}

	public void SetGameSpeed() {
		MenuFunctionality.gameSpeed = gameSpeedSlider.value;
		gameSpeedText.text = "x" + MenuFunctionality.gameSpeed.ToString("0.00");
		PlayerPrefs.SetFloat ("GameSpeed", MenuFunctionality.gameSpeed);
	}
}
