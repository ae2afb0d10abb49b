// Stand-in for Unity's UI and scene management (a plain stand-in, not Unity's code): the members the scripts call.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1f, 1f, 1f);
        public float fillAmount = 1f;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The load takes a few frames; the scene changes at the end of the frame in which it is done.
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadAsync(sceneName);
    }
}
