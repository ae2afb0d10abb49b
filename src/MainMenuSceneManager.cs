/*
 * Holds references to the main menu's three menus, their sliding panels with start and end
 * markers, and the loading menu, all of which MainMenuStart animates and toggles. Start reads
 * screenSize from a JSON file, and Loading uses it to choose the scene to load.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class MainMenuSceneManager : MonoBehaviour {

    public string screenSize;

    public GameObject startMenu;
    public GameObject helpMenu;
    public GameObject aboutUsMenu;

    public GameObject startPanel;
    public GameObject startPanelStart;
    public GameObject startPanelEnd;

    public GameObject helpPanel;
    public GameObject helpPanelStart;
    public GameObject helpPanelEnd;

    public GameObject aboutUsPanel;
    public GameObject aboutUsPanelStart;
    public GameObject aboutUsPanelEnd;

    public GameObject loadingMenu;

    private string dataPath;

    private ApplicationData appData;

    // Use this for initialization
    void Start () {
        // The file is at persistentDataPath/Data/AppData.txt and must exist, because
        // File.ReadAllText throws on a missing file and Start would stop before screenSize is set.
        dataPath = System.IO.Path.Combine(Application.persistentDataPath, "Data", "AppData.txt");

        ApplicationData localData = Newtonsoft.Json.JsonConvert.DeserializeObject<ApplicationData>(System.IO.File.ReadAllText(dataPath));

        screenSize = localData.screenSize;
    }
	
	// Update is called once per frame
	void Update () {
	}
}
