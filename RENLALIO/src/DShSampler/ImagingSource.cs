using System;
using DShowNET;

namespace DShSampler
{
    /// <summary>
    /// Cameras whose driver takes the exposure time itself, as those of The Imaging Source do:
    /// through the Exposure property of the DirectShow camera control, in powers of two seconds.
    /// </summary>
    internal static class ImagingSource
    {
        public static bool IsTISCam(IBaseFilter filter)
        {
            IAMCameraControl control = filter as IAMCameraControl;
            int min, max, step, def;
            CameraControlFlags flags;
            return control != null && control.GetRange(CameraControlProperty.Exposure, out min, out max, out step, out def, out flags) == 0
                && (flags & CameraControlFlags.Manual) != 0;
        }

        /// <summary>The nearest exposure the control has: 2 s is 1, 0.25 s is -2.</summary>
        public static void SetExposure(IBaseFilter filter, double seconds)
        {
            IAMCameraControl control = filter as IAMCameraControl;
            if (control == null || seconds <= 0) return;
            control.Set(CameraControlProperty.Exposure, (int)Math.Round(Math.Log(seconds, 2)), CameraControlFlags.Manual);
        }
    }
}
