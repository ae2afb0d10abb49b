/*
 * Follows the same per-frame scheme as the dolphin and sword scene, here for a fox and a bee.
 * While the found audio player has a clip playing, the playback time is compared with 27 seconds.
 * Until then the fox is textured as enabled and animated while the bee is dimmed and frozen; after
 * that the roles swap. When playback is paused or stopped, both are enabled and animating.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FoxAndBeeManager : MonoBehaviour {

    public GameObject audioPlayer;

    public Texture foxEnable;
    public Texture foxDisable;

    public Texture beeEnable;
    public Texture beeDisabble;

    public Texture beeEyeEnable;
    public Texture beeEyeDisable;

    public GameObject foxMesh;
    public GameObject beeMesh;
    public GameObject fox;
    public GameObject bee;

    // Use this for initialization
    void Start () {

        // The player must already exist here, since Update reads its AudioSource every frame.
        audioPlayer = GameObject.Find("AudioPlayer(Clone)");
    }
	
	// Update is called once per frame
	void Update () {

        if (audioPlayer.GetComponent<AudioSource>().clip != null) {
            float time = audioPlayer.GetComponent<AudioSource>().time;

            Debug.Log(time);
            if (audioPlayer.GetComponent<AudioSource>().isPlaying) {

                // At time 12.0 the fox branch runs and at 27.5 the bee branch runs; the boundary
                // value 27 belongs to the fox.
                if (time <= 27f) {
                    // The fox uses the renderer's single material, while the bee needs two slots:
                    // slot 0 for eyes and slot 1 for the body.
                    foxMesh.GetComponent<SkinnedMeshRenderer>().material.mainTexture = foxEnable;
                    beeMesh.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = beeEyeDisable;
                    beeMesh.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = beeDisabble;

                    fox.GetComponent<Animator>().enabled = true;
                    bee.GetComponent<Animator>().enabled = false;
                    Debug.Log("fox");
                    
                }
                else {
                    foxMesh.GetComponent<SkinnedMeshRenderer>().material.mainTexture = foxDisable;
                    beeMesh.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = beeEyeEnable;
                    beeMesh.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = beeEnable;

                    fox.GetComponent<Animator>().enabled = false;
                    bee.GetComponent<Animator>().enabled = true;
                    Debug.Log("bee");   
                }
            }
            else {

                // Outside playback both characters animate at once; the log still reads "bee"
                // here.
                foxMesh.GetComponent<SkinnedMeshRenderer>().material.mainTexture = foxEnable;
                beeMesh.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = beeEyeEnable;
                beeMesh.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = beeEnable;

                fox.GetComponent<Animator>().enabled = true;
                bee.GetComponent<Animator>().enabled = true;
                
                Debug.Log("bee");

            }
        }



    }
}
