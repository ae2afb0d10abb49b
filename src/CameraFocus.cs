/*
 * Keeps the Vuforia camera in continuous autofocus. Start registers callbacks that set the focus
 * mode once Vuforia has started and again each time the app resumes from pause.
 */
using UnityEngine;
using Vuforia;

public class CameraFocus : MonoBehaviour{

	// Use this for initialization
	void Start () {

		VuforiaARController vuforia = VuforiaARController.Instance;
		vuforia.RegisterVuforiaStartedCallback(OnVuforiaStarted);
		vuforia.RegisterOnPauseCallback(OnPaused);
		
	}

	private void OnVuforiaStarted() {
		CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
	}
	private void OnPaused(bool paused) {
		if (!paused) {
			CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		}
	}
}
