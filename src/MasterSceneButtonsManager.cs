/*
 * Handles the master scene's back, mute, help, pause and play buttons, which act on an audio
 * player found by its instantiated name. As in the main menu, a button sets a key with
 * SelectionMode, and ButtonSelected runs a short shrink-and-restore animation before the key's
 * action. State shared across presses lives in mute, audioIsPlay and helpMode. AudioManager also
 * writes mute, audioIsPlay and audioDisableLine. The help panel's slides move helpMode through 1,
 * 2 and 3 and back to 0, so the help button toggles only while no slide is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class MasterSceneButtonsManager : MonoBehaviour {

    public GameObject sceneManager;

    public float buttonAnimationSpeed;
    public float animationSpeed_A;
    public float animationSpeed_B;

    public iTween.EaseType ease_A;
    public iTween.EaseType ease_B;

    /// <summary>
    /// True while the player is meant to be playing. Pause and opening help set it false after
    /// Pause; play and closing help set it true after Play. Each handler acts only when the flag
    /// shows a state change.
    /// </summary>
    [HideInInspector]
    public bool audioIsPlay = true;

    private string currentSelected;

    private GameObject currentButton;

    /// <summary>
    /// 0 means help is closed, 1 sliding in, 2 open and 3 sliding out. Only 0 and 2 respond to the
    /// help button; 1 just logs and 3 does nothing.
    /// </summary>
    private int helpMode;

    /// <summary>
    /// Tracks whether the audio button has muted the player's AudioSource; each press flips it.
    /// </summary>
    [HideInInspector]
    public bool mute;

    public GameObject helpAudioPrefab;

    private GameObject helpAudioObject;

    public Color disableColor;
    public Color enableColor;

    /// <summary>
    /// Line shown over the audio button while the audio is muted.
    /// </summary>
    public GameObject audioDisableLine;

    public GameObject helpPanel;

    private GameObject audioButton;
    private GameObject helpButton;
    private GameObject pauseButton;
    private GameObject playButton;



    // Use this for initialization
    void Start () {
        // Buttons are looked up by name once. Each must exist and be active when this starts,
        // because Update and the handlers tint them without further lookups.
        audioButton = GameObject.Find("AudioButton");
        helpButton = GameObject.Find("HelpButton");
        pauseButton = GameObject.Find("PausButton");
        playButton = GameObject.Find("PlayButton");
    }
	
	// Update is called once per frame
	public void Update () {

        // Looked up again every frame. While no player exists, the tints and flags are reset, so a
        // player created later starts from playing and not muted.
        GameObject audioPlayerInstance = GameObject.Find("AudioPlayer(Clone)");

        if (audioPlayerInstance == null) {
               
                    pauseButton.GetComponent<Image>().color = enableColor;
                    audioButton.GetComponent<Image>().color = enableColor;
         
                    playButton.GetComponent<Image>().color = enableColor;
                    audioDisableLine.SetActive(false);
                    mute = false;
                    audioIsPlay = true;

                

        }
    }

    

    public void SelectionMode (string selectionMode) {
        currentSelected = selectionMode;
    }

    /// <summary>
    /// Same press sequence as the main menu: scale to 0.9, wait 0.1 s, scale back to 1, wait 0.1 s,
    /// then run the action.
    /// </summary>
    public void ButtonSelected(GameObject selectedButton) {
        currentButton = selectedButton;
        ButtonAnimation (0);
    }

    private void ButtonAnimation(int scaleMode) {

        if (scaleMode == 0) {
            Vector3 scale = new Vector3 (0.9f, 0.9f, 0.9f);
            iTween.ScaleTo (currentButton, iTween.Hash ("scale", scale, "time", buttonAnimationSpeed));
            StartCoroutine (timer (0.1f, 1));
        }
        else if (scaleMode == 1) {
            Vector3 scale = new Vector3 (1f, 1f, 1f);
            iTween.ScaleTo (currentButton, iTween.Hash ("scale", scale, "time", buttonAnimationSpeed));
            StartCoroutine (timer (0.1f, 2));
        }
        else if (scaleMode == 2) {
            if (currentSelected == "back") {
                // Chooses the main menu scene whose name matches the screenSize read by
                // MasterSceneManager; an unmatched value leaves the current scene loaded.
                if (sceneManager.GetComponent<MasterSceneManager> ().screenSize == "screen-1080") {
                    Application.LoadLevel ("01.MainMenu_1080");
                }
                else if (sceneManager.GetComponent<MasterSceneManager> ().screenSize == "screen-1125") {
                    Application.LoadLevel ("01.MainMenu_1125");
                }
                else if (sceneManager.GetComponent<MasterSceneManager> ().screenSize == "screen-2200") {
                    Application.LoadLevel ("01.MainMenu_2200");
                }
                else if (sceneManager.GetComponent<MasterSceneManager> ().screenSize == "screen-1200") {
                    Application.LoadLevel ("01.MainMenu_1200");
                }
                else if (sceneManager.GetComponent<MasterSceneManager> ().screenSize == "screen-1536") {
                    Application.LoadLevel ("01.MainMenu_1536");
                }
            }
            else if (currentSelected == "audio") {
                GameObject audioPlayerInstance = GameObject.Find("AudioPlayer(Clone)");

                // With no player present, the audio button does nothing and mute keeps its value.
                if (audioPlayerInstance != null) {
                    // If mute is false, the first press shows the line, tints the button with
                    // disableColor, mutes the AudioSource and sets mute to true; the next press
                    // reverses each of these steps.
                    if (mute) {
                        audioDisableLine.SetActive (false);
                        audioButton.GetComponent<Image> ().color = enableColor;
                        audioPlayerInstance.GetComponent<AudioSource> ().mute = false;
                        mute = false;
                    }
                    else {
                        audioDisableLine.SetActive (true);
                        audioButton.GetComponent<Image> ().color = disableColor;
                        audioPlayerInstance.GetComponent<AudioSource> ().mute = true;
                        mute = true;
                    }
                }
            }
            else if (currentSelected == "help") {

                // Opening help pauses playback if it is running, exactly as the pause button does.
                // It then dims the help button, starts the slide, which sets helpMode to 1, shows
                // the panel and creates the help audio.
                if (helpMode == 0) {
                    GameObject audioPlayerInstance = GameObject.Find("AudioPlayer(Clone)");
                    if (audioPlayerInstance != null) {
                        if (audioIsPlay) {
                            pauseButton.GetComponent<Image>().color = disableColor;
                            playButton.GetComponent<Image>().color = enableColor;
                            audioPlayerInstance.GetComponent<AudioSource>().Pause();
                            audioIsPlay = false;
                        }
                    }
                    helpButton.GetComponent<Image>().color = disableColor;
                    HelpAnimationStart();
                    helpPanel.SetActive(true);

                    // Unity's null comparison is true after Destroy, so each opening after a close
                    // instantiates a new help audio object.
                    if (helpAudioObject == null) {
                        helpAudioObject = Instantiate(helpAudioPrefab, new Vector3(0, 0, 0), Quaternion.identity);
                    }

                }
                else if (helpMode == 1) {
                    Debug.Log("HelpRuning");
                }
                else if (helpMode == 2) {

                    // Closing help resumes playback whenever audioIsPlay is false, including a
                    // pause set with the pause button before help was opened.
                    GameObject audioPlayerInstance = GameObject.Find("AudioPlayer(Clone)");
                    if (audioPlayerInstance != null) {
                        if (!audioIsPlay) {
                            playButton.GetComponent<Image>().color = disableColor;
                            pauseButton.GetComponent<Image>().color = enableColor;
                            audioPlayerInstance.GetComponent<AudioSource>().Play();
                            audioIsPlay = true;
                        }
                    }
                    helpButton.GetComponent<Image>().color = enableColor;
                    helpPanel.SetActive(false);
                    HelpAnimationBack();

                    // Removing the help audio here ends it before the panel finishes sliding out.
                    Destroy(helpAudioObject);

                }

            }
            else if (currentSelected == "pause") {

                GameObject audioPlayerInstance = GameObject.Find("AudioPlayer(Clone)");
                if (audioPlayerInstance != null) {
                    // Pressing pause twice pauses once; the second press finds audioIsPlay already
                    // false and changes nothing.
                    if (audioIsPlay) {
                        pauseButton.GetComponent<Image>().color = disableColor;
                        playButton.GetComponent<Image>().color = enableColor;
                        audioPlayerInstance.GetComponent<AudioSource>().Pause();
                        audioIsPlay = false;
                    }
                }

            }
            else if (currentSelected == "play") {

                GameObject audioPlayerInstance = GameObject.Find("AudioPlayer(Clone)");
                if (audioPlayerInstance != null) {
                    // Play acts only after a pause, restoring the tints and resuming from the
                    // paused position.
                    if (!audioIsPlay) {
                        playButton.GetComponent<Image>().color = disableColor;
                        pauseButton.GetComponent<Image>().color = enableColor;
                        audioPlayerInstance.GetComponent<AudioSource>().Play();
                        audioIsPlay = true;
                    }
                }

            }
        }
    }

    #region HelpAnimator

    public void HelpAnimationStart () {
        // helpMode is set to 1 before the slide starts, so help presses during the slide are
        // ignored until iTween calls HelpInEnd.
        helpMode = 1;
        iTween.MoveTo (sceneManager.GetComponent<MasterSceneManager> ().helpPanel, iTween.Hash
            ("position", sceneManager.GetComponent<MasterSceneManager> ().helpPanelEnd.transform.position,
                "time", animationSpeed_A,
                "easetype", ease_A,
                "onComplete", "HelpInEnd",
                "onCompletetarget", this.gameObject));
    }

    void HelpInEnd() {
        helpMode = 2;
    }

    public void HelpAnimationBack () {
        // Mode 3 covers the slide out; helpBackEnd sets 0 on completion so help can be opened
        // again.
        helpMode = 3;
        iTween.MoveTo (sceneManager.GetComponent<MasterSceneManager> ().helpPanel, iTween.Hash
            ("position", sceneManager.GetComponent<MasterSceneManager> ().helpPanelStart.transform.position,
                "time", animationSpeed_B,
                "easetype", ease_B,
                "onComplete", "helpBackEnd",
                "onCompletetarget", this.gameObject));
    }

    void helpBackEnd() {
        helpMode = 0;
    }

    #endregion

    #region timer
    /// <summary>
    /// Waits waitTime seconds and then advances ButtonAnimation one step: mode 1 leads to the
    /// scale-back and mode 2 to the action.
    /// </summary>
    IEnumerator timer(float waitTime, int timerMode) {
        yield return new WaitForSeconds(waitTime);
        if (timerMode == 1) {
            ButtonAnimation (1);
        }
        else if (timerMode == 2) {
            ButtonAnimation (2);
        }
    }

    #endregion
}
