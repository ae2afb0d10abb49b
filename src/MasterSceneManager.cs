/*
 * Reads the stored screenSize from JSON at persistentDataPath/Data/AppData.txt when the scene
 * starts. Also holds the help panel and its start and end markers, which MasterSceneButtonsManager
 * slides between.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class MasterSceneManager : MonoBehaviour {

    public string screenSize;

    public GameObject helpPanel;
    public GameObject helpPanelEnd;
    public GameObject helpPanelStart;

    private string dataPath;

    // Use this for initialization
    void Start () {
        dataPath = System.IO.Path.Combine(Application.persistentDataPath, "Data", "AppData.txt");

        ApplicationData localData = Newtonsoft.Json.JsonConvert.DeserializeObject<ApplicationData>(System.IO.File.ReadAllText(dataPath));

        screenSize = localData.screenSize;
    }
	
    
}
