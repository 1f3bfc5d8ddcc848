using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using RENLALIO.Astronomy;
using RENLALIO.Astronomy.Ephemerids;
using RENLALIO.Camera.Interfaces;
using RENLALIO.Database;
using RENLALIO.Devices;
using RENLALIO.Discrete;
using RENLALIO.Imaging;
using RENLALIO.Imaging.Process;
using RENLALIO.Projection;
using RENLALIO.Telescope;
using RENLALIO.Telescope.Interfaces;

namespace EQAlign
{
    /// <summary>
    /// The program's controller: it holds the database, the settings, the texts, the devices and
    /// the images, and runs the jobs the window starts. Frames of the cameras are picked up on a
    /// timer thread and announced by ShowMainImage and ShowGuiderImage.
    /// </summary>
    public class RENLALIOProcesses : IDisposable
    {
        private readonly string path;
        private eqDatabase database;
        private Settings options;
        private MessageServer messages;
        private MPCData mpc;
        private DevicesManager devices;
        private MountDevice mount;
        private CameraInterface mainCamera;
        private CameraInterface guiderCamera;
        private GuiderInterface guider;
        private string mainCamId = "";
        private string guiderCamId = "";
        private FloatImage mainImage, mainImageProccessed;
        private FloatImage guiderFrame, guiderImage;
        private Timer frameWatch;
        private int watching;
        private TelescopePointingModel eastPModel, westPModel, currentPModel;
        private ePointingModelSide pModelSide = ePointingModelSide.EastPear;
        private bool showReticle;

        public event EventHandler ShowMainImage;
        public event EventHandler ShowGuiderImage;
        public event EventHandler ProcessInfo;

        public RENLALIOProcesses()
        {
            path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\EQAlign\\";
            Directory.CreateDirectory(path);

            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            eStatusDB status = eStatusDB.ConectionError;
            database = new eqDatabase("PooLing=true;Data Source=" + Path.Combine(dir, "eq.s3db") + ";Version=3;FailIfMissing=True;Datetimeformat=CurrentCulture;", ref status);
            options = new Settings(ref database);
            messages = new MessageServer();
            messages.SetLanguage(options.Language);

            mpc = new MPCData();
            mpc.Observatory = options.observatoryLocation;

            eastPModel = new TelescopePointingModel();
            westPModel = new TelescopePointingModel();
            eastPModel.Observatory = westPModel.Observatory = options.observatoryLocation;
            currentPModel = eastPModel;

            Samples = new Measures();
            GuidingPulses = new Measures();
            GuidingRMS = new Sampler(2);
            MainImageProcess = new ImageProcess();
            GuiderImageProcess = new ImageProcess();
            CurrentTarget = new EquatorialCoords();
            CurrentCorrdinates = new EquatorialCoords();
            CurrentTarget.Observatory = CurrentCorrdinates.Observatory = options.observatoryLocation;

            devices = new DevicesManager();
            mount = new MountDevice();
            mount.Target.Observatory = options.observatoryLocation;
            GuiderCamExpTime = 1000;
            Status = StatusEnum.None;
            frameWatch = new Timer(WatchFrames, null, 20, 20);
        }

        #region Core objects

        public eqDatabase RENLALIODataBase { get { return database; } }
        public Settings RENLALIOOptions { get { return options; } }
        public MessageServer Messages { get { return messages; } }
        public MPCData MPC { get { return mpc; } }
        public DevicesManager DevicesManager { get { return devices; } }
        public TelescopeInterface Mount { get { return mount; } }
        public EquatorialCoords CurrentTarget { get; private set; }
        public EquatorialCoords CurrentCorrdinates { get; private set; }
        public Measures Samples { get; private set; }
        public Measures GuidingPulses { get; private set; }
        public Sampler GuidingRMS { get; private set; }
        public ImageProcess MainImageProcess { get; private set; }
        public ImageProcess GuiderImageProcess { get; private set; }

        public string GetMessage(string key)
        {
            return messages.getString(key);
        }

        public IList GetScopeList()
        {
            IList list = new ArrayList();
            database.getScopeList(ref list);
            return list;
        }

        /// <summary>The telescope of the main camera, with its size from the database.</summary>
        public void SetMainTelescope(string name)
        {
            int diameter = 0, focal = 0;
            string description = "";
            if (options.GetTelescopeByName(ref name, ref diameter, ref focal, ref description) == eStatusDB.Success)
            {
                options.MainScopeName = name;
                options.MainScopeDiameter = diameter;
                options.MainScopeFocalLenght = focal;
                options.MainScopeDescription = description;
            }
        }

        public void SetGuidingTelescope(string name)
        {
            options.SetGuiderScope(name);
        }

        #endregion

        #region State of the jobs

        public StatusEnum Status { get; set; }
        public bool IsProcessing { get; set; }
        public ProccessEnum ActiveProcess { get; set; }
        public eStarRegion Starlocation { get; set; }
        public bool UsePointingModel { get; set; }
        public bool ShowReticle { get { return showReticle; } set { showReticle = value; } }
        public bool ShowCorrection { get; set; }
        public bool ShowGuidingMarks { get; set; }

        public TelescopePointingModel EastPModel { get { return eastPModel; } }
        public TelescopePointingModel WestPModel { get { return westPModel; } }
        public TelescopePointingModel CurrentPModel { get { return currentPModel; } }

        /// <summary>The side of the pier the mount is on chooses the pointing model in use.</summary>
        public ePointingModelSide PModelSide
        {
            get { return pModelSide; }
            set
            {
                pModelSide = value;
                currentPModel = value == ePointingModelSide.EastPear ? eastPModel : westPModel;
            }
        }

        /// <summary>Tells the window that the figures of the running job changed.</summary>
        protected void RaiseProcessInfo()
        {
            if (ProcessInfo != null) ProcessInfo(this, EventArgs.Empty);
        }

        #endregion

        #region Mount

        /// <summary>
        /// Connects the mount chosen: "ASCOM.&lt;driver id&gt;", "LX200" on the port given, "Gemini"
        /// on the port of its settings, "DA1" on the port given or the one of the settings.
        /// StarBook has no driver. False when it doesn't connect; the mount is then none.
        /// </summary>
        public bool SetScope(string scope, string port)
        {
            FreeScope();
            if (string.IsNullOrEmpty(port)) port = options.ScopePort;
            RENLALIO.Telescope.Drivers.TelescopeDriver driver = null;
            if (scope.StartsWith("ASCOM.")) driver = new RENLALIO.Telescope.Drivers.AscomDriver(scope.Substring(6));
            else if (scope == "LX200") driver = new RENLALIO.Telescope.Drivers.LX200Driver(port);
            else if (scope == "Gemini") driver = new RENLALIO.Telescope.Drivers.GeminiDriver(new RENLALIO.Devices.Telescopes.Gemini.GeminiOptions());
            else if (scope == "DA1") driver = new RENLALIO.Telescope.Drivers.DA1Driver(port);
            if (driver == null) return false;
            driver.Observatory = options.observatoryLocation;
            driver.Connect();
            if (!driver.IsConnected) return false;
            mount.SetDriver(driver);
            options.ScopeDriver = scope;
            options.ScopePort = port;
            return true;
        }

        /// <summary>Disconnects the mount; it stays, with no driver.</summary>
        public void FreeScope()
        {
            if (guider == mount) guider = null;
            mount.SetDriver(null);
        }

        #endregion

        #region Cameras and guiders

        public CameraInterface MainCamera { get { return mainCamera; } }
        public CameraInterface GuiderCamera { get { return guiderCamera; } }
        public string MainCamId { get { return mainCamId; } }
        public string GuiderCamId { get { return guiderCamId; } }
        /// <summary>Exposure of the guide frames in milliseconds.</summary>
        public double GuiderCamExpTime { get; set; }
        /// <summary>The window takes frames of the main camera one after another.</summary>
        public bool MainLoop { get; set; }
        public GuiderInterface Guider { get { return guider; } }

        public void SetMainCamera(string id)
        {
            FreeMainCamera();
            mainCamera = CreateCamera(id, options.MainCameraPixelSizeX, options.MainCameraPixelSizeY);
            if (mainCamera == null) return;
            mainCamId = id;
            options.MainCameraId = id;
        }

        // A camera of the list with the pixel size of the settings, when they have one.
        private CameraInterface CreateCamera(string id, double pixelSizeX, double pixelSizeY)
        {
            CameraInterface camera = devices.CreateCamera(id);
            if (camera != null && pixelSizeX > 0) camera.PixelSizeX = pixelSizeX;
            if (camera != null && pixelSizeY > 0) camera.PixelSizeY = pixelSizeY;
            return camera;
        }

        public void FreeMainCamera()
        {
            if (mainCamera != null) mainCamera.Dispose();
            mainCamera = null;
            mainCamId = "";
        }

        public void SetGuiderCamera(string id)
        {
            FreeGriderCamera();
            guiderCamera = CreateCamera(id, options.GuiderCameraPixelSizeX, options.GuiderCameraPixelSizeY);
            if (guiderCamera == null) return;
            guiderCamId = id;
            options.GuiderCameraId = id;
            // The simulator camera guides its own field when it is the guider chosen.
            if (options.GuideMode == DevicesManager.SimCamId) SetGuider(options.GuideMode);
        }

        public void FreeGriderCamera()
        {
            if (guider == guiderCamera) guider = null;
            if (guiderCamera != null) guiderCamera.Dispose();
            guiderCamera = null;
            guiderCamId = "";
        }

        public void SetMainSubFrame(Rectangle frame)
        {
            SetSubFrame(mainCamera, frame);
        }

        public void SetGuiderSubFrame(Rectangle frame)
        {
            SetSubFrame(guiderCamera, frame);
        }

        private static void SetSubFrame(CameraInterface camera, Rectangle frame)
        {
            if (camera == null) return;
            camera.SubframeRegion = frame;
            camera.Subframe = frame.Width > 0 && frame.Height > 0;
        }

        /// <summary>
        /// Sends the guide pulses through the device of the guider list named; false when it
        /// can't guide now (the simulator camera not chosen, the mount not connected, no port).
        /// </summary>
        public bool SetGuider(string mode)
        {
            GuiderInterface device = null;
            if (mode == DevicesManager.SimCamId)
                device = guiderCamera as RENLALIO.Camera.Drivers.SimCam;
            else if (mode == DevicesManager.MountGuider)
                device = mount.IsConnected ? mount : null;
            else if (mode == DevicesManager.ST4ParallelGuider)
            {
                device = new ST4ParallelGuider(options.GuideST4ParallelPort, options.PPST4RAP, options.PPST4RAM, options.PPST4DecP, options.PPST4DecM);
                device.Connect();
            }
            else if (mode == DevicesManager.INovaST4Guider)
            {
                device = new INovaST4Guider();
                device.Connect();
            }
            if (device == null || !device.IsConnected) return false;
            if (guider != null && guider != device && guider != mount && guider != guiderCamera) guider.Dispose();
            guider = device;
            options.GuideMode = mode;
            return true;
        }

        /// <summary>Frees every device and connects again the ones that were connected.</summary>
        public void ResetDevices()
        {
            string main = mainCamId, guide = guiderCamId, mode = guider != null ? options.GuideMode : "";
            FreeMainCamera();
            FreeGriderCamera();
            if (guider != null && guider != mount) guider.Dispose();
            guider = null;
            if (!string.IsNullOrEmpty(main)) SetMainCamera(main);
            if (!string.IsNullOrEmpty(guide)) SetGuiderCamera(guide);
            if (!string.IsNullOrEmpty(mode)) SetGuider(mode);
        }

        // Picks up the frames the cameras finished (timer thread).
        private void WatchFrames(object state)
        {
            if (Interlocked.Exchange(ref watching, 1) == 1) return;
            try
            {
                CameraInterface main = mainCamera;
                if (main != null && main.ImageReady)
                {
                    mainImage = main.Image;
                    AutoSaveImage();
                    if (ShowMainImage != null) ShowMainImage(this, EventArgs.Empty);
                }
                CameraInterface guide = guiderCamera;
                if (guide != null && darksAsked) StartDarks(guide);
                if (guide != null && guide.ImageReady)
                {
                    guiderFrame = guide.Image;
                    GuiderFrame(guiderFrame);
                    ProcessGuiderImage();
                    // Dark frames, with no light, while the master dark is being taken.
                    if (guiderCamera == guide) guide.StartExposure(GuiderCamExpTime, darksToTake <= 0);
                    if (ShowGuiderImage != null) ShowGuiderImage(this, EventArgs.Empty);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Frame: " + e.Message);
            }
            finally
            {
                watching = 0;
            }
        }

        /// <summary>A new guide frame, before it is shown: the running guide job reads it.</summary>
        private void GuiderFrame(FloatImage frame)
        {
            if (CollectDark(frame)) return;
            if (masterDark != null && masterDark.Count == frame.Count)
                for (int i = 0; i < frame.Count; i++) frame.Data[i] -= masterDark.Data[i];
            // The comparer finds stars by their contrast, so it gets the frame stretched to its range.
            FloatImage stretched = (FloatImage)frame.Clone();
            stretched.GetInfo();
            Stretch(stretched, stretched.Min[0], stretched.Max[0]);
            comparer.SetNewFrame(stretched);
            if (!comparer.TargetTaked) return;
            PointF at = comparer.MeanCentroid();
            double dx = at.X - comparer.Targets[0].Initial.X, dy = at.Y - comparer.Targets[0].Initial.Y;
            // The offsets along the R.A. and Dec axes, turned by the angle the camera was measured at.
            double angle = options.GuiderCameraAngle * Math.PI / 180;
            double dAR = dx * Math.Cos(angle) + dy * Math.Sin(angle);
            double dDC = -dx * Math.Sin(angle) + dy * Math.Cos(angle);
            double minutes = (DateTime.Now - jobStart).TotalMinutes;
            switch (Status)
            {
                case StatusEnum.MeasuringAngle:
                    MeasureAngle(dx, dy);
                    break;
                case StatusEnum.Calibrate:
                    bool end = false, reset = false;
                    LastPulse = autoguiding.Calibrate(minutes, dAR, dDC, dx, dy, ref end, ref reset);
                    if (end)
                    {
                        Status = StatusEnum.NoGuiding;
                        IsProcessing = false;
                        if (CalibFinished != null) CalibFinished(this, EventArgs.Empty);
                    }
                    break;
                case StatusEnum.Guiding:
                case StatusEnum.AltGuiding2StartPoint:
                case StatusEnum.AzmtGuiding2StartPoint:
                    LastPulse = autoguiding.Autoguide(minutes, dAR, dDC, dx, dy);
                    AddSample(minutes * 60, dAR, dDC);
                    if (Status != StatusEnum.Guiding && Math.Abs(dx) < 1 && Math.Abs(dy) < 1)
                    {
                        EndGuide();
                        Status = StatusEnum.Aligned;
                        IsProcessing = false;
                    }
                    break;
                case StatusEnum.MeasuringAltMissAlign:
                case StatusEnum.MeasuringAzmtMissAlign:
                    AddSample(minutes * 60, dAR, dDC);
                    break;
            }
            RaiseProcessInfo();
        }

        #endregion

        #region Guiding, calibration and alignment

        private RENLALIO.Astronomy.Astrometry.ImgComparer comparer = new RENLALIO.Astronomy.Astrometry.ImgComparer { UseCorrelation = true };
        private RENLALIO.Guiding.Autoguiding autoguiding = new RENLALIO.Guiding.Autoguiding();
        private DateTime jobStart = DateTime.Now;
        private bool anglePulseSent;

        public event EventHandler CalibFinished;
        public event EventHandler CalibAngleFinished;

        /// <summary>The guide stars followed, where they started and where they are.</summary>
        public System.Collections.Generic.List<RENLALIO.Astronomy.Astrometry.TargetPos> GuiderTargets { get { return comparer.Targets; } }
        public bool GuiderTargetTaked { get { return comparer.TargetTaked; } }
        /// <summary>The axis error the last alignment run measured, in arcminutes.</summary>
        public double AlignAxisError { get; private set; }
        /// <summary>The largest correction of one move, in arcminutes: what keeps the star in the guide field.</summary>
        public double AlignCorrection { get; private set; }
        /// <summary>The direction of the last guide pulse.</summary>
        public ePulseDir LastPulse { get; private set; }

        /// <summary>Arcseconds a pixel of the guide camera on its telescope (1 when not known).</summary>
        private double GuiderScale()
        {
            double x = 0, y = 0;
            if (guiderCamera == null || options.GuiderScopeFocalLenght <= 0) return 1;
            Calc.ArcSecPerPixel(guiderCamera.PixelSizeX, guiderCamera.PixelSizeY, options.GuiderScopeFocalLenght, ref x, ref y);
            return x;
        }

        private void AddSample(double seconds, double dAR, double dDC)
        {
            double scale = GuiderScale();
            Samples.Add(dAR * scale, dDC * scale, seconds);
            GuidingPulses.Add(autoguiding.guidepulses.Count > 0 ? autoguiding.guidepulses.X(autoguiding.guidepulses.Count - 1) : 0,
                autoguiding.guidepulses.Count > 0 ? autoguiding.guidepulses.Y(autoguiding.guidepulses.Count - 1) : 0, seconds);
            GuidingRMS.Add(seconds, new double[] { dAR * scale, dDC * scale });
        }

        /// <summary>Follows the star nearest a point of the guide image.</summary>
        public void SelectGuideStar(int x, int y)
        {
            comparer.FindStar(x, y);
            comparer.Start();
        }

        // A guide star when none is chosen: the brightest of the last frame away from the edges
        // with no brighter star within 64 pixels, as the comparer follows the brightest star of a
        // 128-pixel window.
        private bool HaveGuideStar()
        {
            if (comparer.TargetTaked) return true;
            if (guiderFrame == null) return false;
            RENLALIO.Astronomy.Astrometry.StarDetector detector = new RENLALIO.Astronomy.Astrometry.StarDetector((FloatImage)guiderFrame.Clone()) { MaxStarRadious = 15 };
            detector.operate();
            System.Collections.Generic.List<RENLALIO.Astronomy.Astrometry.Star> stars = detector.StarList;
            RENLALIO.Astronomy.Astrometry.Star best = null;
            foreach (RENLALIO.Astronomy.Astrometry.Star s in stars)
                if (s.x > 100 && s.y > 100 && s.x < guiderFrame.Width - 100 && s.y < guiderFrame.Height - 100 && (best == null || s.peak > best.peak)
                    && !stars.Exists(o => o.peak > s.peak && Math.Abs(o.x - s.x) < 64 && Math.Abs(o.y - s.y) < 64))
                    best = s;
            if (best == null) return false;
            SelectGuideStar((int)Math.Round(best.x), (int)Math.Round(best.y));
            return comparer.TargetTaked;
        }

        private void ConfigureAutoguiding()
        {
            RENLALIO.Guiding.Autoguiding a = autoguiding;
            a.guider = guider;
            a.GuideFPID = options.GuideFPID;
            a.GuideDCLPlus = options.GuideDCLPlus; a.GuideDCLMinus = options.GuideDCLMinus; a.GuideDecResist = options.GuideDecResist;
            a.GuideARL = options.GuideARL; a.GuideFrequency = options.GuideFrequency; a.GuideReadLapse = options.GuideReadLapse;
            a.GuideReadOutMode = options.GuideReadOutMode;
            a.GuideARAggressivity = options.GuideARAggressivity; a.GuideDCAggressivity = options.GuideDCAggressivity;
            a.GuideARAxis = options.GuideARAxis; a.GuideDCMAxis = options.GuideDCMAxis; a.GuideDCPAxis = options.GuideDCPAxis;
            a.GuideBacklashDCValue = options.GuideBacklashDCValue;
            a.GuideMinPulseDec = options.GuideMinPulseDec; a.GuideMaxPulseDec = options.GuideMaxPulseDec;
            a.GuideMinPulseRA = options.GuideMinPulseRA; a.GuideMaxPulseRA = options.GuideMaxPulseRA;
            a.GuideInvertDCAxis = options.GuideInvertDCAxis; a.GuideInvertARAxis = options.GuideInvertARAxis;
            a.GuideCalibBacklash = options.GuideCalibBacklash; a.GuideCalibPulseRA = options.GuideCalibPulseRA; a.GuideCalibPulseDec = options.GuideCalibPulseDec;
            a.GuideRACalibCicles = options.GuideRACalibCicles; a.GuideDecCalibCicles = options.GuideDecCalibCicles; a.GuideDualAxis = options.GuideDualAxis;
            a.GuideDCK = options.GuideDCK; a.GuideARK = options.GuideARK;
            a.ControllerFGain = options.ControllerFGain; a.ControllerPGain = options.ControllerPGain;
            a.ControllerIGain = options.ControllerIGain; a.ControllerDGain = options.ControllerDGain;
        }

        /// <summary>
        /// Measures the angle of the camera: a West pulse moves the star along the R.A. axis, and
        /// the direction it takes on the sensor is the angle.
        /// </summary>
        public void InitCalibrateAngle()
        {
            anglePulseSent = false;
            jobStart = DateTime.Now;
            if (guider == null || !HaveGuideStar())
            {
                Status = StatusEnum.AngleNotMeasured;
                IsProcessing = false;
                return;
            }
            comparer.Start();
        }

        // West pulses of a second, a frame each, until the star has moved 20 pixels (or 30 seconds).
        private void MeasureAngle(double dx, double dy)
        {
            if (!anglePulseSent)
            {
                guider.SetGuideRates(eMoveRate.Guide);
                anglePulseSent = true;
                jobStart = DateTime.Now;
            }
            bool moved = Math.Sqrt(dx * dx + dy * dy) > 20;
            if (!moved && (DateTime.Now - jobStart).TotalSeconds < 30)
            {
                guider.PulseGuide(ePulseDir.West, 1000, 0);
                return;
            }
            if (moved) options.GuiderCameraAngle = Math.Atan2(dy, dx) * 180 / Math.PI;
            Status = moved ? StatusEnum.AngleMeasured : StatusEnum.AngleNotMeasured;
            IsProcessing = false;
            comparer.Start();
            if (moved && CalibAngleFinished != null) CalibAngleFinished(this, EventArgs.Empty);
        }

        /// <summary>Calibrates the guide pulses on the guide star; false with no guider or star.</summary>
        public bool InitCalibrateGuider()
        {
            if (guider == null || !HaveGuideStar()) return false;
            Directory.CreateDirectory(path);
            ConfigureAutoguiding();
            comparer.Start();
            jobStart = DateTime.Now;
            autoguiding.InitCalibration();
            return true;
        }

        public void EndCalibrate()
        {
            Status = StatusEnum.None;
            IsProcessing = false;
        }

        /// <summary>
        /// Starts guiding on the guide star, from where it stands, or back towards where an
        /// alignment run started; false without a guider, a star or a calibration.
        /// </summary>
        public bool InitGuide()
        {
            if (guider == null || !HaveGuideStar() || !autoguiding.dataloaded) return false;
            ConfigureAutoguiding();
            bool back = Status == StatusEnum.AltMissAlignMeasured || Status == StatusEnum.AzmtMissAlignMeasured;
            if (!back)
            {
                comparer.Start();
                Samples.Reset();
                GuidingPulses.Reset();
            }
            jobStart = DateTime.Now;
            autoguiding.Reset();
            return true;
        }

        public void EndGuide()
        {
            autoguiding.EndGuiding();
        }

        /// <summary>Guides the star back to where the alignment run started.</summary>
        public void Guide2Center()
        {
            Status = Status == StatusEnum.AzmtMissAlignMeasured ? StatusEnum.AzmtGuiding2StartPoint : StatusEnum.AltGuiding2StartPoint;
        }

        /// <summary>
        /// Starts timing the drift of the guide star: a star East, West or at the pole tells the
        /// altitude error of the polar axis, a star on the meridian the azimuth error.
        /// </summary>
        public bool InitAlign()
        {
            if (!HaveGuideStar()) return false;
            comparer.Start();
            Samples.Reset();
            GuidingPulses.Reset();
            jobStart = DateTime.Now;
            Status = Starlocation == eStarRegion.Meridian ? StatusEnum.MeasuringAzmtMissAlign : StatusEnum.MeasuringAltMissAlign;
            return true;
        }

        /// <summary>
        /// The drift in declination gives the axis error: 3.81 arcminutes for each arcsecond a
        /// minute of drift, over the cosine of the star's declination.
        /// </summary>
        public bool EndAlign()
        {
            IsProcessing = false;
            if (Samples.Count < 3 || Samples.T(Samples.Count - 1) < 5)
            {
                Status = Starlocation == eStarRegion.Meridian ? StatusEnum.AzmtMissAlignNotMeasured : StatusEnum.AltMissAlignNotMeasured;
                return false;
            }
            Samples.GetLeastSquareLinearFitY(0);
            double drift = Samples.SlopeY * 60;
            double dec = mount.IsConnected ? CurrentCorrdinates.Declination : 0;
            AlignAxisError = 3.81 * drift / Math.Cos(dec * Math.PI / 180);
            double field = guiderFrame == null ? 480 : Math.Min(guiderFrame.Width, guiderFrame.Height);
            AlignCorrection = field / 2 * GuiderScale() / 60;
            Status = Starlocation == eStarRegion.Meridian ? StatusEnum.AzmtMissAlignMeasured : StatusEnum.AltMissAlignMeasured;
            return true;
        }

        #endregion

        #region Dark frames

        private const int darkFrames = 5;
        private int darksToTake;
        private volatile bool darksAsked;
        private FloatImage darkSum, masterDark;

        public event EventHandler GuiderMDarkFinished;

        /// <summary>
        /// Takes the master dark of the guide camera: the mean of five frames with no light, one
        /// after another; the guide loop goes on after them.
        /// </summary>
        public void InitMDark()
        {
            // The frame watcher starts them: waiting for it here would block the window, which it
            // may be waiting for.
            if (guiderCamera != null) darksAsked = true;
        }

        // Starts the darks (frame watcher): the running exposure is dropped first.
        private void StartDarks(CameraInterface guide)
        {
            darksAsked = false;
            guide.AbortExposure();
            if (guide.ImageReady) guiderFrame = guide.Image;
            masterDark = null;
            darkSum = null;
            darksToTake = darkFrames;
            guide.StartExposure(GuiderCamExpTime, false);
        }

        // Adds a dark frame; true while darks are being taken.
        private bool CollectDark(FloatImage frame)
        {
            if (darksToTake <= 0) return false;
            if (darkSum == null) darkSum = new FloatImage(frame.Width, frame.Height, frame.ColorPlanes);
            if (darkSum.Count == frame.Count)
                for (int i = 0; i < frame.Count; i++) darkSum.Data[i] += frame.Data[i] / darkFrames;
            if (--darksToTake == 0)
            {
                masterDark = darkSum;
                if (GuiderMDarkFinished != null) GuiderMDarkFinished(this, EventArgs.Empty);
            }
            return true;
        }

        #endregion

        #region Plate solving

        private RENLALIO.Astronomy.Astrometry.TriStarMatch astrometry = new RENLALIO.Astronomy.Astrometry.TriStarMatch();

        public event EventHandler PlateSolveFinished;
        public event EventHandler ChangeTarget;

        public RENLALIO.Astronomy.Astrometry.TriStarMatch Astrometry { get { return astrometry; } }
        public string AstrometryMessage { get; private set; } = "";
        public DateTime TimeInitAstometrySolving { get; private set; }
        /// <summary>Solve the main image only, without adding the point to the pointing model.</summary>
        public bool SolveOnly { get; set; }
        /// <summary>Whether the last plate solve succeeded.</summary>
        public bool Solved { get; private set; }

        /// <summary>
        /// Solves the main image on a thread of its own against the catalogue of the settings,
        /// starting at the mount's position (or its target); false with no image or telescope.
        /// </summary>
        public bool InitAstrometry()
        {
            if (mainImage == null || options.MainScopeFocalLenght <= 0 || Status == StatusEnum.ProcessingAstrometry) return false;
            FloatImage image = (FloatImage)mainImage.Clone();
            double pixelX = mainCamera != null ? mainCamera.PixelSizeX : options.MainCameraPixelSizeX;
            double pixelY = mainCamera != null ? mainCamera.PixelSizeY : options.MainCameraPixelSizeY;
            EquatorialCoords pointing = mount.IsConnected ? CurrentCorrdinates.Clone() : mount.Target.Clone();
            astrometry = new RENLALIO.Astronomy.Astrometry.TriStarMatch
            {
                CatalogServer = options.catalogServer,
                Catalog = options.catalog == catType.UCAC2 ? RENLALIO.Astronomy.Astrometry.Catalogs.UCAC_2 : RENLALIO.Astronomy.Astrometry.Catalogs.UCAC_3,
                CatalogPath = options.catalogPath,
                MaxMagnitude = options.ModelMaxMagnitude,
                JulianDay = new CoordsTime().JulianDay(DateTime.UtcNow),
                Centre = pointing.Clone(),
                nobj = options.ModelMaxStars > 0 ? options.ModelMaxStars : 20,
                max_iter = options.ModelMaxIter > 0 ? options.ModelMaxIter : 3,
                order = options.ModelAdjustType
            };
            if (options.ModelTriangleRadious > 0) astrometry.radius = options.ModelTriangleRadious;
            Status = StatusEnum.ProcessingAstrometry;
            Solved = false;
            AstrometryMessage = "";
            TimeInitAstometrySolving = DateTime.Now;
            Thread solve = new Thread(() => Solve(image, pixelX, pixelY, pointing)) { IsBackground = true };
            solve.Start();
            return true;
        }

        private void Solve(FloatImage image, double pixelX, double pixelY, EquatorialCoords pointing)
        {
            string message = "";
            try
            {
                RENLALIO.Astronomy.Astrometry.StarDetector detector = new RENLALIO.Astronomy.Astrometry.StarDetector(image) { MaxStarRadious = options.MaxStarLenght > 0 ? options.MaxStarLenght : 15 };
                detector.operate();
                detectedStars = detector.StarList;
                astrometry.Lst2Fit = new System.Collections.Generic.List<RENLALIO.Astronomy.Astrometry.Star>(detectedStars);
                double focal = options.MainScopeFocalLenght;
                Solved = astrometry.Solve(ref message, image.Width, image.Height, options.overlap > 0 ? options.overlap : 0.2, pixelX, pixelY, ref focal,
                    options.Spiralsearch ? (options.MaxSearchDegrees > 0 ? options.MaxSearchDegrees : 1) : 0.01);
                if (Solved && !SolveOnly)
                    currentPModel.Sync(pointing, astrometry.Centre.Clone(), DateTime.UtcNow);
            }
            catch (Exception e)
            {
                message = e.Message;
            }
            AstrometryMessage = Solved ? "Solved" : message;
            Status = StatusEnum.None;
            if (PlateSolveFinished != null) PlateSolveFinished(this, EventArgs.Empty);
            if (Solved && ChangeTarget != null) ChangeTarget(this, EventArgs.Empty);
        }

        public void AbortAstrometry()
        {
            astrometry.Abort = true;
            Status = StatusEnum.None;
        }

        #endregion

        #region Filter wheel

        public ASCOM.DriverAccess.FilterWheel FilterWheel { get; private set; }
        public bool FilterWheelConnected { get; set; }
        /// <summary>The name of the filter in place.</summary>
        public string Filter { get; private set; } = "";

        /// <summary>Connects the ASCOM filter wheel of the id, or the one the chooser picks when there is none.</summary>
        public bool ConnectFilterWheel(string id)
        {
            try
            {
                if (string.IsNullOrEmpty(id)) id = new ASCOM.Utilities.Chooser { DeviceType = "FilterWheel" }.Choose("");
                FilterWheel = new ASCOM.DriverAccess.FilterWheel(id);
                FilterWheel.Connected = true;
                options.FilterWheelId = id;
                return true;
            }
            catch (Exception)
            {
                FilterWheel = null;
                return false;
            }
        }

        public void DisconnectFilterWheel()
        {
            if (FilterWheel != null) FilterWheel.Dispose();
            FilterWheel = null;
        }

        public void SetFilterWheelPosition(int index, string name)
        {
            if (FilterWheel == null) return;
            FilterWheel.Position = (short)index;
            Filter = name;
        }

        #endregion

        #region Images

        /// <summary>The last frame of the main camera, as taken.</summary>
        public FloatImage MainImage { get { return mainImage; } }
        /// <summary>The last frame of the main camera with the display settings applied.</summary>
        public FloatImage MainImageProccessed { get { return mainImageProccessed; } }
        /// <summary>The last guide frame with the display settings applied.</summary>
        public FloatImage GuiderImage { get { return guiderImage; } }

        public bool ProcessMainImage()
        {
            FloatImage result = Process(mainImage, MainImageProcess);
            if (result == null) return false;
            mainImageProccessed = result;
            return true;
        }

        public bool ProcessGuiderImage()
        {
            FloatImage result = Process(guiderFrame, GuiderImageProcess);
            if (result == null) return false;
            guiderImage = result;
            return true;
        }

        /// <summary>
        /// A copy of the image with the display settings: hot pixels removed, the histogram
        /// stretched (automatically, or between its limits), then log, gamma, contrast and blur.
        /// The statistics of the image are stored in the settings.
        /// </summary>
        private static FloatImage Process(FloatImage source, ImageProcess settings)
        {
            if (source == null) return null;
            FloatImage image = (FloatImage)source.Clone();
            image.GetInfo();
            settings.Min = image.Min[0];
            settings.Max = image.Max[0];
            settings.Mean = image.Mean[0];
            settings.StdDev = image.StdDev[0];
            settings.Sum = image.Mean[0] * image.Width * image.Height;
            if (!settings.Active) return image;

            if (settings.Poisson) new FilterPoisson(image).Apply();
            if (settings.AutoStretch && settings.autoHistMethod == ImageProcess.eAutoHistMetod.stdev)
                image.StdDevHist(settings.AutoStdMin, settings.AutoStdMax);
            else
                Stretch(image, settings.AutoStretch ? settings.Min : settings.HistMin, settings.AutoStretch ? settings.Max : settings.HistMax);
            image.ReRange();
            if (settings.Log > 0)
            {
                Log log = new Log(image);
                log.Properties["log"] = settings.Log;
                log.Apply();
            }
            if (settings.Gamma > 0 && settings.Gamma != 1)
            {
                Gamma gamma = new Gamma(image);
                gamma.Properties["gamma"] = settings.Gamma;
                gamma.Apply();
            }
            if (settings.Contrast != 0)
            {
                float factor = 1 + settings.Contrast / 100;
                for (int i = 0; i < image.Count; i++) image.Data[i] = (image.Data[i] - 0.5f) * factor + 0.5f;
                image.ReRange();
            }
            if (settings.Blur > 0)
            {
                GaussianBlur blur = new GaussianBlur(image);
                blur.Properties["radious"] = settings.Blur;
                blur.Apply();
            }
            return image;
        }

        /// <summary>Maps low..high to 0..1 (no change of scale when high isn't above low).</summary>
        private static void Stretch(FloatImage image, float low, float high)
        {
            float scale = high > low ? 1 / (high - low) : 1;
            for (int i = 0; i < image.Count; i++) image.Data[i] = (image.Data[i] - low) * scale;
        }

        public bool AutoSave { get; set; }
        public string SavePath { get; set; }
        public string SaveSeed { get; set; }
        public int SaveNumber { get; set; } = 1;

        // A frame of the main camera, saved as <path><seed><number>.fit when saving is set.
        private void AutoSaveImage()
        {
            if (!AutoSave || string.IsNullOrEmpty(SavePath) || string.IsNullOrEmpty(SaveSeed) || mainImage == null) return;
            SaveImage(mainImage, SavePath + SaveSeed + SaveNumber.ToString("0000") + ".fit", true);
        }

        /// <summary>
        /// Saves an image by the extension of the path. With observation set, a FITS file gets
        /// the exposure, date, telescope, pixel size, focal length and target in its header.
        /// </summary>
        public void SaveImage(FloatImage image, string path, bool observation)
        {
            string ext = Path.GetExtension(path).ToUpper();
            if (!observation || (ext != ".FIT" && ext != ".FITS"))
            {
                ImageIO.Save(path, image);
                return;
            }
            ImageFIT fit = new ImageFIT();
            fit.image = (FloatImage)image.Clone();
            if (mainCamera != null)
            {
                fit.Exposure = mainCamera.LastExposureDuration / 1000.0;
                fit.DateObs = mainCamera.LastStartTime;
                fit.PixelSizeX = mainCamera.PixelSizeX;
                fit.PixelSizeY = mainCamera.PixelSizeY;
                fit.Instrument = mainCamera.Description;
            }
            fit.Telescope = options.MainScopeName ?? "";
            fit.FocalLenght = options.MainScopeFocalLenght;
            fit.Observer = options.Observer ?? "";
            fit.Filter = Filter;
            if (mount.IsConnected)
            {
                fit.RightAscention = CurrentCorrdinates.RightAscension;
                fit.Declination = CurrentCorrdinates.Declination;
            }
            fit.Save(path);
        }

        /// <summary>
        /// Writes the guiding record: time, star offsets and the pulses sent, a line a reading,
        /// tab separated; with pulses unset only the offsets.
        /// </summary>
        public void SaveData(string path, bool pulses)
        {
            using (StreamWriter writer = File.CreateText(path))
            {
                writer.WriteLine(pulses ? "t\tdX\tdY\tpulseAR\tpulseDC" : "t\tdX\tdY");
                for (int i = 0; i < Samples.Count; i++)
                {
                    string line = Samples.T(i).ToString("F2") + "\t" + Samples.X(i).ToString("F3") + "\t" + Samples.Y(i).ToString("F3");
                    if (pulses && i < GuidingPulses.Count)
                        line += "\t" + GuidingPulses.X(i).ToString("F0") + "\t" + GuidingPulses.Y(i).ToString("F0");
                    writer.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// A cross through the centre of the guide image, and with circle set a circle of the
        /// guide star's tolerance around it.
        /// </summary>
        public void DrawReticle(Bitmap img, bool circle)
        {
            if (img == null) return;
            using (Graphics g = Graphics.FromImage(img))
            using (Pen pen = new Pen(Color.Red))
            {
                float cx = img.Width / 2f, cy = img.Height / 2f;
                g.DrawLine(pen, cx, 0, cx, img.Height);
                g.DrawLine(pen, 0, cy, img.Width, cy);
                if (circle) g.DrawEllipse(pen, cx - 10, cy - 10, 20, 20);
            }
        }

        /// <summary>Circles on the stars found in the main image by the last plate solve.</summary>
        public void DrawDetectedStars(Bitmap img)
        {
            if (img == null || detectedStars == null) return;
            using (Graphics g = Graphics.FromImage(img))
            using (Pen pen = new Pen(Color.LimeGreen))
                foreach (RENLALIO.Astronomy.Astrometry.Star s in detectedStars)
                    g.DrawEllipse(pen, (float)(s.x - s.radious - 3), (float)(s.y - s.radious - 3), (float)(2 * s.radious + 6), (float)(2 * s.radious + 6));
        }

        /// <summary>Stars of the main image the last plate solve found.</summary>
        protected System.Collections.Generic.List<RENLALIO.Astronomy.Astrometry.Star> detectedStars;

        #endregion

        /// <summary>Keeps the settings, as the dialogs changed them, and frees the devices.</summary>
        public void Dispose()
        {
            options.SaveOptions();
            if (frameWatch != null) frameWatch.Dispose();
            frameWatch = null;
            FreeMainCamera();
            FreeGriderCamera();
            if (guider != null && guider != mount) guider.Dispose();
            guider = null;
            mount.Dispose();
        }
    }
}
