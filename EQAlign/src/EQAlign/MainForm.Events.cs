/*
 * Event handlers and helpers for the main window, all built around the shared process object that
 * owns the cameras, the mount and the guiding state. Camera image events, info events and TCP
 * commands can come from other threads; they are passed through SynchCtx.Send so the controls are
 * touched on the UI thread. Calibration, autoguiding and alignment are toggles on
 * process.IsProcessing, so one button or command starts a run and the next one stops it. The busy
 * flag is shared by the linked numeric boxes and PaintModel, and stops the form's own value
 * changes from setting off further updates. The pointing-model part copies the points of
 * process.CurrentPModel into an East or West table shown in the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RENLALIO.Camera.Interfaces;
using RENLALIO.Telescope.Interfaces;
using RENLALIO.Astronomy;
using System.Drawing;
using System.Drawing.Imaging;
using RENLALIO.Networking;
using RENLALIONetworking;
using RENLALIO.Projection;
using System.Drawing.Text;
using System.Windows.Forms.VisualStyles;
using RENLALIO.Devices;
using System.Drawing.Drawing2D;

namespace EQAlign
{
    public partial class MainForm : Form
    {

        /// <summary>
        /// Raised while a handler copies a value into sibling controls, so the ValueChanged events
        /// those copies fire return at once instead of copying back.
        /// </summary>
        bool busy = false;
        /// <summary>
        /// All three main exposure boxes hold the same Value. Whichever one the user edits is
        /// copied into the other two, and the camera gets that value times 1000. For example, 2.5
        /// becomes an ExposureTime of 2500.
        /// </summary>
        private void mainCamExpTimeMillis_ValueChanged(object sender, System.EventArgs e)
        {
            if (busy) return;
            busy = true;
            mainCamExpTime.Value = mainCamExpTimeSec.Value = mainCamExpTimeMillis.Value;
            if (process.MainCamera != null) process.MainCamera.ExposureTime = (double)mainCamExpTime.Value * 1000.0d;
            busy = false;
        }

        /// <summary>
        /// Same as the millisecond handler, with the seconds box as the source. The camera is only
        /// updated when a main camera is connected.
        /// </summary>
        private void mainCamExpTimeSec_ValueChanged(object sender, System.EventArgs e)
        {
            if (busy) return;
            busy = true;
            mainCamExpTime.Value = mainCamExpTimeMillis.Value = mainCamExpTimeSec.Value;
            if (process.MainCamera != null) process.MainCamera.ExposureTime = (double)mainCamExpTime.Value * 1000.0d;
            busy = false;
        }

        /// <summary>
        /// The three guider boxes are kept in step in the same way as the main ones, with busy
        /// guarding against re-entry.
        /// </summary>
        private void guiderCamExpTime_ValueChanged(object sender, System.EventArgs e)
        {
            if (busy) return;
            busy = true;
            // These lines send the value multiplied by 1000 to the guider camera when one exists,
            // and store the same scaled value in GuiderCamExpTime, which SelectGuiderCam later
            // passes to StartExposure. The other guider boxes set only GuiderCamera.ExposureTime.
            guiderCamExpTimeDs.Value = guiderCamExpTimeMillis.Value = guiderCamExpTime.Value;
            if (process.GuiderCamera != null) process.GuiderCamera.ExposureTime = (double)guiderCamExpTime.Value * 1000.0d;
            process.GuiderCamExpTime = (double)guiderCamExpTime.Value * 1000.0d;
            busy = false;
        }

        private void guiderCamExpTimeDs_ValueChanged(object sender, System.EventArgs e)
        {
            if (busy) return;
            busy = true;
            guiderCamExpTime.Value = guiderCamExpTimeMillis.Value = guiderCamExpTimeDs.Value;
            if (process.GuiderCamera != null) process.GuiderCamera.ExposureTime = (double)guiderCamExpTime.Value * 1000.0d;
            busy = false;
        }

        private void guiderCamExpTimeMillis_ValueChanged(object sender, System.EventArgs e)
        {
            if (busy) return;
            busy = true;
            guiderCamExpTime.Value = guiderCamExpTimeDs.Value = guiderCamExpTimeMillis.Value;
            if (process.GuiderCamera != null) process.GuiderCamera.ExposureTime = (double)guiderCamExpTime.Value * 1000.0d;
            busy = false;
        }

        private void cmdMainShoot_Click(object sender, System.EventArgs e)
        {
            MainCamShoot();
        }

        private void cmdMainLoop_Click(object sender, System.EventArgs e)
        {
            MainCamLoop();
        }

        private void chkAutoSave_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// modeadd is true only while the Control key is held with the pressed key.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            modeadd = e.Control;
        }

        /// <summary>
        /// Any key release clears modeadd, whether or not it was Control.
        /// </summary>
        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            modeadd = false;
        }

        #region Menu Events

        /// <summary>
        /// Opens the image-processing properties window for the guider image pipeline.
        /// </summary>
        private void imgGuider_UserProps(object sender, EventArgs e)
        {
            SetProperties(process.GuiderImageProcess);
        }

        private void imgMain_UserProps(object sender, EventArgs e)
        {
            SetProperties(process.MainImageProcess);
        }

        #endregion

        #region General

        /// <summary>
        /// Each click flips viewinfo and shows or hides the right-hand panel to match.
        /// </summary>
        private void slideProperties_Click(object sender, EventArgs e)
        {
            viewinfo = !viewinfo;
            pnMainRight.Visible = viewinfo;
        }

        /// <summary>
        /// A positive wheel delta zooms in and any other delta zooms out. The main camera view is
        /// used when it is visible, and the guider view is used only when the main one is not.
        /// </summary>
        private void MouseWheelZoom(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                if (pbMainCam.ProcessVisible) mainPic.ZoomIn();
                else if (pbGuideCam.ProcessVisible) guiderPic.ZoomIn();
            }
            else
            {
                if (pbMainCam.ProcessVisible) mainPic.ZoomOut();
                else if (pbGuideCam.ProcessVisible) guiderPic.ZoomOut();
            }
        }

        /// <summary>
        /// Asks the projection control to redraw its image at the new size.
        /// </summary>
        private void ucProjection_Resize(object sender, EventArgs e)
        {
            ucProjection.getImage(false);
        }

        #endregion

        #region Main camera

        /// <summary>
        /// Zoom buttons follow the same rule as the wheel: the main view comes first, then the
        /// guider view.
        /// </summary>
        private void cmdZoomIn_Click(object sender, EventArgs e)
        {
            if (pbMainCam.ProcessVisible) mainPic.ZoomIn();
            else if (pbGuideCam.ProcessVisible) guiderPic.ZoomIn();
        }

        private void cmdZoomOut_Click(object sender, EventArgs e)
        {
            if (pbMainCam.ProcessVisible) mainPic.ZoomOut();
            else if (pbGuideCam.ProcessVisible) guiderPic.ZoomOut();
        }

        private void cmdResetZoom_Click(object sender, EventArgs e)
        {
            if (pbMainCam.ProcessVisible) mainPic.ResetZoom();
            else if (pbGuideCam.ProcessVisible) guiderPic.ResetZoom();
        }

        /// <summary>
        /// Turns off subframing on the camera whose panel is visible, so the next exposures use the
        /// full sensor.
        /// </summary>
        private void cmdResetCrop_Click(object sender, EventArgs e)
        {
            if (pbMainCam.ProcessVisible) 
            {
                process.MainCamera.Subframe = false;
            }
            else if (pbGuideCam.ProcessVisible)
            {
                process.GuiderCamera.Subframe = false;
            }
        }

        #endregion

        #region Alignment

        #endregion

        #region Plate Solving

        #endregion

        #region PointingModel
        /// <summary>
        /// Copies the checkbox into the process. It also fires when OpenPointingModel ticks the box
        /// after a model loads.
        /// </summary>
        private void chkUsePointingModel_CheckedChanged(object sender, EventArgs e)
        {
            process.UsePointingModel = chkUsePointingModel.Checked;
        }
        #endregion


        #region Common

        /// <summary>
        /// Shrinks the window to its left panel. The tab pages are detached by clearing their
        /// Parent, and every panel and splitter on the right is hidden. SuspendLayout and
        /// ResumeLayout batch these changes into a single layout pass.
        /// </summary>
        private void cmdMinimize_Click(object sender, System.EventArgs e)
        {
            this.SuspendLayout();
            tabTelescope.Parent = null;
            tabMainCam.Parent = null;
            tabGuideCam.Parent = null;
            tabPlanner.Parent = null;
            tabPModel.Parent = null;
            pbTelescope.ProcessVisible = false;
            pbMainCam.ProcessVisible = false;
            pbGuideCam.ProcessVisible = false;
            pbPlanner.ProcessVisible = false;
            pbPModel.ProcessVisible = false;
            mainTabControl.Visible = false;
            splitter1.Visible = false;
            slideInfo.Visible = false;
            pnMainRight.Visible = false;
            this.Width = pnMainLeft.Width;
            this.ResumeLayout(true);
        }
        #endregion
        #region Graphic routines

        /// <summary>
        /// Clips the tab control's Region to the bounds of the page being painted. Only the page
        /// area is drawn, not the tab strip around it.
        /// </summary>
        private void tab_Paint(object sender, PaintEventArgs e)
        {
            TabPage tab = (TabPage)sender;
            mainTabControl.Region = new Region(new RectangleF(tab.Left, tab.Top, tab.Width, tab.Height));
        }

        #endregion

        #region Messages

        /// <summary>
        /// Appends a line to the log without clearing it.
        /// </summary>
        private void LogMessage(string message)
        {
            LogMessage(message, false);
        }
        /// <summary>
        /// Runs on TLog's thread through Invoke, so any thread can call it. With clear set, the old
        /// text is dropped and only the message remains. Otherwise the message is added on a new
        /// CRLF line. Once the text passes 16000 characters, everything before the first line feed
        /// is cut, which removes the oldest line. Any exception is swallowed.
        /// </summary>
        private void LogMessage(string message, bool clear)
        {
            try
            {
                TLog.Invoke(new MethodInvoker(() =>
                {
                    string cm = "";
                    if (!clear) cm = TLog.Text;
                    cm = cm + ((cm != "")?"\r\n" : "") + message;
                    if (cm.Length > 16000)
                    {
                        cm = cm.Substring(cm.IndexOf('\n'));
                    }
                    TLog.Text = cm;
                    TLog.Select(TLog.Text.Length, 0);
                    TLog.ScrollToCaret();
                }));
            }
            catch
            {
            }
        }

        #endregion

        #region EQ Application Events

        /// <summary>
        /// Puts the command first and then any arguments into one object array, and passes it
        /// synchronously through SynchCtx to the serverCommand callback, so ServerCommand runs on
        /// the UI thread. A null args gives an array holding only the command.
        /// </summary>
        public void TcpCommand(eTcpCommand command, object[] args)
        {
            try
            {
                List<object> data = new List<object>();
                data.Add(command);
                if(args != null)
                    data.AddRange(args);
                SynchCtx.Send(serverCommand, data.ToArray());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Expects data[0] to be the command and data[1] to be the client id used to answer. Mount
        /// commands also read RA and Dec as doubles from data[2] and data[3]. A reply is sent only
        /// when the handled steps before it finish, and commands not listed get no reply.
        /// </summary>
        private void ServerCommand(object args)
        {
            object[] data = (object[])args;
            eTcpCommand command = (eTcpCommand)data[0];
            string id = (string)data[1];
            switch (command)
            {
                case eTcpCommand.Client_Alive:
                    // A keep-alive check, answered with "Ok" at once.
                    try
                    {
                        mayordomo.SendResponse(id, "Ok");
                    }
                    catch
                    {
                    }
                    break;
                case eTcpCommand.Mount_GoTo:
                    // The new target is written both to the scope target control and to the
                    // projection. The Goto command is then issued, the client gets "Ok", and the
                    // telescope panel is brought up. A bad argument or a failing step throws,
                    // which skips the reply.
                    try
                    {
                        double ra = (double)data[2];
                        double dec = (double)data[3];
                        ucScopeTarget.Target.RightAscension = ra;
                        ucScopeTarget.Target.Declination = dec;
                        projection.Target.RA = ra;
                        projection.Target.DC = dec;
                        TargetTaked(projection.Target);
                        ProcessCommand(ucScopeTarget, renlalioCommand.Goto, null);
                        mayordomo.SendResponse(id, "Ok");
                        process_OnWindowStateSWitched(pbTelescope, true);
                    }
                    catch (Exception ex)
                    {
                        string l = ex.Message;
                    }
                    break;
                case eTcpCommand.Mount_SetTarget:
                case eTcpCommand.Mount_Sync2Coords:
                    // Both commands update the projection target and answer "Ok". Only
                    // Mount_Sync2Coords also sends a Sync.
                    try
                    {
                        // As the goto, without the slew; a sync takes the coordinates as where the
                        // mount points.
                        projection.Target.RA = (double)data[2];
                        projection.Target.DC = (double)data[3];
                        TargetTaked(projection.Target);
                        if (command == eTcpCommand.Mount_Sync2Coords)
                            ProcessCommand(ucScopeTarget, renlalioCommand.Sync, null);
                        mayordomo.SendResponse(id, "Ok");
                        process_OnWindowStateSWitched(pbTelescope, true);
                    }
                    catch
                    {
                    }
                    break;
                // Starts or stops the camera-angle measurement and shows the guider panel. This
                // case has no try block, so an exception here reaches the caller of TcpCommand.
                case eTcpCommand.Init_CalibAngle:
                    Calibrate(true);
                    process_OnWindowStateSWitched(pbGuideCam, true);
                    mayordomo.SendResponse(id, "Ok");
                    break;
                // Same as the angle case, but for guider pulse calibration.
                case eTcpCommand.Init_CalibPulses:
                    Calibrate(false);
                    process_OnWindowStateSWitched(pbGuideCam, true);
                    mayordomo.SendResponse(id, "Ok");
                    break;
                // Toggles autoguiding in the same way as the guide button would.
                case eTcpCommand.Init_Guide:
                    Autoguide();
                    process_OnWindowStateSWitched(pbGuideCam, true);
                    mayordomo.SendResponse(id, "Ok");
                    break;
                case eTcpCommand.MainCam_TakeLoop:
                    // Main Camera Loop
                    MainCamLoop();
                    process_OnWindowStateSWitched(pbMainCam, true);
                    mayordomo.SendResponse(id, "Ok");
                    break;
                case eTcpCommand.MainCam_TakeOne:
                    // Main Camera Shoot
                    MainCamShoot();
                    process_OnWindowStateSWitched(pbMainCam, true);
                    mayordomo.SendResponse(id, "Ok");
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Check & Guide Camera Events

        /// <summary>
        /// Raised for each guider frame, possibly off the UI thread. It passes the work to
        /// ShowGuiderImage through SynchCtx, and the thread id string it sends is not read there.
        /// </summary>
        private void GuiderImageReady(object sender, EventArgs e)
        {
            SynchCtx.Send(showGuiderImage, Thread.CurrentThread.ManagedThreadId.ToString());
        }
        /// <summary>
        /// Does nothing when the guider panel is hidden. While guiding or guiding to center, it
        /// draws at most one frame per 1000 ms. For example, frames every 200 ms are shown about
        /// once a second. lastT_GImage only advances when a frame is actually drawn.
        /// </summary>
        private void ShowGuiderImage(object args)
        {
            if (!pbGuideCam.ProcessVisible) return;
            double elapsed = DateTime.Now.Subtract(lastT_GImage).TotalMilliseconds;
            if ((process.Status == StatusEnum.Guiding || process.Status == StatusEnum.Guide2Center) && elapsed < 1000) return;
            lastT_GImage = DateTime.Now;
            ShowGuiderImage();
        }
        /// <summary>
        /// Converts the guider frame to a bitmap. The reticle is drawn when ShowReticle is set or
        /// when the status is one of the four alignment measure or return states. The view then
        /// centres on the first guider target once one has been taken. Exceptions are swallowed.
        /// </summary>
        private void ShowGuiderImage()
        {
            try
            {
                Bitmap img = process.GuiderImage.ToBitmap();
                if (process.ShowReticle || process.Status == StatusEnum.AltMissAlignMeasured ||
                    process.Status == StatusEnum.AzmtMissAlignMeasured || process.Status == StatusEnum.AltGuiding2StartPoint ||
                    process.Status == StatusEnum.AzmtGuiding2StartPoint) process.DrawReticle(img, true);
                if (img != null)
                {
                    guiderPic.Image = img;
                    if (process.GuiderTargetTaked)
                    {
                        guiderPic.SetFocusPoint((int)process.GuiderTargets[0].Current.X, (int)process.GuiderTargets[0].Current.Y);
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Main Camera Image Events

        /// <summary>
        /// Runs for each finished main exposure. The image is processed and shown without star
        /// marks, and a new exposure starts at once when looping. With autosave on and both a save
        /// path and a seed set, the save number is increased and an open save form updates its
        /// seed. Finally the shoot button's Azure "busy" colour, set by MainCamShoot and
        /// MainCamLoop, is cleared.
        /// </summary>
        private void MainImageReady(object sender, EventArgs e)
        {
            process.ProcessMainImage();
            ShowMainImage(false);
            if (process.MainLoop)
            {
                process.MainCamera.StartExposure(process.MainCamera.ExposureTime, true);
            }
            if (process.AutoSave && !String.IsNullOrEmpty(process.SavePath) && !String.IsNullOrEmpty(process.SaveSeed))
            {
                process.SaveNumber++;
                frmSave save = GetSaveForm(false);
                if(save != null) save.UpdateSeed();
            }
            cmdMainShoot.BackColor = Color.FromKnownColor(KnownColor.Transparent);
        }

        /// <summary>
        /// Shows nothing until a processed main image exists. Detected stars are drawn onto the
        /// bitmap only when drawstars is true.
        /// </summary>
        private void ShowMainImage(bool drawstars)
        {
            try
            {
                if (process.MainImageProccessed != null)
                {
                    Bitmap img = process.MainImageProccessed.ToBitmap();
                    if (drawstars)process.DrawDetectedStars(img);
                    mainPic.Image = img;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Switches the main camera to the device the user picks. Nothing changes on cancel or when
        /// the pick is the current camera. The old camera's image event is removed before it is
        /// freed. paso starts at 0 and goes up once when the pick was the guider camera, and again
        /// when the main panel's switch had to be turned on. The new camera starts in live view
        /// with a 1000 exposure.
        /// </summary>
        private void SelectMainCam()
        {
            string cam = SelectCam();
            if (!String.IsNullOrEmpty(cam) && process.MainCamId != cam)
            {
                if (process.MainCamera != null)
                {
                    process.ShowMainImage -= this.MainImageReady;
                    process.FreeMainCamera();
                }
                paso = 0;
                // One device cannot serve both roles. The guider is released, its saved id is
                // cleared and its switch is turned off.
                if (process.GuiderCamId == cam)
                {
                    paso++;
                    process.ShowGuiderImage -= this.GuiderImageReady;
                    process.FreeGriderCamera();
                    process.RENLALIOOptions.GuiderCameraId = "";
                    pbGuideCam.SwitchState = false;
                }
                process.SetMainCamera(cam);
                if (process.MainCamera != null)
                {
                    process.MainCamera.ExposureMode = eCameraReadOutMode.LiveView;
                    process.ShowMainImage += this.MainImageReady; 
                    process.MainCamera.StartExposure(1000, true);
                }
                if (!pbMainCam.SwitchState)
                {
                    paso++;
                    pbMainCam.SwitchState = true;
                }
            }
            // Runs even when the selection was cancelled or did not change.
            SetResolution(false);
        }

        /// <summary>
        /// Mirror of SelectMainCam for the guider. The new guider starts with the stored
        /// GuiderCamExpTime, and SetResolution runs only when the camera actually changed.
        /// </summary>
        private void SelectGuiderCam()
        {
            string cam = SelectCam();
            if (!String.IsNullOrEmpty(cam) && process.GuiderCamId != cam)
            {
                if (process.GuiderCamera != null)
                {
                    process.ShowGuiderImage -= this.GuiderImageReady;
                    process.FreeGriderCamera();
                }
                paso = 0;
                // If the chosen device is the main camera, the main camera is released, its saved
                // id is cleared and its switch is turned off.
                if (process.MainCamId == cam)
                {
                    paso++;
                    process.ShowMainImage -= this.MainImageReady;
                    process.FreeMainCamera();
                    process.RENLALIOOptions.MainCameraId = "";
                    pbMainCam.SwitchState = false;
                }
                process.SetGuiderCamera(cam);
                if (process.GuiderCamera != null)
                {
                    process.ShowGuiderImage += this.GuiderImageReady;
                    process.GuiderCamera.ExposureMode = eCameraReadOutMode.LiveView;
                    process.GuiderCamera.StartExposure(process.GuiderCamExpTime, true);
                }
                if (!pbGuideCam.SwitchState)
                {
                    paso++;
                    pbGuideCam.SwitchState = true;
                }
                SetResolution(false);
            }
        }
        /// <summary>
        /// Both lists are filled with the camera ids in the same order, so the index picked in the
        /// dialog maps straight to an id. The result is an empty string when the dialog is
        /// cancelled or nothing is selected.
        /// </summary>
        private string SelectCam()
        {
            string scam = "";
            List<string> names = new List<string>();
            List<string> id = new List<string>();
            foreach (CameraConnectionInfo cci in process.DevicesManager.CameraList)
            {
                names.Add(cci.id);
                id.Add(cci.id);
            }
            frmConnect frm = new frmConnect();
            frm.SetList(names);
            if (frm.ShowDialog() == DialogResult.OK && frm.SelectedDevice >= 0)
                scam = id[frm.SelectedDevice];
            names.Clear();
            id.Clear();
            return scam;
        }
        #endregion

        #region Telescope Events
        /// <summary>
        /// Offers five fixed controller types. Only on OK is the current scope freed and the chosen
        /// driver connected. The telescope switch is turned on only if the mount reports connected
        /// afterwards.
        /// </summary>
        private void SelectTelescopeController()
        {
            string scope = "";
            List<string> names = new List<string> { "ASCOM", "LX200", "Gemini", "StarBook", "DA1" };
            frmConnect frm = new frmConnect();
            frm.SetList(names);
            if (frm.ShowDialog() == DialogResult.OK && frm.SelectedDevice >= 0)
            {
                process.FreeScope();
                scope = names[frm.SelectedDevice];
                string name = "";
                switch (scope)
                {
                    // The ASCOM chooser returns a driver id, which is prefixed with "ASCOM.". An
                    // empty choice leaves the name empty, and SetScope then fails without an error
                    // message.
                    case "ASCOM":
                        name = ASCOM.DriverAccess.Telescope.Choose("");
                        if (name != "") name = "ASCOM." + name;
                        SetScope(name, "");
                        break;
                    // The LX200 driver gets the serial port from its config dialog. The dialog is
                    // disposed once the port has been read.
                    case "LX200":
                        RENLALIO.Telescope.Drivers.LX200Config conf = new RENLALIO.Telescope.Drivers.LX200Config();
                        conf.ShowDialog();
                        SetScope("LX200", conf.Port);
                        conf.Dispose();
                        break;
                    case "Gemini":
                        SetScope("Gemini", "");
                        break;
                    case "StarBook":
                        SetScope("StarBook", "");
                        break;
                    case "DA1":
                        SetScope("DA1", "");
                        break;
                }
                if (process.Mount.IsConnected) pbTelescope.SwitchState = true;
            }
        }
        /// <summary>
        /// Returns true only when the process accepts the scope. In that case the scope target is
        /// read back and the control pad rate is set. The error message is skipped for an empty
        /// scope name, as happens after a cancelled ASCOM chooser.
        /// </summary>
        public bool SetScope(string newscope, string newport)
        {
            bool ret = false;
            if (process.SetScope(newscope, newport))
            {
                GetScopeTarget();
                ucControlPad.SetRate();
                ret = true;
            }
            else
            {
                if (newscope != "") ShowMessage("_err_ScopeNotRespond", MessageBoxIcon.Error);
            }
            return ret;
        }
        #endregion

        #region Frame events 
        /// <summary>
        /// Selections 10 pixels or less in width or height are ignored. For example, an 8x40 drag
        /// does not change the guider subframe.
        /// </summary>
        protected void GuiderSubFrameTacked(object sender, Rectangle frame)
        {
            if(frame.Width > 10 && frame.Height > 10) process.SetGuiderSubFrame(frame);
        }
        /// <summary>
        /// Passes every selected rectangle to the main camera subframe without a size check.
        /// </summary>
        protected void MainSubFrameTacked(object sender, Rectangle frame)
        {
            process.SetMainSubFrame(frame);
        }
        #endregion

        /// <summary>
        /// Moves the info refresh onto the UI thread, the same way the guider image event does.
        /// </summary>
        private void ProcessInfo(object sender, EventArgs e)
        {
            SynchCtx.Send(showInfo, Thread.CurrentThread.ManagedThreadId.ToString());
        }
        private void ShowInfo(object args)
        {
            UpdateDevInfo();
            UpdateStatus();
            ucGMeassures.DrawGraph();
        }
        #region Image properties methods
        /// <summary>
        /// Reuses the open properties window if there is one, or creates it with the current skin
        /// and language. The chosen pipeline's Min and Max are copied in only when AutoStretch is
        /// on and Min is below Max.
        /// </summary>
        private void SetProperties(ImageProcess proc)
        {
            frmProcess fmp = procForm();
            if (fmp == null)
            {
                fmp = new frmProcess();
                fmp.skin = skin;
                fmp.Owner = this;
                fmp.SetUILanguage(process.Messages);
            }
            fmp.Process = proc;
            if (proc.AutoStretch && proc.Min < proc.Max)
            {
                fmp.Min = proc.Min;
                fmp.Max = proc.Max;
            }
            fmp.ImagePropChanged += new EventHandler(frmProps_ImagePropChanged);
            fmp.Show();
        }
        /// <summary>
        /// Returns the last owned form named frmProcess, or null when none is open.
        /// </summary>
        private frmProcess procForm()
        {
            frmProcess ret = null;
            foreach (Form of in OwnedForms)
            {
                if (of.Name == "frmProcess")
                {
                    ret = (frmProcess)of;
                }
            }
            return ret;
        }
        /// <summary>
        /// After a property change, the image of the visible panel is reprocessed. It is redrawn
        /// only when processing reports success.
        /// </summary>
        private void frmProps_ImagePropChanged(object sender, EventArgs e)
        {
            if (pbMainCam.ProcessVisible)
            {
                if (process.ProcessMainImage())
                {
                    ShowMainImage(false);
                }
            }
            else if(pbGuideCam.ProcessVisible)
            {
                if (process.ProcessGuiderImage())
                {
                    ShowGuiderImage();
                }
            }
        }
        #endregion
        /// <summary>
        /// Tells the user that dark frame capture has finished.
        /// </summary>
        private void GuiderMDarkFinished(object sender, EventArgs e)
        {
            ShowMessage("_StopGetDarkFrames", MessageBoxIcon.Information);
        }
        #region Main cam shoot
        /// <summary>
        /// Aborts any running exposure and takes a single live-view frame. MainLoop is cleared so
        /// MainImageReady does not start another exposure.
        /// </summary>
        private void MainCamShoot()
        {
            if (process.MainCamera != null)
            {
                cmdMainShoot.BackColor = Color.Azure;
                process.MainCamera.AbortExposure();
                process.MainCamera.ExposureMode = eCameraReadOutMode.LiveView;
                process.MainLoop = false;
                process.MainCamera.StartExposure(process.MainCamera.ExposureTime, true);
            }
        }
        /// <summary>
        /// Same as MainCamShoot, except that MainLoop is set, so each finished frame starts the
        /// next.
        /// </summary>
        private void MainCamLoop()
        {
            if (process.MainCamera != null)
            {
                cmdMainShoot.BackColor = Color.Azure;
                process.MainCamera.AbortExposure();
                process.MainCamera.ExposureMode = eCameraReadOutMode.LiveView;
                process.MainLoop = true;
                process.MainCamera.StartExposure(process.MainCamera.ExposureTime, true);
            }
        }
        #endregion
        #region Calibrate and Autoguide
        /// <summary>
        /// The first call starts a calibration and the next call stops it. Calls are ignored while
        /// some other process (not angle measuring or calibration) is running. Which stop branch
        /// runs depends on the angle argument of the stopping call.
        /// </summary>
        private void Calibrate(bool angle)
        {
            if (process.IsProcessing && process.Status != StatusEnum.MeasuringAngle && process.Status != StatusEnum.Calibrate) return;
            process.IsProcessing = !process.IsProcessing;
            if (process.IsProcessing)
            {
                SetMessage("_MsgCalibrate");
                process.ShowCorrection = false;
                process.ShowGuidingMarks = false;
                process.ActiveProcess = ProccessEnum.Calibrate;
                // If no mount is connected the user is warned, but the measurement still starts.
                if (angle) //Camera angle
                {
                    process.Status = StatusEnum.MeasuringAngle;
                    SetMessage("_MsgMeasuringAngle");
                    if (!process.Mount.IsConnected)
                    {
                        ShowMessage("_MeasureNoScope", MessageBoxIcon.Information);
                    }
                    process.InitCalibrateAngle();
                }
                else //Guider correction
                {
                    process.Status = StatusEnum.Calibrate;
                    // The guide graph and status light are reset only when the process accepts the
                    // guider calibration.
                    if (process.InitCalibrateGuider())
                    {
                        ucGMeassures.AdjustARTrend = false;
                        ucGMeassures.AdjustDCTrend = false;
                        ucGMeassures.SmoothARCurve = false;
                        ucGMeassures.DrawARTrend = false;
                        ucGMeassures.DrawDCTrend = false;
                        status.Semaphore = eStatSem.Red;
                        ucData.SetSemaphore();
                        ResetAutoguideStatus(null);
                        SynchCtx.Send(setGuidingStatus, Thread.CurrentThread.ManagedThreadId.ToString());
                    }
                }
            }
            else
            {
                // Stopping the angle measurement ends the calibration and clears the data panel.
                if (angle) //Camera angle
                {
                    process.EndCalibrate();
                    ucData.Reset();
                }
                else //Guider correction
                {
                    // Stopping guider calibration sets the status back to NoGuiding and refreshes
                    // the guiding controls on the UI thread.
                    process.Status = StatusEnum.NoGuiding;
                    ResetAutoguideStatus(null);
                    SynchCtx.Send(setGuidingStatus, Thread.CurrentThread.ManagedThreadId.ToString());
                }
            }
        }
        /// <summary>
        /// Reports the end of calibration and refreshes the guiding status on the UI thread.
        /// </summary>
        private void CalibFinished(object sender, EventArgs e)
        {
            ShowMessage("_MsgGuideCalibFinished", MessageBoxIcon.Information);
            SynchCtx.Send(setGuidingStatus, Thread.CurrentThread.ManagedThreadId.ToString());
        }
        /// <summary>
        /// Resets every open autoguide window. The args parameter is not used.
        /// </summary>
        private void ResetAutoguideStatus(object args)
        {
            foreach (Form fm in OwnedForms)
            {
                if (fm is frmAutoguide) ((frmAutoguide)fm).ResetStatus();
            }
        }
        private void CalibAngleFinished(object sender, EventArgs e)
        {
            ShowMessage("_MsgCameraAngleMeasured", MessageBoxIcon.Information);
        }
        /// <summary>
        /// Starts guiding when idle and stops it when guiding; it is ignored while another process
        /// runs. If InitGuide fails, IsProcessing goes back to false and the method returns before
        /// the autoguide windows and status are refreshed.
        /// </summary>
        private void Autoguide()
        {
            if (process.IsProcessing && process.Status != StatusEnum.Guiding) return;
            process.IsProcessing = !process.IsProcessing;
            process.ShowCorrection = false;
            if (process.IsProcessing)
            {
                process.IsProcessing = InitGuide();
                if (process.IsProcessing)
                {
                    process.Status = StatusEnum.Guiding;
                }
                else return;
                process.ShowGuidingMarks = true;
                SetMessage("_MsgAutoguide");
            }
            else
            {
                // On stop, the guide session is saved under path, with a name stamped by the
                // yyyyMMdd HHmmss format, and the status returns to NoGuiding.
                ucData.ResetPulses();
                EndGuide();
                process.SaveData(path + "Guide " + DateTime.Now.ToString("yyyyMMdd HHmmss") + ".dat", true);
                process.Status = StatusEnum.NoGuiding;
            }
            ResetAutoguideStatus(null);
            SynchCtx.Send(setGuidingStatus, Thread.CurrentThread.ManagedThreadId.ToString());
        }
        /// <summary>
        /// Wraps process.InitGuide. On success the graph trend and smoothing options are turned off
        /// and the status light is set to red.
        /// </summary>
        private bool InitGuide()
        {
            bool ret = process.InitGuide();
            if (ret)
            {
                ucGMeassures.AdjustARTrend = false;
                ucGMeassures.AdjustDCTrend = false;
                ucGMeassures.SmoothARCurve = false;
                ucGMeassures.DrawARTrend = false;
                ucGMeassures.DrawDCTrend = false;
                status.Semaphore = eStatSem.Red;
                ucData.SetSemaphore();
            }
            return ret;
        }
        /// <summary>
        /// Ends guiding and clears the status light.
        /// </summary>
        private void EndGuide()
        {
            process.EndGuide();
            status.Semaphore = eStatSem.None;
            ucData.SetSemaphore();
        }
        #endregion
        #region Scope alignment
        private void cmdAlign_Click(object sender, EventArgs e)
        {
            frmAlign frmAlign = GetAlignForm(true);
            frmAlign.SetUILanguage(process.Messages);
            frmAlign.Show();
        }
        /// <summary>
        /// Asks the projection for a zone in the star's current region and brings the telescope
        /// panel forward. zoneRequest marks that a zone is awaited.
        /// </summary>
        public void SelectStar(object sender, EventArgs e)
        {
            zoneRequest = true;
            ucProjection.RequestZone(process.Starlocation);
            pbTelescope.ProcessVisible = true;
            process_OnWindowStateSWitched(pbTelescope, true);
        }
        /// <summary>
        /// The first call starts alignment and the next one ends it. At start only the declination
        /// trend is drawn, and IsProcessing takes the result of InitAlign, so a failed start leaves
        /// it off.
        /// </summary>
        public void StartAlign(object sender, EventArgs e)
        {
            process.IsProcessing = !process.IsProcessing;
            if (process.IsProcessing)
            {
                ucGMeassures.AdjustARTrend = false;
                ucGMeassures.AdjustDCTrend = false;
                ucGMeassures.SmoothARCurve = false;
                ucGMeassures.DrawARTrend = false;
                ucGMeassures.DrawDCTrend = true;
                process.IsProcessing = process.InitAlign();
            }
            else //Align End
            {
                if (process.EndAlign())
                {
                    string msg = process.GetMessage("_MsgCorrection");
                    string axis = "";
                    // Stars to the east, west or near the pole give an altitude correction, and a
                    // meridian star gives an azimuth correction.
                    switch (process.Starlocation)
                    {
                        case eStarRegion.East:
                        case eStarRegion.West:
                        case eStarRegion.Pole:
                            axis = process.GetMessage("_Altitude");
                            break;
                        case eStarRegion.Meridian:
                            axis = process.GetMessage("_Azimut");
                            break;
                    }
                    msg = string.Format(msg, axis);
                    // moves is the axis error divided by the correction step, made positive and
                    // cut to a whole number. For example, 5.4 / 2 gives 2.7, which becomes 2, so
                    // the large-correction text is added. The second Format runs over the whole
                    // message after the axis has already been filled in.
                    int moves = (int)Math.Abs(process.AlignAxisError / process.AlignCorrection);
                    if (moves > 1)
                    {
                        msg = msg + "\r\n\r\n" + process.GetMessage("_MsgLargeCorrection");
                        msg = string.Format(msg, moves);
                    }
                    ShowMessage(msg);
                }
            }
        }
        /// <summary>
        /// Only acts after an altitude or azimuth misalignment has been measured. It flips
        /// IsProcessing and, when now on, starts guiding back to the centre. It calls
        /// process.InitGuide directly, so the graph settings are left as they are.
        /// </summary>
        public void Guide2StartPoint(object sender, EventArgs e)
        {
            if (process.Status == StatusEnum.AzmtMissAlignMeasured || process.Status == StatusEnum.AltMissAlignMeasured)
            {
                process.IsProcessing = !process.IsProcessing;
                if (process.IsProcessing)
                {
                    if(process.InitGuide()) process.Guide2Center();
                }
            }
        }
        #endregion

        #region Astronony 
        /// <summary>
        /// Toggles plate solving. A running solve is aborted and the mount target is copied to the
        /// views. Otherwise a new solve starts and the scope target control is disabled. The button
        /// icon follows the day or night skin, chosen by tswDayNight.
        /// </summary>
        private void cmdSolve_Click(object sender, EventArgs e)
        {
            if (process.Status == StatusEnum.ProcessingAstrometry)
            {
                process.AbortAstrometry();
                NotifySolvedCoordinates();
                if (tswDayNight.Checked) cmdSolve.Image = nightskin.iconSolve;
                else cmdSolve.Image = dayskin.iconSolve;
                solving_plate = false;
            }
            else
            {
                if (process.InitAstrometry())
                {
                    ucScopeTarget.Enabled = false;
                    solving_plate = true;
                    if (tswDayNight.Checked) cmdSolve.Image = nightskin.iconCancelSolve;
                    else cmdSolve.Image = dayskin.iconCancelSolve;
                }
            }
        }
        #endregion

        #region Pointing model
        /// <summary>
        /// Builds East and West tables with the same columns. Clone copies only the structure.
        /// AutoGenerateColumns is off, so the grid keeps its designed columns. SetModelSideData
        /// then picks which table is shown.
        /// </summary>
        private void InitializePModel()
        {
            dataModel = new DataSet();
            //East side data
            DataTable tableEastModel = new DataTable("East");
            //Create the table columns
            tableEastModel.Columns.Add("Use", typeof(bool));
            tableEastModel.Columns.Add("Date", typeof(DateTime));
            tableEastModel.Columns.Add("scopeRA", typeof(string));
            tableEastModel.Columns.Add("scopeDec", typeof(string));
            tableEastModel.Columns.Add("solvedRA", typeof(string));
            tableEastModel.Columns.Add("solvedDec", typeof(string));
            tableEastModel.Columns.Add("errorRA", typeof(double));
            tableEastModel.Columns.Add("errorDC", typeof(double));
            dataModel.Tables.Add(tableEastModel);
            DataTable tableWestModel = tableEastModel.Clone();//Table structure for west side data
            tableWestModel.TableName = "West";
            dataModel.Tables.Add(tableWestModel);
            //Linking to the UI
            bsDataPModel = new BindingSource(dataModel, "East");
            bsDataPModel.DataSource = dataModel;
            gridAlignmentPoints.AutoGenerateColumns = false;
            gridAlignmentPoints.DataSource = bsDataPModel;
            SetModelSideData();
        }

        /// <summary>
        /// A model is loaded only when the chosen file exists. After a successful load, the
        /// use-model box is ticked and the grid is refilled.
        /// </summary>
        private bool OpenPointingModel()
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            //Set filter for file extension and default file extension 
            openFileDlg.Filter = "Pointing model|*.pmodel";
            openFileDlg.FilterIndex = 0;

            //Display open file dialog by calling ShowDialog method 
            openFileDlg.RestoreDirectory = true;
            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                if (File.Exists(openFileDlg.FileName))
                {
                    bool result = process.CurrentPModel.LoadPointigModel(openFileDlg.FileName);
                    if (result)
                    {
                        chkUsePointingModel.Checked = true;
                        ShowModel();
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// The save dialog is offered only when the model has at least one point.
        /// </summary>
        private void SavePointingModel()
        {
            if (process.CurrentPModel.Count > 0)
            {
                //Open a savefile dialog to confirm
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "Pointing model|*.pmodel";
                saveFileDialog1.FilterIndex = 0;
                saveFileDialog1.RestoreDirectory = true;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    process.CurrentPModel.SavePointigModel(saveFileDialog1.FileName);
                }
            }
        }
        /// <summary>
        /// busy is raised while the coefficient boxes are set, the same flag the exposure handlers
        /// test. Each coefficient is clamped into its control's range. For example, 250 with a
        /// Maximum of 100 shows 100. Coefficient 4 goes to TFO, after indices 5 to 8.
        /// </summary>
        private void PaintModel()
        {
            gAlignment.Text = process.GetMessage("_modelNumAligns") + " (" + process.CurrentPModel.Count + ")";
            busy = true;
            TZPDec.Value = Math.Max(TZPDec.Minimum, Math.Min(TZPDec.Maximum, (decimal)process.CurrentPModel.coefs[0]));
            TPAE.Value = Math.Max(TPAE.Minimum, Math.Min(TPAE.Maximum, (decimal)process.CurrentPModel.coefs[1]));
            TPAA.Value = Math.Max(TPAA.Minimum, Math.Min(TPAA.Maximum, (decimal)process.CurrentPModel.coefs[2]));
            TTF.Value = Math.Max(TTF.Minimum, Math.Min(TTF.Maximum, (decimal)process.CurrentPModel.coefs[3]));
            TZPHa.Value = Math.Max(TZPHa.Minimum, Math.Min(TZPHa.Maximum, (decimal)process.CurrentPModel.coefs[5]));
            TC.Value = Math.Max(TC.Minimum, Math.Min(TC.Maximum, (decimal)process.CurrentPModel.coefs[6]));
            TNP.Value = Math.Max(TNP.Minimum, Math.Min(TNP.Maximum, (decimal)process.CurrentPModel.coefs[7]));
            TDAF.Value = Math.Max(TDAF.Minimum, Math.Min(TDAF.Maximum, (decimal)process.CurrentPModel.coefs[8]));
            TFO.Value = Math.Max(TFO.Minimum, Math.Min(TFO.Maximum, (decimal)process.CurrentPModel.coefs[4]));
            busy = false;
            // Statistics and the fit histogram are built only when the model has points.
            if (process.CurrentPModel.Count > 0)
            {
                RecalcModelStats();
                picFitHist.Image = process.CurrentPModel.GetFitGraph(picFitHist.Width, picFitHist.Height, (float)TZoom.Value);
            }
        }
        /// <summary>
        /// Stats runs before the point graph is built. The previous graph image is disposed before
        /// it is replaced, so bitmaps do not pile up.
        /// </summary>
        private void RecalcModelStats()
        {
            process.CurrentPModel.Stats();
            if (picModel.Image != null) picModel.Image.Dispose();
            picModel.Image = process.CurrentPModel.GetPointGraph(picModel.Width, picModel.Height);
        }

        /// <summary>
        /// The East or West radio button sets the model side and the table the grid binds to, then
        /// refills that table.
        /// </summary>
        private void SetModelSideData()
        {
            if (optPEast.Checked)
            {
                process.PModelSide = ePointingModelSide.EastPear;
                bsDataPModel.DataMember = "East";
            }
            else
            {
                process.PModelSide = ePointingModelSide.WestPear;
                bsDataPModel.DataMember = "West";
            }
            ShowModel();
        }
        /// <summary>
        /// Clears the current side's table and adds one row per model point. RA is formatted as
        /// hours and Dec as degrees, and both errors are rounded to two decimals, so 0.456 shows as
        /// 0.46. PaintModel then updates the coefficients and graphs.
        /// </summary>
        private void ShowModel()
        {
            string side = "";
            if (process.PModelSide == ePointingModelSide.EastPear)
            {
                side = "East";
            }
            else
            {
                side = "West";
            }
            dataModel.Tables[side].Rows.Clear();
            foreach (RENLALIO.Astronomy.syncPoint sp in process.CurrentPModel.points)
            {
                bool u = sp.Use;
                dataModel.Tables[side].Rows.Add(new object[]{ u, sp.t,
                    RENLALIO.Astronomy.Hours.ToString(sp.telescopeCoord.RightAscension), 
                    RENLALIO.Astronomy.Grades.ToString(sp.telescopeCoord.Declination),
                    RENLALIO.Astronomy.Hours.ToString(sp.plateCoord.RightAscension),
                    RENLALIO.Astronomy.Grades.ToString(sp.plateCoord.Declination), 
                    Math.Round(sp.errorRA, 2), Math.Round(sp.errorDC, 2) });
            }
            PaintModel();
        }

        #endregion

        #region SupportFiles
        /// <summary>
        /// Copies the mount's current target, such as a solved position, into the projection and
        /// the scope target control, and redraws the projection target.
        /// </summary>
        private void NotifySolvedCoordinates()
        {
            projection.Target.RA = process.Mount.Target.RightAscension;
            projection.Target.DC = process.Mount.Target.Declination;
            ucProjection.RefreshTarget(false);
            ucScopeTarget.Target = process.Mount.Target;
        }
        #endregion
    }
}
