/*
 * Runs the end-game panel. Escape or joystick button 7 hides its canvas. ShowHide flips a
 * visibility flag, and Update then eases the panel between its on-screen place and a spot just
 * above its parent, moving both toggle buttons' pivots with it. Update uses unscaled time, so this
 * works while paused. Restart and MainMenu clear the UI selection, hide the canvas and hand off to
 * the other menu scripts. ToggleOnlineScores swaps which score table is active and selects the
 * button that switches back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EndGameMenuFunctions : MonoBehaviour {

    public GameObject replayButton;
    public GameObject menuButton;
    public GameObject showHideButton1;
    public GameObject showHideButton2;
    public GameObject player1;
    public GameObject player2;
    public GameObject endGameMenu;
    public GameObject localScoreTable;
    public GameObject onlineScoreTable;
    public GameObject showOnlineScores;
    public GameObject showLocalScores;

    RandomPlanets rp;
    Canvas egCanvas;
    MenuFunctionality mainMenuScript;
    MainMenuButtons menuButtons;

    RectTransform rt;
    RectTransform rteg;

    RectTransform rtshb1;
    RectTransform rtshb2;

    Button shbButton1;
    Button shbButton2;

    Vector2 visibleV2;
    Vector2 invisibleV2;
    Vector3 zeroV3;

    float lerpVal;
    float expVal;
    bool visibility = true;
    bool oldVisibility = true;
    /// <summary>
    /// Eased progress from 0 (hidden) to 1 (shown); lerpVal is derived from it.
    /// </summary>
    float movement = 1.0f;

    public float speed = 1.0f;
    public float exponential = 8.0f;
	
	// Use this for initialization
	void Start () {
            rteg = endGameMenu.GetComponent<RectTransform>();
            rt = GetComponent<RectTransform>();

            rtshb1 = showHideButton1.GetComponent<RectTransform>();
            rtshb2 = showHideButton2.GetComponent<RectTransform>();

            shbButton1 = showHideButton1.GetComponent<Button>();
            shbButton2 = showHideButton2.GetComponent<Button>();

            mainMenuScript = GameObject.Find("MainMenuKeepAlive").GetComponent<MenuFunctionality>();
            menuButtons = GameObject.Find("MenuScripts").GetComponent<MainMenuButtons>();

            egCanvas = endGameMenu.GetComponent<Canvas>();

            oldVisibility = visibility;

            visibleV2    = new Vector2(0.5f, 0f);
            invisibleV2  = new Vector2(0.5f, 1f);
            zeroV3       = new Vector3(0f, 0f, 0f);

            lerpVal = 1.0f;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape) ||
            Input.GetKeyDown(KeyCode.Joystick1Button7) ||
            Input.GetKeyDown(KeyCode.Joystick2Button7))
        {
            bool inputFieldSelected = EventSystem.current.currentSelectedGameObject != null && 
                        EventSystem.current.currentSelectedGameObject.GetComponent<InputField>() != null;

            // Closes when no input field has focus, or when one does and escapedOnInputField is
            // set; InputFieldActivateOnFocus clears that flag whenever a field is selected.
            if ((inputFieldSelected && MenuFunctionality.escapedOnInputField) || !inputFieldSelected)
            {
                egCanvas.enabled = false;
            }
        }

        // The slide runs only while the two flags differ; both buttons stay non-interactable until
        // it ends.
        if ((oldVisibility != visibility))
        {
            shbButton1.interactable = false;
            shbButton2.interactable = false;

            if (!visibility && movement > 0.0f)
            {
                movement -= speed*Time.unscaledDeltaTime;
                // Hiding eases in: with the default exponent 8, movement 0.5 gives lerpVal 0.5^8,
                // about 0.004, so the panel barely moves at first and then speeds up.
                lerpVal = Mathf.Pow(movement, exponential);
            }
            else if (visibility && movement < 1.0f)
            {
                movement += speed*Time.unscaledDeltaTime;
                // Showing eases out: movement 0.5 gives 1 - (-0.5)^8, about 0.996, so the panel
                // rushes in and then settles.
                lerpVal = 1.0f - Mathf.Pow(movement - 1.0f, exponential);
            }
            else
            {
                // Reached once movement has passed 0 or 1 on an earlier frame; syncing the flags
                // ends the animation.
                oldVisibility = visibility;

                    shbButton1.interactable = true;
                    shbButton2.interactable = true;

                EventSystem.current.SetSelectedGameObject(showHideButton1);
            }

            // lerpVal 0 puts the panel's centre half the parent's height plus half its own height
            // above the origin, just out of view; 1 puts it at the origin.
            endGameMenu.transform.localPosition = Vector3.Lerp(new Vector3(0, (rt.rect.height / 2) + (rteg.rect.height / 2), 0), zeroV3, lerpVal);

            // Pivot y runs from 1 (hidden) to 0 (shown) in step with the panel.
            Vector2 newPivot = Vector2.Lerp(invisibleV2, visibleV2, lerpVal);

            rtshb1.pivot = newPivot;
            rtshb2.pivot = newPivot;
        }
	}

    public void Restart()
    {
        EventSystem.current.SetSelectedGameObject(null);

        egCanvas.enabled = false;

        menuButtons.QuickStart();
    }

    public void MainMenu()
    {
        EventSystem.current.SetSelectedGameObject(null);

        egCanvas.enabled = false;

        mainMenuScript.EscapeMenu();
    }

    public void ShowHide()
    {
        visibility = !visibility;

        // BroadcastMessage reaches SpriteChange on each button and its children, which UpDown uses
        // to flip its arrow.
        showHideButton1.gameObject.BroadcastMessage("SpriteChange");
        showHideButton2.gameObject.BroadcastMessage("SpriteChange");
    }

    public void ToggleOnlineScores()
    {
        if (onlineScoreTable.activeSelf)
        {
            localScoreTable.SetActive(true);

            EventSystem.current.SetSelectedGameObject(showOnlineScores);
            onlineScoreTable.SetActive(false);
        }
        else
        {
            onlineScoreTable.SetActive(true);

            EventSystem.current.SetSelectedGameObject(showLocalScores);
            localScoreTable.SetActive(false);
        }
    }
}
