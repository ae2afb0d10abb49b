/*
 * On Awake, maps the main camera's aspect ratio to a screen label, saves that label as JSON in
 * Data/AppData.txt under the persistent data path, and then loads the main menu scene made for
 * that label. The file is written before the scene loads. The fallback path rewrites it, so the
 * stored label always names the scene that was loaded.
 */
using UnityEngine;
using System.IO;
using Newtonsoft.Json;

public class ScreenSizeClass : MonoBehaviour
{
    public string screenSize;
    private string dataPath;
    private float aspectRatio;
    private ApplicationData appData;

    private void Awake()
    {
        // The folder must exist first, because File.WriteAllText does not create missing
        // directories.
        if (!Directory.Exists(Path.Combine(Application.persistentDataPath, "Data")))
        {
            Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Data"));
        }

        dataPath = Path.Combine(Application.persistentDataPath, "Data", "AppData.txt");

        // Aspect is width divided by height, so portrait screens give values below 1. For example,
        // 1080x1920 gives 0.5625, which selects screen-1080, and 1125x2436 gives about 0.462,
        // which selects screen-1125.
        aspectRatio = Camera.main.aspect;

        // Bounds are exclusive and the ranges leave gaps, such as 0.53 or 0.7. A ratio in a gap
        // matches no branch, so screenSize keeps whatever value it already held.
        if (aspectRatio > 0.44f && aspectRatio < 0.48)
        {
            screenSize = "screen-1125";
        }
        else if (aspectRatio > 0.485f && aspectRatio < 0.52f)
        {
            screenSize = "screen-2200";
        }
        else if (aspectRatio > 0.54f && aspectRatio < 0.58f)
        {
            screenSize = "screen-1080";
        }
        else if (aspectRatio > 0.6f && aspectRatio < 0.66f)
        {
            screenSize = "screen-1200";
        }
        else if (aspectRatio > 0.73f && aspectRatio < 0.77f)
        {
            screenSize = "screen-1536";
        }

        appData = new ApplicationData();
        appData.screenSize = screenSize;

        string serializedData = JsonConvert.SerializeObject(appData);

        File.WriteAllText(dataPath, serializedData);

        // The scene is chosen from the label, not the ratio, so a label kept from before still
        // picks its own scene.
        if (screenSize == "screen-1080")
        {
            Application.LoadLevel("01.MainMenu_1080");
        }
        else if (screenSize == "screen-1125")
        {
            Application.LoadLevel("01.MainMenu_1125");
        }
        else if (screenSize == "screen-1200")
        {
            Application.LoadLevel("01.MainMenu_1200");
        }
        else if (screenSize == "screen-2200")
        {
            Application.LoadLevel("01.MainMenu_2200");
        }
        else if (screenSize == "screen-1536")
        {
            Application.LoadLevel("01.MainMenu_1536");
        }
        else
        {
            // An unrecognised label is replaced with screen-2200 in the saved file, so the file
            // matches the 2200 scene loaded next.
            appData = new ApplicationData();
            appData.screenSize = "screen-2200";

            string newSerializedData = JsonConvert.SerializeObject(appData);

            File.WriteAllText(dataPath, newSerializedData);
            Application.LoadLevel("01.MainMenu_2200");
        }
    }
}
