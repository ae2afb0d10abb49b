/*
 * Resets the master scene's control buttons to their default look when the scene starts. Pause,
 * help and sound are tinted with enableColor and play with disableColor. The mute line is hidden,
 * and the shared flags on MasterSceneButtonsManager are set to not muted and playing. Each object
 * named in GameObject.Find must exist and be active at this point, because every result is
 * dereferenced straight away.
 */
using UnityEngine;
using UnityEngine.UI;
public class AudioManager : MonoBehaviour
{

    public Color disableColor;
    public Color enableColor;

    // Use this for initialization
    void Start()
    {

        GameObject ButtonSoundInstance = GameObject.Find("AudioButton");
        GameObject ButtonHelpInstance = GameObject.Find("HelpButton");
        GameObject ButtonPauseInstance = GameObject.Find("PausButton");
        GameObject ButtonPlayInstance = GameObject.Find("PlayButton");
        GameObject buttonManagerInstance = GameObject.Find("ButtonAnimationManager");

        ButtonPauseInstance.GetComponent<Image>().color = enableColor;
        ButtonHelpInstance.GetComponent<Image>().color = enableColor;
        ButtonSoundInstance.GetComponent<Image>().color = enableColor;
        ButtonPlayInstance.GetComponent<Image>().color = disableColor;
        // These three writes match the state MasterSceneButtonsManager's Update applies when no
        // audio player exists, so its audio and pause handlers begin from playing and not muted.
        buttonManagerInstance.GetComponent<MasterSceneButtonsManager>().audioDisableLine.SetActive(false);
        buttonManagerInstance.GetComponent<MasterSceneButtonsManager>().mute = false;
        buttonManagerInstance.GetComponent<MasterSceneButtonsManager>().audioIsPlay = true;

    }

    // Update is called once per frame
    void Update()
    {

    }
}
