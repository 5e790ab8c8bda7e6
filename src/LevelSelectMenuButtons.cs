/*
 * Keeps five level-setup sliders, their text labels and the matching PlayerPrefs integers in step.
 * Start loads each stored value, or a fallback, into its slider and then calls the matching
 * setter. Each setter writes the slider value into the label and back to PlayerPrefs, and takes
 * the slider as an argument so slider events can call it. SetDefaults, SetEasy and SetHard each
 * write a preset of four values to PlayerPrefs, read them back into the sliders and run the same
 * setters. Bullet time is left out of every preset.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectMenuButtons : MonoBehaviour {
	public Text maxPlanetSizeText;
	public Text minPlanetSizeText;
	public Text numberOfPlanetsText;
	public Text gravityScaleText;
	public Text bulletTimeText;
	public Slider maxPlanetSizeSlider;
	public Slider minPlanetSizeSlider;
	public Slider numberOfPlanetsSlider;
	public Slider gravityScaleSlider;
	public Slider bulletTimeSlider;

	void Start () {
		// The fallbacks apply only when a key has never been saved, so a first run shows bullet
		// time 15, gravity 15, sizes 25 to 120 and 8 planets.
		bulletTimeSlider.value = PlayerPrefs.GetInt ("BulletTime", 15);
		gravityScaleSlider.value = PlayerPrefs.GetInt ("GravityScale", 15);
		maxPlanetSizeSlider.value = PlayerPrefs.GetInt ("PlanetSizeMax", 120);
		minPlanetSizeSlider.value = PlayerPrefs.GetInt ("PlanetSizeMin", 25);
		numberOfPlanetsSlider.value = PlayerPrefs.GetInt ("NumberOfPlanets", 8);

		// The setters are called directly so that every label is filled and every value saved,
		// whatever events the sliders raise.
		SetBulletTime (bulletTimeSlider);
		SetGravityScale (gravityScaleSlider);
		SetMaxPlanetSize (maxPlanetSizeSlider);
		SetMinPlanetSize (minPlanetSizeSlider);
		SetNumberOfPlanets (numberOfPlanetsSlider);
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// The label shows the slider's float as it is, but the saved copy is truncated by the int
	/// cast, so 14.7 displays as 14.7 and is stored as 14.
	/// </summary>
	public void SetBulletTime(Slider slider) {
		bulletTimeText.text = slider.value.ToString ();
		PlayerPrefs.SetInt ("BulletTime", (int)slider.value);
	}

	public void SetGravityScale(Slider slider) {
		gravityScaleText.text = slider.value.ToString ();
		PlayerPrefs.SetInt ("GravityScale", (int)slider.value);
	}

	public void SetMaxPlanetSize(Slider slider) {
		maxPlanetSizeText.text = slider.value.ToString ();
		PlayerPrefs.SetInt ("PlanetSizeMax", (int)slider.value);
	}

	public void SetMinPlanetSize(Slider slider) {
		minPlanetSizeText.text = slider.value.ToString ();
		PlayerPrefs.SetInt ("PlanetSizeMin", (int)slider.value);
	}

	public void SetNumberOfPlanets(Slider slider) {
		numberOfPlanetsText.text = slider.value.ToString ();
		PlayerPrefs.SetInt ("NumberOfPlanets", (int)slider.value);
	}

	public void SetDefaults() {
		PlayerPrefs.SetInt ("GravityScale", 15);
		// GetInt right after SetInt returns the value just written, so the slider receives the
		// preset value and not the fallback; here maximum size becomes 95.
		gravityScaleSlider.value = PlayerPrefs.GetInt ("GravityScale", 15);

		PlayerPrefs.SetInt ("PlanetSizeMax", 95);
		maxPlanetSizeSlider.value = PlayerPrefs.GetInt ("PlanetSizeMax", 120);

		PlayerPrefs.SetInt ("PlanetSizeMin", 25);
		minPlanetSizeSlider.value = PlayerPrefs.GetInt ("PlanetSizeMin", 25);

		PlayerPrefs.SetInt ("NumberOfPlanets", 8);
		numberOfPlanetsSlider.value = PlayerPrefs.GetInt ("NumberOfPlanets", 8);

		// The setters run only after all four sliders are updated, and they save each slider's
		// value again. A slider clamps to its own range, so a preset outside that range is saved
		// as the clamped value.
		SetGravityScale (gravityScaleSlider);
		SetMaxPlanetSize (maxPlanetSizeSlider);
		SetMinPlanetSize (minPlanetSizeSlider);
		SetNumberOfPlanets (numberOfPlanetsSlider);
	}
	/// <summary>
	/// Easy preset: gravity 10, planet size 15 to 65, and 6 planets.
	/// </summary>
	public void SetEasy() {
		PlayerPrefs.SetInt ("GravityScale", 10);
		gravityScaleSlider.value = PlayerPrefs.GetInt ("GravityScale", 15);

		PlayerPrefs.SetInt ("PlanetSizeMax", 65);
		maxPlanetSizeSlider.value = PlayerPrefs.GetInt ("PlanetSizeMax", 120);

		PlayerPrefs.SetInt ("PlanetSizeMin", 15);
		minPlanetSizeSlider.value = PlayerPrefs.GetInt ("PlanetSizeMin", 25);

		PlayerPrefs.SetInt ("NumberOfPlanets", 6);
		numberOfPlanetsSlider.value = PlayerPrefs.GetInt ("NumberOfPlanets", 8);

		SetGravityScale (gravityScaleSlider);
		SetMaxPlanetSize (maxPlanetSizeSlider);
		SetMinPlanetSize (minPlanetSizeSlider);
		SetNumberOfPlanets (numberOfPlanetsSlider);
	}
	/// <summary>
	/// Hard preset: gravity 30, planet size 40 to 120, and 10 planets.
	/// </summary>
	public void SetHard() {
		PlayerPrefs.SetInt ("GravityScale", 30);
		gravityScaleSlider.value = PlayerPrefs.GetInt ("GravityScale", 15);

		PlayerPrefs.SetInt ("PlanetSizeMax", 120);
		maxPlanetSizeSlider.value = PlayerPrefs.GetInt ("PlanetSizeMax", 120);

		PlayerPrefs.SetInt ("PlanetSizeMin", 40);
		minPlanetSizeSlider.value = PlayerPrefs.GetInt ("PlanetSizeMin", 25);

		PlayerPrefs.SetInt ("NumberOfPlanets", 10);
		numberOfPlanetsSlider.value = PlayerPrefs.GetInt ("NumberOfPlanets", 8);

		SetGravityScale (gravityScaleSlider);
		SetMaxPlanetSize (maxPlanetSizeSlider);
		SetMinPlanetSize (minPlanetSizeSlider);
		SetNumberOfPlanets (numberOfPlanetsSlider);
	}

}
