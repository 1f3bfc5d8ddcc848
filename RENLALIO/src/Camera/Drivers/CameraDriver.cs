/*
 * Defines the base of the program's cameras, which runs each exposure on a background thread and
 * hands back the frame it yields. StartExposure checks the state, records the start time and
 * duration, then runs the subclass's Capture on a new thread. When Capture returns a frame, the
 * thread stores it, records its region, returns the state to idle and raises the ready flag. The
 * state, the flag and the frame are shared between that thread and callers, and Connect must come
 * before any exposure.
 */
using System;
using System.Drawing;
using System.Threading;
using RENLALIO.Camera.Interfaces;
using RENLALIO.Imaging;
using RENLALIO.Telescope.Interfaces;

namespace RENLALIO.Camera.Drivers
{
    /// <summary>
    /// What the cameras of the program share: an exposure runs on its own thread through
    /// Capture, then the frame waits in Image with ImageReady set until it is read. A camera
    /// that can't guide ignores pulses.
    /// </summary>
    public abstract class CameraDriver : CameraInterface
    {
        /// <summary>
        /// Replaced only by a successful capture, so a failed or interrupted exposure leaves the
        /// previous frame in place.
        /// </summary>
        private FloatImage image;
        /// <summary>
        /// Volatile because the exposure thread writes these and caller threads read them.
        /// </summary>
        private volatile bool imageReady;
        private volatile eCameraStatus state = eCameraStatus.NotConnected;
        private Thread exposure;
        protected string lastError = "";

        /// <summary>
        /// The state starts as NotConnected, so StartExposure refuses until Connect has run.
        /// </summary>
        protected CameraDriver(string id)
        {
            CamInfo = new CameraConnectionInfo(id);
            Description = id;
            ExposureTime = 1000;
            ExposureMode = eCameraReadOutMode.LiveView;
            BinX = BinY = 1;
            PixelSizeX = PixelSizeY = 5.6;
        }

        /// <summary>Takes one frame of the given milliseconds; null when none could be taken.</summary>
        protected abstract FloatImage Capture(double duration, bool light);

        public CameraConnectionInfo CamInfo { get; private set; }
        public double ExposureTime { get; set; }
        public eCameraReadOutMode ExposureMode { get; set; }
        public string Description { get; set; }
        public int ActiveDevice { get; set; }
        public int BinX { get; set; }
        public int BinY { get; set; }
        public double PixelSizeX { get; set; }
        public double PixelSizeY { get; set; }
        public bool CoolerOn { get; set; }
        public double SetCCDTemperature { get; set; }
        public Rectangle SubframeRegion { get; set; }
        public bool Subframe { get; set; }
        public Rectangle LastSubframeRegion { get; protected set; }
        public DateTime LastStartTime { get; private set; }
        public double LastExposureDuration { get; private set; }

        public eCameraStatus CameraState { get { return state; } }
        public bool IsConnected { get { return state != eCameraStatus.NotConnected; } }
        public bool ImageReady { get { return imageReady; } }
        public string LastError { get { return lastError; } }
        /// <summary>
        /// Before the first frame these report 0 by 0 with one channel.
        /// </summary>
        public virtual int Width { get { return image == null ? 0 : image.Width; } }
        public virtual int Height { get { return image == null ? 0 : image.Height; } }
        public int Channels { get { return image == null ? 1 : image.ColorPlanes; } }

        /// <summary>The last frame; reading it clears ImageReady.</summary>
        public FloatImage Image
        {
            get
            {
                imageReady = false;
                return image;
            }
        }

        /// <summary>
        /// Only a subclass that overrides this gains guiding, and CanAutoguide follows it.
        /// </summary>
        public virtual bool CanPulseGuide { get { return false; } }
        public bool CanAutoguide { get { return CanPulseGuide; } }
        public bool CanAbortExposure { get { return true; } }
        public bool CanStopExposure { get { return true; } }
        public bool CanSubFrame { get { return true; } }
        public bool CanAsymmetricBin { get { return false; } }
        public bool CanGetCoolerPower { get { return false; } }
        public bool CanSetCCDTemperature { get { return false; } }
        public double CCDTemperature { get { return 0; } }
        public double CoolerPower { get { return 0; } }
        public double HeatSinkTemperature { get { return 0; } }
        public double ElectronsPerADU { get { return 1; } }
        public double FullWellCapacity { get { return 65535; } }
        public bool HasShutter { get { return false; } }
        public int MaxADU { get { return 65535; } }
        public int MaxBinX { get { return 1; } }
        public int MaxBinY { get { return 1; } }
        public virtual bool IsGuiding { get { return false; } }
        public virtual ePulseDir CurrentPulse { get { return ePulseDir.None; } }

        public virtual void Connect() { state = eCameraStatus.CameraIdle; }
        public void Connect(int camid) { ActiveDevice = camid; Connect(); }
        /// <summary>
        /// Aborting first interrupts a running exposure before the state drops to NotConnected.
        /// </summary>
        public virtual void Disconnect() { AbortExposure(); state = eCameraStatus.NotConnected; }
        public void Dispose() { Disconnect(); }
        public virtual bool SetupDialog() { return false; }

        /// <summary>Starts an exposure of Duration milliseconds; false while one runs.</summary>
        public bool StartExposure(double Duration, bool light)
        {
            // A camera left in CameraError can start again, since only a running exposure or a
            // missing connection blocks the start.
            if (!IsConnected || state == eCameraStatus.CameraExposing) return false;
            state = eCameraStatus.CameraExposing;
            LastStartTime = DateTime.Now;
            LastExposureDuration = Duration;
            exposure = new Thread(() =>
            {
                try
                {
                    FloatImage frame = Capture(Duration, light);
                    // A null frame keeps the old image and ImageReady unchanged, and only the
                    // state reports the failure.
                    if (frame == null) { state = eCameraStatus.CameraError; return; }
                    image = frame;
                    // With Subframe off, a 640 by 480 frame records the region (0, 0, 640, 480).
                    LastSubframeRegion = Subframe ? SubframeRegion : new Rectangle(0, 0, frame.Width, frame.Height);
                    // Idle is set before the flag, so a caller that sees ImageReady also sees the
                    // camera free for the next exposure.
                    state = eCameraStatus.CameraIdle;
                    imageReady = true;
                }
                catch (ThreadInterruptedException)
                {
                    state = eCameraStatus.CameraIdle;
                }
                catch (Exception e)
                {
                    lastError = e.Message;
                    state = eCameraStatus.CameraError;
                }
            });
            // A background thread does not keep the process alive when the program exits.
            exposure.IsBackground = true;
            exposure.Start();
            return true;
        }

        /// <summary>Stops the exposure and waits for it, so the next one can start at once.</summary>
        public void AbortExposure()
        {
            // Returns at once when no exposure was ever started or the last one has already ended.
            if (exposure == null || !exposure.IsAlive) return;
            exposure.Interrupt();
            // Waits at most five seconds, and if Capture is still running then, returns with the
            // thread alive and the state possibly still CameraExposing.
            exposure.Join(5000);
        }

        public void StopExposure() { AbortExposure(); }

        /// <summary>Cuts the subframe out of a full frame when one is set.</summary>
        protected FloatImage Crop(FloatImage full)
        {
            // Hands back the same full frame, not a copy, when Subframe is off or the region has
            // zero or negative size.
            if (!Subframe || SubframeRegion.Width <= 0 || SubframeRegion.Height <= 0) return full;
            return (FloatImage)full.Clone(SubframeRegion);
        }

        /// <summary>
        /// By default these guiding members do nothing, matching CanPulseGuide being false.
        /// </summary>
        public virtual void StartGuider() { }
        public virtual void StopGuider() { }
        public virtual void PulseGuide(ePulseDir direction, int duration) { }
        public virtual void PulseGuide(ePulseDir direction, int durationRA, int durationDC) { }
        public virtual void Move(ePulseDir direction) { }
        public virtual void ReleaseMove() { }
        public virtual void SetGuideRates(eMoveRate rate) { }
    }
}
