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
        public event EventHandler GuiderMDarkFinished;
        public event EventHandler PlateSolveFinished;
        public event EventHandler CalibFinished;
        public event EventHandler CalibAngleFinished;
        public event EventHandler ChangeTarget;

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
            if (device == null || !device.IsConnected) return false;
            if (guider != null && guider != device && guider != mount && guider != guiderCamera) guider.Dispose();
            guider = device;
            options.GuideMode = mode;
            return true;
        }

        /// <summary>Frees every device and connects again the ones of the settings.</summary>
        public void ResetDevices()
        {
            string main = options.MainCameraId, guide = options.GuiderCameraId, mode = options.GuideMode;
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
                if (guide != null && guide.ImageReady)
                {
                    guiderFrame = guide.Image;
                    GuiderFrame(guiderFrame);
                    ProcessGuiderImage();
                    if (ShowGuiderImage != null) ShowGuiderImage(this, EventArgs.Empty);
                    if (guiderCamera == guide) guide.StartExposure(GuiderCamExpTime, true);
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
        protected virtual void GuiderFrame(FloatImage frame)
        {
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
            {
                float low = settings.AutoStretch ? settings.Min : settings.HistMin;
                float high = settings.AutoStretch ? settings.Max : settings.HistMax;
                float scale = high > low ? 1 / (high - low) : 1;
                for (int i = 0; i < image.Count; i++) image.Data[i] = (image.Data[i] - low) * scale;
            }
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

        public bool AutoSave { get; set; }
        public string SavePath { get; set; }
        public string SaveSeed { get; set; }
        public int SaveNumber { get; set; }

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

        public void Dispose()
        {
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
