/*
 * Swaps textures, colors and animation on a dolphin model and a sword model to follow the clip of
 * a scene audio player. Start finds the player by its instantiated name, and each frame Update
 * reads the clip's playback time. While playing, the dolphin is lit and animated up to 45.2
 * seconds; after that the sword is lit and glowing while the dolphin is dimmed and frozen. When
 * playback is paused or stopped, both are shown enabled and the dolphin animates. Nothing changes
 * while the player has no clip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DolphineAndSwordManager : MonoBehaviour {

    public GameObject audioPlayer;

    public Texture dolphEnable;
    public Texture dolphDisable;

    public Texture dolphEyeEnable;
    public Texture dolphEyeDisable;

    public Texture swordEnable;
    public Texture swordDisabble;

    public GameObject dolphMesh;
    public GameObject swordMesh;
    public GameObject dolph;

    public Color disableColor;
    public Color enableColor;
    public Color emitColor;
    // Use this for initialization
    void Start () {

        // Unity adds the "(Clone)" suffix to instantiated prefabs, and Update uses audioPlayer
        // every frame, so the player must already exist when this component starts.
        audioPlayer = GameObject.Find("AudioPlayer(Clone)");
    }
	
	// Update is called once per frame
	void Update () {

        // With no clip assigned, the renderers keep whatever textures and colors they last had.
        if (audioPlayer.GetComponent<AudioSource>().clip != null) {
            float time = audioPlayer.GetComponent<AudioSource>().time;

            Debug.Log(time);
            if (audioPlayer.GetComponent<AudioSource>().isPlaying) {

                // AudioSource.time is in seconds. At 30.0 the dolphin branch runs and at 45.3 the
                // sword branch runs; 45.2 itself still belongs to the dolphin.
                if (time <= 45.2f) {
                    // Material slots are indexed by position: slot 0 takes the eye texture and
                    // slots 1 and 2 take the body texture, so the dolphin mesh needs at least
                    // three materials.
                    dolphMesh.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = dolphEyeEnable;
                    dolphMesh.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = dolphEnable;
                    dolphMesh.GetComponent<SkinnedMeshRenderer>().materials[2].mainTexture = dolphEnable;
                    swordMesh.GetComponent<MeshRenderer>().materials[0].mainTexture = swordDisabble;
                    swordMesh.GetComponent<MeshRenderer>().materials[1].color = disableColor;
                    // Setting _EmissionColor as well as the base color dims the sword's glow, not
                    // just its tint; the other branches restore it with emitColor.
                    swordMesh.GetComponent<MeshRenderer>().materials[1].SetColor("_EmissionColor", disableColor);

                    dolph.GetComponent<Animator>().enabled = true;

               }
                else {
                      dolphMesh.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = dolphEyeDisable;
                        dolphMesh.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = dolphDisable;
                        dolphMesh.GetComponent<SkinnedMeshRenderer>().materials[2].mainTexture = dolphDisable;
                        swordMesh.GetComponent<MeshRenderer>().materials[0].mainTexture = swordEnable;
                        swordMesh.GetComponent<MeshRenderer>().materials[1].color = enableColor;
                        swordMesh.GetComponent<MeshRenderer>().materials[1].SetColor("_EmissionColor", emitColor);
                        dolph.GetComponent<Animator>().enabled = false;

                  }
               }
            else {
                 
                // isPlaying is false both when paused and when stopped, so either state shows both
                // models in their enabled look.
                dolphMesh.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = dolphEyeEnable;
                dolphMesh.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = dolphEnable;
                dolphMesh.GetComponent<SkinnedMeshRenderer>().materials[2].mainTexture = dolphEnable;
                swordMesh.GetComponent<MeshRenderer>().materials[0].mainTexture = swordEnable;
                swordMesh.GetComponent<MeshRenderer>().materials[1].color = enableColor;
                swordMesh.GetComponent<MeshRenderer>().materials[1].SetColor("_EmissionColor", emitColor);
                dolph.GetComponent<Animator>().enabled = true;
            }
        }



    }
}
