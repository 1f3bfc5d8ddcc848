/*
 * Holds the program's saved options, kept as JSON in an EQAlign folder under the user's Personal
 * folder, plus values rebuilt at load time from the equipment and site database. The database
 * constructor first sets every option to its built-in value and then reads the file. If the file
 * is missing, empty or unreadable, the current values are written out and FirstTime is set.
 * Reading goes through a second, database-less instance that Newtonsoft fills and
 * FromProgramOptions copies into this one. Check then enforces the port range and resolves scope
 * and site names against the database, falling back to the first entry listed.
 */
using RENLALIO.Astronomy;
using RENLALIO.Astronomy.Astrometry;
using RENLALIO.Database;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace EQAlign
{
    /// <summary>
    /// Key names in the JSON file come from the JsonProperty strings, not from the C# member names,
    /// so a member can be renamed without breaking existing files as long as its attribute text
    /// stays the same.
    /// </summary>
    public class Settings
    {
        [JsonProperty("Language")]
        public string Language { get; set; }

        [JsonProperty("TcpServer")]
        public bool TcpServer { get; set; }

        /// <summary>
        /// Check keeps this only when it lies between 1023 and 65535 inclusive; any other loaded
        /// value, such as 80 or 70000, becomes 0.
        /// </summary>
        [JsonProperty("TcpPort")]
        public int TcpPort { get; set; }

        [JsonProperty("Observer")]
        public string Observer { get; set; }

        [JsonProperty("MPCCode")]
        public string MPCCode { get; set; }

        [JsonProperty("RENLALIOBetatester")]
        public bool RENLALIOBetatester { get; set; }

        [JsonProperty("RENLALIOVersionCheck")]
        public bool RENLALIOVersionCheck { get; set; }

        /// <summary>
        /// Runtime-only value, excluded from the JSON file.
        /// </summary>
        [JsonIgnore]
        public Sounds.eSounds soundSource;

        /// <summary>
        /// Excluded from the file; LoadOptions() sets it to true only when no usable settings file
        /// could be read and the current values were saved instead.
        /// </summary>
        [JsonIgnore]
        public bool FirstTime;

        // Equipment location options            
        [JsonProperty("Observatory")]
        public string Observatory { get; set; }       

        /// <summary>
        /// Saved to the file but not copied by FromProgramOptions, so after a load it keeps the
        /// text Default() set until GetSiteByName succeeds and replaces it with the database
        /// description.
        /// </summary>
        [JsonProperty("ObsDescription")]
        public string ObsDescription { get; set; }

        /// <summary>
        /// Not saved: latitude, longitude, altitude, temperature and pressure are rebuilt from the
        /// site database by Default() and GetSiteByName, and both hand the result to
        /// db.Observatory.
        /// </summary>
        [JsonIgnore]
        public ObservatoryLocation observatoryLocation = new ObservatoryLocation();

        // Equipment optiones
        [JsonProperty("MainScopeName")]
        public string MainScopeName { get; set; }

        /// <summary>
        /// The diameters, focal lengths and descriptions of both scopes are not saved; Default(),
        /// Check and SetGuiderScope look them up from the database by scope name.
        /// </summary>
        [JsonIgnore]
        public int MainScopeDiameter { get; set; }

        [JsonIgnore]
        public int MainScopeFocalLenght { get; set; }

        [JsonIgnore]
        public string MainScopeDescription { get; set; }

        [JsonProperty("GuiderScopeName")]
        public string GuiderScopeName { get; set; }

        [JsonIgnore]
        public int GuiderScopeDiameter { get; set; }

        [JsonIgnore]
        public int GuiderScopeFocalLenght { get; set; }

        [JsonIgnore]
        public string GuiderScopeDescription { get; set; }

        [JsonProperty("ScopeDriver")]
        public string ScopeDriver { get; set; }

        [JsonProperty("ScopePort")]
        public string ScopePort { get; set; }

        [JsonProperty("ScopeAutoConnect")]
        public bool ScopeAutoConnect { get; set; }

        [JsonProperty("ScopeJDate")]
        public bool ScopeJDate { get; set; }

        [JsonProperty("GuiderCameraId")]
        public string GuiderCameraId { get; set; }

        [JsonProperty("GuiderCameraPixelSizeX")]
        public double GuiderCameraPixelSizeX { get; set; }

        [JsonProperty("GuiderCameraPixelSizeY")]
        public double GuiderCameraPixelSizeY { get; set; }

        [JsonProperty("GuiderCameraAngle")]
        public double GuiderCameraAngle { get; set; }

        [JsonProperty("MainCameraId")]
        public string MainCameraId { get; set; }

        [JsonProperty("MainCameraPixelSizeX")]
        public double MainCameraPixelSizeX { get; set; }

        [JsonProperty("MainCameraPixelSizeY")]
        public double MainCameraPixelSizeY { get; set; }

        [JsonProperty("MainCameraAngle")]
        public double MainCameraAngle { get; set; }

        [JsonProperty("FilterWheelId")]
        public string FilterWheelId { get; set; }

        /// <summary>
        /// InvertDCAxis and FFT are written to and read from JSON, but FromProgramOptions does not
        /// copy them, so after LoadOptions they keep whatever this instance already held.
        /// </summary>
        [JsonProperty("InvertDCAxis")]
        public double InvertDCAxis { get; set; }

        [JsonProperty("FFT")]
        public bool FFT { get; set; }

        // Astrometry optyions
        [JsonProperty("ApparentPos")]
        public bool ApparentPos { get; set; }

        [JsonProperty("Paralax")]
        public bool Paralax { get; set; }

        // Guiding options
        // Controller gains
        [JsonProperty("ControllerFGain")]
        public double ControllerFGain { get; set; }

        [JsonProperty("ControllerPGain")]
        public double ControllerPGain { get; set; }

        [JsonProperty("ControllerIGain")]
        public double ControllerIGain { get; set; }

        [JsonProperty("ControllerDGain")]
        public double ControllerDGain { get; set; }

        // Calibrate Options
        [JsonProperty("GuideFrequency")]
        public double GuideFrequency { get; set; }

        [JsonProperty("GuideReadLapse")]
        public double GuideReadLapse { get; set; }

        [JsonProperty("GuideMaxPulseRA")]
        public double GuideMaxPulseRA { get; set; }

        [JsonProperty("GuideMaxPulseDec")]
        public double GuideMaxPulseDec { get; set; }

        [JsonProperty("GuideMinPulseRA")]
        public double GuideMinPulseRA { get; set; }

        [JsonProperty("GuideMinPulseDec")]
        public double GuideMinPulseDec { get; set; }

        [JsonProperty("GuideFPID")]
        public bool GuideFPID { get; set; }

        [JsonProperty("GuideCalibPulseRA")]
        public double GuideCalibPulseRA { get; set; }

        [JsonProperty("GuideCalibPulseDec")]
        public double GuideCalibPulseDec { get; set; }

        [JsonProperty("GuideRACalibCicles")]
        public int GuideRACalibCicles { get; set; }

        [JsonProperty("GuideDecCalibCicles")]
        public int GuideDecCalibCicles { get; set; }

        [JsonProperty("GuideDualAxis")]
        public bool GuideDualAxis { get; set; }

        [JsonProperty("GuideCalibBacklash")]
        public bool GuideCalibBacklash { get; set; }

        [JsonProperty("GuideReadOutMode")]
        public int GuideReadOutMode { get; set; }

        [JsonProperty("GuideModel")]
        public int GuideModel { get; set; }

        // AR gain control options
        [JsonProperty("GuideARAxis")]
        public bool GuideARAxis { get; set; }

        [JsonProperty("GuideARAggressivity")]
        public double GuideARAggressivity { get; set; }

        [JsonProperty("GuideInvertARAxis")]
        public bool GuideInvertARAxis { get; set; }

        [JsonProperty("GuideARK")]
        public double GuideARK { get; set; }

        [JsonProperty("GuideARQ")]
        public double GuideARQ { get; set; }

        [JsonProperty("GuideARD")]
        public double GuideARD { get; set; }

        [JsonProperty("GuideARL")]
        public double GuideARL { get; set; }

        // DC controllwe options
        [JsonProperty("GuideDCPAxis")]
        public bool GuideDCPAxis { get; set; }

        [JsonProperty("GuideDCMAxis")]
        public bool GuideDCMAxis { get; set; }

        [JsonProperty("GuideDCAggressivity")]
        public double GuideDCAggressivity { get; set; }

        [JsonProperty("GuideInvertDCAxis")]
        public bool GuideInvertDCAxis { get; set; }

        [JsonProperty("GuideDCK")]
        public double GuideDCK { get; set; }

        [JsonProperty("GuideDCQ")]
        public double GuideDCQ { get; set; }

        [JsonProperty("GuideDCD")]
        public double GuideDCD { get; set; }

        [JsonProperty("GuideDCLPlus")]
        public double GuideDCLPlus { get; set; }

        [JsonProperty("GuideDCLMinus")]
        public double GuideDCLMinus { get; set; }

        // Backlash options
        [JsonProperty("GuideBacklashDC")]
        public bool GuideBacklashDC { get; set; }

        [JsonProperty("GuideBacklashDCValue")]
        public int GuideBacklashDCValue { get; set; }

        [JsonProperty("GuideDecResist")]
        public int GuideDecResist { get; set; }

        // Prepare the guides connexions
        [JsonProperty("GuideMode")]
        public string GuideMode { get; set; }

        // ST-4 Guiding Parallel port
        [JsonProperty("GuideST4ParallelPort")]
        public string GuideST4ParallelPort { get; set; }

        [JsonProperty("PPST4RAP")]
        public int PPST4RAP { get; set; }

        [JsonProperty("PPST4RAM")]
        public int PPST4RAM { get; set; }

        [JsonProperty("PPST4DecP")]
        public int PPST4DecP { get; set; }

        [JsonProperty("PPST4DecM")]
        public int PPST4DecM { get; set; }

        // Drawing options
        [JsonProperty("DrawDCTrend")]
        public bool DrawDCTrend { get; set; }

        [JsonProperty("DrawARTrend")]
        public bool DrawARTrend { get; set; }

        [JsonProperty("AdjustARTrend")]
        public bool AdjustARTrend { get; set; }

        [JsonProperty("AdjustDCTrend")]
        public bool AdjustDCTrend { get; set; }

        [JsonProperty("SmoothARCurve")]
        public bool SmoothARCurve { get; set; }

        [JsonProperty("DCMean")]
        public bool DCMean { get; set; }

        [JsonProperty("DrawFWHM")]
        public bool DrawFWHM { get; set; }

        // Miscellaneus options
        [JsonProperty("FrmOpacity")]
        public double FrmOpacity { get; set; }

        [JsonProperty("AlarmMissingStar")]
        public bool AlarmMissingStar { get; set; }

        [JsonProperty("SoundMissingStar")]
        public string SoundMissingStar { get; set; }

        [JsonProperty("SoundOkPath")]
        public string SoundOkPath { get; set; }

        [JsonProperty("SoundFailPath")]
        public string SoundFailPath { get; set; }

        // Miscellaneus options
        [JsonProperty("catalogPath")]
        public string catalogPath { get; set; }

        [JsonProperty("ModelMaxMagnitude")]
        public double ModelMaxMagnitude { get; set; }

        [JsonProperty("ModelMaxStars")]
        public int ModelMaxStars { get; set; }

        [JsonProperty("ModelMaxIter")]
        public int ModelMaxIter { get; set; }

        [JsonProperty("ModelTriangleRadious")]
        public double ModelTriangleRadious { get; set; }

        /// <summary>
        /// Written as the enum's underlying number, since no string converter is attached.
        /// </summary>
        [JsonProperty("ModelAdjustType")]
        public AdjustType ModelAdjustType { get; set; }

        [JsonProperty("overlap")]
        public double overlap { get; set; }

        [JsonProperty("MaxSearchDegrees")]
        public double MaxSearchDegrees { get; set; }

        [JsonProperty("Spiralsearch")]
        public bool Spiralsearch { get; set; }

        [JsonProperty("StarThreshold")]
        public int StarThreshold { get; set; }

        [JsonProperty("MaxStarLenght")]
        public int MaxStarLenght { get; set; }

        /// <summary>
        /// A public field rather than a property; Newtonsoft still writes and reads it because of
        /// the JsonProperty attribute, and the same holds for catalogServer.
        /// </summary>
        [JsonProperty("catalog")]
        public catType catalog;

        [JsonProperty("catalogServer")]
        public CatServer catalogServer;

        [JsonProperty("CometFromDisk")]
        public bool CometFromDisk { get; set; }

        [JsonProperty("CometFilePath")]
        public string CometFilePath { get; set; }

        [JsonProperty("CometServer")]
        public string CometServer { get; set; }

        [JsonProperty("AsteroidFromDisk")]
        public bool AsteroidFromDisk { get; set; }

        [JsonProperty("AsteroidFilePath")]
        public string AsteroidFilePath { get; set; }

        [JsonProperty("AsteroidServer")]
        public string AsteroidServer { get; set; }

        [JsonProperty("AsteroidFrom")]
        public int AsteroidFrom { get; set; }

        [JsonProperty("AsteroidTo")]
        public int AsteroidTo { get; set; }

        // ---------------------------------------------------------------------------------------------------------------------------------------------------
        // Internal data
        // ---------------------------------------------------------------------------------------------------------------------------------------------------
        [JsonIgnore]
        private RENLALIO.Database.eqDatabase db;
        /// <summary>
        /// configfile and db are set only by the database constructor. LoadOptions(), SaveOptions,
        /// Check, Default and the lookup methods all use them, so an instance made by another
        /// constructor can hold and copy values but not load, save or resolve names.
        /// </summary>
        [JsonIgnore]
        private string configfile;

        // ---------------------------------------------------------------------------------------------------------------------------------------------------
        // Constructor
        // ---------------------------------------------------------------------------------------------------------------------------------------------------
        public Settings()
        {
        }

        /// <summary>
        /// Loads or creates the settings file during construction. The database passed in must
        /// already answer site and scope queries, because Default() and Check query it straight
        /// away.
        /// </summary>
        public Settings(ref RENLALIO.Database.eqDatabase database)
        {
            this.db = database;
            // Windows-style path of the form <Personal>\EQAlign\Settings.json; SaveOptions creates
            // the EQAlign folder when it does not exist.
            configfile = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\EQAlign\\Settings.json";
            // Cleared before loading so that only a failed read inside LoadOptions() can raise it.
            FirstTime = false;
            LoadOptions();
        }

        public Settings(Settings opt)
        {
            // The copy gets opt's values but no database and no file path.
            FromProgramOptions(opt);
        }

        // ---------------------------------------------------------------------------------------------------------------------------------------------------
        // Public methods
        // ---------------------------------------------------------------------------------------------------------------------------------------------------
        public void FromProgramOptions(Settings opt)
        {
            // Copies the saved options from opt one by one, together with the scope diameters,
            // focal lengths and observatoryLocation. Scope descriptions, ObsDescription, FFT,
            // InvertDCAxis, soundSource and FirstTime are left as they are. Nothing is validated
            // here; LoadOptions(path) runs Check after the copy.
            Language = opt.Language;
            Observer = opt.Observer;
            MPCCode = opt.MPCCode;

            TcpPort = opt.TcpPort;
            TcpServer = opt.TcpServer;
            Observatory = opt.Observatory;
            ScopeAutoConnect = opt.ScopeAutoConnect;

            MainScopeName = opt.MainScopeName;
            MainScopeFocalLenght = opt.MainScopeFocalLenght;
            MainScopeDiameter = opt.MainScopeDiameter;

            GuiderScopeName = opt.GuiderScopeName;
            GuiderScopeFocalLenght = opt.GuiderScopeFocalLenght;
            GuiderScopeDiameter = opt.GuiderScopeDiameter;

            ScopeJDate = opt.ScopeJDate;

            // When opt was read from JSON, this is the location its parameterless constructor
            // created, because the location is not saved; Check then fills it through
            // GetSiteByName.
            observatoryLocation = opt.observatoryLocation;

            AdjustARTrend = opt.AdjustARTrend;
            AdjustDCTrend = opt.AdjustDCTrend;
            SmoothARCurve = opt.SmoothARCurve;
            DrawARTrend = opt.DrawARTrend;
            DrawDCTrend = opt.DrawDCTrend;
            DCMean = opt.DCMean;
            DrawFWHM = opt.DrawFWHM;

            MainCameraId = opt.MainCameraId;
            MainCameraPixelSizeX = opt.MainCameraPixelSizeX;
            MainCameraPixelSizeY = opt.MainCameraPixelSizeY;
            MainCameraAngle = opt.MainCameraAngle;

            FilterWheelId = opt.FilterWheelId;

            GuiderCameraId = opt.GuiderCameraId;
            GuiderCameraPixelSizeX = opt.GuiderCameraPixelSizeX;
            GuiderCameraPixelSizeY = opt.GuiderCameraPixelSizeY;
            GuiderCameraAngle = opt.GuiderCameraAngle;

            ControllerFGain = opt.ControllerFGain;
            ControllerPGain = opt.ControllerPGain;
            ControllerIGain = opt.ControllerIGain;
            ControllerDGain = opt.ControllerDGain;

            GuideFPID = opt.GuideFPID;
            GuideFrequency = opt.GuideFrequency;

            GuideMaxPulseRA = opt.GuideMaxPulseRA;
            GuideMinPulseRA = opt.GuideMinPulseRA;
            GuideMaxPulseDec = opt.GuideMaxPulseDec;
            GuideMinPulseDec = opt.GuideMinPulseDec;
            GuideReadLapse = opt.GuideReadLapse;
            GuideReadOutMode = opt.GuideReadOutMode;
            GuideModel = opt.GuideModel;

            GuideARAggressivity = opt.GuideARAggressivity;
            GuideInvertARAxis = opt.GuideInvertARAxis;

            GuideCalibPulseRA = opt.GuideCalibPulseRA;
            GuideCalibPulseDec = opt.GuideCalibPulseDec;
            GuideRACalibCicles = opt.GuideRACalibCicles;
            GuideDecCalibCicles = opt.GuideDecCalibCicles;
            GuideDualAxis = opt.GuideDualAxis;
            GuideCalibBacklash = opt.GuideCalibBacklash;

            GuideARAxis = opt.GuideARAxis;
            GuideDCPAxis = opt.GuideDCPAxis;
            GuideDCMAxis = opt.GuideDCMAxis;

            GuideARK = opt.GuideARK;
            GuideARL = opt.GuideARL;
            GuideARQ = opt.GuideARQ;
            GuideARD = opt.GuideARD;

            GuideDCAggressivity = opt.GuideDCAggressivity;
            GuideDCK = opt.GuideDCK;
            GuideDCLPlus = opt.GuideDCLPlus;
            GuideDCLMinus = opt.GuideDCLMinus;
            GuideDCQ = opt.GuideDCQ;
            GuideDCD = opt.GuideDCD;
            GuideInvertDCAxis = opt.GuideInvertDCAxis;
            GuideDecResist = opt.GuideDecResist;
            GuideBacklashDC = opt.GuideBacklashDC;
            GuideBacklashDCValue = opt.GuideBacklashDCValue;

            GuideMode = opt.GuideMode;

            GuideST4ParallelPort = opt.GuideST4ParallelPort;
            PPST4DecM = opt.PPST4DecM;
            PPST4DecP = opt.PPST4DecP;
            PPST4RAM = opt.PPST4RAM;
            PPST4RAP = opt.PPST4RAP;

            ScopeDriver = opt.ScopeDriver;
            ScopePort = opt.ScopePort;
            Paralax = opt.Paralax;
            ApparentPos = opt.ApparentPos;

            RENLALIOVersionCheck = opt.RENLALIOVersionCheck;
            RENLALIOBetatester = opt.RENLALIOBetatester;

            FrmOpacity = opt.FrmOpacity;

            // Catalog type, server and local path are copied as a set.
            catalog = opt.catalog;
            catalogServer = opt.catalogServer;
            catalogPath = opt.catalogPath;

            StarThreshold = opt.StarThreshold;

            ModelMaxMagnitude = opt.ModelMaxMagnitude;
            ModelMaxStars = opt.ModelMaxStars;
            ModelMaxIter = opt.ModelMaxIter;
            ModelTriangleRadious = opt.ModelTriangleRadious;
            ModelAdjustType = opt.ModelAdjustType;

            MaxSearchDegrees = opt.MaxSearchDegrees;
            overlap = opt.overlap;
            Spiralsearch = opt.Spiralsearch;
            StarThreshold = opt.StarThreshold;
            MaxStarLenght = opt.MaxStarLenght;

            CometFromDisk = opt.CometFromDisk;
            CometFilePath = opt.CometFilePath;
            CometServer = opt.CometServer;

            AsteroidFromDisk = opt.AsteroidFromDisk;
            AsteroidFilePath = opt.AsteroidFilePath;
            AsteroidServer = opt.AsteroidServer;
            AsteroidFrom = opt.AsteroidFrom;
            AsteroidTo = opt.AsteroidTo;

            AlarmMissingStar = opt.AlarmMissingStar;
            SoundMissingStar = opt.SoundMissingStar;
            SoundOkPath = opt.SoundOkPath;
            SoundFailPath = opt.SoundFailPath;
        }

        public void LoadOptions()
        {
            // Defaults come first so that every member has a value even when the file cannot be
            // read; a successful read then overwrites them.
            Default();

            // Any false result writes the current values back to configfile and replaces an
            // unreadable file. This covers no file, an empty file, invalid JSON and an exception
            // inside Check.
            if (!LoadOptions(configfile))
            {
                SaveOptions();
                // Set only after the save returns, so an exception from SaveOptions leaves
                // FirstTime false and reaches the caller.
                FirstTime = true;
            }
        }

        public bool LoadOptions(string path)
        {
            bool res = false;
            string s = "";
            try
            {
                // A missing file leaves s empty, so parsing is skipped and the method returns
                // false.
                if (File.Exists(path))
                {
                    // The reader is disposed before parsing, so the file is not held open while
                    // Check queries the database.
                    using (StreamReader sr = new StreamReader(path))
                    {
                        s = sr.ReadToEnd();
                    }
                }
                if (!string.IsNullOrEmpty(s))
                {
                    // Newtonsoft builds a new Settings through the parameterless constructor. Keys
                    // absent from the file therefore stay 0, false or null on that object, and
                    // FromProgramOptions copies them over this instance's defaults.
                    Settings opt = (Settings)JsonConvert.DeserializeObject(s, typeof(Settings));
                    FromProgramOptions(opt);
                    // Check reaches the database through db, so this path needs an instance made
                    // by the database constructor. Any exception here is swallowed below, and the
                    // values already copied stay in place while the method returns false.
                    Check();
                    res = true;
                }
            }
            catch
            { }
            // True only when the file was read, parsed, copied and checked without any exception.
            return res;
        }

        public void SaveOptions()
        {
            // Save observatoy to DB
            db.updateSite(Observatory, observatoryLocation.ObsLatitude, observatoryLocation.ObsLongitude, (int)observatoryLocation.ObsAltitude, (int)observatoryLocation.ObsTemperature, (int)observatoryLocation.ObsPressure, ObsDescription);
            // De/serialize options
            string s = JsonConvert.SerializeObject(this);
            // StreamWriter does not create folders, so the EQAlign folder is created first.
            Directory.CreateDirectory(Path.GetDirectoryName(configfile));
            // Reached only after the site update and serialization succeeded; an exception in
            // either leaves the file untouched. The file is replaced whole by a single JSON line.
            // Altitude, temperature and pressure went to the database through int casts, so any
            // fractional part was dropped.
            using (StreamWriter sw = new StreamWriter(configfile))
            {
                sw.WriteLine(s);
            }
        }

        /// <summary>
        /// Runs after each successful file load. It enforces the port range, resolves each scope
        /// name to its database entry or to the first listed scope, and resolves the observatory
        /// the same way, which also rebuilds observatoryLocation and passes it to the database.
        /// </summary>
        void Check()
        {
            string value;
            string descripcion = "";
            int diameter = 0;
            int focalLenght = 0;

            if (TcpPort < 1023 || TcpPort > 65535)
                TcpPort = 0;

            // Main equipment
            value = MainScopeName;
            // value is passed by ref because a name missing from the database is replaced by the
            // first listed scope, and that replacement is stored back as MainScopeName. When the
            // lookup fails, the main-scope fields keep what they held.
            if (GetTelescopeByName(ref value, ref diameter, ref focalLenght, ref descripcion) == eStatusDB.Success)
            {
                MainScopeName = value;
                MainScopeDiameter = diameter;
                MainScopeFocalLenght = focalLenght;
                MainScopeDescription = descripcion;
            }

            // The same locals are reused, but only a Success result copies them out, so values
            // left from the main-scope lookup never reach the guider fields.
            value = GuiderScopeName;
            if (GetTelescopeByName(ref value, ref diameter, ref focalLenght, ref descripcion) == eStatusDB.Success)
            {
                GuiderScopeName = value;
                GuiderScopeDiameter = diameter;
                GuiderScopeFocalLenght = focalLenght;
                GuiderScopeDescription = descripcion;
            }

            // Observatory
            GetSiteByName(Observatory);
        }

        // ---------------------------------------------------------------------------------------------------------------------------------------------------
        // Validate and set global variables
        // ---------------------------------------------------------------------------------------------------------------------------------------------------
        public eStatusDB GetSiteByName(string value)
        {
            // Resolves a site name, falling back to the first site the database lists when the
            // name is unknown, and stores the name actually used in Observatory. Example: a
            // requested site "A" that no longer exists, with sites ["B", "C"] stored, leaves
            // Observatory = "B" and B's coordinates in observatoryLocation.
            double latitude = 0;
            double longitude = 0;
            int altitude = 0;
            int temperature = 0;
            int pressure = 0;
            string description = "";

            eStatusDB ret = db.getSite(value, ref latitude, ref longitude, ref altitude,
                                             ref temperature, ref pressure, ref description);
            // If not found take the first
            if (ret == eStatusDB.ValueNotFound)
            {
                IList lst = new ArrayList();
                db.getSiteList(ref lst);
                // With no sites at all the status stays ValueNotFound and Observatory keeps its
                // previous value.
                if (lst.Count > 0)
                {
                    // List items are cast to string, and the first is whichever entry the database
                    // returns first.
                    Observatory = (string)lst[0];
                    description = "";
                    ret = db.getSite(Observatory, ref latitude, ref longitude, ref altitude, ref temperature, ref pressure, ref description);
                }
            }
            else
                Observatory = value;

            // Any status other than ValueNotFound, other failures included, keeps the requested
            // name in Observatory through the else branch above; only Success replaces
            // ObsDescription.
            if (ret == eStatusDB.Success)
                ObsDescription = description;

            // The location is overwritten whatever the status, so after a failed lookup it holds
            // whatever the locals contain, which is zeros if the database wrote nothing.
            observatoryLocation.ObsLatitude = latitude;
            observatoryLocation.ObsLongitude = longitude;
            observatoryLocation.ObsAltitude = altitude;
            observatoryLocation.ObsTemperature = temperature;
            observatoryLocation.ObsPressure = pressure;

            // The database receives the updated location on every call, including failed ones.
            db.Observatory = observatoryLocation;
            return ret;
        }

        /// <summary>
        /// Changes the guider scope only when the name, or the first listed scope it falls back to,
        /// is found; otherwise every guider field keeps its value.
        /// </summary>
        public void SetGuiderScope(string value)
        {
            string descripcion = "";
            int diameter = 0;
            int focalLenght = 0;
            if (GetTelescopeByName(ref value, ref diameter, ref focalLenght, ref descripcion) == eStatusDB.Success)
            {
                GuiderScopeName = value;
                GuiderScopeDiameter = diameter;
                GuiderScopeFocalLenght = focalLenght;
                GuiderScopeDescription = descripcion;
            }
        }

        /// <summary>
        /// Looks a scope up by name. ValueNotFound triggers a retry with the first scope in the
        /// database list, and value becomes that name so the caller can store it. With an empty
        /// list the result stays ValueNotFound and value is unchanged.
        /// </summary>
        public eStatusDB GetTelescopeByName(ref string value, ref int diameter, ref int focalLenght, ref string descripcion)
        {
            eStatusDB ret = db.getScope(value, ref diameter, ref focalLenght, ref descripcion);
            if (ret == eStatusDB.ValueNotFound)
            {
                IList lst = new ArrayList();
                db.getScopeList(ref lst);
                if (lst.Count > 0)
                {
                    value = (string)lst[0];
                    ret = db.getScope(value, ref diameter, ref focalLenght, ref descripcion);
                }
            }
            return ret;
        }

        /// <summary>
        /// Sets every option to its built-in value and uses db to fill the default site, the scope
        /// sizes and the language. It also hands the default location to db.Observatory, so db must
        /// be set before this runs.
        /// </summary>
        public void Default()
        {
            string descripcion = "";
            int diameter = 0;
            int focalLenght = 0;

            // Load client conf from files
            string path = Path.GetDirectoryName(Application.ExecutablePath);
            // Example: an installed UI culture of de-DE looks for Language.de.json beside the
            // executable; if that file is absent, Language.es.json is used.
            string napp = @"{0}\Language.{1}.json";

            // InstalledUICulture is the operating system's installed UI language, not the current
            // thread's culture.
            CultureInfo ui = CultureInfo.InstalledUICulture;
            string fic = string.Format(napp, path, ui.TwoLetterISOLanguageName);
            if (!File.Exists(fic))
                fic = string.Format(napp, path, "es");

            Language = MessageServer.GetLanguageName(fic);

            // Suplent
            TcpServer = false;
            // The default port lies inside the range Check accepts.
            TcpPort = 7110;

            // Load default Sound paths if not exist use wave files in apply folder.
            SoundOkPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\Ok.wav";
            SoundFailPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\Fail.wav";
            SoundMissingStar = Path.GetDirectoryName(Application.ExecutablePath) + "\\sonar.wav";

            // Search options
            Spiralsearch = true;

            // Location
            Observatory = "Observatorio del Teide";
            // The default site is looked up by a fixed name. Unlike GetSiteByName there is no
            // fallback to the first listed site, so when that name is absent the location gets
            // whatever the locals hold and ObsDescription is not changed.
            eStatusDB ret;
            double latitude = 0;
            double longitude = 0;
            int altitude = 0;
            int temperature = 0;
            int pressure = 0;
            string observatoryDesc = "";

            ret = db.getSite(Observatory, ref latitude, ref longitude, ref altitude, ref temperature, ref pressure, ref observatoryDesc);
            if (ret == eStatusDB.Success)
                ObsDescription = observatoryDesc;

            // A new location object replaces the one from field initialisation before the database
            // receives it.
            observatoryLocation = new ObservatoryLocation();
            observatoryLocation.ObsLatitude = latitude;
            observatoryLocation.ObsLongitude = longitude;
            observatoryLocation.ObsAltitude = altitude;
            observatoryLocation.ObsTemperature = temperature;
            observatoryLocation.ObsPressure = pressure;
            db.Observatory = observatoryLocation;

            MainScopeName = "SkyWatcher ED80";
            FilterWheelId = "";

            GuiderScopeName = "EZG-60";

            // Scope sizes and descriptions are filled only when the default names exist in the
            // database; otherwise they keep their current values, zero on a new instance. The
            // names themselves are not replaced here; Check does that after a load.
            if (db.getScope(MainScopeName, ref diameter, ref focalLenght, ref descripcion) == eStatusDB.Success)
            {
                MainScopeDiameter = diameter;
                MainScopeFocalLenght = focalLenght;
                MainScopeDescription = descripcion;
            }

            if (db.getScope(GuiderScopeName, ref diameter, ref focalLenght, ref descripcion) == eStatusDB.Success)
            {
                GuiderScopeDiameter = diameter;
                GuiderScopeFocalLenght = focalLenght;
                GuiderScopeDescription = descripcion;
            }

            ScopeDriver = "";
            ScopePort = "";
            ScopeJDate = false;

            MainCameraId = "From disk";
            MainCameraPixelSizeX = 9;
            MainCameraPixelSizeY = 9;

            GuiderCameraId = "SimCam";
            GuiderCameraPixelSizeX = 5.6;
            GuiderCameraPixelSizeY = 5.6;
            GuiderCameraAngle = 0.0;

            ApparentPos = true;
            Paralax = true;

            ControllerFGain = 0.2;
            ControllerPGain = 0.5;
            ControllerIGain = 0.05;
            ControllerDGain = 0.1;

            // Pulse advise options
            GuideFPID = false;
            GuideFrequency = 500;
            GuideReadLapse = 50;
            GuideReadOutMode = 0;

            GuideModel = 0;

            GuideMaxPulseRA = 1500;
            GuideMinPulseRA = 15;
            GuideMaxPulseDec = 1500;
            GuideMinPulseDec = 15;

            GuideDualAxis = false;
            GuideCalibPulseRA = 1000;
            GuideCalibPulseDec = 1000;
            GuideRACalibCicles = (int)2;
            GuideDecCalibCicles = (int)2;

            GuideCalibBacklash = true;

            GuideARAxis = true;
            GuideARAggressivity = 0.3;
            GuideARK = 50;
            GuideARQ = 1;
            GuideARD = 1;
            GuideARL = 0.5;
            GuideInvertARAxis = false;

            GuideDCAggressivity = 0.3;
            GuideDCPAxis = true;
            GuideDCMAxis = true;

            GuideDCK = 70;
            GuideDCQ = 1;
            GuideDCD = 1;
            GuideDCLPlus = 0.5;
            GuideDCLMinus = 0.5;

            GuideBacklashDC = false;
            GuideBacklashDCValue = 0;
            GuideInvertDCAxis = false;
            GuideDecResist = 2;

            GuideMode = "SimCam";

            GuideST4ParallelPort = "";
            PPST4DecM = 6;
            PPST4DecP = 7;
            PPST4RAM = 4;
            PPST4RAP = 5;

            // Drawing
            DrawDCTrend = true;
            DrawARTrend = false;
            AdjustARTrend = false;
            AdjustDCTrend = false;
            SmoothARCurve = false;
            DCMean = true;
            DrawFWHM = false;

            RENLALIOVersionCheck = true;
            RENLALIOBetatester = false;

            FrmOpacity = 1;

            ScopeAutoConnect = true;

            overlap = 0.3;             /// Frame overlap adjacent images
            StarThreshold = 175;
            MaxStarLenght = 15;

            MaxSearchDegrees = 2.0;

            // Deafult values catalog
            ModelMaxMagnitude = 16.0;
            ModelMaxStars = 50;
            ModelMaxIter = 3;
            ModelTriangleRadious = 0.002;
            ModelAdjustType = AdjustType.Quadratic;

            // Default values catalog
            catalogPath = "";
            catalog = catType.UCAC3;
            catalogServer = RENLALIO.Astronomy.Astrometry.CatServer.Vizier;

            // Asteroids
            CometFromDisk = false;
            CometFilePath = "";
            CometServer = "http://www.minorplanetcenter.org/iau/Ephemerides/Comets/Soft00Cmt.txt";

            AsteroidFromDisk = false;
            AsteroidFilePath = "";
            AsteroidServer = "http://www.minorplanetcenter.org/iau/MPCORB/MPCORB.DAT";
            AsteroidFrom = 0;
            AsteroidTo = 1000;

            // Observer
            Observer = "";
            MPCCode = "XXX";
        }
    }
}
