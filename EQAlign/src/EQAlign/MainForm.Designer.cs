using EQAlign.Controls;
using EQAlign.controls;
using System.Windows.Forms;
using EQAlign.Controls.ScopeControls;
using CustomScrollBar;
using JCS;

namespace EQAlign
{
    partial class MainForm
    {
        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            RENLALIO.Astronomy.EquatorialCoords equatorialCoords1 = new RENLALIO.Astronomy.EquatorialCoords();
            RENLALIO.Astronomy.ObservatoryLocation observatoryLocation1 = new RENLALIO.Astronomy.ObservatoryLocation();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.imglstDay2 = new System.Windows.Forms.ImageList(this.components);
            this.imglstDay1 = new System.Windows.Forms.ImageList(this.components);
            this.pnMainLeft = new System.Windows.Forms.Panel();
            this.pnTcontrols = new System.Windows.Forms.Panel();
            this.panel15 = new System.Windows.Forms.Panel();
            this.TLog = new System.Windows.Forms.RichTextBox();
            this.TLogVScroll = new CustomScrollBar.ScrollBarEx();
            this.panel12 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.ucDatePanel = new EQAlign.Controls.UCDate();
            this.panel11 = new System.Windows.Forms.Panel();
            this.panel17 = new System.Windows.Forms.Panel();
            this.ucControlPad = new EQAlign.Controls.ScopeControls.UControlPad();
            this.panel10 = new System.Windows.Forms.Panel();
            this.pnProcess = new System.Windows.Forms.Panel();
            this.pbPlanner = new EQAlign.Controls.UCProcessBlock();
            this.pbPModel = new EQAlign.Controls.UCProcessBlock();
            this.pbGuideCam = new EQAlign.Controls.UCProcessBlock();
            this.pbMainCam = new EQAlign.Controls.UCProcessBlock();
            this.pbTelescope = new EQAlign.Controls.UCProcessBlock();
            this.pnMainButtons = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tswDayNight = new JCS.ToggleSwitch();
            this.pndown1 = new System.Windows.Forms.Panel();
            this.cmdExit = new System.Windows.Forms.Button();
            this.cmdOptions = new System.Windows.Forms.Button();
            this.cmdRefreshAll = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cmdMinimize = new System.Windows.Forms.Button();
            this.pnHeather = new System.Windows.Forms.Panel();
            this.lEQAlign = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.chkCurrentTime = new System.Windows.Forms.CheckBox();
            this.TDateObs = new System.Windows.Forms.DateTimePicker();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.mainTabControl = new System.Windows.Forms.TabControl();
            this.tabTelescope = new System.Windows.Forms.TabPage();
            this.ucProjection = new EQAlign.Controls.UCProjection();
            this.pntooltelescope = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel16 = new System.Windows.Forms.Panel();
            this.cbSearch = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cmdSolve = new System.Windows.Forms.Button();
            this.cmdDSO = new System.Windows.Forms.Button();
            this.panel9 = new System.Windows.Forms.Panel();
            this.cmdPZoomIn = new System.Windows.Forms.Button();
            this.cmdPZoomOut = new System.Windows.Forms.Button();
            this.cmdPResetZoom = new System.Windows.Forms.Button();
            this.ucScopeTarget = new EQAlign.Controls.ScopeControls.UCScopeTarget();
            this.tabMainCam = new System.Windows.Forms.TabPage();
            this.mainPic = new EQAlign.controls.UCImageContainer();
            this.pntoolmaincam = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.cmdLoadImage = new System.Windows.Forms.Button();
            this.cmdMainShoot = new System.Windows.Forms.Button();
            this.cmdMainLoop = new System.Windows.Forms.Button();
            this.panel6 = new System.Windows.Forms.Panel();
            this.cmdMainZoomIn = new System.Windows.Forms.Button();
            this.cmdMainZoomOut = new System.Windows.Forms.Button();
            this.cmdMainResetZoom = new System.Windows.Forms.Button();
            this.cmdMainResetCrop = new System.Windows.Forms.Button();
            this.grMainExp = new System.Windows.Forms.GroupBox();
            this.mainCamExpTimeMillis = new System.Windows.Forms.NumericUpDown();
            this.mainCamExpTimeSec = new System.Windows.Forms.NumericUpDown();
            this.mainCamExpTime = new System.Windows.Forms.NumericUpDown();
            this.tabGuideCam = new System.Windows.Forms.TabPage();
            this.guiderPic = new EQAlign.controls.UCImageContainer();
            this.pntoolguidecam = new System.Windows.Forms.Panel();
            this.cmdCalibAngle = new System.Windows.Forms.Button();
            this.cmdAlign = new System.Windows.Forms.Button();
            this.cmdAutoguide = new System.Windows.Forms.Button();
            this.panel13 = new System.Windows.Forms.Panel();
            this.cmdRejilla = new System.Windows.Forms.Button();
            this.cmdZoomIn = new System.Windows.Forms.Button();
            this.cmdZoomOut = new System.Windows.Forms.Button();
            this.cmdResetZoom = new System.Windows.Forms.Button();
            this.cmdResetCrop = new System.Windows.Forms.Button();
            this.grGuideExp = new System.Windows.Forms.GroupBox();
            this.guiderCamExpTimeMillis = new System.Windows.Forms.NumericUpDown();
            this.guiderCamExpTimeDs = new System.Windows.Forms.NumericUpDown();
            this.guiderCamExpTime = new System.Windows.Forms.NumericUpDown();
            this.tabPModel = new System.Windows.Forms.TabPage();
            this.gAlignment = new System.Windows.Forms.GroupBox();
            this.gridAlignmentPoints = new System.Windows.Forms.DataGridView();
            this.colUse = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colScopeRA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colScopeDec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSolvedRA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSolvedDec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colError = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colErrorDC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel5 = new System.Windows.Forms.Panel();
            this.TZoom = new System.Windows.Forms.NumericUpDown();
            this.picFitHist = new System.Windows.Forms.PictureBox();
            this.picModel = new System.Windows.Forms.PictureBox();
            this.gTerms = new System.Windows.Forms.GroupBox();
            this.TFO = new System.Windows.Forms.NumericUpDown();
            this.TDAF = new System.Windows.Forms.NumericUpDown();
            this.TNP = new System.Windows.Forms.NumericUpDown();
            this.TC = new System.Windows.Forms.NumericUpDown();
            this.TTF = new System.Windows.Forms.NumericUpDown();
            this.TPAA = new System.Windows.Forms.NumericUpDown();
            this.TPAE = new System.Windows.Forms.NumericUpDown();
            this.TZPDec = new System.Windows.Forms.NumericUpDown();
            this.TZPHa = new System.Windows.Forms.NumericUpDown();
            this.chkForkMount = new System.Windows.Forms.CheckBox();
            this.lDecAxisFlexure = new System.Windows.Forms.Label();
            this.lNonPerp = new System.Windows.Forms.Label();
            this.lCollimation = new System.Windows.Forms.Label();
            this.lTubeFlexure = new System.Windows.Forms.Label();
            this.lPAAzimuth = new System.Windows.Forms.Label();
            this.lPAElevation = new System.Windows.Forms.Label();
            this.lZeroPDec = new System.Windows.Forms.Label();
            this.lZeroPHA = new System.Windows.Forms.Label();
            this.pntoolpmodel = new System.Windows.Forms.Panel();
            this.gMountSide = new System.Windows.Forms.GroupBox();
            this.optPWest = new System.Windows.Forms.RadioButton();
            this.optPEast = new System.Windows.Forms.RadioButton();
            this.chkSolveOnly = new System.Windows.Forms.CheckBox();
            this.chkUsePointingModel = new System.Windows.Forms.CheckBox();
            this.trkStarThreshold = new System.Windows.Forms.TrackBar();
            this.lStarThreshold = new System.Windows.Forms.Label();
            this.tabPlanner = new System.Windows.Forms.TabPage();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnMainRight = new System.Windows.Forms.Panel();
            this.panel14 = new System.Windows.Forms.Panel();
            this.txtMessages = new System.Windows.Forms.RichTextBox();
            this.txtMessagesVScroll = new CustomScrollBar.ScrollBarEx();
            this.splitter4 = new System.Windows.Forms.Splitter();
            this.pnDate = new System.Windows.Forms.Panel();
            this.ucGMeassures = new EQAlign.Controls.UCGraph();
            this.pnTopRight = new System.Windows.Forms.Panel();
            this.lProperties = new System.Windows.Forms.Label();
            this.ucData = new RENLALIO.Controls.UCDriftPanel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.ucCamStats = new EQAlign.Controls.UCCameraStats();
            this.slideInfo = new System.Windows.Forms.PictureBox();
            this.pnMainLeft.SuspendLayout();
            this.pnTcontrols.SuspendLayout();
            this.panel15.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel11.SuspendLayout();
            this.pnProcess.SuspendLayout();
            this.pnMainButtons.SuspendLayout();
            this.panel4.SuspendLayout();
            this.pnHeather.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.tabTelescope.SuspendLayout();
            this.pntooltelescope.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel16.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabMainCam.SuspendLayout();
            this.pntoolmaincam.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel7.SuspendLayout();
            this.grMainExp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainCamExpTimeMillis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainCamExpTimeSec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainCamExpTime)).BeginInit();
            this.tabGuideCam.SuspendLayout();
            this.pntoolguidecam.SuspendLayout();
            this.grGuideExp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.guiderCamExpTimeMillis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.guiderCamExpTimeDs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.guiderCamExpTime)).BeginInit();
            this.tabPModel.SuspendLayout();
            this.gAlignment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAlignmentPoints)).BeginInit();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFitHist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picModel)).BeginInit();
            this.gTerms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TFO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TDAF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TNP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TTF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TPAA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TPAE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TZPDec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TZPHa)).BeginInit();
            this.pntoolpmodel.SuspendLayout();
            this.gMountSide.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkStarThreshold)).BeginInit();
            this.tabPlanner.SuspendLayout();
            this.pnMainRight.SuspendLayout();
            this.panel14.SuspendLayout();
            this.pnDate.SuspendLayout();
            this.pnTopRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.slideInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // imglstDay2
            // 
            this.imglstDay2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstDay2.ImageStream")));
            this.imglstDay2.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstDay2.Images.SetKeyName(0, "ic_autorenew_black_36dp.png");
            this.imglstDay2.Images.SetKeyName(1, "ic_settings_black.png");
            this.imglstDay2.Images.SetKeyName(2, "ic_power_black.png");
            this.imglstDay2.Images.SetKeyName(3, "ic_autorenew_black.png");
            this.imglstDay2.Images.SetKeyName(4, "ic_camera_alt_black.png");
            this.imglstDay2.Images.SetKeyName(5, "ic_loop_shoot_black.png");
            this.imglstDay2.Images.SetKeyName(6, "ic_angle2_black.png");
            this.imglstDay2.Images.SetKeyName(7, "ic_calib_pulse_black.png");
            this.imglstDay2.Images.SetKeyName(8, "ic_guide_black.png");
            this.imglstDay2.Images.SetKeyName(9, "ic_axis_black.png");
            this.imglstDay2.Images.SetKeyName(10, "ic_zoom_in_black.png");
            this.imglstDay2.Images.SetKeyName(11, "ic_zoom_out_black.png");
            this.imglstDay2.Images.SetKeyName(12, "ic_zoom_out_map_black.png");
            this.imglstDay2.Images.SetKeyName(13, "ic_crop_free_black.png");
            this.imglstDay2.Images.SetKeyName(14, "ic_filter_wheel_black.png");
            this.imglstDay2.Images.SetKeyName(15, "ic_save_black.png");
            this.imglstDay2.Images.SetKeyName(16, "ic_align_black.png");
            this.imglstDay2.Images.SetKeyName(17, "ic_close_black_36dp.png");
            this.imglstDay2.Images.SetKeyName(18, "ic_dso_black.png");
            this.imglstDay2.Images.SetKeyName(19, "ic_open_FIT_black.png");
            // 
            // imglstDay1
            // 
            this.imglstDay1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstDay1.ImageStream")));
            this.imglstDay1.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstDay1.Images.SetKeyName(0, "ArrowLeft2.png");
            this.imglstDay1.Images.SetKeyName(1, "back-icon.png");
            // 
            // pnMainLeft
            // 
            this.pnMainLeft.BackColor = System.Drawing.Color.Transparent;
            this.pnMainLeft.Controls.Add(this.pnTcontrols);
            this.pnMainLeft.Controls.Add(this.panel10);
            this.pnMainLeft.Controls.Add(this.pnProcess);
            this.pnMainLeft.Controls.Add(this.pnMainButtons);
            this.pnMainLeft.Controls.Add(this.pnHeather);
            this.pnMainLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnMainLeft.Location = new System.Drawing.Point(0, 0);
            this.pnMainLeft.Margin = new System.Windows.Forms.Padding(0);
            this.pnMainLeft.Name = "pnMainLeft";
            this.pnMainLeft.Size = new System.Drawing.Size(259, 673);
            this.pnMainLeft.TabIndex = 3;
            // 
            // pnTcontrols
            // 
            this.pnTcontrols.Controls.Add(this.panel15);
            this.pnTcontrols.Controls.Add(this.panel12);
            this.pnTcontrols.Controls.Add(this.ucDatePanel);
            this.pnTcontrols.Controls.Add(this.panel11);
            this.pnTcontrols.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnTcontrols.Location = new System.Drawing.Point(0, 398);
            this.pnTcontrols.Name = "pnTcontrols";
            this.pnTcontrols.Size = new System.Drawing.Size(259, 275);
            this.pnTcontrols.TabIndex = 5;
            this.pnTcontrols.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.pnTcontrols.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.pnTcontrols.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.pnTcontrols.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // panel15
            // 
            this.panel15.Controls.Add(this.TLog);
            this.panel15.Controls.Add(this.TLogVScroll);
            this.panel15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel15.Location = new System.Drawing.Point(0, 139);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(259, 67);
            this.panel15.TabIndex = 165;
            // 
            // TLog
            // 
            this.TLog.BackColor = System.Drawing.Color.Black;
            this.TLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TLog.ForeColor = System.Drawing.Color.AntiqueWhite;
            this.TLog.Location = new System.Drawing.Point(0, 0);
            this.TLog.Name = "TLog";
            this.TLog.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.TLog.Size = new System.Drawing.Size(240, 67);
            this.TLog.TabIndex = 164;
            this.TLog.Tag = "block";
            this.TLog.Text = "";
            this.TLog.TextChanged += new System.EventHandler(this.TLog_TextChanged);
            // 
            // TLogVScroll
            // 
            this.TLogVScroll.BorderColor = System.Drawing.Color.Black;
            this.TLogVScroll.Dock = System.Windows.Forms.DockStyle.Right;
            this.TLogVScroll.Location = new System.Drawing.Point(240, 0);
            this.TLogVScroll.Name = "TLogVScroll";
            this.TLogVScroll.Size = new System.Drawing.Size(19, 67);
            this.TLogVScroll.TabIndex = 163;
            this.TLogVScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.TLogVScroll_Scroll);
            // 
            // panel12
            // 
            this.panel12.BackColor = System.Drawing.Color.DimGray;
            this.panel12.Controls.Add(this.label1);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel12.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.panel12.Location = new System.Drawing.Point(0, 120);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(259, 19);
            this.panel12.TabIndex = 164;
            this.panel12.Tag = "heather";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(25, 13);
            this.label1.TabIndex = 0;
            this.label1.Tag = "heather";
            this.label1.Text = "Log";
            // 
            // ucDatePanel
            // 
            this.ucDatePanel.BackColor = System.Drawing.Color.Black;
            this.ucDatePanel.ChartDate = new System.DateTime(0L);
            this.ucDatePanel.Diferido = false;
            this.ucDatePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucDatePanel.Location = new System.Drawing.Point(0, 206);
            this.ucDatePanel.Name = "ucDatePanel";
            this.ucDatePanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ucDatePanel.Size = new System.Drawing.Size(259, 69);
            this.ucDatePanel.TabIndex = 148;
            this.ucDatePanel.Tag = "block";
            this.ucDatePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.ucDatePanel.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.ucDatePanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.ucDatePanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.panel17);
            this.panel11.Controls.Add(this.ucControlPad);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel11.Location = new System.Drawing.Point(0, 0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(259, 120);
            this.panel11.TabIndex = 163;
            // 
            // panel17
            // 
            this.panel17.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel17.Location = new System.Drawing.Point(0, 99);
            this.panel17.Name = "panel17";
            this.panel17.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.panel17.Size = new System.Drawing.Size(259, 21);
            this.panel17.TabIndex = 163;
            // 
            // ucControlPad
            // 
            this.ucControlPad.BackColor = System.Drawing.SystemColors.Control;
            this.ucControlPad.iconPadDwn = null;
            this.ucControlPad.iconPadHalt = null;
            this.ucControlPad.iconPadLeft = null;
            this.ucControlPad.iconPadRight = null;
            this.ucControlPad.iconPadUp = null;
            this.ucControlPad.Location = new System.Drawing.Point(0, 5);
            this.ucControlPad.Name = "ucControlPad";
            this.ucControlPad.Size = new System.Drawing.Size(218, 88);
            this.ucControlPad.TabIndex = 148;
            // 
            // panel10
            // 
            this.panel10.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel10.Location = new System.Drawing.Point(0, 393);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(259, 5);
            this.panel10.TabIndex = 4;
            // 
            // pnProcess
            // 
            this.pnProcess.BackColor = System.Drawing.Color.Transparent;
            this.pnProcess.Controls.Add(this.pbPlanner);
            this.pnProcess.Controls.Add(this.pbPModel);
            this.pnProcess.Controls.Add(this.pbGuideCam);
            this.pnProcess.Controls.Add(this.pbMainCam);
            this.pnProcess.Controls.Add(this.pbTelescope);
            this.pnProcess.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnProcess.Location = new System.Drawing.Point(0, 110);
            this.pnProcess.Name = "pnProcess";
            this.pnProcess.Size = new System.Drawing.Size(259, 283);
            this.pnProcess.TabIndex = 3;
            this.pnProcess.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.pnProcess.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.pnProcess.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.pnProcess.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // pbPlanner
            // 
            this.pbPlanner.BackColor = System.Drawing.Color.Transparent;
            this.pbPlanner.ConnectButtonVisible = false;
            this.pbPlanner.ConnectToolTip = "Connect";
            this.pbPlanner.Description = "Planificador";
            this.pbPlanner.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbPlanner.Location = new System.Drawing.Point(0, 224);
            this.pbPlanner.Margin = new System.Windows.Forms.Padding(4);
            this.pbPlanner.Name = "pbPlanner";
            this.pbPlanner.ProcessOffImage = null;
            this.pbPlanner.ProcessOnImage = null;
            this.pbPlanner.ProcessVisible = false;
            this.pbPlanner.SetupButtonVisible = false;
            this.pbPlanner.SetupToolTip = "Setup";
            this.pbPlanner.Size = new System.Drawing.Size(259, 56);
            this.pbPlanner.SwitchState = false;
            this.pbPlanner.TabIndex = 3;
            this.pbPlanner.TextForeColor = System.Drawing.Color.DimGray;
            this.pbPlanner.TonggleVisible = false;
            this.pbPlanner.Visible = false;
            this.pbPlanner.OnActiveProcessSWitched += new EQAlign.Controls.ProccessBlockEvent(this.process_OnActiveProcessSWitched);
            this.pbPlanner.OnWindowStateSWitched += new EQAlign.Controls.ProccessBlockEvent(this.process_OnWindowStateSWitched);
            this.pbPlanner.OnSetupClick += new EQAlign.Controls.ProccessBlockEvent(this.process_OnSetupClick);
            this.pbPlanner.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.pbPlanner.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.pbPlanner.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.pbPlanner.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // pbPModel
            // 
            this.pbPModel.BackColor = System.Drawing.Color.Transparent;
            this.pbPModel.ConnectButtonVisible = false;
            this.pbPModel.ConnectToolTip = "Connect";
            this.pbPModel.Description = "Modelo de apuntado";
            this.pbPModel.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbPModel.Location = new System.Drawing.Point(0, 168);
            this.pbPModel.Margin = new System.Windows.Forms.Padding(4);
            this.pbPModel.Name = "pbPModel";
            this.pbPModel.ProcessOffImage = null;
            this.pbPModel.ProcessOnImage = null;
            this.pbPModel.ProcessVisible = false;
            this.pbPModel.SetupButtonVisible = false;
            this.pbPModel.SetupToolTip = "Setup";
            this.pbPModel.Size = new System.Drawing.Size(259, 56);
            this.pbPModel.SwitchState = false;
            this.pbPModel.TabIndex = 4;
            this.pbPModel.TextForeColor = System.Drawing.Color.DimGray;
            this.pbPModel.TonggleVisible = false;
            this.pbPModel.OnActiveProcessSWitched += new EQAlign.Controls.ProccessBlockEvent(this.process_OnActiveProcessSWitched);
            this.pbPModel.OnWindowStateSWitched += new EQAlign.Controls.ProccessBlockEvent(this.process_OnWindowStateSWitched);
            this.pbPModel.OnSetupClick += new EQAlign.Controls.ProccessBlockEvent(this.process_OnSetupClick);
            this.pbPModel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.pbPModel.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.pbPModel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.pbPModel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // pbGuideCam
            // 
            this.pbGuideCam.BackColor = System.Drawing.Color.Transparent;
            this.pbGuideCam.ConnectButtonVisible = true;
            this.pbGuideCam.ConnectToolTip = "Connect";
            this.pbGuideCam.Description = "Cámara guía";
            this.pbGuideCam.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbGuideCam.Location = new System.Drawing.Point(0, 112);
            this.pbGuideCam.Margin = new System.Windows.Forms.Padding(4);
            this.pbGuideCam.Name = "pbGuideCam";
            this.pbGuideCam.ProcessOffImage = null;
            this.pbGuideCam.ProcessOnImage = null;
            this.pbGuideCam.ProcessVisible = false;
            this.pbGuideCam.SetupButtonVisible = true;
            this.pbGuideCam.SetupToolTip = "Setup";
            this.pbGuideCam.Size = new System.Drawing.Size(259, 56);
            this.pbGuideCam.SwitchState = false;
            this.pbGuideCam.TabIndex = 2;
            this.pbGuideCam.TextForeColor = System.Drawing.Color.DimGray;
            this.pbGuideCam.TonggleVisible = true;
            this.pbGuideCam.OnActiveProcessSWitched += new EQAlign.Controls.ProccessBlockEvent(this.process_OnActiveProcessSWitched);
            this.pbGuideCam.OnWindowStateSWitched += new EQAlign.Controls.ProccessBlockEvent(this.process_OnWindowStateSWitched);
            this.pbGuideCam.OnConnectClick += new EQAlign.Controls.ProccessBlockEvent(this.process_OnConnectClick);
            this.pbGuideCam.OnSetupClick += new EQAlign.Controls.ProccessBlockEvent(this.process_OnSetupClick);
            this.pbGuideCam.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.pbGuideCam.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.pbGuideCam.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.pbGuideCam.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // pbMainCam
            // 
            this.pbMainCam.BackColor = System.Drawing.Color.Transparent;
            this.pbMainCam.ConnectButtonVisible = true;
            this.pbMainCam.ConnectToolTip = "Connect";
            this.pbMainCam.Description = "Cámara principal";
            this.pbMainCam.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbMainCam.Location = new System.Drawing.Point(0, 56);
            this.pbMainCam.Margin = new System.Windows.Forms.Padding(4);
            this.pbMainCam.Name = "pbMainCam";
            this.pbMainCam.ProcessOffImage = null;
            this.pbMainCam.ProcessOnImage = null;
            this.pbMainCam.ProcessVisible = false;
            this.pbMainCam.SetupButtonVisible = true;
            this.pbMainCam.SetupToolTip = "Setup";
            this.pbMainCam.Size = new System.Drawing.Size(259, 56);
            this.pbMainCam.SwitchState = false;
            this.pbMainCam.TabIndex = 1;
            this.pbMainCam.TextForeColor = System.Drawing.Color.DimGray;
            this.pbMainCam.TonggleVisible = true;
            this.pbMainCam.OnActiveProcessSWitched += new EQAlign.Controls.ProccessBlockEvent(this.process_OnActiveProcessSWitched);
            this.pbMainCam.OnWindowStateSWitched += new EQAlign.Controls.ProccessBlockEvent(this.process_OnWindowStateSWitched);
            this.pbMainCam.OnConnectClick += new EQAlign.Controls.ProccessBlockEvent(this.process_OnConnectClick);
            this.pbMainCam.OnSetupClick += new EQAlign.Controls.ProccessBlockEvent(this.process_OnSetupClick);
            this.pbMainCam.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.pbMainCam.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.pbMainCam.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.pbMainCam.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // pbTelescope
            // 
            this.pbTelescope.BackColor = System.Drawing.Color.Transparent;
            this.pbTelescope.ConnectButtonVisible = true;
            this.pbTelescope.ConnectToolTip = "Connect";
            this.pbTelescope.Description = "Telescopio";
            this.pbTelescope.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbTelescope.Location = new System.Drawing.Point(0, 0);
            this.pbTelescope.Margin = new System.Windows.Forms.Padding(4);
            this.pbTelescope.Name = "pbTelescope";
            this.pbTelescope.ProcessOffImage = null;
            this.pbTelescope.ProcessOnImage = null;
            this.pbTelescope.ProcessVisible = false;
            this.pbTelescope.SetupButtonVisible = true;
            this.pbTelescope.SetupToolTip = "Setup";
            this.pbTelescope.Size = new System.Drawing.Size(259, 56);
            this.pbTelescope.SwitchState = false;
            this.pbTelescope.TabIndex = 0;
            this.pbTelescope.TextForeColor = System.Drawing.Color.DimGray;
            this.pbTelescope.TonggleVisible = true;
            this.pbTelescope.OnActiveProcessSWitched += new EQAlign.Controls.ProccessBlockEvent(this.process_OnActiveProcessSWitched);
            this.pbTelescope.OnWindowStateSWitched += new EQAlign.Controls.ProccessBlockEvent(this.process_OnWindowStateSWitched);
            this.pbTelescope.OnConnectClick += new EQAlign.Controls.ProccessBlockEvent(this.process_OnConnectClick);
            this.pbTelescope.OnSetupClick += new EQAlign.Controls.ProccessBlockEvent(this.process_OnSetupClick);
            this.pbTelescope.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.pbTelescope.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.pbTelescope.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.pbTelescope.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // pnMainButtons
            // 
            this.pnMainButtons.BackColor = System.Drawing.Color.White;
            this.pnMainButtons.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnMainButtons.Controls.Add(this.panel4);
            this.pnMainButtons.Controls.Add(this.cmdExit);
            this.pnMainButtons.Controls.Add(this.cmdOptions);
            this.pnMainButtons.Controls.Add(this.cmdRefreshAll);
            this.pnMainButtons.Controls.Add(this.panel3);
            this.pnMainButtons.Controls.Add(this.cmdMinimize);
            this.pnMainButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnMainButtons.ForeColor = System.Drawing.Color.Transparent;
            this.pnMainButtons.Location = new System.Drawing.Point(0, 60);
            this.pnMainButtons.Name = "pnMainButtons";
            this.pnMainButtons.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.pnMainButtons.Size = new System.Drawing.Size(259, 50);
            this.pnMainButtons.TabIndex = 2;
            this.pnMainButtons.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.pnMainButtons.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.pnMainButtons.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.pnMainButtons.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.tswDayNight);
            this.panel4.Controls.Add(this.pndown1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(215, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(2);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(37, 48);
            this.panel4.TabIndex = 5;
            // 
            // tswDayNight
            // 
            this.tswDayNight.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tswDayNight.Location = new System.Drawing.Point(0, 18);
            this.tswDayNight.Margin = new System.Windows.Forms.Padding(2);
            this.tswDayNight.Name = "tswDayNight";
            this.tswDayNight.OffFont = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tswDayNight.OnFont = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tswDayNight.Size = new System.Drawing.Size(37, 15);
            this.tswDayNight.Style = JCS.ToggleSwitch.ToggleSwitchStyle.IOS5;
            this.tswDayNight.TabIndex = 0;
            this.tswDayNight.CheckedChanged += new JCS.ToggleSwitch.CheckedChangedDelegate(this.tswDayNight_CheckedChanged);
            // 
            // pndown1
            // 
            this.pndown1.BackColor = System.Drawing.Color.White;
            this.pndown1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pndown1.Location = new System.Drawing.Point(0, 33);
            this.pndown1.Margin = new System.Windows.Forms.Padding(2);
            this.pndown1.Name = "pndown1";
            this.pndown1.Size = new System.Drawing.Size(37, 15);
            this.pndown1.TabIndex = 1;
            // 
            // cmdExit
            // 
            this.cmdExit.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmdExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdExit.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdExit.ImageIndex = 2;
            this.cmdExit.Location = new System.Drawing.Point(138, 0);
            this.cmdExit.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.Size = new System.Drawing.Size(39, 48);
            this.cmdExit.TabIndex = 3;
            this.cmdExit.UseVisualStyleBackColor = true;
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            // 
            // cmdOptions
            // 
            this.cmdOptions.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmdOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdOptions.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdOptions.ImageIndex = 1;
            this.cmdOptions.ImageList = this.imglstDay2;
            this.cmdOptions.Location = new System.Drawing.Point(99, 0);
            this.cmdOptions.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdOptions.Name = "cmdOptions";
            this.cmdOptions.Size = new System.Drawing.Size(39, 48);
            this.cmdOptions.TabIndex = 2;
            this.cmdOptions.UseVisualStyleBackColor = true;
            this.cmdOptions.Click += new System.EventHandler(this.cmdOptions_Click);
            // 
            // cmdRefreshAll
            // 
            this.cmdRefreshAll.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmdRefreshAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdRefreshAll.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdRefreshAll.ImageIndex = 0;
            this.cmdRefreshAll.ImageList = this.imglstDay2;
            this.cmdRefreshAll.Location = new System.Drawing.Point(60, 0);
            this.cmdRefreshAll.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdRefreshAll.Name = "cmdRefreshAll";
            this.cmdRefreshAll.Size = new System.Drawing.Size(39, 48);
            this.cmdRefreshAll.TabIndex = 1;
            this.cmdRefreshAll.UseVisualStyleBackColor = true;
            this.cmdRefreshAll.Click += new System.EventHandler(this.cmdRefreshAll_Click);
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(50, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(10, 48);
            this.panel3.TabIndex = 4;
            // 
            // cmdMinimize
            // 
            this.cmdMinimize.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmdMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdMinimize.ImageIndex = 0;
            this.cmdMinimize.ImageList = this.imglstDay1;
            this.cmdMinimize.Location = new System.Drawing.Point(0, 0);
            this.cmdMinimize.Name = "cmdMinimize";
            this.cmdMinimize.Size = new System.Drawing.Size(50, 48);
            this.cmdMinimize.TabIndex = 0;
            this.cmdMinimize.UseVisualStyleBackColor = true;
            this.cmdMinimize.Click += new System.EventHandler(this.cmdMinimize_Click);
            // 
            // pnHeather
            // 
            this.pnHeather.BackColor = System.Drawing.Color.Transparent;
            this.pnHeather.Controls.Add(this.lEQAlign);
            this.pnHeather.Controls.Add(this.pictureBox1);
            this.pnHeather.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnHeather.Location = new System.Drawing.Point(0, 0);
            this.pnHeather.Name = "pnHeather";
            this.pnHeather.Size = new System.Drawing.Size(259, 60);
            this.pnHeather.TabIndex = 1;
            this.pnHeather.Tag = "";
            // 
            // lEQAlign
            // 
            this.lEQAlign.BackColor = System.Drawing.Color.Transparent;
            this.lEQAlign.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lEQAlign.Font = new System.Drawing.Font("Times New Roman", 24F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lEQAlign.ForeColor = System.Drawing.Color.Black;
            this.lEQAlign.Location = new System.Drawing.Point(60, 0);
            this.lEQAlign.Name = "lEQAlign";
            this.lEQAlign.Padding = new System.Windows.Forms.Padding(26, 0, 0, 0);
            this.lEQAlign.Size = new System.Drawing.Size(199, 60);
            this.lEQAlign.TabIndex = 0;
            this.lEQAlign.Tag = "";
            this.lEQAlign.Text = "EQAlign 4";
            this.lEQAlign.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lEQAlign.DoubleClick += new System.EventHandler(this.lEQAlign_DoubleClick);
            this.lEQAlign.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.lEQAlign.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.lEQAlign.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.lEQAlign.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Padding = new System.Windows.Forms.Padding(10);
            this.pictureBox1.Size = new System.Drawing.Size(60, 60);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // chkCurrentTime
            // 
            this.chkCurrentTime.AutoSize = true;
            this.chkCurrentTime.Checked = true;
            this.chkCurrentTime.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCurrentTime.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkCurrentTime.Location = new System.Drawing.Point(0, 0);
            this.chkCurrentTime.Name = "chkCurrentTime";
            this.chkCurrentTime.Size = new System.Drawing.Size(81, 21);
            this.chkCurrentTime.TabIndex = 162;
            this.chkCurrentTime.Text = "Tiempo real";
            this.chkCurrentTime.UseVisualStyleBackColor = true;
            this.chkCurrentTime.CheckedChanged += new System.EventHandler(this.chkCurrentTime_CheckedChanged);
            // 
            // TDateObs
            // 
            this.TDateObs.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            this.TDateObs.Dock = System.Windows.Forms.DockStyle.Right;
            this.TDateObs.Enabled = false;
            this.TDateObs.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.TDateObs.Location = new System.Drawing.Point(100, 0);
            this.TDateObs.Name = "TDateObs";
            this.TDateObs.Size = new System.Drawing.Size(143, 20);
            this.TDateObs.TabIndex = 161;
            this.TDateObs.Tag = "heather";
            this.TDateObs.ValueChanged += new System.EventHandler(this.TDateObs_ValueChanged);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.Black;
            this.splitter1.Location = new System.Drawing.Point(259, 0);
            this.splitter1.Margin = new System.Windows.Forms.Padding(0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(8, 673);
            this.splitter1.TabIndex = 4;
            this.splitter1.TabStop = false;
            this.splitter1.Tag = "";
            // 
            // mainTabControl
            // 
            this.mainTabControl.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.mainTabControl.Controls.Add(this.tabTelescope);
            this.mainTabControl.Controls.Add(this.tabMainCam);
            this.mainTabControl.Controls.Add(this.tabGuideCam);
            this.mainTabControl.Controls.Add(this.tabPModel);
            this.mainTabControl.Controls.Add(this.tabPlanner);
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabControl.Location = new System.Drawing.Point(267, 0);
            this.mainTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.Padding = new System.Drawing.Point(0, 0);
            this.mainTabControl.SelectedIndex = 0;
            this.mainTabControl.ShowToolTips = true;
            this.mainTabControl.Size = new System.Drawing.Size(628, 673);
            this.mainTabControl.TabIndex = 5;
            // 
            // tabTelescope
            // 
            this.tabTelescope.Controls.Add(this.ucProjection);
            this.tabTelescope.Controls.Add(this.pntooltelescope);
            this.tabTelescope.Location = new System.Drawing.Point(4, 25);
            this.tabTelescope.Margin = new System.Windows.Forms.Padding(0);
            this.tabTelescope.Name = "tabTelescope";
            this.tabTelescope.Size = new System.Drawing.Size(620, 644);
            this.tabTelescope.TabIndex = 0;
            this.tabTelescope.Text = "Telescopio";
            this.tabTelescope.UseVisualStyleBackColor = true;
            this.tabTelescope.Paint += new System.Windows.Forms.PaintEventHandler(this.tab_Paint);
            this.tabTelescope.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.tabTelescope.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.tabTelescope.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.tabTelescope.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // ucProjection
            // 
            this.ucProjection.BackColor = System.Drawing.Color.Black;
            this.ucProjection.CelestialPlanar = false;
            this.ucProjection.ContinueUpdatingTime = true;
            this.ucProjection.Database = null;
            this.ucProjection.dateChart = new System.DateTime(0L);
            this.ucProjection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucProjection.Location = new System.Drawing.Point(0, 69);
            this.ucProjection.Name = "ucProjection";
            this.ucProjection.ShowInfo = true;
            this.ucProjection.Size = new System.Drawing.Size(620, 575);
            this.ucProjection.SkyChart = null;
            this.ucProjection.TabIndex = 0;
            this.ucProjection.Tag = "block";
            this.ucProjection.Zone = RENLALIO.Projection.eStarRegion.None;
            this.ucProjection.Resize += new System.EventHandler(this.ucProjection_Resize);
            // 
            // pntooltelescope
            // 
            this.pntooltelescope.Controls.Add(this.panel1);
            this.pntooltelescope.Controls.Add(this.ucScopeTarget);
            this.pntooltelescope.Dock = System.Windows.Forms.DockStyle.Top;
            this.pntooltelescope.Location = new System.Drawing.Point(0, 0);
            this.pntooltelescope.Name = "pntooltelescope";
            this.pntooltelescope.Size = new System.Drawing.Size(620, 69);
            this.pntooltelescope.TabIndex = 1;
            this.pntooltelescope.Tag = "heather";
            this.pntooltelescope.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.pntooltelescope.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.pntooltelescope.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.pntooltelescope.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel16);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(372, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(248, 69);
            this.panel1.TabIndex = 162;
            this.panel1.Tag = "heather";
            // 
            // panel16
            // 
            this.panel16.Controls.Add(this.cbSearch);
            this.panel16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel16.Location = new System.Drawing.Point(0, 0);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(248, 28);
            this.panel16.TabIndex = 163;
            this.panel16.Tag = "heather";
            // 
            // cbSearch
            // 
            this.cbSearch.Dock = System.Windows.Forms.DockStyle.Right;
            this.cbSearch.FormattingEnabled = true;
            this.cbSearch.Location = new System.Drawing.Point(131, 0);
            this.cbSearch.Name = "cbSearch";
            this.cbSearch.Size = new System.Drawing.Size(117, 21);
            this.cbSearch.TabIndex = 0;
            this.cbSearch.SelectedIndexChanged += new System.EventHandler(this.cbSearch_SelectedIndexChanged);
            this.cbSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cbSearch_KeyUp);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cmdSolve);
            this.panel2.Controls.Add(this.cmdDSO);
            this.panel2.Controls.Add(this.panel9);
            this.panel2.Controls.Add(this.cmdPZoomIn);
            this.panel2.Controls.Add(this.cmdPZoomOut);
            this.panel2.Controls.Add(this.cmdPResetZoom);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 28);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(248, 41);
            this.panel2.TabIndex = 0;
            this.panel2.Tag = "heather";
            // 
            // cmdSolve
            // 
            this.cmdSolve.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdSolve.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdSolve.ForeColor = System.Drawing.Color.Transparent;
            this.cmdSolve.ImageIndex = 8;
            this.cmdSolve.ImageList = this.imglstDay2;
            this.cmdSolve.Location = new System.Drawing.Point(25, 0);
            this.cmdSolve.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdSolve.Name = "cmdSolve";
            this.cmdSolve.Size = new System.Drawing.Size(39, 41);
            this.cmdSolve.TabIndex = 159;
            this.cmdSolve.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdSolve, "Resolver astrometría");
            this.cmdSolve.UseVisualStyleBackColor = true;
            this.cmdSolve.Click += new System.EventHandler(this.cmdSolve_Click);
            // 
            // cmdDSO
            // 
            this.cmdDSO.BackColor = System.Drawing.SystemColors.Control;
            this.cmdDSO.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.cmdDSO.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdDSO.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdDSO.ForeColor = System.Drawing.Color.Transparent;
            this.cmdDSO.ImageIndex = 18;
            this.cmdDSO.ImageList = this.imglstDay2;
            this.cmdDSO.Location = new System.Drawing.Point(64, 0);
            this.cmdDSO.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdDSO.Name = "cmdDSO";
            this.cmdDSO.Size = new System.Drawing.Size(39, 41);
            this.cmdDSO.TabIndex = 161;
            this.cmdDSO.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdDSO, "Get web DSS image");
            this.cmdDSO.UseVisualStyleBackColor = false;
            this.cmdDSO.Click += new System.EventHandler(this.cmdDSO_Click);
            // 
            // panel9
            // 
            this.panel9.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel9.Location = new System.Drawing.Point(103, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(28, 41);
            this.panel9.TabIndex = 162;
            this.panel9.Tag = "heather";
            // 
            // cmdPZoomIn
            // 
            this.cmdPZoomIn.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdPZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPZoomIn.ForeColor = System.Drawing.Color.Transparent;
            this.cmdPZoomIn.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdPZoomIn.ImageIndex = 10;
            this.cmdPZoomIn.ImageList = this.imglstDay2;
            this.cmdPZoomIn.Location = new System.Drawing.Point(131, 0);
            this.cmdPZoomIn.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdPZoomIn.Name = "cmdPZoomIn";
            this.cmdPZoomIn.Size = new System.Drawing.Size(39, 41);
            this.cmdPZoomIn.TabIndex = 152;
            this.cmdPZoomIn.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdPZoomIn, "Zoom in");
            this.cmdPZoomIn.UseVisualStyleBackColor = true;
            this.cmdPZoomIn.Click += new System.EventHandler(this.cmdPZoomIn_Click);
            // 
            // cmdPZoomOut
            // 
            this.cmdPZoomOut.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdPZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPZoomOut.ForeColor = System.Drawing.Color.Transparent;
            this.cmdPZoomOut.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdPZoomOut.ImageIndex = 11;
            this.cmdPZoomOut.ImageList = this.imglstDay2;
            this.cmdPZoomOut.Location = new System.Drawing.Point(170, 0);
            this.cmdPZoomOut.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdPZoomOut.Name = "cmdPZoomOut";
            this.cmdPZoomOut.Size = new System.Drawing.Size(39, 41);
            this.cmdPZoomOut.TabIndex = 153;
            this.cmdPZoomOut.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdPZoomOut, "Zoom out");
            this.cmdPZoomOut.UseVisualStyleBackColor = true;
            this.cmdPZoomOut.Click += new System.EventHandler(this.cmdPZoomOut_Click);
            // 
            // cmdPResetZoom
            // 
            this.cmdPResetZoom.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdPResetZoom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPResetZoom.ForeColor = System.Drawing.Color.Transparent;
            this.cmdPResetZoom.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdPResetZoom.ImageIndex = 12;
            this.cmdPResetZoom.ImageList = this.imglstDay2;
            this.cmdPResetZoom.Location = new System.Drawing.Point(209, 0);
            this.cmdPResetZoom.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdPResetZoom.Name = "cmdPResetZoom";
            this.cmdPResetZoom.Size = new System.Drawing.Size(39, 41);
            this.cmdPResetZoom.TabIndex = 154;
            this.cmdPResetZoom.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdPResetZoom, "Reset image zoom");
            this.cmdPResetZoom.UseVisualStyleBackColor = true;
            this.cmdPResetZoom.Click += new System.EventHandler(this.cmdPResetZoom_Click);
            // 
            // ucScopeTarget
            // 
            this.ucScopeTarget.BackColor = System.Drawing.SystemColors.Control;
            this.ucScopeTarget.Dock = System.Windows.Forms.DockStyle.Left;
            this.ucScopeTarget.getCoordIcon = null;
            this.ucScopeTarget.gotoIcon = null;
            this.ucScopeTarget.haltIcon = null;
            this.ucScopeTarget.Location = new System.Drawing.Point(0, 0);
            this.ucScopeTarget.Name = "ucScopeTarget";
            this.ucScopeTarget.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.ucScopeTarget.Size = new System.Drawing.Size(372, 69);
            this.ucScopeTarget.synkIcon = null;
            this.ucScopeTarget.TabIndex = 0;
            this.ucScopeTarget.Tag = "block";
            equatorialCoords1.Declination = 0D;
            observatoryLocation1.ObsAltitude = 400D;
            observatoryLocation1.ObsLatitude = 28.316944122314453D;
            observatoryLocation1.ObsLongitude = 16.420278549194336D;
            observatoryLocation1.ObsPressure = 1010D;
            observatoryLocation1.ObsTemperature = 15D;
            equatorialCoords1.Observatory = observatoryLocation1;
            equatorialCoords1.RightAscension = 0D;
            this.ucScopeTarget.Target = equatorialCoords1;
            // 
            // tabMainCam
            // 
            this.tabMainCam.Controls.Add(this.mainPic);
            this.tabMainCam.Controls.Add(this.pntoolmaincam);
            this.tabMainCam.Location = new System.Drawing.Point(4, 25);
            this.tabMainCam.Margin = new System.Windows.Forms.Padding(2);
            this.tabMainCam.Name = "tabMainCam";
            this.tabMainCam.Size = new System.Drawing.Size(620, 644);
            this.tabMainCam.TabIndex = 1;
            this.tabMainCam.Text = "Cámara principal";
            this.tabMainCam.UseVisualStyleBackColor = true;
            this.tabMainCam.Paint += new System.Windows.Forms.PaintEventHandler(this.tab_Paint);
            // 
            // mainPic
            // 
            this.mainPic.BackColor = System.Drawing.Color.Transparent;
            this.mainPic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPic.ForeColor = System.Drawing.Color.Transparent;
            this.mainPic.Image = null;
            this.mainPic.Location = new System.Drawing.Point(0, 38);
            this.mainPic.Name = "mainPic";
            this.mainPic.Size = new System.Drawing.Size(620, 606);
            this.mainPic.SubFrame = false;
            this.mainPic.SubframeRegion = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.mainPic.TabIndex = 2;
            this.mainPic.Tag = "";
            this.mainPic.UserProps += new System.EventHandler(this.imgMain_UserProps);
            // 
            // pntoolmaincam
            // 
            this.pntoolmaincam.Controls.Add(this.panel8);
            this.pntoolmaincam.Controls.Add(this.grMainExp);
            this.pntoolmaincam.Dock = System.Windows.Forms.DockStyle.Top;
            this.pntoolmaincam.Location = new System.Drawing.Point(0, 0);
            this.pntoolmaincam.Name = "pntoolmaincam";
            this.pntoolmaincam.Size = new System.Drawing.Size(620, 38);
            this.pntoolmaincam.TabIndex = 1;
            this.pntoolmaincam.Tag = "heather";
            this.pntoolmaincam.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.pntoolmaincam.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.pntoolmaincam.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.pntoolmaincam.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.panel7);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel8.Location = new System.Drawing.Point(280, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(340, 38);
            this.panel8.TabIndex = 150;
            this.panel8.Tag = "heather";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.cmdLoadImage);
            this.panel7.Controls.Add(this.cmdMainShoot);
            this.panel7.Controls.Add(this.cmdMainLoop);
            this.panel7.Controls.Add(this.panel6);
            this.panel7.Controls.Add(this.cmdMainZoomIn);
            this.panel7.Controls.Add(this.cmdMainZoomOut);
            this.panel7.Controls.Add(this.cmdMainResetZoom);
            this.panel7.Controls.Add(this.cmdMainResetCrop);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Margin = new System.Windows.Forms.Padding(0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(340, 38);
            this.panel7.TabIndex = 150;
            this.panel7.Tag = "heather";
            // 
            // cmdLoadImage
            // 
            this.cmdLoadImage.BackColor = System.Drawing.SystemColors.Control;
            this.cmdLoadImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdLoadImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdLoadImage.ForeColor = System.Drawing.Color.Transparent;
            this.cmdLoadImage.ImageIndex = 19;
            this.cmdLoadImage.ImageList = this.imglstDay2;
            this.cmdLoadImage.Location = new System.Drawing.Point(39, 0);
            this.cmdLoadImage.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdLoadImage.Name = "cmdLoadImage";
            this.cmdLoadImage.Size = new System.Drawing.Size(39, 38);
            this.cmdLoadImage.TabIndex = 159;
            this.cmdLoadImage.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdLoadImage, "Cargar de disko");
            this.cmdLoadImage.UseVisualStyleBackColor = false;
            this.cmdLoadImage.Click += new System.EventHandler(this.cmdLoadImage_Click);
            // 
            // cmdMainShoot
            // 
            this.cmdMainShoot.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdMainShoot.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdMainShoot.ForeColor = System.Drawing.Color.Transparent;
            this.cmdMainShoot.ImageIndex = 4;
            this.cmdMainShoot.ImageList = this.imglstDay2;
            this.cmdMainShoot.Location = new System.Drawing.Point(78, 0);
            this.cmdMainShoot.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdMainShoot.Name = "cmdMainShoot";
            this.cmdMainShoot.Size = new System.Drawing.Size(39, 38);
            this.cmdMainShoot.TabIndex = 155;
            this.cmdMainShoot.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdMainShoot, "Take one photo");
            this.cmdMainShoot.UseVisualStyleBackColor = true;
            this.cmdMainShoot.Click += new System.EventHandler(this.cmdMainShoot_Click);
            // 
            // cmdMainLoop
            // 
            this.cmdMainLoop.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdMainLoop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdMainLoop.ForeColor = System.Drawing.Color.Transparent;
            this.cmdMainLoop.ImageIndex = 5;
            this.cmdMainLoop.ImageList = this.imglstDay2;
            this.cmdMainLoop.Location = new System.Drawing.Point(117, 0);
            this.cmdMainLoop.Name = "cmdMainLoop";
            this.cmdMainLoop.Size = new System.Drawing.Size(39, 38);
            this.cmdMainLoop.TabIndex = 156;
            this.cmdMainLoop.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdMainLoop, "loop");
            this.cmdMainLoop.UseVisualStyleBackColor = true;
            this.cmdMainLoop.Click += new System.EventHandler(this.cmdMainLoop_Click);
            // 
            // panel6
            // 
            this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel6.Location = new System.Drawing.Point(156, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(28, 38);
            this.panel6.TabIndex = 159;
            this.panel6.Tag = "heather";
            // 
            // cmdMainZoomIn
            // 
            this.cmdMainZoomIn.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdMainZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdMainZoomIn.ForeColor = System.Drawing.Color.Transparent;
            this.cmdMainZoomIn.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdMainZoomIn.ImageIndex = 10;
            this.cmdMainZoomIn.ImageList = this.imglstDay2;
            this.cmdMainZoomIn.Location = new System.Drawing.Point(184, 0);
            this.cmdMainZoomIn.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdMainZoomIn.Name = "cmdMainZoomIn";
            this.cmdMainZoomIn.Size = new System.Drawing.Size(39, 38);
            this.cmdMainZoomIn.TabIndex = 149;
            this.cmdMainZoomIn.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdMainZoomIn, "Zoom in");
            this.cmdMainZoomIn.UseVisualStyleBackColor = true;
            this.cmdMainZoomIn.Click += new System.EventHandler(this.cmdZoomIn_Click);
            // 
            // cmdMainZoomOut
            // 
            this.cmdMainZoomOut.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdMainZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdMainZoomOut.ForeColor = System.Drawing.Color.Transparent;
            this.cmdMainZoomOut.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdMainZoomOut.ImageIndex = 11;
            this.cmdMainZoomOut.ImageList = this.imglstDay2;
            this.cmdMainZoomOut.Location = new System.Drawing.Point(223, 0);
            this.cmdMainZoomOut.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdMainZoomOut.Name = "cmdMainZoomOut";
            this.cmdMainZoomOut.Size = new System.Drawing.Size(39, 38);
            this.cmdMainZoomOut.TabIndex = 150;
            this.cmdMainZoomOut.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdMainZoomOut, "Zoom out");
            this.cmdMainZoomOut.UseVisualStyleBackColor = true;
            this.cmdMainZoomOut.Click += new System.EventHandler(this.cmdZoomOut_Click);
            // 
            // cmdMainResetZoom
            // 
            this.cmdMainResetZoom.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdMainResetZoom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdMainResetZoom.ForeColor = System.Drawing.Color.Transparent;
            this.cmdMainResetZoom.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdMainResetZoom.ImageIndex = 12;
            this.cmdMainResetZoom.ImageList = this.imglstDay2;
            this.cmdMainResetZoom.Location = new System.Drawing.Point(262, 0);
            this.cmdMainResetZoom.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdMainResetZoom.Name = "cmdMainResetZoom";
            this.cmdMainResetZoom.Size = new System.Drawing.Size(39, 38);
            this.cmdMainResetZoom.TabIndex = 151;
            this.cmdMainResetZoom.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdMainResetZoom, "Reset image zoom");
            this.cmdMainResetZoom.UseVisualStyleBackColor = true;
            this.cmdMainResetZoom.Click += new System.EventHandler(this.cmdResetZoom_Click);
            // 
            // cmdMainResetCrop
            // 
            this.cmdMainResetCrop.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdMainResetCrop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdMainResetCrop.ForeColor = System.Drawing.Color.Transparent;
            this.cmdMainResetCrop.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdMainResetCrop.ImageKey = "ic_crop_free_black.png";
            this.cmdMainResetCrop.ImageList = this.imglstDay2;
            this.cmdMainResetCrop.Location = new System.Drawing.Point(301, 0);
            this.cmdMainResetCrop.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdMainResetCrop.Name = "cmdMainResetCrop";
            this.cmdMainResetCrop.Size = new System.Drawing.Size(39, 38);
            this.cmdMainResetCrop.TabIndex = 152;
            this.cmdMainResetCrop.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdMainResetCrop, "Reset crop");
            this.cmdMainResetCrop.UseVisualStyleBackColor = true;
            this.cmdMainResetCrop.Click += new System.EventHandler(this.cmdResetCrop_Click);
            // 
            // grMainExp
            // 
            this.grMainExp.Controls.Add(this.mainCamExpTimeMillis);
            this.grMainExp.Controls.Add(this.mainCamExpTimeSec);
            this.grMainExp.Controls.Add(this.mainCamExpTime);
            this.grMainExp.Dock = System.Windows.Forms.DockStyle.Left;
            this.grMainExp.Location = new System.Drawing.Point(0, 0);
            this.grMainExp.Name = "grMainExp";
            this.grMainExp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.grMainExp.Size = new System.Drawing.Size(117, 38);
            this.grMainExp.TabIndex = 3;
            this.grMainExp.TabStop = false;
            this.grMainExp.Tag = "heather";
            this.grMainExp.Text = "Exposición";
            // 
            // mainCamExpTimeMillis
            // 
            this.mainCamExpTimeMillis.DecimalPlaces = 3;
            this.mainCamExpTimeMillis.Dock = System.Windows.Forms.DockStyle.Left;
            this.mainCamExpTimeMillis.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.mainCamExpTimeMillis.Location = new System.Drawing.Point(95, 16);
            this.mainCamExpTimeMillis.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.mainCamExpTimeMillis.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.mainCamExpTimeMillis.Name = "mainCamExpTimeMillis";
            this.mainCamExpTimeMillis.Size = new System.Drawing.Size(17, 20);
            this.mainCamExpTimeMillis.TabIndex = 7;
            this.mainCamExpTimeMillis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mainCamExpTimeMillis.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mainCamExpTimeMillis.ValueChanged += new System.EventHandler(this.mainCamExpTimeMillis_ValueChanged);
            // 
            // mainCamExpTimeSec
            // 
            this.mainCamExpTimeSec.DecimalPlaces = 3;
            this.mainCamExpTimeSec.Dock = System.Windows.Forms.DockStyle.Left;
            this.mainCamExpTimeSec.Location = new System.Drawing.Point(78, 16);
            this.mainCamExpTimeSec.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.mainCamExpTimeSec.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.mainCamExpTimeSec.Name = "mainCamExpTimeSec";
            this.mainCamExpTimeSec.Size = new System.Drawing.Size(17, 20);
            this.mainCamExpTimeSec.TabIndex = 5;
            this.mainCamExpTimeSec.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mainCamExpTimeSec.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mainCamExpTimeSec.ValueChanged += new System.EventHandler(this.mainCamExpTimeSec_ValueChanged);
            // 
            // mainCamExpTime
            // 
            this.mainCamExpTime.DecimalPlaces = 3;
            this.mainCamExpTime.Dock = System.Windows.Forms.DockStyle.Left;
            this.mainCamExpTime.Increment = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.mainCamExpTime.Location = new System.Drawing.Point(3, 16);
            this.mainCamExpTime.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.mainCamExpTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.mainCamExpTime.Name = "mainCamExpTime";
            this.mainCamExpTime.Size = new System.Drawing.Size(75, 20);
            this.mainCamExpTime.TabIndex = 1;
            this.mainCamExpTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mainCamExpTime.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mainCamExpTime.ValueChanged += new System.EventHandler(this.mainCamExpTime_ValueChanged);
            // 
            // tabGuideCam
            // 
            this.tabGuideCam.Controls.Add(this.guiderPic);
            this.tabGuideCam.Controls.Add(this.pntoolguidecam);
            this.tabGuideCam.Location = new System.Drawing.Point(4, 25);
            this.tabGuideCam.Margin = new System.Windows.Forms.Padding(2);
            this.tabGuideCam.Name = "tabGuideCam";
            this.tabGuideCam.Size = new System.Drawing.Size(620, 644);
            this.tabGuideCam.TabIndex = 2;
            this.tabGuideCam.Tag = "";
            this.tabGuideCam.Text = "Cámara de autoguiado";
            this.tabGuideCam.UseVisualStyleBackColor = true;
            this.tabGuideCam.Paint += new System.Windows.Forms.PaintEventHandler(this.tab_Paint);
            // 
            // guiderPic
            // 
            this.guiderPic.BackColor = System.Drawing.Color.Transparent;
            this.guiderPic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.guiderPic.ForeColor = System.Drawing.Color.Transparent;
            this.guiderPic.Image = null;
            this.guiderPic.Location = new System.Drawing.Point(0, 38);
            this.guiderPic.Name = "guiderPic";
            this.guiderPic.Size = new System.Drawing.Size(620, 606);
            this.guiderPic.SubFrame = false;
            this.guiderPic.SubframeRegion = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.guiderPic.TabIndex = 1;
            this.guiderPic.UserProps += new System.EventHandler(this.imgGuider_UserProps);
            // 
            // pntoolguidecam
            // 
            this.pntoolguidecam.BackColor = System.Drawing.Color.White;
            this.pntoolguidecam.Controls.Add(this.cmdCalibAngle);
            this.pntoolguidecam.Controls.Add(this.cmdAlign);
            this.pntoolguidecam.Controls.Add(this.cmdAutoguide);
            this.pntoolguidecam.Controls.Add(this.panel13);
            this.pntoolguidecam.Controls.Add(this.cmdRejilla);
            this.pntoolguidecam.Controls.Add(this.cmdZoomIn);
            this.pntoolguidecam.Controls.Add(this.cmdZoomOut);
            this.pntoolguidecam.Controls.Add(this.cmdResetZoom);
            this.pntoolguidecam.Controls.Add(this.cmdResetCrop);
            this.pntoolguidecam.Controls.Add(this.grGuideExp);
            this.pntoolguidecam.Dock = System.Windows.Forms.DockStyle.Top;
            this.pntoolguidecam.ForeColor = System.Drawing.Color.Transparent;
            this.pntoolguidecam.Location = new System.Drawing.Point(0, 0);
            this.pntoolguidecam.Name = "pntoolguidecam";
            this.pntoolguidecam.Size = new System.Drawing.Size(620, 38);
            this.pntoolguidecam.TabIndex = 0;
            this.pntoolguidecam.Tag = "heather";
            this.pntoolguidecam.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.pntoolguidecam.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.pntoolguidecam.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.pntoolguidecam.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // cmdCalibAngle
            // 
            this.cmdCalibAngle.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdCalibAngle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdCalibAngle.ForeColor = System.Drawing.Color.Transparent;
            this.cmdCalibAngle.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdCalibAngle.ImageIndex = 6;
            this.cmdCalibAngle.ImageList = this.imglstDay2;
            this.cmdCalibAngle.Location = new System.Drawing.Point(280, 0);
            this.cmdCalibAngle.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdCalibAngle.Name = "cmdCalibAngle";
            this.cmdCalibAngle.Size = new System.Drawing.Size(39, 38);
            this.cmdCalibAngle.TabIndex = 14;
            this.cmdCalibAngle.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdCalibAngle, "Calibrate camera angle");
            this.cmdCalibAngle.UseVisualStyleBackColor = true;
            this.cmdCalibAngle.Click += new System.EventHandler(this.cmdCalibAngle_Click);
            // 
            // cmdAlign
            // 
            this.cmdAlign.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdAlign.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdAlign.ForeColor = System.Drawing.Color.Transparent;
            this.cmdAlign.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdAlign.ImageIndex = 16;
            this.cmdAlign.ImageList = this.imglstDay2;
            this.cmdAlign.Location = new System.Drawing.Point(319, 0);
            this.cmdAlign.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdAlign.Name = "cmdAlign";
            this.cmdAlign.Size = new System.Drawing.Size(39, 38);
            this.cmdAlign.TabIndex = 18;
            this.cmdAlign.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdAlign, "Align process");
            this.cmdAlign.UseVisualStyleBackColor = true;
            this.cmdAlign.Click += new System.EventHandler(this.cmdAlign_Click);
            // 
            // cmdAutoguide
            // 
            this.cmdAutoguide.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdAutoguide.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdAutoguide.ForeColor = System.Drawing.Color.Transparent;
            this.cmdAutoguide.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdAutoguide.ImageIndex = 8;
            this.cmdAutoguide.ImageList = this.imglstDay2;
            this.cmdAutoguide.Location = new System.Drawing.Point(358, 0);
            this.cmdAutoguide.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdAutoguide.Name = "cmdAutoguide";
            this.cmdAutoguide.Size = new System.Drawing.Size(39, 38);
            this.cmdAutoguide.TabIndex = 16;
            this.cmdAutoguide.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdAutoguide, "Autoguide");
            this.cmdAutoguide.UseVisualStyleBackColor = true;
            this.cmdAutoguide.Click += new System.EventHandler(this.cmdAutoguide_Click);
            // 
            // panel13
            // 
            this.panel13.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel13.Location = new System.Drawing.Point(397, 0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(28, 38);
            this.panel13.TabIndex = 17;
            this.panel13.Tag = "heather";
            // 
            // cmdRejilla
            // 
            this.cmdRejilla.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdRejilla.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdRejilla.ForeColor = System.Drawing.Color.Transparent;
            this.cmdRejilla.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdRejilla.ImageIndex = 9;
            this.cmdRejilla.ImageList = this.imglstDay2;
            this.cmdRejilla.Location = new System.Drawing.Point(425, 0);
            this.cmdRejilla.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdRejilla.Name = "cmdRejilla";
            this.cmdRejilla.Size = new System.Drawing.Size(39, 38);
            this.cmdRejilla.TabIndex = 13;
            this.cmdRejilla.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdRejilla, "Rejilla");
            this.cmdRejilla.UseVisualStyleBackColor = true;
            this.cmdRejilla.Click += new System.EventHandler(this.cmdRejilla_Click);
            // 
            // cmdZoomIn
            // 
            this.cmdZoomIn.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdZoomIn.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdZoomIn.ImageIndex = 10;
            this.cmdZoomIn.ImageList = this.imglstDay2;
            this.cmdZoomIn.Location = new System.Drawing.Point(464, 0);
            this.cmdZoomIn.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdZoomIn.Name = "cmdZoomIn";
            this.cmdZoomIn.Size = new System.Drawing.Size(39, 38);
            this.cmdZoomIn.TabIndex = 12;
            this.cmdZoomIn.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdZoomIn, "Zoom in");
            this.cmdZoomIn.UseVisualStyleBackColor = true;
            this.cmdZoomIn.Click += new System.EventHandler(this.cmdZoomIn_Click);
            // 
            // cmdZoomOut
            // 
            this.cmdZoomOut.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdZoomOut.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdZoomOut.ImageIndex = 11;
            this.cmdZoomOut.ImageList = this.imglstDay2;
            this.cmdZoomOut.Location = new System.Drawing.Point(503, 0);
            this.cmdZoomOut.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdZoomOut.Name = "cmdZoomOut";
            this.cmdZoomOut.Size = new System.Drawing.Size(39, 38);
            this.cmdZoomOut.TabIndex = 11;
            this.cmdZoomOut.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdZoomOut, "Zoom out");
            this.cmdZoomOut.UseVisualStyleBackColor = true;
            this.cmdZoomOut.Click += new System.EventHandler(this.cmdZoomOut_Click);
            // 
            // cmdResetZoom
            // 
            this.cmdResetZoom.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdResetZoom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdResetZoom.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdResetZoom.ImageIndex = 12;
            this.cmdResetZoom.ImageList = this.imglstDay2;
            this.cmdResetZoom.Location = new System.Drawing.Point(542, 0);
            this.cmdResetZoom.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdResetZoom.Name = "cmdResetZoom";
            this.cmdResetZoom.Size = new System.Drawing.Size(39, 38);
            this.cmdResetZoom.TabIndex = 10;
            this.cmdResetZoom.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdResetZoom, "Reset image zoom");
            this.cmdResetZoom.UseVisualStyleBackColor = true;
            this.cmdResetZoom.Click += new System.EventHandler(this.cmdResetZoom_Click);
            // 
            // cmdResetCrop
            // 
            this.cmdResetCrop.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdResetCrop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdResetCrop.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdResetCrop.ImageIndex = 13;
            this.cmdResetCrop.ImageList = this.imglstDay2;
            this.cmdResetCrop.Location = new System.Drawing.Point(581, 0);
            this.cmdResetCrop.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdResetCrop.Name = "cmdResetCrop";
            this.cmdResetCrop.Size = new System.Drawing.Size(39, 38);
            this.cmdResetCrop.TabIndex = 9;
            this.cmdResetCrop.Tag = "heather";
            this.toolTip1.SetToolTip(this.cmdResetCrop, "Reset crop");
            this.cmdResetCrop.UseVisualStyleBackColor = true;
            this.cmdResetCrop.Click += new System.EventHandler(this.cmdResetCrop_Click);
            // 
            // grGuideExp
            // 
            this.grGuideExp.Controls.Add(this.guiderCamExpTimeMillis);
            this.grGuideExp.Controls.Add(this.guiderCamExpTimeDs);
            this.grGuideExp.Controls.Add(this.guiderCamExpTime);
            this.grGuideExp.Dock = System.Windows.Forms.DockStyle.Left;
            this.grGuideExp.Location = new System.Drawing.Point(0, 0);
            this.grGuideExp.Name = "grGuideExp";
            this.grGuideExp.Size = new System.Drawing.Size(113, 38);
            this.grGuideExp.TabIndex = 4;
            this.grGuideExp.TabStop = false;
            this.grGuideExp.Tag = "heather";
            this.grGuideExp.Text = "Exposición";
            // 
            // guiderCamExpTimeMillis
            // 
            this.guiderCamExpTimeMillis.DecimalPlaces = 3;
            this.guiderCamExpTimeMillis.Dock = System.Windows.Forms.DockStyle.Left;
            this.guiderCamExpTimeMillis.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.guiderCamExpTimeMillis.Location = new System.Drawing.Point(95, 16);
            this.guiderCamExpTimeMillis.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.guiderCamExpTimeMillis.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.guiderCamExpTimeMillis.Name = "guiderCamExpTimeMillis";
            this.guiderCamExpTimeMillis.Size = new System.Drawing.Size(17, 20);
            this.guiderCamExpTimeMillis.TabIndex = 15;
            this.guiderCamExpTimeMillis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.guiderCamExpTimeMillis.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.guiderCamExpTimeMillis.ValueChanged += new System.EventHandler(this.guiderCamExpTimeMillis_ValueChanged);
            // 
            // guiderCamExpTimeDs
            // 
            this.guiderCamExpTimeDs.DecimalPlaces = 3;
            this.guiderCamExpTimeDs.Dock = System.Windows.Forms.DockStyle.Left;
            this.guiderCamExpTimeDs.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.guiderCamExpTimeDs.Location = new System.Drawing.Point(78, 16);
            this.guiderCamExpTimeDs.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.guiderCamExpTimeDs.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.guiderCamExpTimeDs.Name = "guiderCamExpTimeDs";
            this.guiderCamExpTimeDs.Size = new System.Drawing.Size(17, 20);
            this.guiderCamExpTimeDs.TabIndex = 17;
            this.guiderCamExpTimeDs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.guiderCamExpTimeDs.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.guiderCamExpTimeDs.ValueChanged += new System.EventHandler(this.guiderCamExpTimeDs_ValueChanged);
            // 
            // guiderCamExpTime
            // 
            this.guiderCamExpTime.DecimalPlaces = 3;
            this.guiderCamExpTime.Dock = System.Windows.Forms.DockStyle.Left;
            this.guiderCamExpTime.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.guiderCamExpTime.Location = new System.Drawing.Point(3, 16);
            this.guiderCamExpTime.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.guiderCamExpTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.guiderCamExpTime.Name = "guiderCamExpTime";
            this.guiderCamExpTime.Size = new System.Drawing.Size(75, 20);
            this.guiderCamExpTime.TabIndex = 1;
            this.guiderCamExpTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.guiderCamExpTime.Value = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.guiderCamExpTime.ValueChanged += new System.EventHandler(this.guiderCamExpTime_ValueChanged);
            // 
            // tabPModel
            // 
            this.tabPModel.Controls.Add(this.gAlignment);
            this.tabPModel.Controls.Add(this.panel5);
            this.tabPModel.Controls.Add(this.pntoolpmodel);
            this.tabPModel.Location = new System.Drawing.Point(4, 25);
            this.tabPModel.Margin = new System.Windows.Forms.Padding(2);
            this.tabPModel.Name = "tabPModel";
            this.tabPModel.Size = new System.Drawing.Size(620, 644);
            this.tabPModel.TabIndex = 4;
            this.tabPModel.Text = "Modelo de apuntado";
            this.tabPModel.UseVisualStyleBackColor = true;
            this.tabPModel.Paint += new System.Windows.Forms.PaintEventHandler(this.tab_Paint);
            // 
            // gAlignment
            // 
            this.gAlignment.Controls.Add(this.gridAlignmentPoints);
            this.gAlignment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gAlignment.Location = new System.Drawing.Point(0, 76);
            this.gAlignment.Name = "gAlignment";
            this.gAlignment.Size = new System.Drawing.Size(620, 344);
            this.gAlignment.TabIndex = 3;
            this.gAlignment.TabStop = false;
            this.gAlignment.Text = "Alignment points";
            // 
            // gridAlignmentPoints
            // 
            this.gridAlignmentPoints.AllowUserToAddRows = false;
            this.gridAlignmentPoints.AllowUserToDeleteRows = false;
            this.gridAlignmentPoints.AllowUserToResizeRows = false;
            this.gridAlignmentPoints.BackgroundColor = System.Drawing.SystemColors.ActiveCaptionText;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridAlignmentPoints.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridAlignmentPoints.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridAlignmentPoints.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colUse,
            this.colDate,
            this.colScopeRA,
            this.colScopeDec,
            this.colSolvedRA,
            this.colSolvedDec,
            this.colError,
            this.colErrorDC});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridAlignmentPoints.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridAlignmentPoints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAlignmentPoints.Location = new System.Drawing.Point(3, 16);
            this.gridAlignmentPoints.Name = "gridAlignmentPoints";
            this.gridAlignmentPoints.RowHeadersVisible = false;
            this.gridAlignmentPoints.Size = new System.Drawing.Size(614, 325);
            this.gridAlignmentPoints.TabIndex = 0;
            // 
            // colUse
            // 
            this.colUse.DataPropertyName = "Use";
            this.colUse.HeaderText = "Use";
            this.colUse.Name = "colUse";
            this.colUse.Width = 50;
            // 
            // colDate
            // 
            this.colDate.DataPropertyName = "Date";
            dataGridViewCellStyle3.Format = "G";
            dataGridViewCellStyle3.NullValue = null;
            this.colDate.DefaultCellStyle = dataGridViewCellStyle3;
            this.colDate.HeaderText = "Date/Time";
            this.colDate.Name = "colDate";
            this.colDate.ReadOnly = true;
            this.colDate.Width = 120;
            // 
            // colScopeRA
            // 
            this.colScopeRA.DataPropertyName = "scopeRA";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            this.colScopeRA.DefaultCellStyle = dataGridViewCellStyle4;
            this.colScopeRA.HeaderText = "Telescope R.A.";
            this.colScopeRA.Name = "colScopeRA";
            this.colScopeRA.ReadOnly = true;
            this.colScopeRA.Width = 104;
            // 
            // colScopeDec
            // 
            this.colScopeDec.DataPropertyName = "scopeDec";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            this.colScopeDec.DefaultCellStyle = dataGridViewCellStyle5;
            this.colScopeDec.HeaderText = "Telescope Dec";
            this.colScopeDec.Name = "colScopeDec";
            this.colScopeDec.ReadOnly = true;
            this.colScopeDec.Width = 104;
            // 
            // colSolvedRA
            // 
            this.colSolvedRA.DataPropertyName = "solvedRA";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            this.colSolvedRA.DefaultCellStyle = dataGridViewCellStyle6;
            this.colSolvedRA.HeaderText = "True R.A.";
            this.colSolvedRA.Name = "colSolvedRA";
            this.colSolvedRA.ReadOnly = true;
            this.colSolvedRA.Width = 103;
            // 
            // colSolvedDec
            // 
            this.colSolvedDec.DataPropertyName = "solvedDec";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            this.colSolvedDec.DefaultCellStyle = dataGridViewCellStyle7;
            this.colSolvedDec.HeaderText = "True Dec";
            this.colSolvedDec.Name = "colSolvedDec";
            this.colSolvedDec.ReadOnly = true;
            this.colSolvedDec.Width = 103;
            // 
            // colError
            // 
            this.colError.DataPropertyName = "errorRA";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            this.colError.DefaultCellStyle = dataGridViewCellStyle8;
            this.colError.HeaderText = "R.A. Fit Error (s)";
            this.colError.Name = "colError";
            this.colError.ReadOnly = true;
            this.colError.Width = 105;
            // 
            // colErrorDC
            // 
            this.colErrorDC.DataPropertyName = "errorDC";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            this.colErrorDC.DefaultCellStyle = dataGridViewCellStyle9;
            this.colErrorDC.HeaderText = "Dec Fit Error (\")";
            this.colErrorDC.Name = "colErrorDC";
            this.colErrorDC.ReadOnly = true;
            this.colErrorDC.Width = 105;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.TZoom);
            this.panel5.Controls.Add(this.picFitHist);
            this.panel5.Controls.Add(this.picModel);
            this.panel5.Controls.Add(this.gTerms);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 420);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(620, 224);
            this.panel5.TabIndex = 5;
            // 
            // TZoom
            // 
            this.TZoom.Dock = System.Windows.Forms.DockStyle.Right;
            this.TZoom.Location = new System.Drawing.Point(573, 0);
            this.TZoom.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.TZoom.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TZoom.Name = "TZoom";
            this.TZoom.Size = new System.Drawing.Size(47, 20);
            this.TZoom.TabIndex = 3;
            this.TZoom.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TZoom.ValueChanged += new System.EventHandler(this.TZoom_ValueChanged);
            // 
            // picFitHist
            // 
            this.picFitHist.BackColor = System.Drawing.SystemColors.Control;
            this.picFitHist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picFitHist.Location = new System.Drawing.Point(414, 0);
            this.picFitHist.Name = "picFitHist";
            this.picFitHist.Size = new System.Drawing.Size(206, 224);
            this.picFitHist.TabIndex = 2;
            this.picFitHist.TabStop = false;
            // 
            // picModel
            // 
            this.picModel.BackColor = System.Drawing.SystemColors.Control;
            this.picModel.Dock = System.Windows.Forms.DockStyle.Left;
            this.picModel.Location = new System.Drawing.Point(209, 0);
            this.picModel.Name = "picModel";
            this.picModel.Size = new System.Drawing.Size(205, 224);
            this.picModel.TabIndex = 4;
            this.picModel.TabStop = false;
            // 
            // gTerms
            // 
            this.gTerms.BackColor = System.Drawing.Color.Transparent;
            this.gTerms.Controls.Add(this.TFO);
            this.gTerms.Controls.Add(this.TDAF);
            this.gTerms.Controls.Add(this.TNP);
            this.gTerms.Controls.Add(this.TC);
            this.gTerms.Controls.Add(this.TTF);
            this.gTerms.Controls.Add(this.TPAA);
            this.gTerms.Controls.Add(this.TPAE);
            this.gTerms.Controls.Add(this.TZPDec);
            this.gTerms.Controls.Add(this.TZPHa);
            this.gTerms.Controls.Add(this.chkForkMount);
            this.gTerms.Controls.Add(this.lDecAxisFlexure);
            this.gTerms.Controls.Add(this.lNonPerp);
            this.gTerms.Controls.Add(this.lCollimation);
            this.gTerms.Controls.Add(this.lTubeFlexure);
            this.gTerms.Controls.Add(this.lPAAzimuth);
            this.gTerms.Controls.Add(this.lPAElevation);
            this.gTerms.Controls.Add(this.lZeroPDec);
            this.gTerms.Controls.Add(this.lZeroPHA);
            this.gTerms.Dock = System.Windows.Forms.DockStyle.Left;
            this.gTerms.Location = new System.Drawing.Point(0, 0);
            this.gTerms.Name = "gTerms";
            this.gTerms.Size = new System.Drawing.Size(209, 224);
            this.gTerms.TabIndex = 0;
            this.gTerms.TabStop = false;
            this.gTerms.Tag = "";
            this.gTerms.Text = "Terms (arcsecs.)";
            // 
            // TFO
            // 
            this.TFO.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TFO.Location = new System.Drawing.Point(126, 194);
            this.TFO.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.TFO.Minimum = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.TFO.Name = "TFO";
            this.TFO.Size = new System.Drawing.Size(77, 20);
            this.TFO.TabIndex = 29;
            this.TFO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TFO.ValueChanged += new System.EventHandler(this.TFO_ValueChanged);
            // 
            // TDAF
            // 
            this.TDAF.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TDAF.Location = new System.Drawing.Point(126, 172);
            this.TDAF.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.TDAF.Minimum = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.TDAF.Name = "TDAF";
            this.TDAF.Size = new System.Drawing.Size(77, 20);
            this.TDAF.TabIndex = 28;
            this.TDAF.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TDAF.ValueChanged += new System.EventHandler(this.TDAF_ValueChanged);
            // 
            // TNP
            // 
            this.TNP.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TNP.Location = new System.Drawing.Point(126, 150);
            this.TNP.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.TNP.Minimum = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.TNP.Name = "TNP";
            this.TNP.Size = new System.Drawing.Size(77, 20);
            this.TNP.TabIndex = 27;
            this.TNP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TNP.ValueChanged += new System.EventHandler(this.TNP_ValueChanged);
            // 
            // TC
            // 
            this.TC.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TC.Location = new System.Drawing.Point(126, 128);
            this.TC.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.TC.Minimum = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.TC.Name = "TC";
            this.TC.Size = new System.Drawing.Size(77, 20);
            this.TC.TabIndex = 26;
            this.TC.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TC.ValueChanged += new System.EventHandler(this.TC_ValueChanged);
            // 
            // TTF
            // 
            this.TTF.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TTF.Location = new System.Drawing.Point(126, 106);
            this.TTF.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.TTF.Minimum = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.TTF.Name = "TTF";
            this.TTF.Size = new System.Drawing.Size(77, 20);
            this.TTF.TabIndex = 25;
            this.TTF.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TTF.ValueChanged += new System.EventHandler(this.TTF_ValueChanged);
            // 
            // TPAA
            // 
            this.TPAA.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TPAA.Location = new System.Drawing.Point(126, 84);
            this.TPAA.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.TPAA.Minimum = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.TPAA.Name = "TPAA";
            this.TPAA.Size = new System.Drawing.Size(77, 20);
            this.TPAA.TabIndex = 24;
            this.TPAA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TPAA.ValueChanged += new System.EventHandler(this.TPAA_ValueChanged);
            // 
            // TPAE
            // 
            this.TPAE.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TPAE.Location = new System.Drawing.Point(126, 62);
            this.TPAE.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.TPAE.Minimum = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.TPAE.Name = "TPAE";
            this.TPAE.Size = new System.Drawing.Size(77, 20);
            this.TPAE.TabIndex = 23;
            this.TPAE.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TPAE.ValueChanged += new System.EventHandler(this.TPAE_ValueChanged);
            // 
            // TZPDec
            // 
            this.TZPDec.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TZPDec.Location = new System.Drawing.Point(126, 40);
            this.TZPDec.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.TZPDec.Minimum = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.TZPDec.Name = "TZPDec";
            this.TZPDec.Size = new System.Drawing.Size(77, 20);
            this.TZPDec.TabIndex = 22;
            this.TZPDec.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TZPDec.ValueChanged += new System.EventHandler(this.TZPDec_ValueChanged);
            // 
            // TZPHa
            // 
            this.TZPHa.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TZPHa.Location = new System.Drawing.Point(126, 18);
            this.TZPHa.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.TZPHa.Minimum = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.TZPHa.Name = "TZPHa";
            this.TZPHa.Size = new System.Drawing.Size(77, 20);
            this.TZPHa.TabIndex = 21;
            this.TZPHa.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TZPHa.ValueChanged += new System.EventHandler(this.TZPHa_ValueChanged);
            // 
            // chkForkMount
            // 
            this.chkForkMount.AutoSize = true;
            this.chkForkMount.BackColor = System.Drawing.Color.Transparent;
            this.chkForkMount.ForeColor = System.Drawing.Color.DarkGreen;
            this.chkForkMount.Location = new System.Drawing.Point(8, 194);
            this.chkForkMount.Name = "chkForkMount";
            this.chkForkMount.Size = new System.Drawing.Size(81, 17);
            this.chkForkMount.TabIndex = 1;
            this.chkForkMount.Tag = "block";
            this.chkForkMount.Text = "Fork flexure";
            this.chkForkMount.UseVisualStyleBackColor = false;
            // 
            // lDecAxisFlexure
            // 
            this.lDecAxisFlexure.AutoSize = true;
            this.lDecAxisFlexure.BackColor = System.Drawing.Color.Transparent;
            this.lDecAxisFlexure.ForeColor = System.Drawing.Color.DarkOliveGreen;
            this.lDecAxisFlexure.Location = new System.Drawing.Point(6, 174);
            this.lDecAxisFlexure.Name = "lDecAxisFlexure";
            this.lDecAxisFlexure.Size = new System.Drawing.Size(82, 13);
            this.lDecAxisFlexure.TabIndex = 19;
            this.lDecAxisFlexure.Tag = "block";
            this.lDecAxisFlexure.Text = "Dec axis flexure";
            // 
            // lNonPerp
            // 
            this.lNonPerp.AutoSize = true;
            this.lNonPerp.BackColor = System.Drawing.Color.Transparent;
            this.lNonPerp.ForeColor = System.Drawing.Color.Olive;
            this.lNonPerp.Location = new System.Drawing.Point(5, 152);
            this.lNonPerp.Name = "lNonPerp";
            this.lNonPerp.Size = new System.Drawing.Size(109, 13);
            this.lNonPerp.TabIndex = 18;
            this.lNonPerp.Tag = "block";
            this.lNonPerp.Text = "Non-perp. (A.R./Dec)";
            // 
            // lCollimation
            // 
            this.lCollimation.AutoSize = true;
            this.lCollimation.BackColor = System.Drawing.Color.Transparent;
            this.lCollimation.ForeColor = System.Drawing.Color.SteelBlue;
            this.lCollimation.Location = new System.Drawing.Point(6, 130);
            this.lCollimation.Name = "lCollimation";
            this.lCollimation.Size = new System.Drawing.Size(113, 13);
            this.lCollimation.TabIndex = 17;
            this.lCollimation.Tag = "block";
            this.lCollimation.Text = "Collimation (Dec/OTA)";
            // 
            // lTubeFlexure
            // 
            this.lTubeFlexure.AutoSize = true;
            this.lTubeFlexure.BackColor = System.Drawing.Color.Transparent;
            this.lTubeFlexure.ForeColor = System.Drawing.Color.SeaGreen;
            this.lTubeFlexure.Location = new System.Drawing.Point(5, 108);
            this.lTubeFlexure.Name = "lTubeFlexure";
            this.lTubeFlexure.Size = new System.Drawing.Size(66, 13);
            this.lTubeFlexure.TabIndex = 16;
            this.lTubeFlexure.Tag = "block";
            this.lTubeFlexure.Text = "Tube flexure";
            // 
            // lPAAzimuth
            // 
            this.lPAAzimuth.AutoSize = true;
            this.lPAAzimuth.BackColor = System.Drawing.Color.Transparent;
            this.lPAAzimuth.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.lPAAzimuth.Location = new System.Drawing.Point(6, 86);
            this.lPAAzimuth.Name = "lPAAzimuth";
            this.lPAAzimuth.Size = new System.Drawing.Size(91, 13);
            this.lPAAzimuth.TabIndex = 11;
            this.lPAAzimuth.Tag = "block";
            this.lPAAzimuth.Text = "Polar axis aximuth";
            // 
            // lPAElevation
            // 
            this.lPAElevation.AutoSize = true;
            this.lPAElevation.BackColor = System.Drawing.Color.Transparent;
            this.lPAElevation.ForeColor = System.Drawing.Color.Maroon;
            this.lPAElevation.Location = new System.Drawing.Point(6, 64);
            this.lPAElevation.Name = "lPAElevation";
            this.lPAElevation.Size = new System.Drawing.Size(98, 13);
            this.lPAElevation.TabIndex = 10;
            this.lPAElevation.Tag = "block";
            this.lPAElevation.Text = "Polar axis elevation";
            // 
            // lZeroPDec
            // 
            this.lZeroPDec.AutoSize = true;
            this.lZeroPDec.BackColor = System.Drawing.Color.Transparent;
            this.lZeroPDec.ForeColor = System.Drawing.Color.DimGray;
            this.lZeroPDec.Location = new System.Drawing.Point(6, 42);
            this.lZeroPDec.Name = "lZeroPDec";
            this.lZeroPDec.Size = new System.Drawing.Size(78, 13);
            this.lZeroPDec.TabIndex = 9;
            this.lZeroPDec.Tag = "block";
            this.lZeroPDec.Text = "Zero-point Dec";
            // 
            // lZeroPHA
            // 
            this.lZeroPHA.AutoSize = true;
            this.lZeroPHA.BackColor = System.Drawing.Color.Transparent;
            this.lZeroPHA.Location = new System.Drawing.Point(6, 22);
            this.lZeroPHA.Name = "lZeroPHA";
            this.lZeroPHA.Size = new System.Drawing.Size(79, 13);
            this.lZeroPHA.TabIndex = 8;
            this.lZeroPHA.Tag = "block";
            this.lZeroPHA.Text = "Zero-point H.A.";
            // 
            // pntoolpmodel
            // 
            this.pntoolpmodel.Controls.Add(this.gMountSide);
            this.pntoolpmodel.Controls.Add(this.chkSolveOnly);
            this.pntoolpmodel.Controls.Add(this.chkUsePointingModel);
            this.pntoolpmodel.Controls.Add(this.trkStarThreshold);
            this.pntoolpmodel.Controls.Add(this.lStarThreshold);
            this.pntoolpmodel.Dock = System.Windows.Forms.DockStyle.Top;
            this.pntoolpmodel.Location = new System.Drawing.Point(0, 0);
            this.pntoolpmodel.Name = "pntoolpmodel";
            this.pntoolpmodel.Size = new System.Drawing.Size(620, 76);
            this.pntoolpmodel.TabIndex = 0;
            this.pntoolpmodel.Tag = "heather";
            this.pntoolpmodel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.pntoolpmodel.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.pntoolpmodel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.pntoolpmodel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // gMountSide
            // 
            this.gMountSide.Controls.Add(this.optPWest);
            this.gMountSide.Controls.Add(this.optPEast);
            this.gMountSide.Location = new System.Drawing.Point(178, 12);
            this.gMountSide.Name = "gMountSide";
            this.gMountSide.Size = new System.Drawing.Size(85, 57);
            this.gMountSide.TabIndex = 150;
            this.gMountSide.TabStop = false;
            this.gMountSide.Tag = "heather";
            this.gMountSide.Text = "Pointing to";
            // 
            // optPWest
            // 
            this.optPWest.AutoSize = true;
            this.optPWest.Checked = true;
            this.optPWest.Location = new System.Drawing.Point(5, 32);
            this.optPWest.Name = "optPWest";
            this.optPWest.Size = new System.Drawing.Size(50, 17);
            this.optPWest.TabIndex = 142;
            this.optPWest.TabStop = true;
            this.optPWest.Tag = "heather";
            this.optPWest.Text = "West";
            this.optPWest.UseVisualStyleBackColor = true;
            this.optPWest.CheckedChanged += new System.EventHandler(this.optPWest_CheckedChanged);
            // 
            // optPEast
            // 
            this.optPEast.AutoSize = true;
            this.optPEast.Location = new System.Drawing.Point(5, 16);
            this.optPEast.Name = "optPEast";
            this.optPEast.Size = new System.Drawing.Size(46, 17);
            this.optPEast.TabIndex = 141;
            this.optPEast.Tag = "heather";
            this.optPEast.Text = "East";
            this.optPEast.UseVisualStyleBackColor = true;
            this.optPEast.CheckedChanged += new System.EventHandler(this.optPEast_CheckedChanged);
            // 
            // chkSolveOnly
            // 
            this.chkSolveOnly.AutoSize = true;
            this.chkSolveOnly.Location = new System.Drawing.Point(269, 43);
            this.chkSolveOnly.Name = "chkSolveOnly";
            this.chkSolveOnly.Size = new System.Drawing.Size(115, 17);
            this.chkSolveOnly.TabIndex = 149;
            this.chkSolveOnly.Tag = "heather";
            this.chkSolveOnly.Text = "Don\'t add to model";
            this.chkSolveOnly.UseVisualStyleBackColor = true;
            this.chkSolveOnly.CheckedChanged += new System.EventHandler(this.chkSolveOnly_CheckedChanged);
            // 
            // chkUsePointingModel
            // 
            this.chkUsePointingModel.AutoSize = true;
            this.chkUsePointingModel.Location = new System.Drawing.Point(269, 20);
            this.chkUsePointingModel.Name = "chkUsePointingModel";
            this.chkUsePointingModel.Size = new System.Drawing.Size(118, 17);
            this.chkUsePointingModel.TabIndex = 148;
            this.chkUsePointingModel.Tag = "heather";
            this.chkUsePointingModel.Text = "Use Pointing Model";
            this.chkUsePointingModel.UseVisualStyleBackColor = true;
            this.chkUsePointingModel.CheckedChanged += new System.EventHandler(this.chkUsePointingModel_CheckedChanged);
            // 
            // trkStarThreshold
            // 
            this.trkStarThreshold.AutoSize = false;
            this.trkStarThreshold.BackColor = System.Drawing.SystemColors.Control;
            this.trkStarThreshold.Location = new System.Drawing.Point(6, 29);
            this.trkStarThreshold.Maximum = 200;
            this.trkStarThreshold.Name = "trkStarThreshold";
            this.trkStarThreshold.Size = new System.Drawing.Size(136, 20);
            this.trkStarThreshold.TabIndex = 142;
            this.trkStarThreshold.Tag = "heather";
            this.trkStarThreshold.TickFrequency = 20;
            this.trkStarThreshold.Value = 175;
            this.trkStarThreshold.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trkStarThreshold_MouseUp);
            // 
            // lStarThreshold
            // 
            this.lStarThreshold.AutoSize = true;
            this.lStarThreshold.Location = new System.Drawing.Point(3, 13);
            this.lStarThreshold.Name = "lStarThreshold";
            this.lStarThreshold.Size = new System.Drawing.Size(142, 13);
            this.lStarThreshold.TabIndex = 141;
            this.lStarThreshold.Tag = "heather";
            this.lStarThreshold.Text = "Star  light/shadow threshold:";
            // 
            // tabPlanner
            // 
            this.tabPlanner.Controls.Add(this.hScrollBar1);
            this.tabPlanner.Location = new System.Drawing.Point(4, 25);
            this.tabPlanner.Name = "tabPlanner";
            this.tabPlanner.Size = new System.Drawing.Size(620, 644);
            this.tabPlanner.TabIndex = 5;
            this.tabPlanner.Tag = "";
            this.tabPlanner.Text = "Planificador";
            this.tabPlanner.UseVisualStyleBackColor = true;
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Location = new System.Drawing.Point(221, 418);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(286, 17);
            this.hScrollBar1.TabIndex = 0;
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ShowAlways = true;
            // 
            // pnMainRight
            // 
            this.pnMainRight.BackColor = System.Drawing.SystemColors.Control;
            this.pnMainRight.Controls.Add(this.panel14);
            this.pnMainRight.Controls.Add(this.splitter4);
            this.pnMainRight.Controls.Add(this.pnDate);
            this.pnMainRight.Controls.Add(this.ucGMeassures);
            this.pnMainRight.Controls.Add(this.pnTopRight);
            this.pnMainRight.Controls.Add(this.ucData);
            this.pnMainRight.Controls.Add(this.splitter2);
            this.pnMainRight.Controls.Add(this.ucCamStats);
            this.pnMainRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnMainRight.Location = new System.Drawing.Point(904, 0);
            this.pnMainRight.Name = "pnMainRight";
            this.pnMainRight.Size = new System.Drawing.Size(243, 673);
            this.pnMainRight.TabIndex = 6;
            this.pnMainRight.Visible = false;
            // 
            // panel14
            // 
            this.panel14.BackColor = System.Drawing.Color.Transparent;
            this.panel14.Controls.Add(this.txtMessages);
            this.panel14.Controls.Add(this.txtMessagesVScroll);
            this.panel14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel14.Location = new System.Drawing.Point(0, 19);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(243, 184);
            this.panel14.TabIndex = 148;
            // 
            // txtMessages
            // 
            this.txtMessages.BackColor = System.Drawing.Color.Black;
            this.txtMessages.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMessages.ForeColor = System.Drawing.Color.AntiqueWhite;
            this.txtMessages.Location = new System.Drawing.Point(0, 0);
            this.txtMessages.Name = "txtMessages";
            this.txtMessages.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.txtMessages.Size = new System.Drawing.Size(224, 184);
            this.txtMessages.TabIndex = 142;
            this.txtMessages.Tag = "block";
            this.txtMessages.Text = "Wellcome to EQAlign 4.0";
            this.txtMessages.TextChanged += new System.EventHandler(this.txtMessages_TextChanged);
            // 
            // txtMessagesVScroll
            // 
            this.txtMessagesVScroll.BorderColor = System.Drawing.Color.Black;
            this.txtMessagesVScroll.Dock = System.Windows.Forms.DockStyle.Right;
            this.txtMessagesVScroll.LargeChange = 50;
            this.txtMessagesVScroll.Location = new System.Drawing.Point(224, 0);
            this.txtMessagesVScroll.Name = "txtMessagesVScroll";
            this.txtMessagesVScroll.Size = new System.Drawing.Size(19, 184);
            this.txtMessagesVScroll.TabIndex = 143;
            this.txtMessagesVScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.txtMessagesVScroll_Scroll);
            // 
            // splitter4
            // 
            this.splitter4.BackColor = System.Drawing.SystemColors.Control;
            this.splitter4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter4.Location = new System.Drawing.Point(0, 203);
            this.splitter4.Name = "splitter4";
            this.splitter4.Size = new System.Drawing.Size(243, 5);
            this.splitter4.TabIndex = 144;
            this.splitter4.TabStop = false;
            // 
            // pnDate
            // 
            this.pnDate.Controls.Add(this.TDateObs);
            this.pnDate.Controls.Add(this.chkCurrentTime);
            this.pnDate.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnDate.Location = new System.Drawing.Point(0, 208);
            this.pnDate.Name = "pnDate";
            this.pnDate.Size = new System.Drawing.Size(243, 21);
            this.pnDate.TabIndex = 149;
            this.pnDate.Visible = false;
            // 
            // ucGMeassures
            // 
            this.ucGMeassures.BackColor = System.Drawing.Color.Transparent;
            this.ucGMeassures.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucGMeassures.Location = new System.Drawing.Point(0, 229);
            this.ucGMeassures.Margin = new System.Windows.Forms.Padding(4);
            this.ucGMeassures.Measure = null;
            this.ucGMeassures.Name = "ucGMeassures";
            this.ucGMeassures.Pulses = null;
            this.ucGMeassures.ShowMouse = true;
            this.ucGMeassures.Size = new System.Drawing.Size(243, 145);
            this.ucGMeassures.TabIndex = 143;
            this.ucGMeassures.Tag = "block";
            // 
            // pnTopRight
            // 
            this.pnTopRight.BackColor = System.Drawing.Color.DimGray;
            this.pnTopRight.Controls.Add(this.lProperties);
            this.pnTopRight.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnTopRight.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.pnTopRight.Location = new System.Drawing.Point(0, 0);
            this.pnTopRight.Name = "pnTopRight";
            this.pnTopRight.Size = new System.Drawing.Size(243, 19);
            this.pnTopRight.TabIndex = 1;
            this.pnTopRight.Tag = "block";
            // 
            // lProperties
            // 
            this.lProperties.AutoSize = true;
            this.lProperties.Location = new System.Drawing.Point(3, 3);
            this.lProperties.Name = "lProperties";
            this.lProperties.Size = new System.Drawing.Size(55, 13);
            this.lProperties.TabIndex = 0;
            this.lProperties.Tag = "heather";
            this.lProperties.Text = "Messages";
            // 
            // ucData
            // 
            this.ucData.BackColor = System.Drawing.Color.Black;
            this.ucData.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucData.ForeColor = System.Drawing.Color.AntiqueWhite;
            this.ucData.Location = new System.Drawing.Point(0, 374);
            this.ucData.Name = "ucData";
            this.ucData.Size = new System.Drawing.Size(243, 112);
            this.ucData.status = null;
            this.ucData.TabIndex = 145;
            this.ucData.Tag = "block";
            this.ucData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.ucData.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.ucData.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.ucData.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // splitter2
            // 
            this.splitter2.BackColor = System.Drawing.SystemColors.Control;
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Location = new System.Drawing.Point(0, 486);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(243, 5);
            this.splitter2.TabIndex = 147;
            this.splitter2.TabStop = false;
            // 
            // ucCamStats
            // 
            this.ucCamStats.BackColor = System.Drawing.Color.Black;
            this.ucCamStats.devicesInfo = null;
            this.ucCamStats.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucCamStats.ForeColor = System.Drawing.Color.AntiqueWhite;
            this.ucCamStats.Location = new System.Drawing.Point(0, 491);
            this.ucCamStats.Name = "ucCamStats";
            this.ucCamStats.Size = new System.Drawing.Size(243, 182);
            this.ucCamStats.TabIndex = 147;
            this.ucCamStats.Tag = "block";
            this.ucCamStats.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.ucCamStats.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.ucCamStats.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.ucCamStats.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            // 
            // slideInfo
            // 
            this.slideInfo.BackColor = System.Drawing.SystemColors.Control;
            this.slideInfo.Dock = System.Windows.Forms.DockStyle.Right;
            this.slideInfo.Image = ((System.Drawing.Image)(resources.GetObject("slideInfo.Image")));
            this.slideInfo.Location = new System.Drawing.Point(895, 0);
            this.slideInfo.Margin = new System.Windows.Forms.Padding(0);
            this.slideInfo.Name = "slideInfo";
            this.slideInfo.Size = new System.Drawing.Size(9, 673);
            this.slideInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.slideInfo.TabIndex = 7;
            this.slideInfo.TabStop = false;
            this.slideInfo.Tag = "heather";
            this.slideInfo.Visible = false;
            this.slideInfo.Click += new System.EventHandler(this.slideProperties_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(1147, 673);
            this.Controls.Add(this.mainTabControl);
            this.Controls.Add(this.slideInfo);
            this.Controls.Add(this.pnMainRight);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnMainLeft);
            this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.Text = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            this.pnMainLeft.ResumeLayout(false);
            this.pnTcontrols.ResumeLayout(false);
            this.panel15.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.panel12.PerformLayout();
            this.panel11.ResumeLayout(false);
            this.pnProcess.ResumeLayout(false);
            this.pnMainButtons.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.pnHeather.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            this.tabTelescope.ResumeLayout(false);
            this.pntooltelescope.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel16.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabMainCam.ResumeLayout(false);
            this.pntoolmaincam.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.grMainExp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainCamExpTimeMillis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainCamExpTimeSec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainCamExpTime)).EndInit();
            this.tabGuideCam.ResumeLayout(false);
            this.pntoolguidecam.ResumeLayout(false);
            this.grGuideExp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.guiderCamExpTimeMillis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.guiderCamExpTimeDs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.guiderCamExpTime)).EndInit();
            this.tabPModel.ResumeLayout(false);
            this.gAlignment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAlignmentPoints)).EndInit();
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFitHist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picModel)).EndInit();
            this.gTerms.ResumeLayout(false);
            this.gTerms.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TFO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TDAF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TNP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TTF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TPAA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TPAE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TZPDec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TZPHa)).EndInit();
            this.pntoolpmodel.ResumeLayout(false);
            this.pntoolpmodel.PerformLayout();
            this.gMountSide.ResumeLayout(false);
            this.gMountSide.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkStarThreshold)).EndInit();
            this.tabPlanner.ResumeLayout(false);
            this.pnMainRight.ResumeLayout(false);
            this.panel14.ResumeLayout(false);
            this.pnDate.ResumeLayout(false);
            this.pnDate.PerformLayout();
            this.pnTopRight.ResumeLayout(false);
            this.pnTopRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.slideInfo)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
