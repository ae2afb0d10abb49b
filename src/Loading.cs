/*
 * Loads the master scene variant that matches the screen size held by MainMenuSceneManager. While
 * it loads, a fill image and a percentage text follow the progress of the asynchronous operation.
 * Start picks the scene name, and the StartLoad coroutine polls the operation once per frame until
 * it is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
    public GameObject sceneManager;
    public Image loadingFill;
    public int levelIndex;
    public Text progressText;

    private AsyncOperation operation;

    // Use this for initialization
    void Start () {

       

        // screenSize must already be set by MainMenuSceneManager when this runs. If it matches
        // none of the five strings, no load is started and the bar stays as it is.
        if (sceneManager.GetComponent<MainMenuSceneManager> ().screenSize == "screen-1080") {
            StartCoroutine (StartLoad ("02.MasterScene_1080"));
        } else if (sceneManager.GetComponent<MainMenuSceneManager> ().screenSize == "screen-1125") {
            StartCoroutine (StartLoad ("02.MasterScene_1125"));
        } else if (sceneManager.GetComponent<MainMenuSceneManager> ().screenSize == "screen-1200") {
            StartCoroutine (StartLoad ("02.MasterScene_1200"));
        } else if (sceneManager.GetComponent<MainMenuSceneManager> ().screenSize == "screen-2200") {
            StartCoroutine (StartLoad ("02.MasterScene_2200"));
        } else if (sceneManager.GetComponent<MainMenuSceneManager> ().screenSize == "screen-1536") {
            StartCoroutine (StartLoad ("02.MasterScene_1536"));
        }
    }
	
	// Update is called once per frame
	void Update () {

	}

    void FixedUpdate() {
       
    }

    IEnumerator StartLoad(string sceneName) {
        operation = SceneManager.LoadSceneAsync(sceneName);
        // Yielding null resumes the loop on the next frame, so progress is sampled once per frame
        // until isDone becomes true.
        while (!operation.isDone) {
            UpdateProgressUI(operation.progress);
            yield return null;
        }
    }

    public void UpdateProgressUI(float progress) {
        loadingFill.fillAmount = progress;
        // Progress runs from 0 to 1 and is truncated rather than rounded, so 0.456 shows as "45%".
        progressText.text = ((int)(progress * 100)) + "%";
    }

 

}
