/*
 * Drives the main menu's button presses and panel transitions. A button sets a key through
 * SelectionMode and passes itself to ButtonSelected, which shrinks it, springs it back and then
 * runs the key's action. Panel changes first slide the current panel back to its start marker with
 * iTween. When that slide completes, MenuSet swaps the active menus, slides the new panel in and
 * manages a help voice object. All scene objects are reached through MainMenuSceneManager on
 * sceneManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MainMenuStart : MonoBehaviour {
    public GameObject sceneManager;

    public float animationSpeed_A;
    public float animationSpeed_B;
    public float buttonAnimationSpeed;

    public iTween.EaseType ease_A;
    public iTween.EaseType ease_B;

    public GameObject helpVoicePrefab;

    /// <summary>
    /// Holds the single live copy of the help voice; it is created when the help menu opens and
    /// destroyed on helpBack.
    /// </summary>
    private GameObject helpVoiceObject;

    private GameObject currentButton;

    /// <summary>
    /// Read both at the end of the press animation and again when MenuSet runs after a slide-back,
    /// so it must stay unchanged until that slide completes.
    /// </summary>
    private string currentSelected;


    // Use this for initialization
    void Start () {
        // Slides the start panel to its end marker as soon as the menu loads.
        MenuAnimationStart ();
    }

    public void SelectionMode (string selectionMode) {
        currentSelected = selectionMode;
    }


    #region MenuAnimation
    /// <summary>
    /// In-slides use speed and ease A and have no completion callback; the back-slides below use B
    /// and call MenuSet on this object when they finish.
    /// </summary>
    public void MenuAnimationStart () {
        iTween.MoveTo (sceneManager.GetComponent<MainMenuSceneManager> ().startPanel, iTween.Hash
            ("position", sceneManager.GetComponent<MainMenuSceneManager> ().startPanelEnd.transform.position,
                "time", animationSpeed_A,
                "easetype", ease_A));
    }
    public void MenuAnimationBack () {
        iTween.MoveTo (sceneManager.GetComponent<MainMenuSceneManager> ().startPanel, iTween.Hash
            ("position", sceneManager.GetComponent<MainMenuSceneManager> ().startPanelStart.transform.position,
                "time", animationSpeed_B,
                "easetype", ease_B,
                "onComplete", "MenuSet",
                "onCompletetarget", this.gameObject));
    }

    public void HelpAnimationStart () {
        iTween.MoveTo (sceneManager.GetComponent<MainMenuSceneManager> ().helpPanel, iTween.Hash
            ("position", sceneManager.GetComponent<MainMenuSceneManager> ().helpPanelEnd.transform.position,
                "time", animationSpeed_A,
                "easetype", ease_A));
    }
    public void HelpAnimationBack () {
        iTween.MoveTo (sceneManager.GetComponent<MainMenuSceneManager> ().helpPanel, iTween.Hash
            ("position", sceneManager.GetComponent<MainMenuSceneManager> ().helpPanelStart.transform.position,
                "time", animationSpeed_B,
                "easetype", ease_B,
                "onComplete", "MenuSet",
                "onCompletetarget", this.gameObject));
    }

    public void AboutUsAnimationStart () {
        iTween.MoveTo (sceneManager.GetComponent<MainMenuSceneManager> ().aboutUsPanel, iTween.Hash
            ("position", sceneManager.GetComponent<MainMenuSceneManager> ().aboutUsPanelEnd.transform.position,
                "time", animationSpeed_A,
                "easetype", ease_A));
    }
    public void AboutUsAnimationBack () {
        iTween.MoveTo (sceneManager.GetComponent<MainMenuSceneManager> ().aboutUsPanel, iTween.Hash
            ("position", sceneManager.GetComponent<MainMenuSceneManager> ().aboutUsPanelStart.transform.position,
                "time", animationSpeed_B,
                "easetype", ease_B,
                "onComplete", "MenuSet",
                "onCompletetarget", this.gameObject));
    }
    #endregion

    #region button 

    /// <summary>
    /// Starts a three-step press sequence: scale to 0.9 over buttonAnimationSpeed, scale back to 1
    /// after 0.1 s, then run the action after another 0.1 s. The action therefore fires about 0.2 s
    /// after the press.
    /// </summary>
    public void ButtonSelected(GameObject selectedButton) {
        currentButton = selectedButton;
        ButtonAnimation (0);
    }

    /// <summary>
    /// scaleMode 0 and 1 scale the button and schedule the next step through timer; 2 performs the
    /// action for currentSelected.
    /// </summary>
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
            
            // start, help and aboutUs all slide the start panel back the same way. MenuSet tells
            // them apart by reading currentSelected when the slide completes.
            if (currentSelected == "start") {
                 
                MenuAnimationBack();   
            }
            else if (currentSelected == "help") {

                MenuAnimationBack();
            }
            else if (currentSelected == "aboutUs") {

                MenuAnimationBack();
            }
            else if (currentSelected == "exit") {
                // exit quits immediately with no slide, so MenuSet is not called for it.
                Application.Quit ();
            }
            else if (currentSelected == "helpBack") {

                HelpAnimationBack();
            }
            else if (currentSelected == "aboutUsBack") {

                AboutUsAnimationBack();
            }
            else if(currentSelected == "web"){
                // Opens the page in the system browser; no panel moves.
                Application.OpenURL("https://studio.example/");
                
            }
        }
    }

    #endregion

    #region timer

    /// <summary>
    /// Called by iTween when a back-slide ends, and acts on currentSelected. Most keys activate
    /// their target menu, deactivate the other and slide the new panel in. start only shows
    /// loadingMenu and leaves the start menu active.
    /// </summary>
    public void MenuSet() {

        if (currentSelected == "start"){

            sceneManager.GetComponent<MainMenuSceneManager>().loadingMenu.SetActive(true);
            return;
        }

         if (currentSelected == "help"){

            sceneManager.GetComponent<MainMenuSceneManager>().helpMenu.SetActive(true);
            sceneManager.GetComponent<MainMenuSceneManager>().startMenu.SetActive(false);
            HelpAnimationStart();
            // After Destroy on helpBack, Unity's null comparison is true again, so reopening help
            // creates a new voice object; while help is open, no second copy is made.
            if(helpVoiceObject == null) {
                 helpVoiceObject = Instantiate(helpVoicePrefab, new Vector3(0,0,0), Quaternion.identity);  
            }
            
            return;
        }

         if (currentSelected == "aboutUs"){
            sceneManager.GetComponent<MainMenuSceneManager>().aboutUsMenu.SetActive(true);
            sceneManager.GetComponent<MainMenuSceneManager>().startMenu.SetActive(false);
            AboutUsAnimationStart();
            return;
        }

         // exit needs no menu change here, because ButtonAnimation has already called
         // Application.Quit.
         if (currentSelected == "exit"){
            return;
        }

         if (currentSelected == "helpBack"){
            sceneManager.GetComponent<MainMenuSceneManager>().helpMenu.SetActive(false);
            sceneManager.GetComponent<MainMenuSceneManager>().startMenu.SetActive(true);
            MenuAnimationStart();
            // Ends the help voice when leaving help, so it does not keep playing over the start
            // menu.
            Destroy(helpVoiceObject);
            return;
        }

         if (currentSelected == "aboutUsBack"){
            sceneManager.GetComponent<MainMenuSceneManager>().aboutUsMenu.SetActive(false);
            sceneManager.GetComponent<MainMenuSceneManager>().startMenu.SetActive(true);
            MenuAnimationStart();
            return;
        }
    }

    /// <summary>
    /// Waits waitTime seconds and then advances ButtonAnimation one step: mode 1 leads to the
    /// scale-back and mode 2 to the action. Any other mode does nothing.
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
