/*
 * A Windows Forms dialog that copies a Settings object into three tabs of controls and back, and
 * edits the observatory sites and telescopes kept in a database. The owner assigns messages,
 * Options, MPC and DataBase before showing it, and assigning DataBase binds the site and scope
 * combos from the database. GetOptions reads every control into the shared Settings instance and
 * cmdOk_Click saves it. The language combo is different: it saves and applies a new language the
 * moment it changes. Site and scope buttons write to the database at once and rebind their combos,
 * so neither OK nor Cancel undoes them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EQAlign
{
 
    /// <summary>
    /// Settings dialog. SetUILanguage needs messages and Options set; SetOptions needs Options and
    /// MPC set. OK copies the controls back into the settings and saves them.
    /// </summary>
    public class frmOptions : System.Windows.Forms.Form
    {
        /// <summary>
        /// Held only so SetOptions can read its server lists. The form never writes to it, so a
        /// saved server that SetOptions adds to a combo does not enter this object's lists.
        /// </summary>
        private RENLALIO.Astronomy.Ephemerids.MPCData mpc;
        /// <summary>
        /// Shared by reference with the owner. GetOptions and the language handler change this
        /// object in place, and Cancel puts back only Language and FrmOpacity on it.
        /// </summary>
        private Settings options;
        
        /// <summary>
        /// Every site and scope lookup and write goes through this field: the Telescope and Site
        /// getters, the combo selection handlers, the reload helpers and the add, update and delete
        /// actions.
        /// </summary>
        private RENLALIO.Database.eqDatabase db;

        /// <summary>
        /// Serves both as the list getSiteList fills and as cObservatories' DataSource. It is
        /// passed by ref, so the database call may replace it with another list or with null.
        /// </summary>
        System.Collections.IList listSites;
        /// <summary>
        /// Same double role as listSites, for the scope combo TScopeName and getScopeList.
        /// </summary>
        System.Collections.IList listScopes;
        /// <summary>
        /// True while the language combo is being bound, so its change handler does nothing.
        /// </summary>
        private bool busy = false;
        /// <summary>
        /// Language and opacity captured when Options is set, restored by Cancel.
        /// </summary>
        private string language;
        /// <summary>
        /// No control in this form edits FrmOpacity. The value is kept only so that Cancel can
        /// write it back.
        /// </summary>
        private double opacity;

        /// <summary>
        /// Write-only: the skin is applied to this form as soon as it is assigned.
        /// </summary>
        public EQAlign.Skin.RENLALIOSkin skin
        {
            set
            {
                // ApplySkin receives the whole form. Because value is dereferenced directly,
                // assigning null throws here.
                value.ApplySkin(this);
            }
        }

        #region Properties
  
        /// <summary>
        /// Raised only after the language combo changes the language.
        /// </summary>
        public event EventHandler OptionChanged;

        /// <summary>
        /// Returns the typed scope name if the database knows it; otherwise it returns the first
        /// scope in the list. The list must not be empty, or l[0] throws.
        /// </summary>
        public string Telescope
        {
            get
            {
                string name = TScopeName.Text;
                string descriptionScope = "";
                int f = 0;
                int d = 0;

                // getScope also fills f, d and descriptionScope, but the getter ignores them and
                // uses only the returned status to decide whether the typed name is known.
                if (!(db.getScope(name, ref f, ref d, ref descriptionScope) == RENLALIO.Database.eStatusDB.Success))
                {
                    System.Collections.IList l = new System.Collections.ArrayList();
                    // A fresh list is fetched here instead of reusing listScopes, so the fallback
                    // is the first name the database reports at the moment of the call.
                    db.getScopeList(ref l);
                   name = (string)l[0];
                }

                return name;
            }
        }
        /// <summary>
        /// Same rule as Telescope, applied to observatory sites. An unknown name falls back to the
        /// first site, and an empty list makes l[0] throw.
        /// </summary>
        public string Site
        {
            get
            {
                string name = cObservatories.Text;
                string descriptionSite = "";
                double lat = 0;
                double lon = 0;
                int h = 0;
                int t =0;
                int p = 0;

                // As in Telescope, the coordinates, altitude, temperature, pressure and
                // description are thrown away. Only the success status matters.
                if (!(db.getSite(name, ref lat, ref lon, ref h, ref t, ref p, ref descriptionSite) == RENLALIO.Database.eStatusDB.Success))
                {
                    System.Collections.IList l = new System.Collections.ArrayList();
                    db.getSiteList(ref l);
                    name = (string)l[0];
                }

                return name;
            }
        }

        /// <summary>
        /// Needed by SetOptions, which reads the comet and asteroid server lists from it.
        /// </summary>
        public RENLALIO.Astronomy.Ephemerids.MPCData MPC
        {
            set
            {
                this.mpc = value;
                
            }
        }
        
        public Settings Options
        {
            get { return options; }
            // Language and FrmOpacity are copied here so Cancel can restore them.
            set
            {
                // The snapshot is taken on every assignment, so Cancel restores the language and
                // opacity of the most recently assigned object.
                options = value;
                language = options.Language;
                opacity = options.FrmOpacity;
            }
        }
        /// <summary>
        /// SetUILanguage reads every caption from this on each call, and
        /// comboBoxLang_SelectedIndexChanged switches its language before relabelling.
        /// </summary>
        public MessageServer messages { get; set; }
        /// <summary>
        /// Setting the database fills both the site and the scope combos straight away. The lists
        /// they reuse are created in the constructor.
        /// </summary>
        public RENLALIO.Database.eqDatabase DataBase {
            set {
                // db is stored before the two reloads because both read it. Binding a combo can
                // raise its selection handler, which queries db for the newly selected entry.
                db = value;

                SetDatasourceSites();
                SetDatasourceScopes();

            }
            get {
                return db;
            }
        }

        #endregion

        #region Building
        public frmOptions()
        {
            InitializeComponent();
           // Created after InitializeComponent and before any DataBase assignment. The reload
           // helpers clear and refill these same instances rather than creating new ones.
           listSites = new System.Collections.ArrayList();
           listScopes = new System.Collections.ArrayList();

        }

        #endregion

        #region Read Me.resources

        /// <summary>
        /// Captions come from messages.getString by key. After the first call, the method only
        /// writes Text properties, so calling it again after messages.SetLanguage is enough to
        /// switch the whole dialog.
        /// </summary>
        public void SetUILanguage()
        {
            // The language list is bound only on the first call. Later calls, made after a
            // language change, just relabel the controls.
            if (messages != null && comboBoxLang.Items.Count==0)
            {
                // busy stops comboBoxLang_SelectedIndexChanged from acting while the list is bound
                // and preselected. Otherwise binding would save a language and call this method
                // again.
                busy = true;
                // Wrapping the dictionary in a BindingSource exposes KeyValuePair items, which is
                // why the display and value members below are the property names Key and Value.
                Dictionary<string, string> l = messages.Languagefiles;
               
                comboBoxLang.Items.Clear();
              
                comboBoxLang.DataSource = new BindingSource(l, null);
                comboBoxLang.DisplayMember = "Key";
                comboBoxLang.ValueMember = "Value";
                // An empty or unlisted stored language skips the preselection and leaves whatever
                // item the binding selected.
                if (l.ContainsKey(Options.Language) && Options.Language!="") 
                    comboBoxLang.SelectedValue = Options.Language;

                busy = false;
            }

            // Each #NL# marker in the message text becomes a Windows line break, so the welcome
            // text can span several lines in the label.
            labelLang.Text = messages.getString("_ftw_welcomeText3").Replace("#NL#", "\r\n");
            chkServer.Text = messages.getString("tcpip");
            /*** Observatory ***/
            gObservatory.Text = messages.getString("_ftw_general_observatory");
            nombre.Text = messages.getString("_ftw_general_name");
            LabelLat.Text = messages.getString("_ftw_general_latitude");
            LabelLong.Text = messages.getString("_ftw_general_longitude");
            labelAlt.Text = messages.getString("_ftw_general_altitude");
            labelPress.Text = messages.getString("_ftw_general_press");
            labelTemp.Text = messages.getString("_ftw_general_temp");
            labelComents.Text = messages.getString("_ftw_general_comments");
            buttonDeleteObservatory.Text = messages.getString("_ftw_general_del");
            buttonUpdateObservatory.Text = messages.getString("_ftw_general_update");
            buttonAddObservatory.Text = messages.getString("_ftw_general_add");

            /***  Scope ***/
            groupBoxScope.Text = messages.getString("_ftw_telescope_scope");
            LabelName.Text = messages.getString("_ftw_telescope_name");
            labelDiameter.Text = messages.getString("_ftw_telescope_diameter");
            LabelFocal.Text = messages.getString("_ftw_telescope_focal");
            buttonDeleteScope.Text = messages.getString("_ftw_telescope_del");
            buttonAddScope.Text = messages.getString("_ftw_telescope_add");
            checkBoxAutoconnect.Text = messages.getString("_ftw_telescope_autoconnect");

            /*** Environment ***/
            chkRENLALIOVersionCheck.Text = messages.getString("_ftw_welcomeText5");

            chkAlarm.Text = messages.getString("ftw_chkAlarm");
            chkRENLALIOVersionCheck.Text = messages.getString("chkRENLALIOVersionCheck");

            gCoordinates.Text = messages.getString("ftw_ScopeCoordinates");
            optJ2000.Text = messages.getString("ftw_J2000");
            optJDate.Text = messages.getString("ftw_JDate");


           
            /*** Astrometry ***/
            gComets.Text = messages.getString("_prj_Comets");
            gAsteroids.Text = messages.getString("_prj_Asteroids");
            // The same File and Http message keys label both the comet and the asteroid groups,
            // and a colon is appended to each in code.
            optCometFromDisk.Text = messages.getString("_dlgOE_File") + ":";
            optAsteroidFromDisk.Text = messages.getString("_dlgOE_File") + ":";
            optCometWWW.Text = messages.getString("_dlgOE_Http") + ":";
            optAsteroidWWW.Text = messages.getString("_dlgOE_Http") + ":";
            
            
             tabEnvironment.Text = messages.getString("_settingsTabEnvironment");
            tabObservatory.Text = messages.getString("_settingsTabObsTelescope");
            tabAstrometry.Text = messages.getString("_settingsTabAstrometry");
            gSounds.Text = messages.getString("_SettingsSounds");
            optSystemSounds.Text = messages.getString("_SettingsSystemSound");
            optCustomSounds.Text = messages.getString("_SettingsCustomSound");
            lOK.Text = messages.getString("_SettingsOkSound") + ":";
            lFail.Text = messages.getString("_SettingsFailSound") + ":";
            lStarLost.Text = messages.getString("_SettingsStarSound") + ":";
            lMOCCode.Text  = messages.getString("_SettingsCodMPC") + ":";
            lObserver.Text = messages.getString("_SettingsObserver") + ":";
            gObservatory.Text = messages.getString("_SettingsObservatory");
            lCatalog.Text = messages.getString("_SettingsCatalog") + ":";
            lPathCat.Text = messages.getString("_SettingsPath") + ":";
            lSearchArea.Text = messages.getString("_SettingsSearArea") + ":";
            gFitting.Text = messages.getString("_SettingsFitting");
            lMaxMag.Text = messages.getString("_SettingsMaxMagnitude");
            lMaxIteration.Text = messages.getString("_SettingsMaxIteration") + ":";
            lMaxStars.Text = messages.getString("_SettingsMaxStarts") + ":";
            lRadious.Text = messages.getString("_SettingsRadious") + ":"; lFitOrder.Text = messages.getString("_SettingsFitOrder") + ":";
            lStarThreshold.Text = messages.getString("_SettingsStarThreshold");

            
            
            #endregion

        }

        #region Options
        /// <summary>
        /// Copies the settings into the controls. The site list must already be loaded for the
        /// saved observatory to be selected.
        /// </summary>
        public void SetOptions()
        {
            comboBoxLang.Text = options.Language;
            chkRENLALIOVersionCheck.Checked = options.RENLALIOVersionCheck;
            chkServer.Checked = options.TcpServer;
            // NumericUpDown.Value throws ArgumentOutOfRangeException when the value lies outside
            // the spinner's Minimum and Maximum. A stored value out of range therefore stops
            // SetOptions at that line, and this holds for every Value assignment below.
            TTcpIPPort.Value = (decimal)options.TcpPort;
            chkAlarm.Checked = options.AlarmMissingStar;
            TStarLostSound.Text = options.SoundMissingStar;
            optJDate.Checked = options.ScopeJDate;
            // Both radios are set explicitly, so J2000 is shown exactly when ScopeJDate is false,
            // whatever the designer state was.
            optJ2000.Checked = !options.ScopeJDate;
            checkBoxAutoconnect.Checked = options.ScopeAutoConnect;
            TPathOkSound.Text = options.SoundOkPath;
            TPathFailSound.Text = options.SoundFailPath;
            optCustomSounds.Checked = (options.soundSource == Sounds.eSounds.custom);
            // If soundSource holds neither custom nor system, both radios end up unchecked, and
            // GetOptions would then store system because optCustomSounds is not checked.
            optSystemSounds.Checked = (options.soundSource == Sounds.eSounds.system);

            /** Observatory **/
            TMPCCode.Text = options.MPCCode;
            TObserver.Text = options.Observer;

            double degrees = 0;
            double minutes = 0;
            double seconds = 0;

            // A saved observatory that is not in the list leaves the current selection unchanged.
            if (cObservatories.Items.Contains(options.Observatory))
            {
                // cObservatories is bound to listSites, so Contains compares with the site names
                // the database returned. Selecting may raise cObservatories_SelectedIndexChanged,
                // which fills the coordinate, altitude, temperature and pressure fields from that
                // site's row; the lines below then overwrite coordinates and altitude with the
                // stored location.
                cObservatories.SelectedItem = options.Observatory;
            }
            // double.ToString uses the current culture, matching the double.Parse in GetOptions,
            // so the decimal separator round-trips on the same machine.
            TAlt.Text = options.observatoryLocation.ObsAltitude.ToString();


            int sign = 1;
            // Example: longitude -3.7 gives sign -1, 3 degrees, 0.7 × 60 = 42 minutes and 0
            // seconds, so the fields show 3° 42' 0" E.
            getCoord(options.observatoryLocation.ObsLongitude, ref degrees, ref minutes, ref seconds, ref sign);

            // Spinner maximums are 180 for longitude degrees and 59 for minutes and seconds. The
            // carry in getCoord keeps minutes and seconds below 60.
            TLngG.Value = (decimal)degrees;
            TLngM.Value = (decimal)minutes;
            TLngS.Value = (decimal)(int)seconds;
            // Positive longitude is shown as W, matching the negation for E in GetOptions.
            if (sign > 0)
            {
                cLng.Text = "W";
            }
            else
            {
                cLng.Text = "E";
            }

            degrees = minutes = seconds = 0;
            sign = 1;
            getCoord(options.observatoryLocation.ObsLatitude, ref degrees, ref minutes, ref seconds, ref sign);

            // The latitude degree spinner allows 0 to 90, so any stored latitude from -90 to 90
            // fits once getCoord has split off the sign.
            TLatG.Value = (decimal)degrees;
            TLatM.Value = (decimal)minutes;
            TLatS.Value = (decimal)(int)seconds;
            if (sign > 0)
            {
                cLat.Text = "N";
            }
            else
            {
                cLat.Text = "S";
            }

            /** Astrometry **/
            switch (options.catalog)
            {
                // Each case maps to the position of the matching entry in cCat.Items. The switch
                // in GetOptions holds the reverse mapping.
                case catType.UCAC2:
                    // A catalog value with no case here leaves cCat's index unchanged, which is -1
                    // on a fresh form. The server panel then stays disabled, and in GetOptions no
                    // case matches, so catalog keeps its old value.
                    cCat.SelectedIndex = 0;
                    break;
                case catType.UCAC3:
                    cCat.SelectedIndex = 1;
                    break;
                case catType.WebUSNOB1:
                    cCat.SelectedIndex = 2;
                    break;
                case catType.WebUSNOA2:
                    cCat.SelectedIndex = 3;
                    break;
                case catType.WebUCAC2:
                    cCat.SelectedIndex = 4;
                    break;
                case catType.WebGSCII:
                    cCat.SelectedIndex = 5;
                    break;
                case catType.Web2MASS:
                    cCat.SelectedIndex = 6;
                    break;

            }

            // These lines come after the catalogue switch above, whose SelectedIndexChanged
            // handler may check VizieR. Running them later lets the stored server win.
            optScat.Checked = (options.catalogServer == RENLALIO.Astronomy.Astrometry.CatServer.Scat);
            // A stored local server unchecks both radios. GetOptions then changes catalogServer
            // only if a local catalogue is chosen, so for a web catalogue the local value stays.
            optVizieR.Checked = (options.catalogServer == RENLALIO.Astronomy.Astrometry.CatServer.Vizier);
            // Only the web catalogues, at index 2 and above, use the server choice.
            pnWWWCatSrver.Enabled = (cCat.SelectedIndex > 1);
           

            TCatPath.Text = options.catalogPath;
            TMag.Value = (decimal)options.ModelMaxMagnitude;
            TMaxDegrees.Value = (decimal)options.MaxSearchDegrees;
            TIter.Value = (decimal)options.ModelMaxIter;
            TMaxStars.Value = (decimal)options.ModelMaxStars;
            TRadious.Value = (decimal)options.ModelTriangleRadious;
            // Any fit type other than linear or quadratic shows as index 2, which GetOptions saves
            // back as ADJUST_CUBIC.
            switch (options.ModelAdjustType)
            {
                case RENLALIO.Astronomy.Astrometry.AdjustType.Linear: cFitType.SelectedIndex = 0; break;
                case RENLALIO.Astronomy.Astrometry.AdjustType.Quadratic: cFitType.SelectedIndex = 1; break;
                default: cFitType.SelectedIndex = 2; break;
            }

            TObserver.Text = options.Observer;
            // Both comet radios are set, so exactly one of them ends checked. The asteroid radios
            // below follow the same pattern.
            optCometFromDisk.Checked = options.CometFromDisk;
            optCometWWW.Checked = !options.CometFromDisk;
            TCometFileName.Text = options.CometFilePath;
            // A saved server that is not among the MPC server list is added first, so index 0
            // selects it. Otherwise the saved server is selected where it sits in the list. mpc
            // must be set before this runs.
            if (!string.IsNullOrEmpty(options.CometServer))
                if (!mpc.CometServers.Contains(options.CometServer))
                    cCometServer.Items.Add(options.CometServer);

            foreach (string s in mpc.CometServers)
                cCometServer.Items.Add(s);
            // This throws ArgumentOutOfRangeException if the combo is still empty, which happens
            // when no saved server was added and the MPC comet list is empty.
            cCometServer.SelectedIndex = 0;
            // By this point a non-empty saved server is always in Items, either added above or
            // brought in by the loop, so this selection always finds it.
            if (!string.IsNullOrEmpty(options.CometServer))
                cCometServer.SelectedItem = options.CometServer;

           
            optAsteroidFromDisk.Checked = options.AsteroidFromDisk;
            optAsteroidWWW.Checked = !options.AsteroidFromDisk;
            TAsteroidFileName.Text = options.AsteroidFilePath;
            // Same ordering as the comet servers: an unlisted saved server goes first and is
            // selected at index 0; a listed one is selected where it sits.
            if (!string.IsNullOrEmpty(options.AsteroidServer))
                if (!mpc.AsteroidServers.Contains(options.AsteroidServer))
                    cAsteroidsServer.Items.Add(options.AsteroidServer);

            // The loop appends after any saved server added above, so that server keeps index 0.
            foreach (string s in mpc.AsteroidServers)
                cAsteroidsServer.Items.Add(s);

            // The same empty-combo rule as for comets applies: with no added server and no MPC
            // asteroid servers, index 0 does not exist.
            cAsteroidsServer.SelectedIndex = 0;
            if (!string.IsNullOrEmpty(options.AsteroidServer))
                cAsteroidsServer.SelectedItem = options.AsteroidServer;

            // Both asteroid spinners accept 0 to 500000 in steps of 100, set in the designer. The
            // int values widen to decimal implicitly.
            TAsteroidFrom.Value = options.AsteroidFrom;
            TAsteroidTo.Value = options.AsteroidTo;
            // TrackBar.Value also throws outside its range, which the designer sets to 0 to 200.
            trkStarThreshold.Value = options.StarThreshold;
        }
        /// <summary>
        /// Copies the controls back into options; nothing is saved here.
        /// </summary>
        private void GetOptions()
        {
            // Language is not read here, because comboBoxLang_SelectedIndexChanged writes and
            // saves it as soon as the user picks one.
            options.RENLALIOVersionCheck = chkRENLALIOVersionCheck.Checked;
            // optJ2000 is not read. Unchecking JDate stores false, which SetOptions shows as
            // J2000.
            options.ScopeJDate = optJDate.Checked;
            options.TcpServer = chkServer.Checked;
            options.TcpPort = (int)TTcpIPPort.Value;
            options.ScopeAutoConnect = checkBoxAutoconnect.Checked;
            // The chosen site, whose row SaveOptions writes with the coordinates shown below.
            options.GetSiteByName(Site);

            options.MPCCode = TMPCCode.Text;
            options.Observer = TObserver.Text;
            options.AlarmMissingStar = chkAlarm.Checked;
            options.SoundMissingStar = TStarLostSound.Text;
            options.SoundOkPath = TPathOkSound.Text;
            options.SoundFailPath = TPathFailSound.Text;
            // Custom sounds are kept only if both the OK and fail files exist; otherwise the
            // setting falls back to system sounds. The star-lost sound path is saved without such
            // a check.
            if (optCustomSounds.Checked && System.IO.File.Exists(TPathOkSound.Text) && System.IO.File.Exists(TPathFailSound.Text))
                options.soundSource = Sounds.eSounds.custom;
            else 
                options.soundSource = Sounds.eSounds.system;

            // Stored latitude is positive north and longitude positive west. Example: 40° 30' 45"
            // S gives 40 + 30/60 + 45/3600 = 40.5125, stored as -40.5125.
            double d = ((double)TLatG.Value) + ((double)TLatM.Value) / 60 + ((double)TLatS.Value) / 3600;
            // cLat is an editable combo and Equals is case-sensitive, so only the exact text "S"
            // makes latitude negative. Empty, "s" or anything else counts as north.
            if (cLat.Text.Equals("S"))
            {
                d *= -1;
            }
            options.observatoryLocation.ObsLatitude = d;
            // Example: 3° 42' 0" with E gives 3 + 42/60 = 3.7, stored as -3.7, which SetOptions
            // shows again as E.
            d = ((double)TLngG.Value) + ((double)TLngM.Value) / 60 + ((double)TLngS.Value) / 3600;
            if (cLng.Text.Equals("E"))
            {
                d *= -1;
            }
            options.observatoryLocation.ObsLongitude = d;
            // Text that does not parse leaves the altitude already in the settings.
            try
            {
                // double.Parse uses the current culture, so the separator must match it. Empty
                // text also throws and falls into the catch.
                options.observatoryLocation.ObsAltitude = double.Parse(TAlt.Text);
            }
            catch { ; }

            // The radio choice is taken first. For local catalogues, the switch below then
            // overwrites it with LOCAL or LOCAL_UCAC3, so this order has to stay.
            if (optVizieR.Checked)
                options.catalogServer = RENLALIO.Astronomy.Astrometry.CatServer.Vizier;
            else if (optScat.Checked)
                options.catalogServer = RENLALIO.Astronomy.Astrometry.CatServer.Scat;

     

            // The indices must match the item order of cCat and the switch in SetOptions.
            switch (cCat.SelectedIndex)
            {
                case 0:
                    options.catalog = catType.UCAC2;
                    options.catalogServer = RENLALIO.Astronomy.Astrometry.CatServer.LocalUCAC2;
                    break;
                case 1:
                    options.catalog = catType.UCAC3;
                    options.catalogServer = RENLALIO.Astronomy.Astrometry.CatServer.LocalUCAC3;
                    break;
                // Web catalogues only set catalog and keep the server chosen by the VizieR and
                // Scat radios above.
                case 2:
                    options.catalog = catType.WebUSNOB1;
                    break;
                case 3:
                    options.catalog = catType.WebUSNOA2;
                    break;
                case 4:
                    options.catalog = catType.WebUCAC2;
                    break;
                case 5:
                    options.catalog = catType.WebGSCII;
                    break;
                case 6:
                    options.catalog = catType.Web2MASS;
                    break;

            }
            // The path is stored for web catalogues as well, so switching back to a local one
            // later keeps it.
            options.catalogPath = TCatPath.Text;
            options.ModelMaxMagnitude = (double)TMag.Value;
            // These spinners have no decimal places in the designer, so the int casts drop no
            // fraction.
            options.ModelMaxIter = (int)TIter.Value;
            options.ModelMaxStars = (int)TMaxStars.Value;
            options.ModelTriangleRadious = (double)TRadious.Value;
            options.ModelTriangleRadious = (double)TRadious.Value;
            options.MaxSearchDegrees = (double)TMaxDegrees.Value;
            // Index -1 matches no case and leaves ModelAdjustType as it was.
            switch (cFitType.SelectedIndex)
            {
                case 0: options.ModelAdjustType = RENLALIO.Astronomy.Astrometry.AdjustType.Linear; break;
                case 1: options.ModelAdjustType = RENLALIO.Astronomy.Astrometry.AdjustType.Quadratic; break;
                case 2: options.ModelAdjustType = RENLALIO.Astronomy.Astrometry.AdjustType.Cubic; break;
            }
            options.Observer = TObserver.Text;
            options.CometFromDisk = optCometFromDisk.Checked;
            options.CometFilePath = TCometFileName.Text;
            // Text is read, not SelectedItem, and the combo is editable, so a server typed by hand
            // is saved exactly as typed. The asteroid server below works the same way.
            options.CometServer = cCometServer.Text;

            options.AsteroidFromDisk = optAsteroidFromDisk.Checked;
            options.AsteroidFilePath = TAsteroidFileName.Text;
            options.AsteroidServer = cAsteroidsServer.Text;

            options.AsteroidFrom = (int)TAsteroidFrom.Value;
            options.AsteroidTo = (int)TAsteroidTo.Value;
            options.StarThreshold = trkStarThreshold.Value;

        }
        /// <summary>
        /// Splits a decimal-degree value into whole degrees, minutes and rounded seconds. The sign
        /// is returned separately so the caller can show it as N/S or E/W. Example: 40.5125 gives
        /// 40 degrees, then 0.5125 × 60 = 30.75, so 30 minutes, and 0.75 × 60 = 45 seconds, with
        /// sign 1.
        /// </summary>
        private void getCoord(double coord, ref double hours, ref double min, ref double sec, ref int sign)
        {
            // Math.Sign returns 0 for exactly zero, and callers test sign > 0, so a zero
            // coordinate shows as E or S. The value itself stays zero.
            sign = Math.Sign(coord);
            // The cast truncates the absolute value, so hours is never negative. For example, -0.5
            // gives 0 degrees with sign -1.
            hours = (int)Math.Abs(coord);
            min = (Math.Abs(coord) - hours) * 60;
            // Math.Round with no midpoint mode rounds halves to even, so 30.5 seconds becomes 30
            // and 31.5 becomes 32.
            sec = Math.Round(((min - (int)min) * 60), 0);
            // Seconds are taken from the fraction of min before this truncation. Swapping these
            // two lines would always give zero seconds.
            min = (Int16)min;
            // Rounding can push seconds to 60, which the 0–59 spinners cannot hold. The extra
            // minute is carried into minutes and, if needed, into degrees. Example: 10.99999 gives
            // 59.9994 minutes and 59.964 seconds, which rounds to 60, so the result becomes 11° 0'
            // 0".
            if (sec >= 60)
            {
                sec = sec - 60;
                min = min + 1;
                // After the carry, degrees can reach the spinner maximum. For example, 179.99999
                // gives 59.9994 minutes and 60 rounded seconds, so 180° 0' 0", which TLngG still
                // accepts.
                if (min >= 60)
                {
                    min = min - 60;
                    hours = hours + 1;
                }
            }
        }

        #endregion

        #region Events

        private void cmdCometOpen_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog abrefi = new OpenFileDialog();
            abrefi.Filter = "Formato MPC|*.dat";
            abrefi.FilterIndex = 0;
            abrefi.RestoreDirectory = true;
            // Cancelling the dialog leaves the comet path unchanged. Whether the file exists is
            // not checked here.
            if (abrefi.ShowDialog() == DialogResult.OK)
            {
                TCometFileName.Text = abrefi.FileName;
            }
        }

        private void cmdAsteridOpen_Click(object sender, System.EventArgs e)
        {
            // Mirrors the comet picker but fills the asteroid file path.
            OpenFileDialog abrefi = new OpenFileDialog();
            abrefi.Filter = "MPCORB.DAT|*.dat";
            abrefi.FilterIndex = 0;
            abrefi.RestoreDirectory = true;
            if (abrefi.ShowDialog() == DialogResult.OK)
            {
                TAsteroidFileName.Text = abrefi.FileName;
            }
        }

        private void cmdFindCathalog_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog openDirectory = new FolderBrowserDialog();
            // A folder that does not exist leaves the catalogue path unchanged.
            if (openDirectory.ShowDialog() == DialogResult.OK)
            {
                if (System.IO.Directory.Exists(openDirectory.SelectedPath))
                {
                    TCatPath.Text = openDirectory.SelectedPath;
                }
            }
        }

        private void cmdOpenOkSound_Click(object sender, System.EventArgs e)
        {
            // Each sound button fills only its own text box. GetOptions checks later that the OK
            // and fail files exist.
            string fileName = LoadSound();
            if (fileName != "")
                TPathOkSound.Text = fileName;
        }

        private void cmdOpenFailSound_Click(object sender, System.EventArgs e)
        {
            string fileName = LoadSound();
            if (fileName != "")
                TPathFailSound.Text = fileName;
        }

        private void cmdOpenAlarmSound_Click(object sender, System.EventArgs e)
        {
            string fileName = LoadSound();
            if (fileName != "")
                TStarLostSound.Text = fileName;
        }

        /// <summary>
        /// Returns an empty string when the dialog is cancelled, and callers then keep the old
        /// path. With Multiselect on, FileName holds only the first selected file.
        /// </summary>
        private string LoadSound()
        {
            string fileName = "";
            OpenFileDialog lf = new OpenFileDialog();
            lf.Filter = "Wav file|*.wav";
            lf.FilterIndex = 0;
            lf.Multiselect = true;
            lf.RestoreDirectory = true;
            if (lf.ShowDialog() == DialogResult.OK)
            {

                fileName = lf.FileName;
            }
            return fileName;
        }

        /// <summary>
        /// The panel state is read before it is updated, so VizieR is checked only when moving from
        /// a local catalogue (index 0 or 1) to a web one. This handler also runs when SetOptions
        /// sets cCat.SelectedIndex.
        /// </summary>
        private void cCat_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!pnWWWCatSrver.Enabled)
                optVizieR.Checked = true;
            pnWWWCatSrver.Enabled = (cCat.SelectedIndex > 1);
        }

 
        /// <summary>
        /// The language is saved at once, not on OK, and the whole dialog is relabelled.
        /// OptionChanged lets the owner follow the change.
        /// </summary>
        private void comboBoxLang_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (busy) return;

            // DisplayMember is Key, so Text is the displayed key of the chosen entry. That key is
            // what is stored and passed to messages.SetLanguage.
            options.Language = comboBoxLang.Text;
            // SaveOptions writes the whole settings object, but edits still sitting in the other
            // controls are not included, because GetOptions has not run.
            options.SaveOptions();
            messages.SetLanguage(options.Language);
            SetUILanguage();
            // Raised last, after relabelling, so a handler already sees the new language in
            // messages and in options.
            if (OptionChanged != null) OptionChanged(this, new EventArgs());      
        }

        #endregion

        #region Database
        /// <summary>
        /// Writes the site named in cObservatories using the fields on screen. With insert, a new
        /// row is added; otherwise the row with that name is updated. Signs come from the N/S and
        /// E/W boxes, as in GetOptions.
        /// </summary>
        private void GenericDBWrite(bool insert) {
            // Example: 40° 30' 45" with S gives 40.5125 from SetCoord, then -40.5125, the same
            // value GetOptions would store for those fields.
            double lat = SetCoord((int)TLatG.Value, (int)TLatM.Value, (int)TLatS.Value);
            if (cLat.Text.Equals("S"))       
                lat *= -1;
         
            double lon = SetCoord((int)TLngG.Value, (int)TLngM.Value, (int)TLngS.Value);
            if (cLng.Text.Equals("E"))
                lon *= -1;
           
            // Unlike GetOptions, non-numeric altitude or non-integer temperature or pressure text
            // throws here, before the database is touched. A decimal altitude is rounded.
            int alt = (int)Math.Round(double.Parse(TAlt.Text));
              int temp = int.Parse(TTemp.Text);
            int press = int.Parse(TPreassure.Text);
            if (insert) {
                // On success the site combo is reloaded. Rebinding can change its selection and,
                // through cObservatories_SelectedIndexChanged, refill the fields from the
                // database.
                if (db.addSite(cObservatories.Text, lat, lon, alt, temp, press, coments.Text) == RENLALIO.Database.eStatusDB.Success)
                {
                    SetDatasourceSites();
                    MessageBox.Show("El observatorio ha sido añadido correctamente", "EQAlign", MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
                else
                {
                    MessageBox.Show(string.Format("No se ha podido añadir el observatorio:\r\n{0}", db.ErrorMessage), "EQAlign", MessageBoxButtons.OK, MessageBoxIcon.Error); ;
                }
            }
            else {
                // The name in the combo's text picks the row to update, and the same name is
                // written back.
                if (db.updateSite(cObservatories.Text, lat, lon, alt, temp, press, coments.Text) == RENLALIO.Database.eStatusDB.Success)
                {
                    SetDatasourceSites();
                    MessageBox.Show("El observatorio ha sido actualizado correctamente", "EQAlign", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(string.Format("No se ha podido actualizar el observatorio:\r\n{0}", db.ErrorMessage), "EQAlign", MessageBoxButtons.OK, MessageBoxIcon.Error); ;
                }
            }
        }

        /// <summary>
        /// Absolute values are summed, so the sign comes only from the N/S and E/W boxes. Example:
        /// 40, 30, 45 gives 40.5125.
        /// </summary>
        private double SetCoord(double hours, double min, double sec) {
            return (Math.Abs(hours)) + (Math.Abs(min / 60)) + (Math.Abs(sec / 3600));
        }

        /// <summary>
        /// The same list instance is reused, and setting DataSource to the object it already holds
        /// does not rebind. DataSource is therefore cleared first and set again after the reload.
        /// </summary>
        private void SetDatasourceSites() {
            listSites.Clear();
            cObservatories.DataSource = null;
            // getSiteList takes the list by ref. The null check below covers the case where the
            // call replaces it with null.
            db.getSiteList(ref listSites);
            // If the list comes back null, the combo is left with no DataSource.
            if (listSites != null)
            {
                cObservatories.DataSource = listSites;
            }
        }

        /// <summary>
        /// Same clear, unbind, reload and rebind order as SetDatasourceSites, applied to TScopeName
        /// and listScopes.
        /// </summary>
        private void SetDatasourceScopes() {
            listScopes.Clear();
            TScopeName.DataSource = null;
            db.getScopeList(ref listScopes);
            if (listScopes != null)
            {
                TScopeName.DataSource = listScopes;
            }
        }

        /// <summary>
        /// Deletes by the combo's current text, whether or not it matches a listed site. The
        /// returned status alone decides which message box appears.
        /// </summary>
        private void DeleteObs() {
            if (db.deleteSite(cObservatories.Text) == RENLALIO.Database.eStatusDB.Success)
            {
                SetDatasourceSites();
                MessageBox.Show("El observatorio ha sido eliminado correctamente", "EQAlign", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("No se ha podido eliminar el observatorio", "EQAlign", MessageBoxButtons.OK, MessageBoxIcon.Error); ;
            }
        }

        /// <summary>
        /// int.Parse on the diameter and focal length throws on non-integer text before the
        /// database is called. The description is always passed as an empty string.
        /// </summary>
        private void AddScope()
        {
            if (db.addScope(TScopeName.Text, int.Parse(TScopeDiameter.Text), int.Parse(TScopeFocalLenght.Text), "") == RENLALIO.Database.eStatusDB.Success)
            {
                SetDatasourceScopes();
                MessageBox.Show("El telescopio ha sido añadido correctamente", "EQAlign", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            else
            {
                MessageBox.Show("No se ha podido añadir el telescopio, posiblemente ya exista.", "EQAlign", MessageBoxButtons.OK, MessageBoxIcon.Error); ;
            }
        }

        /// <summary>
        /// Deletes by the scope combo's text and reloads the list only when the database reports
        /// success.
        /// </summary>
        private void DeleteScope() {
            if (db.deleteScope(TScopeName.Text) == RENLALIO.Database.eStatusDB.Success)
            {
                SetDatasourceScopes();
                MessageBox.Show("El telescopio ha sido eliminado correctamente", "EQAlign", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("No se ha podido eliminar el telescopio", "EQAlign", MessageBoxButtons.OK, MessageBoxIcon.Error); ;
            }
        }


        /// <summary>
        /// true selects the insert branch of GenericDBWrite, while the update button passes false.
        /// </summary>
        private void buttonAddObservatory_Click(object sender, EventArgs e)
        {
            GenericDBWrite(true);
        }

        private void buttonUpdateObservatory_Click(object sender, EventArgs e)
        {
            GenericDBWrite(false);
        }

        private void buttonDeleteObservatory_Click(object sender, EventArgs e)
        {
            DeleteObs();
        }

        /// <summary>
        /// Loads the chosen site into the fields with the same sign rules as SetOptions: positive
        /// longitude is W, positive latitude is N.
        /// </summary>
        private void cObservatories_SelectedIndexChanged(object sender, EventArgs e)
        {
            double lat = 0;
            double lon = 0;
            int h = 0;
            int t = 0;
            int p = 0;
            double degrees = 0, minutes = 0, seconds = 0;

            string descriptionSite = null;

            // The status is not checked. If the lookup leaves the zero-initialised values
            // untouched, the fields show zeros, and a zero coordinate appears as E and S.
            db.getSite(cObservatories.Text, ref lat, ref lon, ref h, ref t, ref p, ref descriptionSite);
            // Pressure, temperature and altitude come back as integers, so a site's altitude
            // always shows as a whole number.
            TPreassure.Text = p.ToString();
            TTemp.Text = t.ToString();
              TAlt.Text = h.ToString();
            
            int sign = 1;
            getCoord(lon, ref degrees, ref minutes, ref seconds, ref sign);

            TLngG.Value = (decimal)degrees;
            TLngM.Value = (decimal)minutes;
            TLngS.Value = (decimal)(int)seconds;
            if (sign > 0)            {
                cLng.Text = "W";
            }
            else            {
                cLng.Text = "E";
            }

            degrees = minutes = seconds = 0;
            sign = 1;
            getCoord(lat, ref degrees, ref minutes, ref seconds, ref sign);

            TLatG.Value = (decimal)degrees;
            TLatM.Value = (decimal)minutes;
            TLatS.Value = (decimal)(int)seconds;
            if (sign > 0)            {
                cLat.Text = "N";
            }
            else            {
                cLat.Text = "S";
            }
        }
        #endregion

        #region Scopes
        private void buttonAddScope_Click(object sender, EventArgs e)
        {
       
            // Same parse-then-add sequence as AddScope. Text that is not an integer throws before
            // any database call, and success rebinds the scope combo.
            if (db.addScope(TScopeName.Text, int.Parse(TScopeDiameter.Text), int.Parse(TScopeFocalLenght.Text), "") == RENLALIO.Database.eStatusDB.Success)
            {
                SetDatasourceScopes();
                MessageBox.Show("El telescopio ha sido añadido correctamente", "EQAlign", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            else
            {
                MessageBox.Show("No se ha podido añadir el telescopio, posiblemente ya exista.", "EQAlign", MessageBoxButtons.OK, MessageBoxIcon.Error); ;
            }
        }

        private void buttonDeleteScope_Click(object sender, EventArgs e)
        {
            // Deletes by the typed or selected scope name. On success the combo is rebound, which
            // may select another scope and refill the two size fields.
            if (db.deleteScope(TScopeName.Text) == RENLALIO.Database.eStatusDB.Success)
            {
                SetDatasourceScopes();
                MessageBox.Show("El telescopio ha sido eliminado correctamente", "EQAlign", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("No se ha podido eliminar el telescopio", "EQAlign", MessageBoxButtons.OK, MessageBoxIcon.Error); ;
            }
        }

        /// <summary>
        /// Fills the diameter and focal length from the database for the selected scope name.
        /// </summary>
        private void TScopeName_SelectedIndexChanged(object sender, EventArgs e)
        {
            int Fl = 0;
            int Dm = 0;
            string descriptionScope = null;
            // The status is not checked, so an unknown name shows whatever getScope leaves in Dm
            // and Fl, which start at zero.
            db.getScope(TScopeName.Text, ref  Dm, ref Fl, ref descriptionScope);
            TScopeDiameter.Text = Dm.ToString() ;
            TScopeFocalLenght.Text = Fl.ToString();

        }

        #endregion

        #region Acept/Cancel

        /// <summary>
        /// Control values are copied into options and saved before the dialog closes with OK.
        /// </summary>
        private void cmdOk_Click(object sender, System.EventArgs e)
        {
            // GetOptions runs before SaveOptions, so the saved file gets the on-screen values. If
            // GetOptions throws, for example through Site with an empty site list, nothing is
            // saved and the dialog stays open.
            GetOptions();
            options.SaveOptions();
            // Setting DialogResult on a modally shown form closes it and returns OK to ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Language and opacity can change before OK is pressed, so Cancel puts back the values
        /// captured when Options was set. The designer gives this button DialogResult.Cancel, which
        /// closes the dialog.
        /// </summary>
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            options.Language = language;
            options.FrmOpacity = opacity;
       
        }
        #endregion

        /// <summary>
        /// Wired in the designer. The checkbox state reaches options only through GetOptions on OK.
        /// </summary>
        private void chkServer_CheckedChanged(object sender, EventArgs e)
        {
         
        }

        /// <summary>
        /// Wired in the designer. The port reaches options only through GetOptions, cast to int.
        /// </summary>
        private void TTcpIPPort_ValueChanged(object sender, EventArgs e)
        {
            
        }
        #region FormDesigner

        /// <summary>
        /// The two image lists are created with this container, so disposing it releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The components container is disposed only on an explicit Dispose, not during
        /// finalisation. base.Dispose then disposes the form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the OK/Cancel panel and three tab pages and wires every handler used above. cmdOk
        /// is the AcceptButton, and cmdCancel, carrying DialogResult.Cancel, is the CancelButton,
        /// so Enter and Esc act like the buttons. Defaults matter: cCat starts with no selection;
        /// optVizieR and optCustomSounds start checked; cCat and cFitType are drop-down lists,
        /// while the server, site, latitude and longitude combos accept typed text. TMag shows one
        /// decimal with a default of 15.1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOptions));
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmdOk = new System.Windows.Forms.Button();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.cmdCancel = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabEnvironment = new System.Windows.Forms.TabPage();
            this.TTcpIPPort = new System.Windows.Forms.NumericUpDown();
            this.chkServer = new System.Windows.Forms.CheckBox();
            this.checkBoxAutoconnect = new System.Windows.Forms.CheckBox();
            this.chkAlarm = new System.Windows.Forms.CheckBox();
            this.chkRENLALIOVersionCheck = new System.Windows.Forms.CheckBox();
            this.comboBoxLang = new System.Windows.Forms.ComboBox();
            this.labelLang = new System.Windows.Forms.Label();
            this.gSounds = new System.Windows.Forms.GroupBox();
            this.TStarLostSound = new System.Windows.Forms.TextBox();
            this.TPathFailSound = new System.Windows.Forms.TextBox();
            this.TPathOkSound = new System.Windows.Forms.TextBox();
            this.lStarLost = new System.Windows.Forms.Label();
            this.lFail = new System.Windows.Forms.Label();
            this.cmdOpenAlarmSound = new System.Windows.Forms.Button();
            this.lOK = new System.Windows.Forms.Label();
            this.cmdOpenFailSound = new System.Windows.Forms.Button();
            this.optSystemSounds = new System.Windows.Forms.RadioButton();
            this.optCustomSounds = new System.Windows.Forms.RadioButton();
            this.cmdOpenOkSound = new System.Windows.Forms.Button();
            this.tabObservatory = new System.Windows.Forms.TabPage();
            this.TObserver = new System.Windows.Forms.TextBox();
            this.TMPCCode = new System.Windows.Forms.TextBox();
            this.groupBoxScope = new System.Windows.Forms.GroupBox();
            this.buttonDeleteScope = new System.Windows.Forms.Button();
            this.buttonAddScope = new System.Windows.Forms.Button();
            this.TScopeName = new System.Windows.Forms.ComboBox();
            this.TScopeFocalLenght = new System.Windows.Forms.TextBox();
            this.LabelFocal = new System.Windows.Forms.Label();
            this.TScopeDiameter = new System.Windows.Forms.TextBox();
            this.labelDiameter = new System.Windows.Forms.Label();
            this.LabelName = new System.Windows.Forms.Label();
            this.gObservatory = new System.Windows.Forms.GroupBox();
            this.labelComents = new System.Windows.Forms.Label();
            this.coments = new System.Windows.Forms.TextBox();
            this.cObservatories = new System.Windows.Forms.ComboBox();
            this.nombre = new System.Windows.Forms.Label();
            this.buttonUpdateObservatory = new System.Windows.Forms.Button();
            this.buttonAddObservatory = new System.Windows.Forms.Button();
            this.buttonDeleteObservatory = new System.Windows.Forms.Button();
            this.TPreassure = new System.Windows.Forms.TextBox();
            this.labelPress = new System.Windows.Forms.Label();
            this.TTemp = new System.Windows.Forms.TextBox();
            this.labelTemp = new System.Windows.Forms.Label();
            this.TLatG = new System.Windows.Forms.NumericUpDown();
            this.LabelLat = new System.Windows.Forms.Label();
            this.Label37 = new System.Windows.Forms.Label();
            this.TLatM = new System.Windows.Forms.NumericUpDown();
            this.Label36 = new System.Windows.Forms.Label();
            this.TLatS = new System.Windows.Forms.NumericUpDown();
            this.Label35 = new System.Windows.Forms.Label();
            this.Label33 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.TLngM = new System.Windows.Forms.NumericUpDown();
            this.Label20 = new System.Windows.Forms.Label();
            this.TLngS = new System.Windows.Forms.NumericUpDown();
            this.cLng = new System.Windows.Forms.ComboBox();
            this.labelAlt = new System.Windows.Forms.Label();
            this.cLat = new System.Windows.Forms.ComboBox();
            this.Label19 = new System.Windows.Forms.Label();
            this.TLngG = new System.Windows.Forms.NumericUpDown();
            this.TAlt = new System.Windows.Forms.TextBox();
            this.LabelLong = new System.Windows.Forms.Label();
            this.lObserver = new System.Windows.Forms.Label();
            this.lMOCCode = new System.Windows.Forms.Label();
            this.tabAstrometry = new System.Windows.Forms.TabPage();
            this.TCatPath = new System.Windows.Forms.TextBox();
            this.cCat = new System.Windows.Forms.ComboBox();
            this.lStarThreshold = new System.Windows.Forms.Label();
            this.trkStarThreshold = new System.Windows.Forms.TrackBar();
            this.gCoordinates = new System.Windows.Forms.GroupBox();
            this.optJ2000 = new System.Windows.Forms.RadioButton();
            this.optJDate = new System.Windows.Forms.RadioButton();
            this.gAsteroids = new System.Windows.Forms.GroupBox();
            this.cAsteroidsServer = new System.Windows.Forms.ComboBox();
            this.TAsteroidFileName = new System.Windows.Forms.TextBox();
            this.optAsteroidWWW = new System.Windows.Forms.RadioButton();
            this.optAsteroidFromDisk = new System.Windows.Forms.RadioButton();
            this.TAsteroidTo = new System.Windows.Forms.NumericUpDown();
            this.label21 = new System.Windows.Forms.Label();
            this.TAsteroidFrom = new System.Windows.Forms.NumericUpDown();
            this.lInfo = new System.Windows.Forms.Label();
            this.cmdAsteridOpen = new System.Windows.Forms.Button();
            this.lSearchArea = new System.Windows.Forms.Label();
            this.gComets = new System.Windows.Forms.GroupBox();
            this.cCometServer = new System.Windows.Forms.ComboBox();
            this.TCometFileName = new System.Windows.Forms.TextBox();
            this.optCometWWW = new System.Windows.Forms.RadioButton();
            this.optCometFromDisk = new System.Windows.Forms.RadioButton();
            this.cmdCometOpen = new System.Windows.Forms.Button();
            this.TMaxDegrees = new System.Windows.Forms.NumericUpDown();
            this.TMag = new System.Windows.Forms.NumericUpDown();
            this.lMaxMag = new System.Windows.Forms.Label();
            this.gFitting = new System.Windows.Forms.GroupBox();
            this.cFitType = new System.Windows.Forms.ComboBox();
            this.lMaxIteration = new System.Windows.Forms.Label();
            this.lFitOrder = new System.Windows.Forms.Label();
            this.lMaxStars = new System.Windows.Forms.Label();
            this.TMaxStars = new System.Windows.Forms.NumericUpDown();
            this.TRadious = new System.Windows.Forms.NumericUpDown();
            this.TIter = new System.Windows.Forms.NumericUpDown();
            this.lRadious = new System.Windows.Forms.Label();
            this.lPathCat = new System.Windows.Forms.Label();
            this.cmdFindCathalog = new System.Windows.Forms.Button();
            this.pnWWWCatSrver = new System.Windows.Forms.Panel();
            this.optScat = new System.Windows.Forms.RadioButton();
            this.optVizieR = new System.Windows.Forms.RadioButton();
            this.lCatalog = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabEnvironment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TTcpIPPort)).BeginInit();
            this.gSounds.SuspendLayout();
            this.tabObservatory.SuspendLayout();
            this.groupBoxScope.SuspendLayout();
            this.gObservatory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TLatG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TLatM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TLatS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TLngM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TLngS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TLngG)).BeginInit();
            this.tabAstrometry.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkStarThreshold)).BeginInit();
            this.gCoordinates.SuspendLayout();
            this.gAsteroids.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TAsteroidTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TAsteroidFrom)).BeginInit();
            this.gComets.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TMaxDegrees)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TMag)).BeginInit();
            this.gFitting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TMaxStars)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TRadious)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TIter)).BeginInit();
            this.pnWWWCatSrver.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.cmdOk);
            this.panel1.Controls.Add(this.cmdCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 428);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(404, 44);
            this.panel1.TabIndex = 0;
            // 
            // cmdOk
            // 
            this.cmdOk.ImageIndex = 0;
            this.cmdOk.ImageList = this.imageList2;
            this.cmdOk.Location = new System.Drawing.Point(319, 6);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(32, 32);
            this.cmdOk.TabIndex = 52;
            this.cmdOk.Tag = "iconOk";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "ic_done_black_18dp.png");
            this.imageList2.Images.SetKeyName(1, "ic_clear_black_18dp.png");
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.ImageIndex = 1;
            this.cmdCancel.ImageList = this.imageList2;
            this.cmdCancel.Location = new System.Drawing.Point(357, 6);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(32, 32);
            this.cmdCancel.TabIndex = 53;
            this.cmdCancel.Tag = "iconCancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ic_save_min_black.png");
            this.imageList1.Images.SetKeyName(1, "ic_check_black.png");
            this.imageList1.Images.SetKeyName(2, "ic_clear_black_18dp.png");
            this.imageList1.Images.SetKeyName(3, "ic_folder_min_black.png");
            this.imageList1.Images.SetKeyName(4, "ic_add_min_black.png");
            this.imageList1.Images.SetKeyName(5, "ic_delete_min_black.png");
            this.imageList1.Images.SetKeyName(6, "");
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabEnvironment);
            this.tabControl1.Controls.Add(this.tabObservatory);
            this.tabControl1.Controls.Add(this.tabAstrometry);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(404, 428);
            this.tabControl1.TabIndex = 1;
            // 
            // tabEnvironment
            // 
            this.tabEnvironment.BackColor = System.Drawing.SystemColors.Control;
            this.tabEnvironment.Controls.Add(this.TTcpIPPort);
            this.tabEnvironment.Controls.Add(this.chkServer);
            this.tabEnvironment.Controls.Add(this.checkBoxAutoconnect);
            this.tabEnvironment.Controls.Add(this.chkAlarm);
            this.tabEnvironment.Controls.Add(this.chkRENLALIOVersionCheck);
            this.tabEnvironment.Controls.Add(this.comboBoxLang);
            this.tabEnvironment.Controls.Add(this.labelLang);
            this.tabEnvironment.Controls.Add(this.gSounds);
            this.tabEnvironment.Location = new System.Drawing.Point(4, 22);
            this.tabEnvironment.Name = "tabEnvironment";
            this.tabEnvironment.Size = new System.Drawing.Size(396, 402);
            this.tabEnvironment.TabIndex = 3;
            this.tabEnvironment.Text = "Environment";
            // 
            // TTcpIPPort
            // 
            this.TTcpIPPort.Location = new System.Drawing.Point(184, 42);
            this.TTcpIPPort.Maximum = new decimal(new int[] {
            65536,
            0,
            0,
            0});
            this.TTcpIPPort.Name = "TTcpIPPort";
            this.TTcpIPPort.Size = new System.Drawing.Size(64, 20);
            this.TTcpIPPort.TabIndex = 70;
            this.TTcpIPPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TTcpIPPort.ValueChanged += new System.EventHandler(this.TTcpIPPort_ValueChanged);
            // 
            // chkServer
            // 
            this.chkServer.AutoSize = true;
            this.chkServer.Checked = true;
            this.chkServer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkServer.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkServer.Location = new System.Drawing.Point(19, 42);
            this.chkServer.Name = "chkServer";
            this.chkServer.Size = new System.Drawing.Size(114, 18);
            this.chkServer.TabIndex = 69;
            this.chkServer.Text = "TcpIP Server. Port:";
            this.chkServer.UseVisualStyleBackColor = true;
            this.chkServer.CheckedChanged += new System.EventHandler(this.chkServer_CheckedChanged);
            // 
            // checkBoxAutoconnect
            // 
            this.checkBoxAutoconnect.AutoSize = true;
            this.checkBoxAutoconnect.Checked = true;
            this.checkBoxAutoconnect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoconnect.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxAutoconnect.Location = new System.Drawing.Point(18, 89);
            this.checkBoxAutoconnect.Name = "checkBoxAutoconnect";
            this.checkBoxAutoconnect.Size = new System.Drawing.Size(92, 18);
            this.checkBoxAutoconnect.TabIndex = 68;
            this.checkBoxAutoconnect.Text = "Autoconectar";
            this.checkBoxAutoconnect.UseVisualStyleBackColor = true;
            // 
            // chkAlarm
            // 
            this.chkAlarm.AutoSize = true;
            this.chkAlarm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.chkAlarm.Location = new System.Drawing.Point(18, 113);
            this.chkAlarm.Name = "chkAlarm";
            this.chkAlarm.Size = new System.Drawing.Size(190, 17);
            this.chkAlarm.TabIndex = 64;
            this.chkAlarm.Text = "Alarma cuando se pierde la estrella";
            this.chkAlarm.UseVisualStyleBackColor = true;
            // 
            // chkRENLALIOVersionCheck
            // 
            this.chkRENLALIOVersionCheck.AutoSize = true;
            this.chkRENLALIOVersionCheck.Checked = true;
            this.chkRENLALIOVersionCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRENLALIOVersionCheck.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkRENLALIOVersionCheck.Location = new System.Drawing.Point(18, 66);
            this.chkRENLALIOVersionCheck.Name = "chkRENLALIOVersionCheck";
            this.chkRENLALIOVersionCheck.Size = new System.Drawing.Size(263, 17);
            this.chkRENLALIOVersionCheck.TabIndex = 63;
            this.chkRENLALIOVersionCheck.Text = "Informarme automáticamente de nuevas versiones";
            this.chkRENLALIOVersionCheck.UseVisualStyleBackColor = true;
            this.chkRENLALIOVersionCheck.Visible = false;
            // 
            // comboBoxLang
            // 
            this.comboBoxLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLang.FormattingEnabled = true;
            this.comboBoxLang.Location = new System.Drawing.Point(184, 18);
            this.comboBoxLang.Name = "comboBoxLang";
            this.comboBoxLang.Size = new System.Drawing.Size(167, 21);
            this.comboBoxLang.TabIndex = 10;
            this.comboBoxLang.Tag = "edit";
            this.comboBoxLang.SelectedIndexChanged += new System.EventHandler(this.comboBoxLang_SelectedIndexChanged);
            // 
            // labelLang
            // 
            this.labelLang.AutoSize = true;
            this.labelLang.Location = new System.Drawing.Point(15, 21);
            this.labelLang.Name = "labelLang";
            this.labelLang.Size = new System.Drawing.Size(163, 13);
            this.labelLang.TabIndex = 9;
            this.labelLang.Text = "Seleccione el idioma de EQAlign:";
            // 
            // gSounds
            // 
            this.gSounds.Controls.Add(this.TStarLostSound);
            this.gSounds.Controls.Add(this.TPathFailSound);
            this.gSounds.Controls.Add(this.TPathOkSound);
            this.gSounds.Controls.Add(this.lStarLost);
            this.gSounds.Controls.Add(this.lFail);
            this.gSounds.Controls.Add(this.cmdOpenAlarmSound);
            this.gSounds.Controls.Add(this.lOK);
            this.gSounds.Controls.Add(this.cmdOpenFailSound);
            this.gSounds.Controls.Add(this.optSystemSounds);
            this.gSounds.Controls.Add(this.optCustomSounds);
            this.gSounds.Controls.Add(this.cmdOpenOkSound);
            this.gSounds.Location = new System.Drawing.Point(8, 136);
            this.gSounds.Name = "gSounds";
            this.gSounds.Size = new System.Drawing.Size(380, 136);
            this.gSounds.TabIndex = 8;
            this.gSounds.TabStop = false;
            this.gSounds.Text = "Sounds";
            // 
            // TStarLostSound
            // 
            this.TStarLostSound.Location = new System.Drawing.Point(89, 110);
            this.TStarLostSound.Name = "TStarLostSound";
            this.TStarLostSound.Size = new System.Drawing.Size(254, 20);
            this.TStarLostSound.TabIndex = 69;
            this.TStarLostSound.Tag = "edit";
            this.TStarLostSound.Text = "edit";
            // 
            // TPathFailSound
            // 
            this.TPathFailSound.Location = new System.Drawing.Point(89, 84);
            this.TPathFailSound.Name = "TPathFailSound";
            this.TPathFailSound.Size = new System.Drawing.Size(254, 20);
            this.TPathFailSound.TabIndex = 41;
            this.TPathFailSound.Tag = "edit";
            this.TPathFailSound.Text = "edit";
            // 
            // TPathOkSound
            // 
            this.TPathOkSound.Location = new System.Drawing.Point(89, 58);
            this.TPathOkSound.Name = "TPathOkSound";
            this.TPathOkSound.Size = new System.Drawing.Size(254, 20);
            this.TPathOkSound.TabIndex = 38;
            this.TPathOkSound.Tag = "edit";
            this.TPathOkSound.Text = "edit";
            // 
            // lStarLost
            // 
            this.lStarLost.AutoSize = true;
            this.lStarLost.Location = new System.Drawing.Point(16, 112);
            this.lStarLost.Name = "lStarLost";
            this.lStarLost.Size = new System.Drawing.Size(29, 13);
            this.lStarLost.TabIndex = 71;
            this.lStarLost.Text = "Star:";
            // 
            // lFail
            // 
            this.lFail.AutoSize = true;
            this.lFail.Location = new System.Drawing.Point(16, 86);
            this.lFail.Name = "lFail";
            this.lFail.Size = new System.Drawing.Size(26, 13);
            this.lFail.TabIndex = 44;
            this.lFail.Text = "Fail:";
            // 
            // cmdOpenAlarmSound
            // 
            this.cmdOpenAlarmSound.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdOpenAlarmSound.ImageIndex = 3;
            this.cmdOpenAlarmSound.ImageList = this.imageList1;
            this.cmdOpenAlarmSound.Location = new System.Drawing.Point(349, 107);
            this.cmdOpenAlarmSound.Name = "cmdOpenAlarmSound";
            this.cmdOpenAlarmSound.Size = new System.Drawing.Size(25, 23);
            this.cmdOpenAlarmSound.TabIndex = 70;
            this.cmdOpenAlarmSound.Tag = "iconSelectFolderMin";
            this.cmdOpenAlarmSound.UseVisualStyleBackColor = true;
            this.cmdOpenAlarmSound.Click += new System.EventHandler(this.cmdOpenAlarmSound_Click);
            // 
            // lOK
            // 
            this.lOK.AutoSize = true;
            this.lOK.Location = new System.Drawing.Point(16, 61);
            this.lOK.Name = "lOK";
            this.lOK.Size = new System.Drawing.Size(24, 13);
            this.lOK.TabIndex = 43;
            this.lOK.Text = "Ok:";
            // 
            // cmdOpenFailSound
            // 
            this.cmdOpenFailSound.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdOpenFailSound.ImageIndex = 3;
            this.cmdOpenFailSound.ImageList = this.imageList1;
            this.cmdOpenFailSound.Location = new System.Drawing.Point(349, 81);
            this.cmdOpenFailSound.Name = "cmdOpenFailSound";
            this.cmdOpenFailSound.Size = new System.Drawing.Size(25, 23);
            this.cmdOpenFailSound.TabIndex = 42;
            this.cmdOpenFailSound.Tag = "iconSelectFolderMin";
            this.cmdOpenFailSound.UseVisualStyleBackColor = true;
            this.cmdOpenFailSound.Click += new System.EventHandler(this.cmdOpenFailSound_Click);
            // 
            // optSystemSounds
            // 
            this.optSystemSounds.AutoSize = true;
            this.optSystemSounds.Location = new System.Drawing.Point(7, 15);
            this.optSystemSounds.Name = "optSystemSounds";
            this.optSystemSounds.Size = new System.Drawing.Size(96, 17);
            this.optSystemSounds.TabIndex = 40;
            this.optSystemSounds.Text = "System sounds";
            this.optSystemSounds.UseVisualStyleBackColor = true;
            // 
            // optCustomSounds
            // 
            this.optCustomSounds.AutoSize = true;
            this.optCustomSounds.Checked = true;
            this.optCustomSounds.Location = new System.Drawing.Point(7, 35);
            this.optCustomSounds.Name = "optCustomSounds";
            this.optCustomSounds.Size = new System.Drawing.Size(97, 17);
            this.optCustomSounds.TabIndex = 37;
            this.optCustomSounds.TabStop = true;
            this.optCustomSounds.Text = "Custom sounds";
            this.optCustomSounds.UseVisualStyleBackColor = true;
            // 
            // cmdOpenOkSound
            // 
            this.cmdOpenOkSound.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdOpenOkSound.ImageIndex = 3;
            this.cmdOpenOkSound.ImageList = this.imageList1;
            this.cmdOpenOkSound.Location = new System.Drawing.Point(349, 56);
            this.cmdOpenOkSound.Name = "cmdOpenOkSound";
            this.cmdOpenOkSound.Size = new System.Drawing.Size(25, 23);
            this.cmdOpenOkSound.TabIndex = 39;
            this.cmdOpenOkSound.Tag = "iconSelectFolderMin";
            this.cmdOpenOkSound.UseVisualStyleBackColor = true;
            this.cmdOpenOkSound.Click += new System.EventHandler(this.cmdOpenOkSound_Click);
            // 
            // tabObservatory
            // 
            this.tabObservatory.BackColor = System.Drawing.SystemColors.Control;
            this.tabObservatory.Controls.Add(this.TObserver);
            this.tabObservatory.Controls.Add(this.TMPCCode);
            this.tabObservatory.Controls.Add(this.groupBoxScope);
            this.tabObservatory.Controls.Add(this.gObservatory);
            this.tabObservatory.Controls.Add(this.lObserver);
            this.tabObservatory.Controls.Add(this.lMOCCode);
            this.tabObservatory.Location = new System.Drawing.Point(4, 22);
            this.tabObservatory.Name = "tabObservatory";
            this.tabObservatory.Padding = new System.Windows.Forms.Padding(3);
            this.tabObservatory.Size = new System.Drawing.Size(396, 402);
            this.tabObservatory.TabIndex = 1;
            this.tabObservatory.Text = "Observatory/Telescopes";
            // 
            // TObserver
            // 
            this.TObserver.Location = new System.Drawing.Point(75, 33);
            this.TObserver.MaxLength = 80;
            this.TObserver.Name = "TObserver";
            this.TObserver.Size = new System.Drawing.Size(310, 20);
            this.TObserver.TabIndex = 10;
            this.TObserver.Tag = "edit";
            // 
            // TMPCCode
            // 
            this.TMPCCode.Location = new System.Drawing.Point(76, 11);
            this.TMPCCode.Name = "TMPCCode";
            this.TMPCCode.Size = new System.Drawing.Size(37, 20);
            this.TMPCCode.TabIndex = 0;
            this.TMPCCode.Tag = "edit";
            this.TMPCCode.Text = "XXX";
            this.TMPCCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBoxScope
            // 
            this.groupBoxScope.Controls.Add(this.buttonDeleteScope);
            this.groupBoxScope.Controls.Add(this.buttonAddScope);
            this.groupBoxScope.Controls.Add(this.TScopeName);
            this.groupBoxScope.Controls.Add(this.TScopeFocalLenght);
            this.groupBoxScope.Controls.Add(this.LabelFocal);
            this.groupBoxScope.Controls.Add(this.TScopeDiameter);
            this.groupBoxScope.Controls.Add(this.labelDiameter);
            this.groupBoxScope.Controls.Add(this.LabelName);
            this.groupBoxScope.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxScope.Location = new System.Drawing.Point(5, 289);
            this.groupBoxScope.Name = "groupBoxScope";
            this.groupBoxScope.Size = new System.Drawing.Size(385, 80);
            this.groupBoxScope.TabIndex = 102;
            this.groupBoxScope.TabStop = false;
            this.groupBoxScope.Text = "Telescopio";
            // 
            // buttonDeleteScope
            // 
            this.buttonDeleteScope.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonDeleteScope.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDeleteScope.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDeleteScope.ImageIndex = 5;
            this.buttonDeleteScope.ImageList = this.imageList1;
            this.buttonDeleteScope.Location = new System.Drawing.Point(295, 45);
            this.buttonDeleteScope.Name = "buttonDeleteScope";
            this.buttonDeleteScope.Size = new System.Drawing.Size(84, 25);
            this.buttonDeleteScope.TabIndex = 32;
            this.buttonDeleteScope.Tag = "iconDeleteMin";
            this.buttonDeleteScope.Text = "Borrar";
            this.buttonDeleteScope.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDeleteScope.UseVisualStyleBackColor = true;
            this.buttonDeleteScope.Click += new System.EventHandler(this.buttonDeleteScope_Click);
            // 
            // buttonAddScope
            // 
            this.buttonAddScope.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonAddScope.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddScope.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAddScope.ImageIndex = 4;
            this.buttonAddScope.ImageList = this.imageList1;
            this.buttonAddScope.Location = new System.Drawing.Point(295, 14);
            this.buttonAddScope.Name = "buttonAddScope";
            this.buttonAddScope.Size = new System.Drawing.Size(84, 25);
            this.buttonAddScope.TabIndex = 31;
            this.buttonAddScope.Tag = "iconAddMin";
            this.buttonAddScope.Text = "Añadir";
            this.buttonAddScope.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAddScope.UseVisualStyleBackColor = true;
            this.buttonAddScope.Click += new System.EventHandler(this.buttonAddScope_Click);
            // 
            // TScopeName
            // 
            this.TScopeName.Location = new System.Drawing.Point(62, 17);
            this.TScopeName.Name = "TScopeName";
            this.TScopeName.Size = new System.Drawing.Size(227, 22);
            this.TScopeName.TabIndex = 28;
            this.TScopeName.Tag = "edit";
            this.TScopeName.SelectedIndexChanged += new System.EventHandler(this.TScopeName_SelectedIndexChanged);
            // 
            // TScopeFocalLenght
            // 
            this.TScopeFocalLenght.Location = new System.Drawing.Point(231, 42);
            this.TScopeFocalLenght.Name = "TScopeFocalLenght";
            this.TScopeFocalLenght.Size = new System.Drawing.Size(58, 20);
            this.TScopeFocalLenght.TabIndex = 30;
            this.TScopeFocalLenght.Tag = "edit";
            this.TScopeFocalLenght.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelFocal
            // 
            this.LabelFocal.AutoSize = true;
            this.LabelFocal.Location = new System.Drawing.Point(141, 45);
            this.LabelFocal.Name = "LabelFocal";
            this.LabelFocal.Size = new System.Drawing.Size(84, 14);
            this.LabelFocal.TabIndex = 16;
            this.LabelFocal.Text = "Dist.Focal (mm):";
            // 
            // TScopeDiameter
            // 
            this.TScopeDiameter.Location = new System.Drawing.Point(84, 42);
            this.TScopeDiameter.Name = "TScopeDiameter";
            this.TScopeDiameter.Size = new System.Drawing.Size(51, 20);
            this.TScopeDiameter.TabIndex = 29;
            this.TScopeDiameter.Tag = "edit";
            this.TScopeDiameter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelDiameter
            // 
            this.labelDiameter.AutoSize = true;
            this.labelDiameter.Location = new System.Drawing.Point(5, 45);
            this.labelDiameter.Name = "labelDiameter";
            this.labelDiameter.Size = new System.Drawing.Size(79, 14);
            this.labelDiameter.TabIndex = 14;
            this.labelDiameter.Text = "Diámetro (mm):";
            // 
            // LabelName
            // 
            this.LabelName.AutoSize = true;
            this.LabelName.Location = new System.Drawing.Point(5, 20);
            this.LabelName.Name = "LabelName";
            this.LabelName.Size = new System.Drawing.Size(47, 14);
            this.LabelName.TabIndex = 10;
            this.LabelName.Text = "Nombre:";
            // 
            // gObservatory
            // 
            this.gObservatory.Controls.Add(this.labelComents);
            this.gObservatory.Controls.Add(this.coments);
            this.gObservatory.Controls.Add(this.cObservatories);
            this.gObservatory.Controls.Add(this.nombre);
            this.gObservatory.Controls.Add(this.buttonUpdateObservatory);
            this.gObservatory.Controls.Add(this.buttonAddObservatory);
            this.gObservatory.Controls.Add(this.buttonDeleteObservatory);
            this.gObservatory.Controls.Add(this.TPreassure);
            this.gObservatory.Controls.Add(this.labelPress);
            this.gObservatory.Controls.Add(this.TTemp);
            this.gObservatory.Controls.Add(this.labelTemp);
            this.gObservatory.Controls.Add(this.TLatG);
            this.gObservatory.Controls.Add(this.LabelLat);
            this.gObservatory.Controls.Add(this.Label37);
            this.gObservatory.Controls.Add(this.TLatM);
            this.gObservatory.Controls.Add(this.Label36);
            this.gObservatory.Controls.Add(this.TLatS);
            this.gObservatory.Controls.Add(this.Label35);
            this.gObservatory.Controls.Add(this.Label33);
            this.gObservatory.Controls.Add(this.label8);
            this.gObservatory.Controls.Add(this.TLngM);
            this.gObservatory.Controls.Add(this.Label20);
            this.gObservatory.Controls.Add(this.TLngS);
            this.gObservatory.Controls.Add(this.cLng);
            this.gObservatory.Controls.Add(this.labelAlt);
            this.gObservatory.Controls.Add(this.cLat);
            this.gObservatory.Controls.Add(this.Label19);
            this.gObservatory.Controls.Add(this.TLngG);
            this.gObservatory.Controls.Add(this.TAlt);
            this.gObservatory.Controls.Add(this.LabelLong);
            this.gObservatory.Location = new System.Drawing.Point(6, 59);
            this.gObservatory.Name = "gObservatory";
            this.gObservatory.Size = new System.Drawing.Size(385, 224);
            this.gObservatory.TabIndex = 101;
            this.gObservatory.TabStop = false;
            this.gObservatory.Text = "Observatory";
            // 
            // labelComents
            // 
            this.labelComents.AutoSize = true;
            this.labelComents.Location = new System.Drawing.Point(5, 141);
            this.labelComents.Name = "labelComents";
            this.labelComents.Size = new System.Drawing.Size(68, 13);
            this.labelComents.TabIndex = 104;
            this.labelComents.Text = "Comentarios:";
            // 
            // coments
            // 
            this.coments.Location = new System.Drawing.Point(83, 141);
            this.coments.Multiline = true;
            this.coments.Name = "coments";
            this.coments.Size = new System.Drawing.Size(294, 77);
            this.coments.TabIndex = 103;
            this.coments.Tag = "edit";
            // 
            // cObservatories
            // 
            this.cObservatories.FormattingEnabled = true;
            this.cObservatories.Location = new System.Drawing.Point(62, 20);
            this.cObservatories.Name = "cObservatories";
            this.cObservatories.Size = new System.Drawing.Size(227, 21);
            this.cObservatories.TabIndex = 102;
            this.cObservatories.Tag = "edit";
            this.cObservatories.SelectedIndexChanged += new System.EventHandler(this.cObservatories_SelectedIndexChanged);
            // 
            // nombre
            // 
            this.nombre.AutoSize = true;
            this.nombre.Location = new System.Drawing.Point(5, 25);
            this.nombre.Name = "nombre";
            this.nombre.Size = new System.Drawing.Size(47, 13);
            this.nombre.TabIndex = 101;
            this.nombre.Text = "Nombre:";
            // 
            // buttonUpdateObservatory
            // 
            this.buttonUpdateObservatory.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonUpdateObservatory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUpdateObservatory.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonUpdateObservatory.ImageIndex = 0;
            this.buttonUpdateObservatory.ImageList = this.imageList1;
            this.buttonUpdateObservatory.Location = new System.Drawing.Point(293, 51);
            this.buttonUpdateObservatory.Name = "buttonUpdateObservatory";
            this.buttonUpdateObservatory.Size = new System.Drawing.Size(84, 25);
            this.buttonUpdateObservatory.TabIndex = 100;
            this.buttonUpdateObservatory.Tag = "iconSaveMin";
            this.buttonUpdateObservatory.Text = "Actualizar";
            this.buttonUpdateObservatory.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonUpdateObservatory.UseVisualStyleBackColor = true;
            this.buttonUpdateObservatory.Click += new System.EventHandler(this.buttonUpdateObservatory_Click);
            // 
            // buttonAddObservatory
            // 
            this.buttonAddObservatory.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonAddObservatory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddObservatory.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAddObservatory.ImageIndex = 4;
            this.buttonAddObservatory.ImageList = this.imageList1;
            this.buttonAddObservatory.Location = new System.Drawing.Point(293, 20);
            this.buttonAddObservatory.Name = "buttonAddObservatory";
            this.buttonAddObservatory.Size = new System.Drawing.Size(84, 25);
            this.buttonAddObservatory.TabIndex = 99;
            this.buttonAddObservatory.Tag = "iconAddMin";
            this.buttonAddObservatory.Text = "Añadir";
            this.buttonAddObservatory.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAddObservatory.UseVisualStyleBackColor = true;
            this.buttonAddObservatory.Click += new System.EventHandler(this.buttonAddObservatory_Click);
            // 
            // buttonDeleteObservatory
            // 
            this.buttonDeleteObservatory.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonDeleteObservatory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDeleteObservatory.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDeleteObservatory.ImageIndex = 5;
            this.buttonDeleteObservatory.ImageList = this.imageList1;
            this.buttonDeleteObservatory.Location = new System.Drawing.Point(293, 82);
            this.buttonDeleteObservatory.Name = "buttonDeleteObservatory";
            this.buttonDeleteObservatory.Size = new System.Drawing.Size(84, 25);
            this.buttonDeleteObservatory.TabIndex = 98;
            this.buttonDeleteObservatory.Tag = "iconDeleteMin";
            this.buttonDeleteObservatory.Text = "Borrar";
            this.buttonDeleteObservatory.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDeleteObservatory.UseVisualStyleBackColor = true;
            this.buttonDeleteObservatory.Click += new System.EventHandler(this.buttonDeleteObservatory_Click);
            // 
            // TPreassure
            // 
            this.TPreassure.Location = new System.Drawing.Point(234, 93);
            this.TPreassure.Name = "TPreassure";
            this.TPreassure.Size = new System.Drawing.Size(55, 20);
            this.TPreassure.TabIndex = 97;
            this.TPreassure.Tag = "edit";
            this.TPreassure.Text = "1010";
            this.TPreassure.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelPress
            // 
            this.labelPress.AutoSize = true;
            this.labelPress.Location = new System.Drawing.Point(148, 96);
            this.labelPress.Name = "labelPress";
            this.labelPress.Size = new System.Drawing.Size(83, 13);
            this.labelPress.TabIndex = 96;
            this.labelPress.Text = "Pressure (mbar):";
            // 
            // TTemp
            // 
            this.TTemp.Location = new System.Drawing.Point(96, 117);
            this.TTemp.Name = "TTemp";
            this.TTemp.Size = new System.Drawing.Size(63, 20);
            this.TTemp.TabIndex = 95;
            this.TTemp.Tag = "edit";
            this.TTemp.Text = "15";
            this.TTemp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelTemp
            // 
            this.labelTemp.AutoSize = true;
            this.labelTemp.Location = new System.Drawing.Point(3, 120);
            this.labelTemp.Name = "labelTemp";
            this.labelTemp.Size = new System.Drawing.Size(86, 13);
            this.labelTemp.TabIndex = 94;
            this.labelTemp.Text = "Temperatura (C):";
            // 
            // TLatG
            // 
            this.TLatG.BackColor = System.Drawing.SystemColors.Window;
            this.TLatG.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TLatG.Location = new System.Drawing.Point(62, 47);
            this.TLatG.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.TLatG.Name = "TLatG";
            this.TLatG.Size = new System.Drawing.Size(44, 20);
            this.TLatG.TabIndex = 1;
            this.TLatG.Tag = "edit";
            // 
            // LabelLat
            // 
            this.LabelLat.AutoSize = true;
            this.LabelLat.Location = new System.Drawing.Point(5, 50);
            this.LabelLat.Name = "LabelLat";
            this.LabelLat.Size = new System.Drawing.Size(48, 13);
            this.LabelLat.TabIndex = 79;
            this.LabelLat.Text = "Latitude:";
            // 
            // Label37
            // 
            this.Label37.AutoSize = true;
            this.Label37.Location = new System.Drawing.Point(107, 50);
            this.Label37.Name = "Label37";
            this.Label37.Size = new System.Drawing.Size(11, 13);
            this.Label37.TabIndex = 80;
            this.Label37.Text = "º";
            // 
            // TLatM
            // 
            this.TLatM.Location = new System.Drawing.Point(119, 47);
            this.TLatM.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.TLatM.Name = "TLatM";
            this.TLatM.Size = new System.Drawing.Size(40, 20);
            this.TLatM.TabIndex = 2;
            this.TLatM.Tag = "edit";
            // 
            // Label36
            // 
            this.Label36.AutoSize = true;
            this.Label36.Location = new System.Drawing.Point(159, 48);
            this.Label36.Name = "Label36";
            this.Label36.Size = new System.Drawing.Size(9, 13);
            this.Label36.TabIndex = 81;
            this.Label36.Text = "\'";
            // 
            // TLatS
            // 
            this.TLatS.Location = new System.Drawing.Point(169, 47);
            this.TLatS.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.TLatS.Name = "TLatS";
            this.TLatS.Size = new System.Drawing.Size(40, 20);
            this.TLatS.TabIndex = 3;
            this.TLatS.Tag = "edit";
            // 
            // Label35
            // 
            this.Label35.AutoSize = true;
            this.Label35.Location = new System.Drawing.Point(209, 48);
            this.Label35.Name = "Label35";
            this.Label35.Size = new System.Drawing.Size(12, 13);
            this.Label35.TabIndex = 82;
            this.Label35.Text = "\"";
            // 
            // Label33
            // 
            this.Label33.AutoSize = true;
            this.Label33.Location = new System.Drawing.Point(107, 75);
            this.Label33.Name = "Label33";
            this.Label33.Size = new System.Drawing.Size(11, 13);
            this.Label33.TabIndex = 84;
            this.Label33.Text = "º";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(109, 97);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(15, 13);
            this.label8.TabIndex = 93;
            this.label8.Text = "m";
            // 
            // TLngM
            // 
            this.TLngM.Location = new System.Drawing.Point(119, 70);
            this.TLngM.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.TLngM.Name = "TLngM";
            this.TLngM.Size = new System.Drawing.Size(40, 20);
            this.TLngM.TabIndex = 6;
            this.TLngM.Tag = "edit";
            // 
            // Label20
            // 
            this.Label20.AutoSize = true;
            this.Label20.Location = new System.Drawing.Point(159, 75);
            this.Label20.Name = "Label20";
            this.Label20.Size = new System.Drawing.Size(9, 13);
            this.Label20.TabIndex = 85;
            this.Label20.Text = "\'";
            // 
            // TLngS
            // 
            this.TLngS.Location = new System.Drawing.Point(169, 70);
            this.TLngS.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.TLngS.Name = "TLngS";
            this.TLngS.Size = new System.Drawing.Size(40, 20);
            this.TLngS.TabIndex = 7;
            this.TLngS.Tag = "edit";
            // 
            // cLng
            // 
            this.cLng.FormattingEnabled = true;
            this.cLng.Items.AddRange(new object[] {
            "E",
            "W"});
            this.cLng.Location = new System.Drawing.Point(234, 69);
            this.cLng.Name = "cLng";
            this.cLng.Size = new System.Drawing.Size(55, 21);
            this.cLng.TabIndex = 8;
            this.cLng.Tag = "edit";
            // 
            // labelAlt
            // 
            this.labelAlt.AutoSize = true;
            this.labelAlt.Location = new System.Drawing.Point(5, 97);
            this.labelAlt.Name = "labelAlt";
            this.labelAlt.Size = new System.Drawing.Size(41, 13);
            this.labelAlt.TabIndex = 87;
            this.labelAlt.Text = "Height:";
            // 
            // cLat
            // 
            this.cLat.FormattingEnabled = true;
            this.cLat.Items.AddRange(new object[] {
            "N",
            "S"});
            this.cLat.Location = new System.Drawing.Point(234, 45);
            this.cLat.Name = "cLat";
            this.cLat.Size = new System.Drawing.Size(55, 21);
            this.cLat.TabIndex = 4;
            this.cLat.Tag = "edit";
            // 
            // Label19
            // 
            this.Label19.AutoSize = true;
            this.Label19.Location = new System.Drawing.Point(209, 75);
            this.Label19.Name = "Label19";
            this.Label19.Size = new System.Drawing.Size(12, 13);
            this.Label19.TabIndex = 86;
            this.Label19.Text = "\"";
            // 
            // TLngG
            // 
            this.TLngG.Location = new System.Drawing.Point(62, 70);
            this.TLngG.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.TLngG.Name = "TLngG";
            this.TLngG.Size = new System.Drawing.Size(45, 20);
            this.TLngG.TabIndex = 5;
            this.TLngG.Tag = "edit";
            // 
            // TAlt
            // 
            this.TAlt.Location = new System.Drawing.Point(62, 94);
            this.TAlt.Name = "TAlt";
            this.TAlt.Size = new System.Drawing.Size(46, 20);
            this.TAlt.TabIndex = 9;
            this.TAlt.Tag = "edit";
            this.TAlt.Text = "375";
            this.TAlt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelLong
            // 
            this.LabelLong.AutoSize = true;
            this.LabelLong.Location = new System.Drawing.Point(5, 73);
            this.LabelLong.Name = "LabelLong";
            this.LabelLong.Size = new System.Drawing.Size(57, 13);
            this.LabelLong.TabIndex = 83;
            this.LabelLong.Text = "Longitude:";
            // 
            // lObserver
            // 
            this.lObserver.AutoSize = true;
            this.lObserver.Location = new System.Drawing.Point(11, 36);
            this.lObserver.Name = "lObserver";
            this.lObserver.Size = new System.Drawing.Size(53, 13);
            this.lObserver.TabIndex = 94;
            this.lObserver.Text = "Observer:";
            // 
            // lMOCCode
            // 
            this.lMOCCode.AutoSize = true;
            this.lMOCCode.Location = new System.Drawing.Point(9, 14);
            this.lMOCCode.Name = "lMOCCode";
            this.lMOCCode.Size = new System.Drawing.Size(61, 13);
            this.lMOCCode.TabIndex = 91;
            this.lMOCCode.Text = "MPC Code:";
            // 
            // tabAstrometry
            // 
            this.tabAstrometry.BackColor = System.Drawing.SystemColors.Control;
            this.tabAstrometry.Controls.Add(this.TCatPath);
            this.tabAstrometry.Controls.Add(this.cCat);
            this.tabAstrometry.Controls.Add(this.lStarThreshold);
            this.tabAstrometry.Controls.Add(this.trkStarThreshold);
            this.tabAstrometry.Controls.Add(this.gCoordinates);
            this.tabAstrometry.Controls.Add(this.gAsteroids);
            this.tabAstrometry.Controls.Add(this.lSearchArea);
            this.tabAstrometry.Controls.Add(this.gComets);
            this.tabAstrometry.Controls.Add(this.TMaxDegrees);
            this.tabAstrometry.Controls.Add(this.TMag);
            this.tabAstrometry.Controls.Add(this.lMaxMag);
            this.tabAstrometry.Controls.Add(this.gFitting);
            this.tabAstrometry.Controls.Add(this.lPathCat);
            this.tabAstrometry.Controls.Add(this.cmdFindCathalog);
            this.tabAstrometry.Controls.Add(this.pnWWWCatSrver);
            this.tabAstrometry.Controls.Add(this.lCatalog);
            this.tabAstrometry.Location = new System.Drawing.Point(4, 22);
            this.tabAstrometry.Name = "tabAstrometry";
            this.tabAstrometry.Padding = new System.Windows.Forms.Padding(3);
            this.tabAstrometry.Size = new System.Drawing.Size(396, 402);
            this.tabAstrometry.TabIndex = 0;
            this.tabAstrometry.Text = "Astrometry";
            // 
            // TCatPath
            // 
            this.TCatPath.Location = new System.Drawing.Point(63, 40);
            this.TCatPath.Name = "TCatPath";
            this.TCatPath.Size = new System.Drawing.Size(288, 20);
            this.TCatPath.TabIndex = 18;
            this.TCatPath.Tag = "edit";
            // 
            // cCat
            // 
            this.cCat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cCat.FormattingEnabled = true;
            this.cCat.Items.AddRange(new object[] {
            "UCAC 2 (local)",
            "UCAC 3 (local)",
            "USNO-B1 (web)",
            "USNO-A2 (web)",
            "UCAC 2 (web)",
            "GSC II",
            "2MASS"});
            this.cCat.Location = new System.Drawing.Point(63, 15);
            this.cCat.Name = "cCat";
            this.cCat.Size = new System.Drawing.Size(131, 21);
            this.cCat.TabIndex = 15;
            this.cCat.Tag = "edit";
            this.cCat.SelectedIndexChanged += new System.EventHandler(this.cCat_SelectedIndexChanged);
            // 
            // lStarThreshold
            // 
            this.lStarThreshold.AutoSize = true;
            this.lStarThreshold.Location = new System.Drawing.Point(194, 94);
            this.lStarThreshold.Name = "lStarThreshold";
            this.lStarThreshold.Size = new System.Drawing.Size(142, 13);
            this.lStarThreshold.TabIndex = 150;
            this.lStarThreshold.Text = "Star  light/shadow threshold:";
            // 
            // trkStarThreshold
            // 
            this.trkStarThreshold.AutoSize = false;
            this.trkStarThreshold.BackColor = System.Drawing.SystemColors.Control;
            this.trkStarThreshold.Location = new System.Drawing.Point(197, 110);
            this.trkStarThreshold.Maximum = 200;
            this.trkStarThreshold.Name = "trkStarThreshold";
            this.trkStarThreshold.Size = new System.Drawing.Size(185, 20);
            this.trkStarThreshold.TabIndex = 149;
            this.trkStarThreshold.TickFrequency = 20;
            this.trkStarThreshold.Value = 175;
            // 
            // gCoordinates
            // 
            this.gCoordinates.Controls.Add(this.optJ2000);
            this.gCoordinates.Controls.Add(this.optJDate);
            this.gCoordinates.Location = new System.Drawing.Point(192, 136);
            this.gCoordinates.Name = "gCoordinates";
            this.gCoordinates.Size = new System.Drawing.Size(196, 66);
            this.gCoordinates.TabIndex = 148;
            this.gCoordinates.TabStop = false;
            this.gCoordinates.Text = "Scope coordinate system";
            // 
            // optJ2000
            // 
            this.optJ2000.AutoSize = true;
            this.optJ2000.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optJ2000.Location = new System.Drawing.Point(12, 36);
            this.optJ2000.Name = "optJ2000";
            this.optJ2000.Size = new System.Drawing.Size(54, 17);
            this.optJ2000.TabIndex = 146;
            this.optJ2000.TabStop = true;
            this.optJ2000.Text = "J2000";
            this.optJ2000.UseVisualStyleBackColor = true;
            // 
            // optJDate
            // 
            this.optJDate.AutoSize = true;
            this.optJDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optJDate.Location = new System.Drawing.Point(91, 36);
            this.optJDate.Name = "optJDate";
            this.optJDate.Size = new System.Drawing.Size(53, 17);
            this.optJDate.TabIndex = 147;
            this.optJDate.TabStop = true;
            this.optJDate.Text = "JDate";
            this.optJDate.UseVisualStyleBackColor = true;
            // 
            // gAsteroids
            // 
            this.gAsteroids.Controls.Add(this.cAsteroidsServer);
            this.gAsteroids.Controls.Add(this.TAsteroidFileName);
            this.gAsteroids.Controls.Add(this.optAsteroidWWW);
            this.gAsteroids.Controls.Add(this.optAsteroidFromDisk);
            this.gAsteroids.Controls.Add(this.TAsteroidTo);
            this.gAsteroids.Controls.Add(this.label21);
            this.gAsteroids.Controls.Add(this.TAsteroidFrom);
            this.gAsteroids.Controls.Add(this.lInfo);
            this.gAsteroids.Controls.Add(this.cmdAsteridOpen);
            this.gAsteroids.Location = new System.Drawing.Point(11, 291);
            this.gAsteroids.Name = "gAsteroids";
            this.gAsteroids.Size = new System.Drawing.Size(377, 103);
            this.gAsteroids.TabIndex = 8;
            this.gAsteroids.TabStop = false;
            this.gAsteroids.Text = "Asteroids";
            // 
            // cAsteroidsServer
            // 
            this.cAsteroidsServer.FormattingEnabled = true;
            this.cAsteroidsServer.Location = new System.Drawing.Point(122, 46);
            this.cAsteroidsServer.Name = "cAsteroidsServer";
            this.cAsteroidsServer.Size = new System.Drawing.Size(249, 21);
            this.cAsteroidsServer.TabIndex = 46;
            this.cAsteroidsServer.Tag = "edit";
            // 
            // TAsteroidFileName
            // 
            this.TAsteroidFileName.Location = new System.Drawing.Point(122, 22);
            this.TAsteroidFileName.Name = "TAsteroidFileName";
            this.TAsteroidFileName.Size = new System.Drawing.Size(218, 20);
            this.TAsteroidFileName.TabIndex = 43;
            this.TAsteroidFileName.Tag = "edit";
            // 
            // optAsteroidWWW
            // 
            this.optAsteroidWWW.AutoSize = true;
            this.optAsteroidWWW.Location = new System.Drawing.Point(7, 49);
            this.optAsteroidWWW.Name = "optAsteroidWWW";
            this.optAsteroidWWW.Size = new System.Drawing.Size(78, 17);
            this.optAsteroidWWW.TabIndex = 45;
            this.optAsteroidWWW.TabStop = true;
            this.optAsteroidWWW.Text = "From www:";
            this.optAsteroidWWW.UseVisualStyleBackColor = true;
            // 
            // optAsteroidFromDisk
            // 
            this.optAsteroidFromDisk.AutoSize = true;
            this.optAsteroidFromDisk.Location = new System.Drawing.Point(7, 23);
            this.optAsteroidFromDisk.Name = "optAsteroidFromDisk";
            this.optAsteroidFromDisk.Size = new System.Drawing.Size(73, 17);
            this.optAsteroidFromDisk.TabIndex = 42;
            this.optAsteroidFromDisk.TabStop = true;
            this.optAsteroidFromDisk.Text = "From disk:";
            this.optAsteroidFromDisk.UseVisualStyleBackColor = true;
            // 
            // TAsteroidTo
            // 
            this.TAsteroidTo.BackColor = System.Drawing.SystemColors.Window;
            this.TAsteroidTo.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TAsteroidTo.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.TAsteroidTo.Location = new System.Drawing.Point(296, 71);
            this.TAsteroidTo.Maximum = new decimal(new int[] {
            500000,
            0,
            0,
            0});
            this.TAsteroidTo.Name = "TAsteroidTo";
            this.TAsteroidTo.Size = new System.Drawing.Size(75, 20);
            this.TAsteroidTo.TabIndex = 48;
            this.TAsteroidTo.Tag = "edit";
            this.TAsteroidTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TAsteroidTo.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(248, 73);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(41, 13);
            this.label21.TabIndex = 11;
            this.label21.Text = "To N#:";
            // 
            // TAsteroidFrom
            // 
            this.TAsteroidFrom.BackColor = System.Drawing.SystemColors.Window;
            this.TAsteroidFrom.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TAsteroidFrom.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.TAsteroidFrom.Location = new System.Drawing.Point(166, 71);
            this.TAsteroidFrom.Maximum = new decimal(new int[] {
            500000,
            0,
            0,
            0});
            this.TAsteroidFrom.Name = "TAsteroidFrom";
            this.TAsteroidFrom.Size = new System.Drawing.Size(75, 20);
            this.TAsteroidFrom.TabIndex = 47;
            this.TAsteroidFrom.Tag = "edit";
            this.TAsteroidFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lInfo
            // 
            this.lInfo.AutoSize = true;
            this.lInfo.Location = new System.Drawing.Point(85, 73);
            this.lInfo.Name = "lInfo";
            this.lInfo.Size = new System.Drawing.Size(51, 13);
            this.lInfo.TabIndex = 7;
            this.lInfo.Text = "From N#:";
            this.lInfo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmdAsteridOpen
            // 
            this.cmdAsteridOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdAsteridOpen.ImageIndex = 3;
            this.cmdAsteridOpen.ImageList = this.imageList1;
            this.cmdAsteridOpen.Location = new System.Drawing.Point(346, 22);
            this.cmdAsteridOpen.Name = "cmdAsteridOpen";
            this.cmdAsteridOpen.Size = new System.Drawing.Size(25, 23);
            this.cmdAsteridOpen.TabIndex = 44;
            this.cmdAsteridOpen.Tag = "iconSelectFolderMin";
            this.cmdAsteridOpen.UseVisualStyleBackColor = true;
            this.cmdAsteridOpen.Click += new System.EventHandler(this.cmdAsteridOpen_Click);
            // 
            // lSearchArea
            // 
            this.lSearchArea.AutoSize = true;
            this.lSearchArea.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lSearchArea.Location = new System.Drawing.Point(157, 66);
            this.lSearchArea.Name = "lSearchArea";
            this.lSearchArea.Size = new System.Drawing.Size(112, 13);
            this.lSearchArea.TabIndex = 144;
            this.lSearchArea.Text = "Seach area (degrees):";
            // 
            // gComets
            // 
            this.gComets.Controls.Add(this.cCometServer);
            this.gComets.Controls.Add(this.TCometFileName);
            this.gComets.Controls.Add(this.optCometWWW);
            this.gComets.Controls.Add(this.optCometFromDisk);
            this.gComets.Controls.Add(this.cmdCometOpen);
            this.gComets.Location = new System.Drawing.Point(11, 208);
            this.gComets.Name = "gComets";
            this.gComets.Size = new System.Drawing.Size(377, 77);
            this.gComets.TabIndex = 7;
            this.gComets.TabStop = false;
            this.gComets.Text = "Comets";
            // 
            // cCometServer
            // 
            this.cCometServer.FormattingEnabled = true;
            this.cCometServer.Location = new System.Drawing.Point(122, 45);
            this.cCometServer.Name = "cCometServer";
            this.cCometServer.Size = new System.Drawing.Size(249, 21);
            this.cCometServer.TabIndex = 41;
            this.cCometServer.Tag = "edit";
            // 
            // TCometFileName
            // 
            this.TCometFileName.Location = new System.Drawing.Point(122, 19);
            this.TCometFileName.Name = "TCometFileName";
            this.TCometFileName.Size = new System.Drawing.Size(218, 20);
            this.TCometFileName.TabIndex = 38;
            this.TCometFileName.Tag = "edit";
            // 
            // optCometWWW
            // 
            this.optCometWWW.AutoSize = true;
            this.optCometWWW.Location = new System.Drawing.Point(7, 46);
            this.optCometWWW.Name = "optCometWWW";
            this.optCometWWW.Size = new System.Drawing.Size(78, 17);
            this.optCometWWW.TabIndex = 40;
            this.optCometWWW.TabStop = true;
            this.optCometWWW.Text = "From www:";
            this.optCometWWW.UseVisualStyleBackColor = true;
            // 
            // optCometFromDisk
            // 
            this.optCometFromDisk.AutoSize = true;
            this.optCometFromDisk.Location = new System.Drawing.Point(7, 20);
            this.optCometFromDisk.Name = "optCometFromDisk";
            this.optCometFromDisk.Size = new System.Drawing.Size(73, 17);
            this.optCometFromDisk.TabIndex = 37;
            this.optCometFromDisk.TabStop = true;
            this.optCometFromDisk.Text = "From disk:";
            this.optCometFromDisk.UseVisualStyleBackColor = true;
            // 
            // cmdCometOpen
            // 
            this.cmdCometOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdCometOpen.ImageIndex = 3;
            this.cmdCometOpen.ImageList = this.imageList1;
            this.cmdCometOpen.Location = new System.Drawing.Point(346, 17);
            this.cmdCometOpen.Name = "cmdCometOpen";
            this.cmdCometOpen.Size = new System.Drawing.Size(25, 23);
            this.cmdCometOpen.TabIndex = 39;
            this.cmdCometOpen.Tag = "iconSelectFolderMin";
            this.cmdCometOpen.UseVisualStyleBackColor = true;
            this.cmdCometOpen.Click += new System.EventHandler(this.cmdCometOpen_Click);
            // 
            // TMaxDegrees
            // 
            this.TMaxDegrees.BackColor = System.Drawing.SystemColors.Window;
            this.TMaxDegrees.DecimalPlaces = 2;
            this.TMaxDegrees.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TMaxDegrees.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.TMaxDegrees.Location = new System.Drawing.Point(299, 64);
            this.TMaxDegrees.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.TMaxDegrees.Name = "TMaxDegrees";
            this.TMaxDegrees.Size = new System.Drawing.Size(52, 20);
            this.TMaxDegrees.TabIndex = 21;
            this.TMaxDegrees.Tag = "edit";
            this.TMaxDegrees.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TMaxDegrees.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // TMag
            // 
            this.TMag.BackColor = System.Drawing.SystemColors.Window;
            this.TMag.DecimalPlaces = 1;
            this.TMag.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TMag.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.TMag.Location = new System.Drawing.Point(103, 64);
            this.TMag.Maximum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.TMag.Name = "TMag";
            this.TMag.Size = new System.Drawing.Size(48, 20);
            this.TMag.TabIndex = 20;
            this.TMag.Tag = "edit";
            this.TMag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TMag.Value = new decimal(new int[] {
            151,
            0,
            0,
            65536});
            // 
            // lMaxMag
            // 
            this.lMaxMag.AutoSize = true;
            this.lMaxMag.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lMaxMag.Location = new System.Drawing.Point(8, 66);
            this.lMaxMag.Name = "lMaxMag";
            this.lMaxMag.Size = new System.Drawing.Size(82, 13);
            this.lMaxMag.TabIndex = 142;
            this.lMaxMag.Text = "Max magnitude:";
            // 
            // gFitting
            // 
            this.gFitting.Controls.Add(this.cFitType);
            this.gFitting.Controls.Add(this.lMaxIteration);
            this.gFitting.Controls.Add(this.lFitOrder);
            this.gFitting.Controls.Add(this.lMaxStars);
            this.gFitting.Controls.Add(this.TMaxStars);
            this.gFitting.Controls.Add(this.TRadious);
            this.gFitting.Controls.Add(this.TIter);
            this.gFitting.Controls.Add(this.lRadious);
            this.gFitting.Location = new System.Drawing.Point(11, 90);
            this.gFitting.Name = "gFitting";
            this.gFitting.Size = new System.Drawing.Size(175, 112);
            this.gFitting.TabIndex = 138;
            this.gFitting.TabStop = false;
            this.gFitting.Text = "Fitting";
            // 
            // cFitType
            // 
            this.cFitType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cFitType.FormattingEnabled = true;
            this.cFitType.Items.AddRange(new object[] {
            "Linear",
            "Quadratic",
            "Cubic"});
            this.cFitType.Location = new System.Drawing.Point(92, 81);
            this.cFitType.Name = "cFitType";
            this.cFitType.Size = new System.Drawing.Size(77, 21);
            this.cFitType.TabIndex = 25;
            this.cFitType.Tag = "edit";
            // 
            // lMaxIteration
            // 
            this.lMaxIteration.AutoSize = true;
            this.lMaxIteration.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lMaxIteration.Location = new System.Drawing.Point(7, 20);
            this.lMaxIteration.Name = "lMaxIteration";
            this.lMaxIteration.Size = new System.Drawing.Size(70, 13);
            this.lMaxIteration.TabIndex = 113;
            this.lMaxIteration.Text = "Max.iteration:";
            // 
            // lFitOrder
            // 
            this.lFitOrder.AutoSize = true;
            this.lFitOrder.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lFitOrder.Location = new System.Drawing.Point(6, 86);
            this.lFitOrder.Name = "lFitOrder";
            this.lFitOrder.Size = new System.Drawing.Size(65, 13);
            this.lFitOrder.TabIndex = 119;
            this.lFitOrder.Text = "Fitting order:";
            // 
            // lMaxStars
            // 
            this.lMaxStars.AutoSize = true;
            this.lMaxStars.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lMaxStars.Location = new System.Drawing.Point(6, 42);
            this.lMaxStars.Name = "lMaxStars";
            this.lMaxStars.Size = new System.Drawing.Size(58, 13);
            this.lMaxStars.TabIndex = 111;
            this.lMaxStars.Text = "Max. stars:";
            // 
            // TMaxStars
            // 
            this.TMaxStars.BackColor = System.Drawing.SystemColors.Window;
            this.TMaxStars.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TMaxStars.Location = new System.Drawing.Point(129, 37);
            this.TMaxStars.Name = "TMaxStars";
            this.TMaxStars.Size = new System.Drawing.Size(40, 20);
            this.TMaxStars.TabIndex = 23;
            this.TMaxStars.Tag = "edit";
            this.TMaxStars.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TMaxStars.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // TRadious
            // 
            this.TRadious.BackColor = System.Drawing.SystemColors.Window;
            this.TRadious.DecimalPlaces = 3;
            this.TRadious.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TRadious.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.TRadious.Location = new System.Drawing.Point(109, 59);
            this.TRadious.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.TRadious.Name = "TRadious";
            this.TRadious.Size = new System.Drawing.Size(60, 20);
            this.TRadious.TabIndex = 24;
            this.TRadious.Tag = "edit";
            this.TRadious.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TRadious.Value = new decimal(new int[] {
            2,
            0,
            0,
            196608});
            // 
            // TIter
            // 
            this.TIter.BackColor = System.Drawing.SystemColors.Window;
            this.TIter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TIter.Location = new System.Drawing.Point(129, 15);
            this.TIter.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TIter.Name = "TIter";
            this.TIter.Size = new System.Drawing.Size(40, 20);
            this.TIter.TabIndex = 22;
            this.TIter.Tag = "edit";
            this.TIter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TIter.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // lRadious
            // 
            this.lRadious.AutoSize = true;
            this.lRadious.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lRadious.Location = new System.Drawing.Point(6, 64);
            this.lRadious.Name = "lRadious";
            this.lRadious.Size = new System.Drawing.Size(40, 13);
            this.lRadious.TabIndex = 115;
            this.lRadious.Text = "Radius";
            // 
            // lPathCat
            // 
            this.lPathCat.AutoSize = true;
            this.lPathCat.Location = new System.Drawing.Point(8, 43);
            this.lPathCat.Name = "lPathCat";
            this.lPathCat.Size = new System.Drawing.Size(32, 13);
            this.lPathCat.TabIndex = 11;
            this.lPathCat.Text = "Path:";
            // 
            // cmdFindCathalog
            // 
            this.cmdFindCathalog.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdFindCathalog.ForeColor = System.Drawing.SystemColors.Control;
            this.cmdFindCathalog.ImageIndex = 3;
            this.cmdFindCathalog.ImageList = this.imageList1;
            this.cmdFindCathalog.Location = new System.Drawing.Point(357, 38);
            this.cmdFindCathalog.Name = "cmdFindCathalog";
            this.cmdFindCathalog.Size = new System.Drawing.Size(23, 23);
            this.cmdFindCathalog.TabIndex = 19;
            this.cmdFindCathalog.Tag = "iconSelectFolderMin";
            this.cmdFindCathalog.Click += new System.EventHandler(this.cmdFindCathalog_Click);
            // 
            // pnWWWCatSrver
            // 
            this.pnWWWCatSrver.Controls.Add(this.optScat);
            this.pnWWWCatSrver.Controls.Add(this.optVizieR);
            this.pnWWWCatSrver.Location = new System.Drawing.Point(200, 13);
            this.pnWWWCatSrver.Name = "pnWWWCatSrver";
            this.pnWWWCatSrver.Size = new System.Drawing.Size(109, 21);
            this.pnWWWCatSrver.TabIndex = 2;
            // 
            // optScat
            // 
            this.optScat.AutoSize = true;
            this.optScat.Location = new System.Drawing.Point(62, 4);
            this.optScat.Name = "optScat";
            this.optScat.Size = new System.Drawing.Size(47, 17);
            this.optScat.TabIndex = 17;
            this.optScat.Text = "Scat";
            this.optScat.UseVisualStyleBackColor = true;
            // 
            // optVizieR
            // 
            this.optVizieR.AutoSize = true;
            this.optVizieR.Checked = true;
            this.optVizieR.Location = new System.Drawing.Point(4, 4);
            this.optVizieR.Name = "optVizieR";
            this.optVizieR.Size = new System.Drawing.Size(55, 17);
            this.optVizieR.TabIndex = 16;
            this.optVizieR.TabStop = true;
            this.optVizieR.Text = "VizieR";
            this.optVizieR.UseVisualStyleBackColor = true;
            // 
            // lCatalog
            // 
            this.lCatalog.AutoSize = true;
            this.lCatalog.Location = new System.Drawing.Point(8, 19);
            this.lCatalog.Name = "lCatalog";
            this.lCatalog.Size = new System.Drawing.Size(46, 13);
            this.lCatalog.TabIndex = 0;
            this.lCatalog.Text = "Catalog:";
            // 
            // frmOptions
            // 
            this.AcceptButton = this.cmdOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(404, 472);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmOptions";
            this.Text = "Settings";
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabEnvironment.ResumeLayout(false);
            this.tabEnvironment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TTcpIPPort)).EndInit();
            this.gSounds.ResumeLayout(false);
            this.gSounds.PerformLayout();
            this.tabObservatory.ResumeLayout(false);
            this.tabObservatory.PerformLayout();
            this.groupBoxScope.ResumeLayout(false);
            this.groupBoxScope.PerformLayout();
            this.gObservatory.ResumeLayout(false);
            this.gObservatory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TLatG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TLatM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TLatS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TLngM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TLngS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TLngG)).EndInit();
            this.tabAstrometry.ResumeLayout(false);
            this.tabAstrometry.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkStarThreshold)).EndInit();
            this.gCoordinates.ResumeLayout(false);
            this.gCoordinates.PerformLayout();
            this.gAsteroids.ResumeLayout(false);
            this.gAsteroids.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TAsteroidTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TAsteroidFrom)).EndInit();
            this.gComets.ResumeLayout(false);
            this.gComets.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TMaxDegrees)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TMag)).EndInit();
            this.gFitting.ResumeLayout(false);
            this.gFitting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TMaxStars)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TRadious)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TIter)).EndInit();
            this.pnWWWCatSrver.ResumeLayout(false);
            this.pnWWWCatSrver.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabAstrometry;
        /// <summary>
        /// The item order is the index contract shared by SetOptions, GetOptions and
        /// cCat_SelectedIndexChanged: 0 and 1 are local catalogues, 2 to 6 are web catalogues.
        /// </summary>
        private System.Windows.Forms.ComboBox cCat;
        private System.Windows.Forms.Label lCatalog;
        private System.Windows.Forms.TabPage tabObservatory;
        private System.Windows.Forms.TextBox TCatPath;
        private System.Windows.Forms.Button cmdFindCathalog;
        /// <summary>
        /// Besides grouping the two radios, its Enabled state records whether the previous
        /// catalogue was a web one, which cCat_SelectedIndexChanged reads before updating it.
        /// </summary>
        private System.Windows.Forms.Panel pnWWWCatSrver;
        private System.Windows.Forms.RadioButton optScat;
        private System.Windows.Forms.RadioButton optVizieR;
        private System.Windows.Forms.Label lPathCat;
        private System.Windows.Forms.GroupBox gFitting;
        internal System.Windows.Forms.Label lMaxIteration;
        internal System.Windows.Forms.Label lFitOrder;
        internal System.Windows.Forms.Label lMaxStars;
        /// <summary>
        /// Items Linear, Quadratic and Cubic sit at indices 0 to 2, mirrored by the fit-type
        /// switches in SetOptions and GetOptions.
        /// </summary>
        private System.Windows.Forms.ComboBox cFitType;
        internal System.Windows.Forms.NumericUpDown TMaxStars;
        internal System.Windows.Forms.NumericUpDown TRadious;
        internal System.Windows.Forms.NumericUpDown TIter;
        internal System.Windows.Forms.Label lRadious;
        internal System.Windows.Forms.Label lSearchArea;
        internal System.Windows.Forms.NumericUpDown TMaxDegrees;
        internal System.Windows.Forms.NumericUpDown TMag;
        internal System.Windows.Forms.Label lMaxMag;
        private System.Windows.Forms.TextBox TMPCCode;
        private System.Windows.Forms.Label lMOCCode;
        /// <summary>
        /// Editable combo holding E and W. Only the exact text "E" negates longitude in GetOptions
        /// and GenericDBWrite.
        /// </summary>
        private System.Windows.Forms.ComboBox cLng;
        /// <summary>
        /// Editable combo holding N and S. Only the exact text "S" negates latitude.
        /// </summary>
        private System.Windows.Forms.ComboBox cLat;
        /// <summary>
        /// Longitude degrees go up to 180, latitude degrees up to 90, and each minutes and seconds
        /// spinner up to 59.
        /// </summary>
        internal System.Windows.Forms.NumericUpDown TLngG;
        internal System.Windows.Forms.NumericUpDown TLatG;
        /// <summary>
        /// Free text, parsed with the current culture by GetOptions, which ignores bad input, and
        /// by GenericDBWrite, which rounds it and throws on bad input.
        /// </summary>
        private System.Windows.Forms.TextBox TAlt;
        internal System.Windows.Forms.Label Label19;
        private System.Windows.Forms.Label labelAlt;
        internal System.Windows.Forms.NumericUpDown TLngS;
        internal System.Windows.Forms.Label Label20;
        internal System.Windows.Forms.NumericUpDown TLngM;
        internal System.Windows.Forms.Label Label33;
        internal System.Windows.Forms.Label LabelLong;
        internal System.Windows.Forms.Label Label35;
        internal System.Windows.Forms.NumericUpDown TLatS;
        internal System.Windows.Forms.Label Label36;
        internal System.Windows.Forms.NumericUpDown TLatM;
        internal System.Windows.Forms.Label Label37;
        internal System.Windows.Forms.Label LabelLat;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox TObserver;
        private System.Windows.Forms.Label lObserver;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
        /// <summary>
        /// Icons for the small buttons: save at 0, folder at 3, add at 4 and delete at 5.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.GroupBox gAsteroids;
        private System.Windows.Forms.Label lInfo;
        private System.Windows.Forms.TextBox TAsteroidFileName;
        private System.Windows.Forms.Button cmdAsteridOpen;
        private System.Windows.Forms.GroupBox gComets;
        private System.Windows.Forms.TextBox TCometFileName;
        private System.Windows.Forms.Button cmdCometOpen;
        private System.Windows.Forms.ComboBox cAsteroidsServer;
        internal System.Windows.Forms.NumericUpDown TAsteroidTo;
        private System.Windows.Forms.Label label21;
        internal System.Windows.Forms.NumericUpDown TAsteroidFrom;
        private System.Windows.Forms.ComboBox cCometServer;
        private System.Windows.Forms.RadioButton optAsteroidWWW;
        private System.Windows.Forms.RadioButton optAsteroidFromDisk;
        private System.Windows.Forms.RadioButton optCometWWW;
        private System.Windows.Forms.RadioButton optCometFromDisk;
        private System.Windows.Forms.TabPage tabEnvironment;
        private System.Windows.Forms.GroupBox gSounds;
        private System.Windows.Forms.Label lFail;
        private System.Windows.Forms.Label lOK;
        private System.Windows.Forms.TextBox TPathFailSound;
        private System.Windows.Forms.Button cmdOpenFailSound;
        /// <summary>
        /// Starts with designer placeholder text until SetOptions overwrites it from SoundOkPath.
        /// </summary>
        private System.Windows.Forms.TextBox TPathOkSound;
        private System.Windows.Forms.RadioButton optSystemSounds;
        private System.Windows.Forms.RadioButton optCustomSounds;
        private System.Windows.Forms.Button cmdOpenOkSound;
        private System.Windows.Forms.GroupBox gObservatory;
        /// <summary>
        /// Public and bound to listSites once DataBase is assigned. Its Text is what Site validates
        /// and what the site database actions use as the name.
        /// </summary>
        public System.Windows.Forms.ComboBox cObservatories;
        private System.Windows.Forms.Label nombre;
        private System.Windows.Forms.Button buttonUpdateObservatory;
        private System.Windows.Forms.Button buttonAddObservatory;
        private System.Windows.Forms.Button buttonDeleteObservatory;
        private System.Windows.Forms.TextBox TPreassure;
        private System.Windows.Forms.Label labelPress;
        private System.Windows.Forms.TextBox TTemp;
        private System.Windows.Forms.Label labelTemp;
        internal System.Windows.Forms.GroupBox groupBoxScope;
        private System.Windows.Forms.Button buttonDeleteScope;
        private System.Windows.Forms.Button buttonAddScope;
        /// <summary>
        /// Bound to listScopes. Its Text is what Telescope validates and what the scope add and
        /// delete actions use.
        /// </summary>
        internal System.Windows.Forms.ComboBox TScopeName;
        internal System.Windows.Forms.TextBox TScopeFocalLenght;
        internal System.Windows.Forms.Label LabelFocal;
        internal System.Windows.Forms.TextBox TScopeDiameter;
        internal System.Windows.Forms.Label labelDiameter;
        internal System.Windows.Forms.Label LabelName;
        /// <summary>
        /// Hidden by the designer, yet SetOptions and GetOptions still move the version-check
        /// setting through it.
        /// </summary>
        public System.Windows.Forms.CheckBox chkRENLALIOVersionCheck;
        /// <summary>
        /// Public drop-down list, bound only once by SetUILanguage, whose change handler saves the
        /// language immediately.
        /// </summary>
        public System.Windows.Forms.ComboBox comboBoxLang;
        private System.Windows.Forms.Label labelLang;
        private System.Windows.Forms.GroupBox gCoordinates;
        private System.Windows.Forms.RadioButton optJ2000;
        private System.Windows.Forms.RadioButton optJDate;
        private System.Windows.Forms.Label lStarThreshold;
        /// <summary>
        /// Range 0 to 200 with a designer default of 175, replaced by StarThreshold in SetOptions.
        /// </summary>
        private System.Windows.Forms.TrackBar trkStarThreshold;
        private System.Windows.Forms.CheckBox chkAlarm;
        /// <summary>
        /// Public; SetOptions and GetOptions tie it to ScopeAutoConnect.
        /// </summary>
        public System.Windows.Forms.CheckBox checkBoxAutoconnect;
        private System.Windows.Forms.Label labelComents;
        private System.Windows.Forms.TextBox coments;
        private System.Windows.Forms.Label lStarLost;
        private System.Windows.Forms.TextBox TStarLostSound;
        private System.Windows.Forms.Button cmdOpenAlarmSound;
        /// <summary>
        /// Holds the OK and Cancel icons at indices 0 and 1.
        /// </summary>
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.NumericUpDown TTcpIPPort;
        /// <summary>
        /// Public; starts checked in the designer and is then set from TcpServer by SetOptions.
        /// </summary>
        public System.Windows.Forms.CheckBox chkServer;
        #endregion
    }

}
