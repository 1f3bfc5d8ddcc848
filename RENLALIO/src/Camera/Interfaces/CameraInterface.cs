/*
 * Declares the camera contract and its enums. CameraInterface builds on GuiderInterface, so any
 * camera can also be asked for guide pulses, moves and guider start and stop. On top of that it
 * adds exposure control, binning, cooling, subframing, sensor data and access to the last
 * FloatImage. The enums cover device status, device kind, camera state, readout and stack modes,
 * and the access kind a camera is driven through.
 */
using System;
using System.Drawing;
using RENLALIO.Telescope.Interfaces;
using RENLALIO.Imaging;
namespace RENLALIO.Camera.Interfaces
{
    public delegate void ConfigEvent(object sender);
    /// <summary>
    /// Description (now with a setter), IsConnected, IsGuiding, CurrentPulse, Connect, Disconnect,
    /// StartGuider, StopGuider, both PulseGuide overloads, Move and ReleaseMove repeat members of
    /// GuiderInterface with the same signatures. They hide the base members, and a class with one
    /// public member of each signature satisfies both interfaces.
    /// </summary>
    public interface CameraInterface : GuiderInterface
    {
        /// <summary>The device the camera was made from.</summary>
        CameraConnectionInfo CamInfo { get; }
        /// <summary>Exposure of the next frames, in milliseconds.</summary>
        double ExposureTime { get; set; }
        /// <summary>How the frames are taken: live view for display, disk for a frame to keep.</summary>
        eCameraReadOutMode ExposureMode { get; set; }
            int ActiveDevice { get; set; }
        int BinX { get; set; }
        int BinY { get; set; }
        eCameraStatus CameraState { get; }
        bool CanAbortExposure { get; }
        bool CanAsymmetricBin { get; }
        bool CanAutoguide { get; }
        bool CanGetCoolerPower { get; }
        bool CanPulseGuide { get; }
        bool CanSetCCDTemperature { get; }
        bool CanStopExposure { get; }
        bool CanSubFrame { get; }
        double CCDTemperature { get; }
        int Channels { get; }
        bool CoolerOn { get; set; }
        double CoolerPower { get;  }
        ePulseDir CurrentPulse { get; }
        string Description { get; set; }
        double ElectronsPerADU { get; }
        double FullWellCapacity { get; }
        bool HasShutter { get; }
        double HeatSinkTemperature { get; }
        int Height { get; }
        bool ImageReady { get; }
        bool IsConnected { get; }
        bool IsGuiding { get; }
        string LastError { get; }
        double LastExposureDuration { get; }
        DateTime LastStartTime { get; }
        int MaxADU { get; }
        int MaxBinX { get; }
        int MaxBinY { get; }
        double PixelSizeX { get; set; }
        double PixelSizeY { get; set; }
        /// <summary>
        /// This is a settable property, not a method; it sits beside the read-only CCDTemperature.
        /// </summary>
        double SetCCDTemperature { get; set; }
        Rectangle LastSubframeRegion { get; }
        Rectangle SubframeRegion { get; set; }
        bool Subframe { get; set; }
        int Width { get; }

        FloatImage Image { get; }

        void AbortExposure();
        void Connect();
        /// <summary>
        /// An overload beside the parameterless Connect, which is also required through
        /// GuiderInterface.
        /// </summary>
        void Connect(int camid);
        void Disconnect();
        bool SetupDialog();
        bool StartExposure(double Duration, bool light);
        void StopExposure();
        void StartGuider();
        void StopGuider();
        void PulseGuide(ePulseDir direction, int duration);
        void PulseGuide(ePulseDir direction, int durationRA, int durationDC);
        void Move(ePulseDir direction);
        void ReleaseMove();
    }

    //-----
    // Enumerations
    //-----




    public enum DevStatus
    { Ok, CameraIsInUse, CameraNotFound, CameraDoNotRespond, ScopeIsInUse, ScopeNotFound, ScopeDoNotRespond, GuiderIsInUse, GuiderNotFound, GuiderDoNotRespond }

    public enum devtype { camera, scope, guider }

    /// <summary>
    /// CameraIdle is 0, so an unset eCameraStatus reads as idle, not NotConnected.
    /// </summary>
    public enum eCameraStatus { CameraIdle, CameraWaiting, CameraExposing, CameraReading, CameraDownload, CameraError, NotConnected }
    public enum eCameraReadOutMode { ContinueShortMode, ContinueLXMode, SingleShoot, ContinueStackMode, SingleStackMode, LiveView, Disk }
    public enum eCameraStackMode { StackMean, StackSum }
    /// <summary>
    /// Explicit values run 0 to 14 without gaps, and None = 0 is the default of an unset field. Any
    /// code that casts these to or from int depends on the numbers, so new kinds belong after 14.
    /// </summary>
    public enum eCameraAccessType
    {
            None = 0,
            WDM = 1,
            DXCam = 2,
            Sim = 3,
            QHY5= 4,
            QHY6= 5,
            Atik16= 6,
            DSI = 7,
            ASCOM = 8,
            ArtemisHSC = 9,
            SBIG= 10,
            OrionSSAG = 11,
            QHY5N = 12,
            iNova = 13,
            EOS = 14
    }

}
