/*
 * The main window of the mount, camera and guiding tool. The constructor and the Load handler wire
 * events from the device process object, the sky chart and the control panels into this form. Five
 * process blocks on the left switch devices on and off and open one tab page at a time in a tab
 * control that is normally hidden. A one-second timer polls the mount while it slews and shows
 * plate-solving progress. A Mayordomo instance started at load shares the same status and
 * device-info objects as the panels, and its messages and commands are routed back through this
 * form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Media;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ASCOM.DriverAccess;

using RENLALIO.Astronomy;
using RENLALIO.Database;
using RENLALIO.Projection;

using EQAlign.Controls;
using EQAlign.Controls.ScopeControls;
using EQAlign.controls;
using EQAlign.Skin;

using RENLALIONetworking;

namespace EQAlign
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Created and started in MainForm_Load, restarted whenever options are accepted, and
        /// stopped in RENLALIOEnd.
        /// </summary>
        public Mayordomo mayordomo = null;
        /// <summary>
        /// Multiplying radians by this factor gives degrees, for example π/2 × 57.2958 = 90.
        /// </summary>
        const double degs = 180 / Math.PI;
        /// <summary>
        /// Julian date of the J2000.0 epoch, 2000 January 1 at 12:00 TT.
        /// </summary>
        const double jd2000 = 2451545.0;

        /// <summary>
        /// Compared with the guider camera's Description so that the simulator camera can receive
        /// guide-rate changes like a real guiding device.
        /// </summary>
        private const string RENLALIO_SIM_CAM = "EQAlign simulator camera";
        /// <summary>
        /// Set in MainForm_Load to an EQAlign folder under the user's Personal folder, with a
        /// trailing backslash; the folder is created if missing.
        /// </summary>
        private string path;
        /// <summary>
        /// Mouse position within the form at the moment of MouseDown; window dragging measures
        /// movement from this point.
        /// </summary>
        private Point iPnt;
        public RENLALIOProcesses process;
        private RENLALIOSkin skin = null;
        /// <summary>
        /// Both skin instances are created once and reused; tswDayNight_CheckedChanged swaps
        /// between them by checking the type of the current skin.
        /// </summary>
        private RENLALIOSkin dayskin = new EQAlign.Skin.RENLALIODaySkin();
        private RENLALIOSkin nightskin = new EQAlign.Skin.RENLALIONightSkin();
        /// <summary>
        /// True between MouseDown and MouseUp or MouseLeave; while it is set, MouseMove drags the
        /// window.
        /// </summary>
        private bool ui_moving = false;
        private DataSet dataModel;
        private BindingSource bsDataPModel = null;
        DateTime lastT_GImage = DateTime.Now;
        Bitmap mainimage;
        Bitmap guiderimage;

        /// <summary>
        /// Count of switch events that process_OnActiveProcessSWitched will skip. It is set to 1
        /// just before a switch is turned back off in code, so the call that change causes is
        /// ignored.
        /// </summary>
        private int paso = 0;

        private bool mainloop = false;
        private bool modeadd = false;
        private bool zoneRequest = false;
        private bool viewinfo = true;
        /// <summary>
        /// Set after a successful GoTo and cleared by Halt or by Tick once the mount is within 0.01
        /// of the stored target on both axes.
        /// </summary>
        private bool scope_slewing = false;
        /// <summary>
        /// While this or scope_slewing is set, each timer tick reads the mount position and pushes
        /// it to the target panel.
        /// </summary>
        private bool pad_button_pressed = false;
        /// <summary>
        /// While set, each timer tick copies the astrometry progress message into the log box and
        /// moves the mount target to the current solved centre.
        /// </summary>
        private bool solving_plate = false;
        private double sumPTime = 0, numPTime = 1;

        /// <summary>
        /// Same instance is given to ucData and to mayordomo, so both work on one status object.
        /// </summary>
        RENLALIONetworking.RENLALIOCurrentStatus status;
        /// <summary>
        /// Shared with ucCamStats and mayordomo in the same way as status.
        /// </summary>
        public RENLALIONetworking.EAQDevicesInfo devicesInfo;

        /// <summary>
        /// Sky chart built in the constructor around the mount target; in MainForm_Load it becomes
        /// the chart of ucProjection.
        /// </summary>
        public RENLALIO.Projection.Projection projection { get; set; }

        /// <summary>
        /// Captured on the UI thread in MainForm_Load, so that the callbacks below can be posted to
        /// the UI thread from other threads.
        /// </summary>
        private System.Threading.SynchronizationContext SynchCtx;
        private System.Threading.SendOrPostCallback showInfo, showGuiderImage, serverCommand, setGuidingStatus;
        /// <summary>
        /// WinForms timer with a 1000 ms interval whose Tick runs on the UI thread; it is started
        /// at the end of MainForm_Load.
        /// </summary>
        System.Windows.Forms.Timer tmr;

        private System.ComponentModel.IContainer components = null;
        private Panel pnMainLeft;
        private EQAlign.Controls.UCProcessBlock pbPModel;
        private EQAlign.Controls.UCProcessBlock pbPlanner;
        private EQAlign.Controls.UCProcessBlock pbGuideCam;
        private EQAlign.Controls.UCProcessBlock pbMainCam;
        private EQAlign.Controls.UCProcessBlock pbTelescope;
        private Panel panel3;
        private Panel panel4;
        private JCS.ToggleSwitch tswDayNight;
        public TabControl mainTabControl;
        public TabPage tabTelescope;
        public TabPage tabMainCam;
        public TabPage tabGuideCam;
        public TabPage tabPModel;
        public Splitter splitter1;
        private PictureBox pictureBox1;
        public Label lEQAlign;
        public Panel pnMainButtons;
        private Panel pndown1;
        public ImageList imglstDay2;
        public ImageList imglstDay1;
        public Panel pnProcess;
        public Button cmdExit;
        public Button cmdOptions;
        public Button cmdRefreshAll;
        public Button cmdMinimize;
        public Panel pnHeather;
        private EQAlign.controls.UCImageContainer guiderPic;
        private EQAlign.controls.UCImageContainer mainPic;
        private GroupBox grMainExp;
        private NumericUpDown mainCamExpTime;
        private GroupBox grGuideExp;
        private NumericUpDown guiderCamExpTime;
        private EQAlign.Controls.UCProjection ucProjection;
        public Button cmdZoomIn;
        private ToolTip toolTip1;
        public Button cmdZoomOut;
        public Button cmdResetZoom;
        public Button cmdResetCrop;
        public Panel pntoolguidecam;
        private GroupBox gMountSide;
        private RadioButton optPWest;
        private RadioButton optPEast;
        private CheckBox chkSolveOnly;
        private CheckBox chkUsePointingModel;
        private TrackBar trkStarThreshold;
        private Label lStarThreshold;
        private GroupBox gAlignment;
        private Panel panel5;
        private NumericUpDown TZoom;
        private PictureBox picFitHist;
        private PictureBox picModel;
        private GroupBox gTerms;
        private NumericUpDown TFO;
        private NumericUpDown TDAF;
        private NumericUpDown TNP;
        private NumericUpDown TC;
        private NumericUpDown TTF;
        private NumericUpDown TPAA;
        private NumericUpDown TPAE;
        private NumericUpDown TZPDec;
        private NumericUpDown TZPHa;
        private CheckBox chkForkMount;
        private Label lDecAxisFlexure;
        private Label lNonPerp;
        private Label lCollimation;
        private Label lTubeFlexure;
        private Label lPAAzimuth;
        private Label lPAElevation;
        private Label lZeroPDec;
        private Label lZeroPHA;
        private Panel pnMainRight;
        private Splitter splitter4;
        private Label lProperties;
        private RENLALIO.Controls.UCDriftPanel ucData;
        private PictureBox slideInfo;
        private Panel panel8;
        private Panel panel7;
        public Button cmdMainZoomIn;
        public Button cmdMainZoomOut;
        public Button cmdMainResetZoom;
        public Button cmdMainResetCrop;
        public Button cmdRejilla;
        private Splitter splitter2;
        private Panel pnTcontrols;
        private Panel panel10;
        public Button cmdMainShoot;
        public Button cmdMainLoop;
        private NumericUpDown mainCamExpTimeSec;
        private NumericUpDown mainCamExpTimeMillis;
        private NumericUpDown guiderCamExpTimeMillis;
        public EQAlign.Controls.ScopeControls.UCScopeTarget ucScopeTarget;
        private NumericUpDown guiderCamExpTimeDs;
        public Button cmdCalibAngle;
        public Button cmdAutoguide;
        private Panel panel13;
        public Panel pnTopRight;
        public EQAlign.Controls.UCGraph ucGMeassures;
        private EQAlign.Controls.UCCameraStats ucCamStats;
        private EQAlign.Controls.UCDate ucDatePanel;
        public EQAlign.Controls.ScopeControls.UControlPad ucControlPad;
        public Button cmdAlign;
        private Panel panel6;
        public TabPage tabPlanner;
        public Button cmdLoadImage;
        private DateTimePicker TDateObs;
        public DataGridView gridAlignmentPoints;
        public Panel pntooltelescope;
        public Panel pntoolmaincam;
        public Panel pntoolpmodel;
        private Panel panel1;
        public Button cmdSolve;
        public Button cmdPZoomIn;
        public Button cmdPZoomOut;
        public Button cmdPResetZoom;
        private Panel panel2;
        public Button cmdDSO;
        private Panel panel9;
        private DataGridViewCheckBoxColumn colUse;
        private DataGridViewTextBoxColumn colDate;
        private DataGridViewTextBoxColumn colScopeRA;
        private DataGridViewTextBoxColumn colScopeDec;
        private DataGridViewTextBoxColumn colSolvedRA;
        private DataGridViewTextBoxColumn colSolvedDec;
        private DataGridViewTextBoxColumn colError;
        private DataGridViewTextBoxColumn colErrorDC;
        private Panel panel11;
        public Panel panel12;
        private Label label1;
        private Panel panel14;
        private RichTextBox txtMessages;
        private Panel panel15;
        private RichTextBox TLog;
        public CustomScrollBar.ScrollBarEx TLogVScroll;
        private HScrollBar hScrollBar1;
        private Panel panel16;
        private ComboBox cbSearch;
        private Panel panel17;
        private CheckBox chkCurrentTime;
        public CustomScrollBar.ScrollBarEx txtMessagesVScroll;
        private Panel pnDate;

        /// <summary>
        /// Wires event handlers, sets up the hidden tab control and the projection, and chooses the
        /// first skin from the sun's altitude. It reads process.Mount.Target, so the process object
        /// must already have a mount object when it is built.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            // The process object is created before any handler is attached, and every handler
            // below forwards to it, so it must exist first.
            process = new RENLALIOProcesses();
            process.GuiderMDarkFinished += new EventHandler(this.GuiderMDarkFinished);
            process.ProcessInfo += new EventHandler(this.ProcessInfo);
            process.PlateSolveFinished += new EventHandler(this.PlateSolveFinished);
            process.CalibFinished += new EventHandler(this.CalibFinished);
            process.CalibAngleFinished += new EventHandler(this.CalibAngleFinished);
            process.ChangeTarget += new EventHandler(this.ChangeTarget);
            ucProjection.TargetTacked += new UserTarget(this.TargetTaked);
            ucProjection.SlewTarget += new UserTarget(this.SlewChartTarget);
            ucControlPad.KeyPressed += new ControlPadKeyPressed(this.ControlPadKeyPressed);
            ucControlPad.Command += new RENLALIOCommand(this.ProcessCommand);
            ucScopeTarget.UserTargetChanged += new TargetChanged(this.TargetChanged);
            ucScopeTarget.Command += new RENLALIOCommand(this.ProcessCommand);
            ucData.Command += new RENLALIOCommand(this.ProcessCommand);

            status = new RENLALIONetworking.RENLALIOCurrentStatus();

            ucData.status = status;
            devicesInfo = new RENLALIONetworking.EAQDevicesInfo();
            ucCamStats.devicesInfo = devicesInfo;

            guiderCamExpTime.TextChanged += new EventHandler(GuiderCamExpTime_TextChanged);

            // The form starts collapsed to the width of the left panel;
            // process_OnWindowStateSWitched widens it when a block is extended.
            mainTabControl.Visible = false;
            splitter1.Visible = false;
            this.Width = pnMainLeft.Width;

            // Setting Parent to null takes a page out of the tab control, so no page is shown
            // until a process block puts its own page back.
            tabTelescope.Parent = null;
            tabMainCam.Parent = null;
            tabGuideCam.Parent = null;
            tabPlanner.Parent = null;
            tabPModel.Parent = null;

            // Flat buttons with a fixed item size of height 1 hide the tab headers, so pages can
            // only be switched through the process blocks.
            mainTabControl.Appearance = TabAppearance.FlatButtons;
            mainTabControl.ItemSize = new Size(0, 1);
            mainTabControl.SizeMode = TabSizeMode.Fixed;

            guiderPic.UserImageClick += new EQAlign.controls.UserImgClick(this.UserPickStar);
            guiderPic.UserSubFrameTacked += new EQAlign.controls.SubFrameTacked(this.GuiderSubFrameTacked);

            mainPic.UserSubFrameTacked += new EQAlign.controls.SubFrameTacked(this.MainSubFrameTacked);

            SetUILanguage();

            this.MouseWheel += new MouseEventHandler(this.MouseWheelZoom);

            // The chart's first target is a copy of the mount's current target coordinates.
            PStar ps = new PStar();
            ps.DateRA = process.Mount.Target.RightAscension;
            ps.DateDC = process.Mount.Target.Declination;

            projection = new RENLALIO.Projection.Projection();
            projection.ImageReadyEvent += new EventHandler(this.DSSImageReady);
            projection.ProcessMessage += new ProcessMessage(this.LogMessage);
            projection.BackgroundColor = dayskin.ProjectionBackground;
            projection.Observatory = process.RENLALIOOptions.observatoryLocation;
            projection.Database = process.RENLALIODataBase;
            projection.LoadSolarSys();
            projection.Target = ps;
            projection.SetUILanguage(process.Messages);

            // The current sun altitude picks the starting skin: for example, at 5 degrees, which
            // is below 10, the night skin is used; at 30 degrees the day skin is used.
            RENLALIO.Astronomy.Ephemerids.TPlanetData sunposition = projection.GetCurrentSun();
            skin = (sunposition.altitude < 10.0) ? nightskin : dayskin;

            skin.ApplySkin(this);
        }

        /// <summary>
        /// Places the window, prepares the user folder, restores switch states, starts the chart,
        /// the guiding graph, the pointing model and the Mayordomo service, then starts the timer.
        /// The first-run wizard opens only after all of that.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            this.Location = new Point(0, 0);

            // The busy flag stays set while the switches are restored, so the switch and layout
            // handlers return early and do not connect devices a second time.
            busy = true;

            path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\EQAlign\\";
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);

            // A switch is turned on only for a device the process object already holds; the
            // telescope also needs a driver type other than none.
            if (process.Mount != null && process.Mount.Driver != RENLALIO.Telescope.Interfaces.eDriverType.none) pbTelescope.SwitchState = true;
            if (process.MainCamera != null) pbMainCam.SwitchState = true;
            if (process.GuiderCamera != null) pbGuideCam.SwitchState = true;

            ucProjection.SkyChart = projection;
            ucProjection.Database = process.RENLALIODataBase;
            ucScopeTarget.Target = process.Mount.Target;
            // The chart target is read from the mount only when it is already connected.
            if (process.Mount != null && process.Mount.IsConnected) GetScopeTarget();

            ucProjection.Start();

            ucGMeassures.Measure = process.Samples;
            ucGMeassures.Pulses = process.GuidingPulses;
            ucGMeassures.Curvetype = UCGraph.graphType.realtime;
            ucGMeassures.ForceGraph = true;

            // Called with false before InitializePModel and before the server starts.
            SetResolution(false);

            InitializePModel();

            // The server gets the same process, devicesInfo and status objects the form uses, so
            // what it reports matches the panels.
            mayordomo = new Mayordomo();
            mayordomo.process = process;
            mayordomo.devicesInfo = this.devicesInfo;
            mayordomo.status = this.status;
            mayordomo.TCPMessage += new TcpMsgEventHandler(this.LogMessage);
            mayordomo.TCPCommand += new TcpCommand(this.TcpCommand);
            mayordomo.Start();

            // These delegates must exist before SynchCtx is captured and before any thread can
            // post through them; the timer starts only after both steps.
            showGuiderImage = new System.Threading.SendOrPostCallback(ShowGuiderImage);
            showInfo = new System.Threading.SendOrPostCallback(ShowInfo);
            serverCommand = new System.Threading.SendOrPostCallback(ServerCommand);
            setGuidingStatus = new System.Threading.SendOrPostCallback(ResetAutoguideStatus);
            SynchCtx = System.Threading.SynchronizationContext.Current;

            tmr = new System.Windows.Forms.Timer();
            tmr.Interval = 1000;
            tmr.Tick += new EventHandler(this.Tick);
            tmr.Start();

            busy = false;

            // Runs after busy is cleared, so the options dialog and its changes go through the
            // normal handlers.
            if (process.RENLALIOOptions.FirstTime) FirstTime();
        }

        /// <summary>
        /// First-run flow: shows the welcome text, then the options dialog. On OK it applies the
        /// chosen site and guider telescope, recomputes resolution, saves the options and restarts
        /// mayordomo.
        /// </summary>
        private void FirstTime()
        {
            ShowMessage("_ftw_welcometext2", MessageBoxIcon.Asterisk);
            frmOptions f = new frmOptions();
            f.OptionChanged += new EventHandler(this.OptionChanged); ;
            f.skin = skin;
            f.MPC = process.MPC;
            f.Options = process.RENLALIOOptions;
            f.messages = process.Messages;
            f.DataBase = process.RENLALIODataBase;
            f.SetUILanguage();
            f.SetOptions();
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                process.RENLALIOOptions.GetSiteByName(f.Site);
                process.RENLALIOOptions.SetGuiderScope(f.Telescope);
                SetResolution(false);
                process.RENLALIOOptions.SaveOptions();

                // Stop and then Start so the server is running again after the new options have
                // been saved.
                mayordomo.Stop();
                mayordomo.Start();

            }
        }

        /// <summary>
        /// Runs once per second. It refreshes device info, hour angle, status and date, follows the
        /// mount while it moves, and reports plate-solving progress.
        /// </summary>
        private void Tick(object sender, EventArgs e)
        {
            UpdateDevInfo();
            UpdateHourAngle();
            UpdateStatus();
            ucDatePanel.UpdateData();
            // The position is read from the mount and pushed to the target panel on every tick
            // only while a pad button is held or a goto is in progress.
            if (pad_button_pressed || scope_slewing)
            {
                double ra = 0, dc = 0, alt = 0, side = 0, lha = 0;
                DateTime lst = DateTime.Now;
                DateTime tmer = DateTime.Now;

                process.Mount.GetScopeInfo(ref ra, ref dc, ref lst, ref lha, ref alt, ref side);
                process.CurrentCorrdinates.RightAscension = ra;
                process.CurrentCorrdinates.Declination = dc;
                this.TargetChanged(process.CurrentCorrdinates);

                // A goto counts as finished when both axes are within 0.01 of the stored target.
                // For example, a target RA of 5.500 and a read RA of 5.495 differ by 0.005, so
                // slewing stops if Dec is also that close.
                if (Math.Abs(ra - process.CurrentTarget.RightAscension) < 0.01 && Math.Abs(dc - process.CurrentTarget.Declination) < 0.01)
                {
                    scope_slewing = false;
                }
            }

            if (solving_plate)
            {
                string message = process.AstrometryMessage;
                // While astrometry is still running the raw message is not shown here; the message
                // with coordinates below is written in both cases.
                if (process.Status != StatusEnum.ProcessingAstrometry)
                {
                    TLog.Text = message;
                }

                // Any exception in this block is discarded, so a solve that is not ready yet just
                // leaves the log as it is until the next tick.
                try
                {
                    message = message + "\r\nRA: " + Hours.ToString(process.Astrometry.Centre.RightAscension) + "\r\nDC: " + Grades.ToString(process.Astrometry.Centre.Declination);
                    TLog.Text = message;
                    TimeSpan t = System.DateTime.Now.Subtract(process.TimeInitAstometrySolving);
                    message = message + "Computing time: " + t.TotalSeconds.ToString("F0");
                    if (process.Astrometry.trans.nm > 0)
                        message = message + "Matched stars in last iteration: " + process.Astrometry.trans.nm.ToString();

                    // The mount target follows the solved field centre on every tick, and
                    // NotifySolvedCoordinates then reports it.
                    process.Mount.Target.RightAscension = process.Astrometry.Centre.RightAscension;
                    process.Mount.Target.Declination = process.Astrometry.Centre.Declination;

                    NotifySolvedCoordinates();
                }
                catch { }
            }
        }

        /// <summary>
        /// Single handler for commands from the control pad, the target panel and the data panel.
        /// Goto and Sync read the target panel, and the guide-rate command reads its rate code from
        /// args[0].
        /// </summary>
        public void ProcessCommand(object sender, renlalioCommand command, object[] args)
        {
            switch (command)
            {
                case renlalioCommand.Goto:
                    // Goto casts the sender to UCScopeTarget, so it must be raised by a target
                    // panel.
                    process.Mount.Target.RightAscension = ((UCScopeTarget)sender).Target.RightAscension;
                    process.Mount.Target.Declination = ((UCScopeTarget)sender).Target.Declination;
                    process.UsePointingModel = chkUsePointingModel.Checked;
                    // The mount goes where the pointing model says the sky position lies for it.
                    if (process.UsePointingModel) process.CurrentPModel.CorrectCoordinates(process.Mount.Target, DateTime.UtcNow);

                    // The coordinates are kept as the reference for the arrival check in Tick only
                    // when GoTo reports success; only then does polling start.
                    if (process.Mount.GoTo())
                    {
                        process.CurrentTarget.RightAscension = process.Mount.Target.RightAscension;
                        process.CurrentTarget.Declination = process.Mount.Target.Declination;
                        scope_slewing = true;
                    }
                    break;
                case renlalioCommand.GetScopeCoord:
                    GetScopeTarget();
                    break;
                case renlalioCommand.Halt:
                    // Both flags are cleared, so Tick stops polling the mount after the abort.
                    pad_button_pressed = false;
                    scope_slewing = false;
                    process.Mount.AbortSlew();
                    break;
                case renlalioCommand.Sync:
                    // As the goto: the mount syncs on the coordinates of the target panel.
                    process.Mount.Target.RightAscension = ucScopeTarget.Target.RightAscension;
                    process.Mount.Target.Declination = ucScopeTarget.Target.Declination;
                    process.Mount.Sync();
                    break;
                // The device that gets the rate is chosen in this order: the mount if connected,
                // then a connected guider, then the simulator camera. If none of them applies, the
                // command does nothing.
                case renlalioCommand.SetGuideRate:
                    RENLALIO.Telescope.Interfaces.GuiderInterface device;

                    if (process.Mount.IsConnected)
                        device = process.Mount;
                    else if (process.Guider != null && process.Guider.IsConnected)
                        device = process.Guider;
                    else if (process.GuiderCamera != null && process.GuiderCamera.Description == RENLALIO_SIM_CAM)
                        device = process.GuiderCamera;
                    else
                        break;

                    // Rate codes are 0 Half, 1 Sidereal, 2 Max and 3 Center; any other value
                    // leaves the default of Half.
                    int cmd = (int)args[0];
                    RENLALIO.Telescope.Interfaces.eMoveRate rate = RENLALIO.Telescope.Interfaces.eMoveRate.Half;

                    switch (cmd)
                    {
                        case 0:
                            rate = RENLALIO.Telescope.Interfaces.eMoveRate.Half;
                            break;
                        case 1:
                            rate = RENLALIO.Telescope.Interfaces.eMoveRate.Sidereal;
                            break;
                        case 2:
                            rate = RENLALIO.Telescope.Interfaces.eMoveRate.Max;
                            break;
                        case 3:
                            rate = RENLALIO.Telescope.Interfaces.eMoveRate.Center;
                            break;
                    }
                    device.SetGuideRates(rate);

                    // The simulator camera always gets the rate as well, so it can receive it
                    // twice when it was also the chosen device.
                    if (process.GuiderCamera != null && process.GuiderCamera.Description == RENLALIO_SIM_CAM)
                    {
                        process.GuiderCamera.SetGuideRates(rate);
                    }
                    break;
                case renlalioCommand.ResetRMS:
                    process.GuidingRMS.Reset();
                    break;
                case renlalioCommand.InitAutoguide:
                    Autoguide();
                    break;
                case renlalioCommand.InitAutoguideCalibration:
                    Calibrate(false);
                    break;
            }
        }

        /// <summary>
        /// Closing the form runs the shutdown of the server and devices.
        /// </summary>
        private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            RENLALIOEnd();
        }

        /// <summary>
        /// Stops the server before disposing the process object, then disposes the form.
        /// </summary>
        private void RENLALIOEnd()
        {
            LogMessage("Disconnect all...", true);

            mayordomo.Stop();
            process.Dispose();

            this.Dispose();
        }

        /// <summary>
        /// Runs when a process block's switch changes. Turning a device on connects it or asks the
        /// user to choose one; turning it off frees it. The busy flag and the paso counter make it
        /// ignore changes made by code.
        /// </summary>
        private void process_OnActiveProcessSWitched(EQAlign.Controls.UCProcessBlock sender, bool value)
        {
            if (busy) return;

            // Takes one pending skip: for example, after paso = 1 and a switch reset, this call
            // decrements paso to 0 and returns.
            if (paso > 0)
            {
                paso--;
                return;
            }

            bool active = sender.SwitchState;

            switch (sender.Name)
            {
                case "pbTelescope":
                    if (active)
                    {
                        // With no mount driver chosen, the controller selection opens; otherwise a
                        // disconnected mount is only reconnected.
                        if (process.Mount == null || process.Mount.Driver == RENLALIO.Telescope.Interfaces.eDriverType.none)
                            SelectTelescopeController();
                        else if (!process.Mount.IsConnected)
                            process.Mount.Connect();
                        ucProjection.getImage(false);
                    }
                    else
                        process.FreeScope();
                    break;
                case "pbMainCam":
                    if (active)
                    {
                        if (process.MainCamera == null)
                        {
                            // The camera selection opens only when a main camera id is already
                            // stored in the options.
                            if (process.RENLALIOOptions.MainCameraId != "") SelectMainCam();
                        }
                        if (process.MainCamera != null)
                        {
                            // The form subscribes to main images before the first exposure starts,
                            // so the first frame is not missed.
                            process.ShowMainImage += new EventHandler(this.MainImageReady);
                            // The box value is scaled by 1000: 3 in the box gives an exposure time
                            // of 3000, and the exposure starts in disk readout mode.
                            process.MainCamera.ExposureTime = (double)mainCamExpTime.Value * 1000;
                            process.MainCamera.ExposureMode = RENLALIO.Camera.Interfaces.eCameraReadOutMode.Disk;
                            process.MainCamera.StartExposure(process.MainCamera.ExposureTime, true);
                        }
                        else
                        {
                            // No camera could be chosen, so the switch is set back off and the
                            // call that change causes is skipped.
                            paso = 1;
                            pbMainCam.SwitchState = false;
                        }
                    }
                    else
                    {
                        // Removing a new delegate for the same method and target removes the
                        // earlier subscription, because delegates compare equal by method and
                        // target.
                        process.ShowMainImage -= new EventHandler(this.MainImageReady);
                        process.FreeMainCamera();
                    }
                    break;

                case "pbGuideCam":
                    if (active)
                    {
                        if (process.GuiderCamera == null)
                        {
                            // The guider id from the options is tried first; the selection dialog
                            // opens only if that leaves no guider camera.
                            if (process.RENLALIOOptions.GuiderCameraId != "") process.SetGuiderCamera(process.RENLALIOOptions.GuiderCameraId);
                            if (process.GuiderCamera == null) SelectGuiderCam();
                        }

                        if (process.GuiderCamera != null)
                        {
                            process.ShowGuiderImage += new EventHandler(this.GuiderImageReady);
                            process.GuiderCamExpTime = (double)guiderCamExpTime.Value * 1000;
                            process.GuiderCamera.ExposureMode = RENLALIO.Camera.Interfaces.eCameraReadOutMode.Disk;
                            process.GuiderCamera.StartExposure(process.GuiderCamExpTime, true);
                        }
                        else
                        {
                            paso = 1;
                            pbGuideCam.SwitchState = false;
                        }
                    }
                    else
                    {
                        process.ShowGuiderImage -= new EventHandler(this.GuiderImageReady);
                        process.FreeGriderCamera();
                    }
                    break;
                case "pbAlign":
                    break;
                case "pbPModel":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows the tab page of the block that was extended and hides the others. The window
        /// widens by 900 pixels when a block is extended, so a 300-pixel left panel gives a
        /// 1200-pixel form; collapsing returns it to the left panel width.
        /// </summary>
        private void process_OnWindowStateSWitched(EQAlign.Controls.UCProcessBlock sender, bool extended)
        {
            if (busy) return;
            // Set for the whole relayout, so handlers that check busy, including this one, return
            // while block visibility is being changed.
            busy = true;

            this.SuspendLayout();

            // Only the block that raised the event keeps its process view open.
            if (sender != pbTelescope) pbTelescope.ProcessVisible = false;
            if (sender != pbMainCam) pbMainCam.ProcessVisible = false;
            if (sender != pbGuideCam) pbGuideCam.ProcessVisible = false;
            if (sender != pbPlanner) pbPlanner.ProcessVisible = false;
            if (sender != pbPModel) pbPModel.ProcessVisible = false;

            // Every page is detached first, so at most one page is in the tab control afterwards.
            tabTelescope.Parent = null;
            tabMainCam.Parent = null;
            tabGuideCam.Parent = null;
            tabPlanner.Parent = null;
            tabPModel.Parent = null;
            pnDate.Visible = false;

            this.Width = this.pnMainLeft.Width + (extended ? 900 : 0);

            switch (sender.Name)
            {
                case "pbTelescope":
                    if (extended)
                    {
                        // Extending the telescope block also redraws the chart image and shows the
                        // date panel.
                        ucProjection.getImage(false);
                        tabTelescope.Parent = mainTabControl;
                        pnDate.Visible = true;
                    }
                    break;
                case "pbMainCam":
                    if (extended)
                    {
                        tabMainCam.Parent = mainTabControl;
                    }
                    break;
                case "pbGuideCam":
                    if (extended)
                    {
                        tabGuideCam.Parent = mainTabControl;
                    }
                    break;
                case "pbPlanner":
                    if (extended) tabPlanner.Parent = mainTabControl;
                    break;
                case "pbPModel":
                    if (extended) tabPModel.Parent = mainTabControl;
                    break;
            }

            mainTabControl.Visible = extended;
            slideInfo.Visible = extended;
            // The info panel on the right needs both the viewinfo flag and an extended block.
            pnMainRight.Visible = (viewinfo && extended);

            this.ResumeLayout(true);

            // The tool tip is turned off and on again after the layout change.
            toolTip1.ShowAlways = true;
            toolTip1.Active = false;
            toolTip1.Active = true;

            busy = false;
        }

        /// <summary>
        /// Opens a setup window for the block's device. The mount form always opens; a camera form
        /// opens only when that camera exists, and the IsMainCamera flag tells it which camera to
        /// configure.
        /// </summary>
        private void process_OnSetupClick(EQAlign.Controls.UCProcessBlock sender, bool value)
        {
            Form f;

            switch (sender.Name)
            {
                case "pbTelescope":
                    f = GetMountConfigForm(true);
                    f.Show();
                    break;
                case "pbMainCam":
                    if (process.MainCamera != null)
                    {
                        f = GetCamConfigForm(true);
                        ((frmCamConfig)f).IsMainCamera = true;
                        ((frmCamConfig)f).process = process;
                        f.Show();
                        f.Activate();
                    }
                    break;
                case "pbGuideCam":
                    if (process.GuiderCamera != null)
                    {
                        f = GetCamConfigForm(true);
                        ((frmCamConfig)f).IsMainCamera = false;
                        ((frmCamConfig)f).process = process;
                        f.Show();
                        f.Activate();
                    }
                    break;
                case "pbAlign":
                    break;
                case "pbPModel":
                    break;
            }
        }

        /// <summary>
        /// The connect button always opens device selection for the block, whatever is connected at
        /// the time.
        /// </summary>
        private void process_OnConnectClick(EQAlign.Controls.UCProcessBlock sender, bool value)
        {
            switch (sender.Name)
            {
                case "pbTelescope":
                    SelectTelescopeController();
                    break;
                case "pbMainCam":
                    SelectMainCam();
                    break;
                case "pbGuideCam":
                    SelectGuiderCam();
                    break;
                case "pbAlign":
                    break;
                case "pbPModel":
                    break;
            }
            return;
        }

        /// <summary>
        /// Starts a window drag from the point inside the form where the button went down.
        /// </summary>
        private void MainForm_MouseDown(Object sender, MouseEventArgs e)
        {
            ui_moving = true;
            iPnt = new Point(e.X, e.Y);
        }

        /// <summary>
        /// Switches to the skin that is not active now, based on its type rather than on the switch
        /// value, and redraws the chart in the new colours.
        /// </summary>
        private void tswDayNight_CheckedChanged(object sender, EventArgs e)
        {
            skin = (skin is EQAlign.Skin.RENLALIONightSkin) ? dayskin : nightskin;
            skin.ApplySkin(this);
            ucProjection.getImage(false);
        }

        private void MainForm_MouseLeave(object sender, EventArgs e)
        {
            ui_moving = false;
        }

        private void MainForm_MouseUp(object sender, MouseEventArgs e)
        {
            ui_moving = false;
        }

        /// <summary>
        /// Moves the form by how far the mouse has moved from the point where it was pressed. For
        /// example, pressed at (10,10) and now at (15,12), the form moves 5 right and 2 down.
        /// Because e is relative to the form, which moves with it, iPnt does not need updating.
        /// </summary>
        private void MainForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (ui_moving) this.Location = new Point(this.Location.X + e.X - iPnt.X, this.Location.Y + e.Y - iPnt.Y);
        }

        /// <summary>
        /// Unsubscribes both image handlers before the devices are reset, then sets the switches to
        /// match the cameras that exist. Only connected cameras are subscribed again, and only the
        /// guider restarts an exposure, using the stored guider exposure time.
        /// </summary>
        private void cmdRefreshAll_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            LogMessage("Disconnect all", true);

            process.ShowGuiderImage -= new EventHandler(this.GuiderImageReady);
            process.ShowMainImage -= new EventHandler(this.MainImageReady);
            LogMessage("Reset");
            process.ResetDevices();
            pbMainCam.SwitchState = process.MainCamera != null;
            pbGuideCam.SwitchState = process.GuiderCamera != null;

            if (process.MainCamera != null && process.MainCamera.IsConnected)
            {
                process.ShowMainImage += new EventHandler(this.MainImageReady);
            }

            if (process.GuiderCamera != null && process.GuiderCamera.IsConnected)
            {
                process.ShowGuiderImage += new EventHandler(this.GuiderImageReady);
                process.GuiderCamera.ExposureMode = RENLALIO.Camera.Interfaces.eCameraReadOutMode.Disk;
                process.GuiderCamera.StartExposure(process.GuiderCamExpTime, true);
            }
            LogMessage("Reconnected");
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Opens the options dialog. On OK the server is stopped and started again; otherwise the
        /// UI language is set again on this form.
        /// </summary>
        private void cmdOptions_Click(object sender, EventArgs e)
        {
            frmOptions f = new frmOptions();
            f.OptionChanged += new EventHandler(this.OptionChanged); ;
            f.skin = skin;
            f.MPC = process.MPC;
            f.Options = process.RENLALIOOptions;
            f.messages = process.Messages;
            f.DataBase = process.RENLALIODataBase;
            f.SetUILanguage();
            f.SetOptions();
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                mayordomo.Stop();
                mayordomo.Start();
            }
            else
            {
                SetUILanguage();
            }
        }

        private void cmdExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Double-clicking the title label toggles between normal and maximised; a minimised window
        /// is left as it is.
        /// </summary>
        private void lEQAlign_DoubleClick(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Normal)
                this.WindowState = FormWindowState.Maximized;
            else if (this.WindowState == FormWindowState.Maximized)
                this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Only text that parses as a number is used, scaled by 1000, so 2.5 gives 2500. Nothing is
        /// stored when no guider camera exists.
        /// </summary>
        private void GuiderCamExpTime_TextChanged(object sender, EventArgs e)
        {
            if (process.GuiderCamera != null)
            {
                double d = 0;
                if (double.TryParse(guiderCamExpTime.Text, out d))
                {
                    process.GuiderCamExpTime = d * 1000;
                }
            }
        }

        /// <summary>
        /// Copies the value into the seconds and milliseconds boxes and into the camera. The busy
        /// guard stops handlers that test it, like this one, from re-entering while those boxes
        /// change.
        /// </summary>
        private void mainCamExpTime_ValueChanged(object sender, EventArgs e)
        {
            if (busy) return;
            busy = true;
            mainCamExpTimeMillis.Value = mainCamExpTimeSec.Value = mainCamExpTime.Value;
            if (process.MainCamera != null) process.MainCamera.ExposureTime = (double)mainCamExpTime.Value * 1000;
            busy = false;
        }

        /// <summary>
        /// Win32 call that returns the minimum and maximum positions of a window's scroll bar.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto)]
        private static extern bool GetScrollRange(IntPtr hWnd, int nBar, out int lpMinPos, out int lpMaxPos);
        /// <summary>
        /// Win32 call that sends a message to a window; this overload passes a POINT as lParam.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, uint wMsg, int wParam, POINT lParam);

    }
}
