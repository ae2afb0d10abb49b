// Stand-in for the Vuforia AR camera (a device, not rebuilt): the calls CameraFocus makes, plus host calls that
// raise the camera's "started" and "paused" events and read the focus mode.
using System;

namespace Vuforia
{
    public class VuforiaARController
    {
        private Action started;
        private Action<bool> paused;

        public static VuforiaARController Instance { get; private set; } = new VuforiaARController();

        public void RegisterVuforiaStartedCallback(Action callback) => started += callback;

        public void RegisterOnPauseCallback(Action<bool> callback) => paused += callback;

        // Host side: a new AR camera for a new scene, then its events. A pause releases the camera, so the focus
        // mode falls back to the new camera's.
        public static void Reset()
        {
            Instance = new VuforiaARController();
            CameraDevice.Instance = new CameraDevice();
        }

        public void RaiseStarted() => started?.Invoke();

        public void RaisePaused(bool pause)
        {
            if (pause) CameraDevice.Instance = new CameraDevice();
            paused?.Invoke(pause);
        }
    }

    public class CameraDevice
    {
        public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }

        public static CameraDevice Instance { get; internal set; } = new CameraDevice();

        public FocusMode focusMode { get; private set; }

        public bool SetFocusMode(FocusMode mode)
        {
            focusMode = mode;
            return true;
        }
    }
}
