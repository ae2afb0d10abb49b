// The host's part: the AR camera comes up once the AR scene runs, so Vuforia's "started" is raised in the scene's
// first frame, after every Start.
using UnityEngine;
using Vuforia;

public class VuforiaStarter : MonoBehaviour
{
    private void Update()
    {
        VuforiaARController.Instance.RaiseStarted();
        enabled = false;
    }
}
