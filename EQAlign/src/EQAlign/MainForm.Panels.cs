/*
 * Connects the main window's controls to the shared process object. It turns language keys into
 * text and copies device and guiding state into the devicesInfo and status objects that the panels
 * read. It also routes chart, search, plate solving, camera, pointing model and log events to
 * process, the mount and the chart control. Owned dialogs are looked up among the window's owned
 * forms, and a new one is created, with its events wired, only when asked for and none is open.
 * The plate solving and survey image handlers queue their work on the window's thread with
 * BeginInvoke before touching controls.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using RENLALIO.Astronomy;
using RENLALIO.Camera.Drivers;
using RENLALIO.Devices;
using RENLALIO.Projection;
using RENLALIO.Telescope.Interfaces;

namespace EQAlign
{
    /// <summary>
    /// The main window's messages, device and guiding panels, its owned dialogs and the handlers
    /// of the chart, pointing model and log controls.
    /// </summary>
    public partial class MainForm : Form
    {
        #region Messages and panels

        /// <summary>Shows the text of a language key in a message box; safe from any thread.</summary>
        private void ShowMessage(string key, MessageBoxIcon icon)
        {
            // The key is resolved on the calling thread. Only the message box itself is moved to
            // the window's thread, and off that thread BeginInvoke returns before the box is
            // closed.
            string text = process.GetMessage(key);
            MethodInvoker show = () => MessageBox.Show(this, text, "EQAlign", MessageBoxButtons.OK, icon);
            if (InvokeRequired) BeginInvoke(show);
            else show();
        }

        /// <summary>
        /// Shows the text as given, with no language lookup and no icon.
        /// </summary>
        private void ShowMessage(string text)
        {
            MessageBox.Show(this, text, "EQAlign");
        }

        /// <summary>Adds the text of a language key to the Messages panel, a line each.</summary>
        private void SetMessage(string key)
        {
            // A newline is put only before lines after the first, so the panel never starts with a
            // blank line.
            txtMessages.AppendText((txtMessages.TextLength > 0 ? "\n" : "") + process.GetMessage(key));
        }

        /// <summary>
        /// Re-applies the language of the options to the message catalogue and to every panel and
        /// caption.
        /// </summary>
        private void SetUILanguage()
        {
            // The catalogue's language is set first, because every panel and caption set below
            // reads its texts from it.
            process.Messages.SetLanguage(process.RENLALIOOptions.Language);
            ucData.SetUILanguage(process.Messages);
            ucCamStats.SetUILanguage(process.Messages);
            ucDatePanel.SetUILanguage(process.Messages);
            ucScopeTarget.SetUILanguage(process.Messages);
            // The chart projection is only relabelled when it exists.
            if (projection != null) projection.SetUILanguage(process.Messages);
            pbTelescope.Description = process.GetMessage("_ftw_telescope_scope");
            pbMainCam.Description = process.GetMessage("_viewMainCam");
            pbGuideCam.Description = process.GetMessage("_viewGuiderCam");
            pbPModel.Description = process.GetMessage("_mw_pmodel");
            chkCurrentTime.Text = process.GetMessage("_mw_realtime");
            grMainExp.Text = grGuideExp.Text = process.GetMessage("_mw_exposure");
        }

        /// <summary>
        /// After any change of options, the texts and the device information are rebuilt from the
        /// new settings.
        /// </summary>
        private void OptionChanged(object sender, EventArgs e)
        {
            SetUILanguage();
            SetResolution(false);
        }

        /// <summary>The arcseconds a pixel of each camera covers on its telescope, as UpdateDevInfo sets them.</summary>
        private void SetResolution(bool astrometry)
        {
            // Everything is recomputed by UpdateDevInfo.
            UpdateDevInfo();
        }

        /// <summary>
        /// Copies the state of the devices into devicesInfo, which the panel and remote clients
        /// read; the resolutions from the pixel sizes of the cameras, which the plate solving uses.
        /// </summary>
        private void UpdateDevInfo()
        {
            // One pair x, y is shared by both cameras; each call to ArcSecPerPixel fills it before
            // it is copied out.
            Settings o = process.RENLALIOOptions;
            double x = 0, y = 0;
            // With no camera, or a focal length of zero or less, that camera's resolution fields
            // keep whatever values they held before.
            if (process.MainCamera != null && o.MainScopeFocalLenght > 0)
            {
                Calc.ArcSecPerPixel(process.MainCamera.PixelSizeX, process.MainCamera.PixelSizeY, o.MainScopeFocalLenght, ref x, ref y);
                devicesInfo.MainArcSecPerPixelX = x;
                devicesInfo.MainArcSecPerPixelY = y;
            }
            if (process.GuiderCamera != null && o.GuiderScopeFocalLenght > 0)
            {
                Calc.ArcSecPerPixel(process.GuiderCamera.PixelSizeX, process.GuiderCamera.PixelSizeY, o.GuiderScopeFocalLenght, ref x, ref y);
                devicesInfo.GuiderCamArcSecPerPixelX = x;
                devicesInfo.GuiderCamArcSecPerPixelY = y;
            }
            devicesInfo.MainScopeId = o.MainScopeName;
            devicesInfo.MainScopeFocalLenght = o.MainScopeFocalLenght;
            devicesInfo.MainScopeDiameter = o.MainScopeDiameter;
            devicesInfo.GuiderScopeId = o.GuiderScopeName;
            devicesInfo.GuiderScopeFocalLenght = o.GuiderScopeFocalLenght;
            devicesInfo.GuiderScopeDiameter = o.GuiderScopeDiameter;

            // The camera fields are only refreshed while that camera is connected, so a
            // disconnected camera leaves its last values in place.
            RENLALIO.Camera.Interfaces.CameraInterface cam = process.MainCamera;
            devicesInfo.MainCamera = cam != null && cam.IsConnected;
            if (devicesInfo.MainCamera)
            {
                devicesInfo.MainCamId = process.MainCamId;
                // The status is converted through its number, so the camera and network enums must
                // share the same numeric values.
                devicesInfo.MainCamStatus = (RENLALIONetworking.eCamStatus)(int)cam.CameraState;
                devicesInfo.MainCamWidth = cam.Width;
                devicesInfo.MainCamHeight = cam.Height;
                devicesInfo.MainCamPixelSizeX = cam.PixelSizeX;
                devicesInfo.MainCamPixelSizeY = cam.PixelSizeY;
                // Remaining time is the exposure time divided by 1000, less the seconds since the
                // exposure started. For example, 30000 started 12 s ago gives 30 - 12 = 18. Any
                // other state gives 0.
                devicesInfo.MainCamRemainingTime = cam.CameraState == RENLALIO.Camera.Interfaces.eCameraStatus.CameraExposing ?
                    cam.ExposureTime / 1000 - DateTime.Now.Subtract(cam.LastStartTime).TotalSeconds : 0;
            }
            cam = process.GuiderCamera;
            devicesInfo.GuiderCamera = cam != null && cam.IsConnected;
            if (devicesInfo.GuiderCamera)
            {
                devicesInfo.GuiderCamId = process.GuiderCamId;
                devicesInfo.GuiderCamStatus = (RENLALIONetworking.eCamStatus)(int)cam.CameraState;
                devicesInfo.GuiderCamWidth = cam.Width;
                devicesInfo.GuiderCamHeight = cam.Height;
                devicesInfo.GuiderCamPixelSizeX = cam.PixelSizeX;
                devicesInfo.GuiderCamPixelSizeY = cam.PixelSizeY;
                devicesInfo.GuiderCamFrameTime = process.GuiderCamExpTime;
            }
            // The mount is read without a null check, unlike the other devices.
            devicesInfo.Mount = process.Mount.IsConnected;
            devicesInfo.MountId = o.ScopeDriver;
            devicesInfo.MountRightAscension = process.Mount.Target.RightAscension;
            devicesInfo.MountDeclination = process.Mount.Target.Declination;
            devicesInfo.Guider = process.Guider != null && process.Guider.IsConnected;
            devicesInfo.GuiderId = o.GuideMode;
            devicesInfo.FilterWheel = process.FilterWheel != null;
            devicesInfo.FilterWheelId = o.FilterWheelId;
            devicesInfo.FilterWheelPosition = process.Filter;
            // The camera statistics panel is redrawn from the values just stored.
            ucCamStats.UpdateStats();
        }

        /// <summary>Copies the guiding state into status, which the drift panel and remote clients read.</summary>
        private void UpdateStatus()
        {
            // n is the index of the newest sample. With no samples it is -1, and the drift fields
            // keep their earlier values.
            int n = process.Samples.Count - 1;
            if (n >= 0)
            {
                status.deltaArcSec = new double[] { process.Samples.X(n), process.Samples.Y(n) };
                // The sample time is divided by 3600, so a time of 5400 gives 1.5.
                status.DeltaTime = process.Samples.T(n) / 3600;
                // The RMS is taken over all samples on each axis.
                status.RMS = new double[] { process.Samples.RMSX(), process.Samples.RMSY() };
            }
            // Only the first guide target is reported, and only once the guider has taken its
            // targets.
            if (process.GuiderTargetTaked && process.GuiderTargets.Count > 0)
            {
                RENLALIO.Astronomy.Astrometry.TargetPos t = process.GuiderTargets[0];
                status.Centroid = new double[] { t.Current.X, t.Current.Y };
                // deltaPix is how far the star has moved from where it was first found, in pixels.
                status.deltaPix = new double[] { t.Current.X - t.Initial.X, t.Current.Y - t.Initial.Y };
                status.FWHM = t.FWHM;
                status.SNR = t.SNR;
            }
            status.CameraAngle = process.RENLALIOOptions.GuiderCameraAngle;
            status.Correction = process.AlignAxisError;
            status.MaxCorrection = process.AlignCorrection;
            // As with the camera status, the pulse is converted through its number into the
            // network enum.
            status.Pulse = (RENLALIONetworking.ePulse)(int)process.LastPulse;
            ucData.UpdateStats();
        }

        /// <summary>The hour angle of the guide star, where the mount points (asked once a second, not each frame).</summary>
        private void UpdateHourAngle()
        {
            // When the mount gives no position, HourAngle keeps its previous value.
            double ra = 0, dec = 0, st = 0, alt = 0, az = 0;
            DateTime ut = DateTime.UtcNow;
            // IEEERemainder folds the sidereal time minus the RA into -12..12 hours. For example,
            // st 1 and ra 23 give -22, which becomes 2; st 23 and ra 1 give 22, which becomes -2.
            if (process.Mount.GetScopeInfo(ref ra, ref dec, ref ut, ref st, ref alt, ref az)) status.HourAngle = Math.IEEERemainder(st - ra, 24);
        }

        #endregion

        #region Owned dialogs

        /// <summary>
        /// Returns the first owned form of type T that is not disposed, or null when there is none.
        /// </summary>
        private T OwnedForm<T>() where T : Form
        {
            return OwnedForms.OfType<T>().FirstOrDefault(f => !f.IsDisposed);
        }

        /// <summary>
        /// With create false this only finds an open dialog and may return null. A new dialog is
        /// returned unshown.
        /// </summary>
        private frmCamConfig GetCamConfigForm(bool create)
        {
            frmCamConfig f = OwnedForm<frmCamConfig>();
            if (f == null && create)
            {
                f = new frmCamConfig { skin = skin, Owner = this };
                // Handlers are attached only when the dialog is created, so reusing an open dialog
                // never subscribes them twice.
                f.CamResolutionEvent += new CameraResolutionEventHandler(this.SetResolution);
            }
            return f;
        }

        private frmSave GetSaveForm(bool create)
        {
            frmSave f = OwnedForm<frmSave>();
            // This dialog shares the process object and subscribes to no events.
            if (f == null && create) f = new frmSave { process = process, Owner = this };
            return f;
        }

        private frmAlign GetAlignForm(bool create)
        {
            frmAlign f = OwnedForm<frmAlign>();
            if (f == null && create)
            {
                // The three events of the align dialog drive star selection, the start of
                // alignment and the guide back to the start point.
                f = new frmAlign { process = process, skin = skin, Owner = this };
                f.SelectStar += new EventHandler(this.SelectStar);
                f.StartAlign += new EventHandler(this.StartAlign);
                f.Guide2StartPoint += new EventHandler(this.Guide2StartPoint);
            }
            return f;
        }

        /// <summary>The sky chart settings: search, site, drawn objects and comet and asteroid import.</summary>
        private frmSkyChart GetMountConfigForm(bool create)
        {
            frmSkyChart f = OwnedForm<frmSkyChart>();
            if (f == null && create)
            {
                // The chart dialog gets the chart control and the comet and asteroid data of
                // process, and a target picked there goes to the target panel.
                f = new frmSkyChart { process = process, ucProjection = ucProjection, MPC = process.MPC, skin = skin, Owner = this };
                f.UserTargetChanged += new TargetChanged(this.ScopeTargetChosen);
            }
            return f;
        }

        #endregion

        #region Mount and chart

        /// <summary>Reads where the mount points into the target panel.</summary>
        private void GetScopeTarget()
        {
            // The position is asked for with the local time, unlike UpdateHourAngle, which passes
            // UTC.
            double ra = 0, dc = 0, alt = 0, az = 0, lst = 0;
            DateTime ut = DateTime.Now;
            // If the mount gives no position, neither the shared coordinates nor the panel change.
            if (!process.Mount.GetScopeInfo(ref ra, ref dc, ref ut, ref lst, ref alt, ref az)) return;
            // The shared CurrentCorrdinates object is updated in place and then handed to the
            // panel.
            process.CurrentCorrdinates.RightAscension = ra;
            process.CurrentCorrdinates.Declination = dc;
            ucScopeTarget.Target = process.CurrentCorrdinates;
        }

        /// <summary>A new target or mount position: the chart marks it.</summary>
        private void TargetChanged(EquatorialCoords coord)
        {
            // Both the date and the catalogue coordinates of the chart target take the same
            // values.
            projection.Target.DateRA = projection.Target.RA = coord.RightAscension;
            projection.Target.DateDC = projection.Target.DC = coord.Declination;
            ucProjection.RefreshTarget(false);
        }

        /// <summary>An object chosen on the chart or by a remote client becomes the mount's target.</summary>
        private void TargetTaked(PStar target)
        {
            // Only RA and declination are passed on; the panel gets a new coordinate object each
            // time.
            EquatorialCoords eq = new EquatorialCoords();
            eq.RightAscension = target.RA;
            eq.Declination = target.DC;
            ucScopeTarget.Target = eq;
        }

        private void ScopeTargetChosen(EquatorialCoords coord)
        {
            // A target from the chart dialog is shown in the panel without moving the mount.
            ucScopeTarget.Target = coord;
        }

        private void SlewChartTarget(PStar target)
        {
            // The panel receives the target first, and then the Goto command is sent with the
            // panel as its sender.
            TargetTaked(target);
            ProcessCommand(ucScopeTarget, renlalioCommand.Goto, null);
        }

        private void ControlPadKeyPressed(ePulseDir direction)
        {
            // Stop releases the move; any other direction starts one. pad_button_pressed records
            // whether a direction is held.
            pad_button_pressed = direction != ePulseDir.Stop;
            if (pad_button_pressed) process.Mount.Move(direction);
            else process.Mount.ReleaseMove();
        }

        private void cmdPZoomIn_Click(object sender, EventArgs e)
        {
            ucProjection.ZoomIn();
        }

        private void cmdPZoomOut_Click(object sender, EventArgs e)
        {
            ucProjection.ZoomOut();
        }

        private void cmdPResetZoom_Click(object sender, EventArgs e)
        {
            ucProjection.ResetZoom();
        }

        private void cmdDSO_Click(object sender, EventArgs e)
        {
            // The chart reports when the survey image is ready through DSSImageReady.
            projection.GetDSSImage();
        }

        private void DSSImageReady(object sender, EventArgs e)
        {
            // The chart refresh is queued on the window's thread.
            BeginInvoke(new MethodInvoker(() => ucProjection.RefreshTarget(true)));
        }

        /// <summary>Real time, or the date of the picker for the chart and the clocks.</summary>
        private void chkCurrentTime_CheckedChanged(object sender, EventArgs e)
        {
            // The date picker is only usable while the time is not real time.
            TDateObs.Enabled = !chkCurrentTime.Checked;
            ucProjection.ContinueUpdatingTime = chkCurrentTime.Checked;
            ucDatePanel.Diferido = !chkCurrentTime.Checked;
            // Switching to real time moves the chart to the current UTC time. Switching away
            // applies the picker's date through TDateObs_ValueChanged, whose guard then lets it
            // run.
            if (chkCurrentTime.Checked)
            {
                ucProjection.SetDate(DateTime.UtcNow);
                ucProjection.getImage(true);
            }
            else TDateObs_ValueChanged(sender, e);
        }

        private void TDateObs_ValueChanged(object sender, EventArgs e)
        {
            // In real time the picker is ignored.
            if (chkCurrentTime.Checked) return;
            // The picker holds local time, so it is converted to UTC before the chart and date
            // panel use it.
            ucDatePanel.ChartDate = TDateObs.Value.ToUniversalTime();
            ucProjection.SetDate(ucDatePanel.ChartDate);
            ucProjection.getImage(false);
            ucDatePanel.UpdateData();
        }

        private void cbSearch_SelectedIndexChanged(object sender, EventArgs e)
        {
            PStar ps = new PStar();
            string name = (string)cbSearch.SelectedItem;
            // The database is asked first; if it does not report success, the chart's own object
            // search is tried by name.
            if (process.RENLALIODataBase.getObject(name, ref ps) != RENLALIO.Database.eStatusDB.Success) ps = ucProjection.GetAstro(name);
            // A missing object or one with an empty Id leaves the chart and the target as they
            // were.
            if (ps == null || ps.Id == "") return;
            // The chart target takes the object's date coordinates before the target panel is set
            // and the chart redrawn.
            projection.Target.DateRA = ps.DateRA;
            projection.Target.DateDC = ps.DateDC;
            TargetTaked(ps);
            ucProjection.getImage(false);
        }

        /// <summary>Return lists the objects whose name holds the typed text, database first.</summary>
        private void cbSearch_KeyUp(object sender, KeyEventArgs e)
        {
            // Every other key is ignored, so the list is only rebuilt on Return.
            if (e.KeyCode != Keys.Return) return;
            IList ls = new ArrayList();
            process.RENLALIODataBase.getObjectNameLikeList(cbSearch.Text, ref ls);
            cbSearch.Items.Clear();
            // Database names come before the chart's own matches, and the old list is replaced,
            // not extended.
            foreach (string s in ls.Cast<string>().Concat(ucProjection.SearchAstro(cbSearch.Text).Cast<string>())) cbSearch.Items.Add(s);
            // Selecting the first entry raises SelectedIndexChanged, so the first match becomes
            // the target right away.
            if (cbSearch.Items.Count > 0) cbSearch.SelectedIndex = 0;
        }

        #endregion

        #region Plate solving

        private void PlateSolveFinished(object sender, EventArgs e)
        {
            // Runs on the window's thread. It ends the solving state, restores the panel and the
            // icon of the current day or night skin, and shows the solver's message in the log.
            BeginInvoke(new MethodInvoker(() =>
            {
                solving_plate = false;
                ucScopeTarget.Enabled = true;
                cmdSolve.Image = tswDayNight.Checked ? nightskin.iconSolve : dayskin.iconSolve;
                TLog.Text = process.AstrometryMessage;
                // The pointing model is only shown after a successful solve when the solve was not
                // run in solve-only mode.
                if (process.Solved && !process.SolveOnly) ShowModel();
            }));
        }

        /// <summary>The solved centre becomes the mount's target.</summary>
        private void ChangeTarget(object sender, EventArgs e)
        {
            // The solved centre is written into the mount's target on the window's thread, and the
            // solved coordinates are then announced.
            BeginInvoke(new MethodInvoker(() =>
            {
                process.Mount.Target.RightAscension = process.Astrometry.Centre.RightAscension;
                process.Mount.Target.Declination = process.Astrometry.Centre.Declination;
                NotifySolvedCoordinates();
            }));
        }

        private void chkSolveOnly_CheckedChanged(object sender, EventArgs e)
        {
            // PlateSolveFinished reads this flag to decide whether to show the model.
            process.SolveOnly = chkSolveOnly.Checked;
        }

        private void trkStarThreshold_MouseUp(object sender, MouseEventArgs e)
        {
            // The threshold is stored when the mouse is released, not at each step of a drag.
            process.RENLALIOOptions.StarThreshold = trkStarThreshold.Value;
        }

        #endregion

        #region Cameras and guiding

        private void cmdLoadImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            // Two filter entries: the listed image types, and all files.
            dlg.Filter = "Images|*.fit;*.fits;*.fts;*.png;*.jpg;*.bmp;*.tif;*.tiff|*.*|*.*";
            if (dlg.ShowDialog() == DialogResult.OK) LoadImage(dlg.FileName);
        }

        /// <summary>Takes an image file through the "From disk" camera as the main image.</summary>
        private void LoadImage(string file)
        {
            // When the main camera is not the disk camera, it is freed and replaced by it. The
            // image handler is detached while the camera is swapped and attached again afterwards.
            if (!(process.MainCamera is FromDisk))
            {
                process.ShowMainImage -= this.MainImageReady;
                process.FreeMainCamera();
                process.SetMainCamera(DevicesManager.FromDiskId);
                process.ShowMainImage += this.MainImageReady;
            }
            // If the file opens, an exposure starts with the camera's current exposure time and
            // its image arrives through MainImageReady. If it fails, the camera's last error goes
            // to the log.
            if (((FromDisk)process.MainCamera).Open(file))
                process.MainCamera.StartExposure(process.MainCamera.ExposureTime, true);
            else
                LogMessage(process.MainCamera.LastError);
        }

        private void cmdCalibAngle_Click(object sender, EventArgs e)
        {
            // Calibration is started with its flag set to true.
            Calibrate(true);
        }

        /// <summary>Starts or stops guiding, with the guiding monitor open.</summary>
        private void cmdAutoguide_Click(object sender, EventArgs e)
        {
            // The guiding monitor is opened only when none is open, and its commands go through
            // ProcessCommand like the other panels'.
            if (OwnedForm<frmAutoguide>() == null)
            {
                frmAutoguide f = new frmAutoguide(process) { Owner = this, Images = imglstDay2 };
                f.Command += new RENLALIOCommand(this.ProcessCommand);
                f.Show();
            }
            // Autoguide runs on every click, whether or not a monitor was just opened.
            Autoguide();
        }

        private void cmdRejilla_Click(object sender, EventArgs e)
        {
            // The reticle flag is toggled, and the guide image is redrawn only when there is one
            // to draw.
            process.ShowReticle = !process.ShowReticle;
            if (process.GuiderImage != null) ShowGuiderImage();
        }

        /// <summary>A click on the guide image picks the guide star.</summary>
        private void UserPickStar(object sender, int x, int y)
        {
            // The click position in the image is passed straight to the star selection of process.
            process.SelectGuideStar(x, y);
        }

        #endregion

        #region Pointing model

        private void ChangeCoef(int index, NumericUpDown box)
        {
            // A change while busy is set is ignored. Otherwise the box value goes into the
            // coefficient at index, and the model statistics are recomputed.
            if (busy) return;
            process.CurrentPModel.coefs[index] = (double)box.Value;
            RecalcModelStats();
        }

        // The box of each coefficient, as PaintModel fills them.
        private void TZPDec_ValueChanged(object sender, EventArgs e) { ChangeCoef(0, TZPDec); }
        /// <summary>
        /// Indexes 0 to 8 map the nine boxes in order, so coefs must hold at least nine values.
        /// </summary>
        private void TPAE_ValueChanged(object sender, EventArgs e) { ChangeCoef(1, TPAE); }
        private void TPAA_ValueChanged(object sender, EventArgs e) { ChangeCoef(2, TPAA); }
        private void TTF_ValueChanged(object sender, EventArgs e) { ChangeCoef(3, TTF); }
        private void TFO_ValueChanged(object sender, EventArgs e) { ChangeCoef(4, TFO); }
        private void TZPHa_ValueChanged(object sender, EventArgs e) { ChangeCoef(5, TZPHa); }
        private void TC_ValueChanged(object sender, EventArgs e) { ChangeCoef(6, TC); }
        private void TNP_ValueChanged(object sender, EventArgs e) { ChangeCoef(7, TNP); }
        private void TDAF_ValueChanged(object sender, EventArgs e) { ChangeCoef(8, TDAF); }

        private void TZoom_ValueChanged(object sender, EventArgs e)
        {
            // The zoom only redraws the model when busy is not set.
            if (!busy) PaintModel();
        }

        private void optPEast_CheckedChanged(object sender, EventArgs e)
        {
            // Both option buttons raise CheckedChanged on a switch, but only the newly checked one
            // loads its side's data, so each switch loads it once.
            if (optPEast.Checked) SetModelSideData();
        }

        private void optPWest_CheckedChanged(object sender, EventArgs e)
        {
            if (optPWest.Checked) SetModelSideData();
        }

        #endregion

        #region Log scroll bars

        // The custom scroll bars count lines of their text box.
        private static void FollowText(RichTextBox box, CustomScrollBar.ScrollBarEx bar)
        {
            // The maximum is the index of the last line, never below 0. For example, 5 lines give
            // 4, and empty text gives 0.
            bar.Maximum = Math.Max(0, box.Lines.Length - 1);
            // Setting the value to the maximum keeps the bar at the end as text is added.
            bar.Value = bar.Maximum;
        }

        private static void ScrollText(RichTextBox box, ScrollEventArgs e)
        {
            // With no lines there is nothing to scroll to.
            if (box.Lines.Length == 0) return;
            box.Select(box.GetFirstCharIndexFromLine(Math.Min(e.NewValue, box.Lines.Length - 1)), 0);
            box.ScrollToCaret();
        }

        /// <summary>
        /// Each log box is paired with its own scroll bar: a text change moves the bar to the end,
        /// and a scroll moves the text.
        /// </summary>
        private void TLog_TextChanged(object sender, EventArgs e) { FollowText(TLog, TLogVScroll); }
        private void TLogVScroll_Scroll(object sender, ScrollEventArgs e) { ScrollText(TLog, e); }
        private void txtMessages_TextChanged(object sender, EventArgs e) { FollowText(txtMessages, txtMessagesVScroll); }
        private void txtMessagesVScroll_Scroll(object sender, ScrollEventArgs e) { ScrollText(txtMessages, e); }

        #endregion
    }
}
