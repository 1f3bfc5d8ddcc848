/*
 * Tool window that configures either the main camera or the guider camera, chosen by IsMainCamera,
 * by reading and writing state on the shared process object. On each activation it refills the
 * telescope list, shows the filter wheel and full save group for the main camera or the guider
 * device list and dark-frame button for the guider, restores stored selections and applies
 * translated captions. The busy flag is raised while code fills controls, so their change handlers
 * don't push those values back into process. Changing the telescope or running the camera setup
 * dialog raises CamResolutionEvent with false. The process property must be set before the form is
 * first activated.
 */
using System;
using System.IO;
using System.Windows.Forms;
using EQAlign.Skin;
using System.Collections.Generic;

namespace EQAlign
{
    public partial class frmCamConfig : Form
    {
        /// <summary>
        /// Raised with false after the telescope choice changes or the camera setup dialog returns,
        /// only when a handler is subscribed.
        /// </summary>
        public event CameraResolutionEventHandler CamResolutionEvent;
        /// <summary>
        /// Write-only: assigning a skin applies it to this form at once.
        /// </summary>
        public RENLALIOSkin skin { set { value.ApplySkin(this); } }
        #region attributes
        /// <summary>
        /// Every handler dereferences this, so it must be assigned before the form is shown.
        /// </summary>
        public RENLALIOProcesses process { get; set; }
        /// <summary>
        /// Read at each activation and in the telescope and setup handlers to pick main-camera or
        /// guider behaviour.
        /// </summary>
        public bool IsMainCamera { get; set; }
        /// <summary>
        /// While true, the change handlers return early.
        /// </summary>
        bool busy = false;

        #endregion

        public frmCamConfig()
        {
            InitializeComponent();
        }

        private void frmCamConfig_Load(object sender, EventArgs e)
        {
        }

        #region events

        private void frmCamConfig_Activated(object sender, EventArgs e)
        {
            // UpdateSeed clears busy itself on return, which is why busy is raised again right
            // after.
            UpdateSeed();
            busy = true;
            cbTelescopes.Items.Clear();
            // Cleared and refilled on every activation, so the list follows the current scope
            // list.
            System.Collections.IList a = process.GetScopeList();
            foreach (string scope in a)
            {
                cbTelescopes.Items.Add(scope);
            }

            grpFilterWheel.Visible = IsMainCamera;

            grAutoguider.Visible = !IsMainCamera;

            cmdDarkFrame.Visible = !IsMainCamera;

            if (IsMainCamera)
            {
                grpSave.Visible = true;
                // The form shrinks by the hidden group's height: main camera gives 356 - 55 = 301,
                // guider gives 356 - 82 = 274.
                Height = 356 - grAutoguider.Height;
                if (process.FilterWheelConnected)
                {
                    cmdConnectFilterWheel.Text = "Disconnect";
                    lFilterWheelDriver.Text = process.FilterWheel.Description;
                    string[] names = process.FilterWheel.Names;
                    cFilterWheelNames.Items.Clear();
                    foreach (string name in names)
                    {
                        cFilterWheelNames.Items.Add(name);
                    }
                    // This fires SelectedIndexChanged, but busy is true here, so the wheel is not
                    // commanded again.
                    cFilterWheelNames.SelectedIndex = process.FilterWheel.Position;
                    cFilterWheelNames.Enabled = true;
                }

                // The stored scope is selected only if it is still in the list; otherwise nothing
                // is selected.
                if (cbTelescopes.Items.Contains(process.RENLALIOOptions.MainScopeName))
                    cbTelescopes.SelectedItem = process.RENLALIOOptions.MainScopeName;
            }
            else
            {
                // Guider mode hides autonumbering and folder selection but keeps the save button.
                pnAutonum.Visible = false;
                cmdSelectSaveFolder.Visible = false;

                Height = 356 - grpFilterWheel.Height;
                if (cbTelescopes.Items.Contains(process.RENLALIOOptions.GuiderScopeName))
                    cbTelescopes.SelectedItem = process.RENLALIOOptions.GuiderScopeName;

                cGuiderDev.Items.Clear();
                // Device names are the keys of a SortedList, so they appear in key order.
                System.Collections.SortedList gm = process.DevicesManager.GuiderList;
                foreach (string devname in gm.Keys)
                {
                    cGuiderDev.Items.Add(devname);
                }

                if (cGuiderDev.Items.Contains(process.RENLALIOOptions.GuideMode)) cGuiderDev.SelectedItem = process.RENLALIOOptions.GuideMode;
            }
            // Runs on every activation, so captions follow the language currently loaded in
            // process.Messages.
            SetUILanguage();

            busy = false;
        }
        public void SetUILanguage()
        {
            // Each caption is looked up by key in process.Messages.
            this.Text = process.Messages.getString("_mw_mncameraconfig");
            cmdConnectFilterWheel.Text = process.Messages.getString("_ftw_telescope_select");
            grAutoguider.Text  = process.Messages.getString("guiderdev");
            grpFilterWheel.Text = process.Messages.getString("_devMainCamFWheel");
            lFilterPosition.Text = process.Messages.getString("_devMainCamFilter");
            grTelescope.Text = process.Messages.getString("_ftw_telescope_scope");
            grpSave.Text = process.Messages.getString("_mw_mnSaveCameraBmp");

            toolTip1.SetToolTip(cmdSelectSaveFolder, process.Messages.getString("_mw_mnFile"));
            toolTip1.SetToolTip(cmdSaveImage, process.Messages.getString("_devMainCamSave"));
            toolTip1.SetToolTip(cmdDarkFrame, process.Messages.getString("_camCtrl_MasterDark"));
            toolTip1.SetToolTip(cmdCamConfig, process.Messages.getString("_mw_toolBConfigureCam"));
        }

        private void cmdConnectFilterWheel_Click(object sender, EventArgs e)
        {
            if (process.FilterWheelConnected)
            {
                cmdConnectFilterWheel.Text = "Connect";
                process.DisconnectFilterWheel();
                cFilterWheelNames.Enabled = false;
                lFilterWheelDriver.Text = "";
                process.FilterWheelConnected = false;
            }
            else
            {
                // Connects with the stored FilterWheelId and keeps the result as the connected
                // flag.
                process.FilterWheelConnected = process.ConnectFilterWheel(process.RENLALIOOptions.FilterWheelId);
                if (process.FilterWheelConnected)
                {
                    cmdConnectFilterWheel.Text = "Disconnect";
                    lFilterWheelDriver.Text = process.FilterWheel.Description;
                    string[] names = process.FilterWheel.Names;
                    cFilterWheelNames.Items.Clear();
                    foreach (string name in names)
                    {
                        cFilterWheelNames.Items.Add(name);
                    }
                    // Outside busy, this fires the selection handler, which calls
                    // SetFilterWheelPosition with the wheel's current position.
                    cFilterWheelNames.SelectedIndex = process.FilterWheel.Position;
                    cFilterWheelNames.Enabled = true;
                }
                else
                {
                    cFilterWheelNames.Enabled = false;
                    lFilterWheelDriver.Text = "";
                }
            }
        }

        private void cFilterWheelNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (busy) return;
            // SelectedIndex is -1 when nothing is selected, e.g. right after Items.Clear.
            if (cFilterWheelNames.SelectedIndex < 0) return;

            process.SetFilterWheelPosition(cFilterWheelNames.SelectedIndex, cFilterWheelNames.Text);
         }

        private void chkAutoSave_CheckedChanged(object sender, EventArgs e)
        {
            if (busy) return;
            // For a main camera whose CamInfo.id is "EOS" the save-path prompt is skipped.
            bool Filenameinterv = process.MainCamera != null && process.MainCamera.CamInfo.id == "EOS";
            // Turning autosave on without a path or seed opens the folder dialog first; AutoSave
            // is set below even if that dialog is cancelled.
            if (!Filenameinterv && chkAutoSave.Checked && (string.IsNullOrEmpty(process.SavePath) || string.IsNullOrEmpty(process.SaveSeed)))
                cmdSelectSaveFolder_Click(this, new EventArgs());

            process.AutoSave = chkAutoSave.Checked;
        }

        private void cmdSaveImage_Click(object sender, EventArgs e)
        {
            if (process.MainImage != null)
            {
                SaveFileDialog sf = new SaveFileDialog();
                sf.Filter = "Fit image|*.fit|Png image|*.png";
                sf.FilterIndex = 0;
                sf.RestoreDirectory = true;
                // Nothing is written unless the dialog returns OK.
                if (sf.ShowDialog() == DialogResult.OK)
                {
                    // A save that fails is told, not taken as written.
                    try { process.SaveImage(process.MainImage, sf.FileName, true); }
                    catch (Exception ex) { MessageBox.Show(ex.Message, "EQAlign", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                }
            }
        }

        private void cmdSelectSaveFolder_Click(object sender, EventArgs e)
        {
            // A save dialog picks a folder and base name: choosing C:\img\m31.fit gives SavePath
            // "C:\img\" and SaveSeed "m31".
            FileDialog fd = new SaveFileDialog();
            fd.Filter = "Fits|*.fit";
            if (fd.ShowDialog() == DialogResult.OK)
            {
                process.SavePath = Path.GetDirectoryName(fd.FileName) + "\\";
                process.SaveSeed = Path.GetFileNameWithoutExtension(fd.FileName);
            }
        }

        private void TSaveSeed_ValueChanged(object sender, EventArgs e)
        {
            if (busy) return;
            // The control limits this to 1..7200 and the decimal is cast to int.
            process.SaveNumber = (int)TSaveSeed.Value;
        }

        public void UpdateSeed()
        {
            busy = true;
            // process.SaveNumber must lie within 1..7200, or NumericUpDown throws
            // ArgumentOutOfRangeException.
            TSaveSeed.Value = process.SaveNumber;
            chkAutoSave.Checked = process.AutoSave;
            busy = false;
        }

        private void cbTelescopes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (busy) return;
            if (IsMainCamera)
            {
                // SelectedItem is cast to string because Activated adds only strings.
                process.SetMainTelescope((string)cbTelescopes.SelectedItem);
            }
            else
                process.SetGuidingTelescope((string)cbTelescopes.SelectedItem);
            if (CamResolutionEvent != null)
                this.CamResolutionEvent(false);
        }

        /// <summary>
        /// Looks up a scope by name in the database, filling diameter, focal length and description
        /// through the ref parameters.
        /// </summary>
        private void GetTelescopeByName(ref string value, ref int diameter, ref int focalLenght, ref string descripcion)
        {
            process.RENLALIODataBase.getScope(value, ref diameter, ref focalLenght, ref descripcion);
        }

        private void cmdCamConfig_Click(object sender, EventArgs e)
        {
            // Opens the setup dialog of the camera this form configures, then notifies
            // subscribers.
            if (IsMainCamera)
                process.MainCamera.SetupDialog();
            else 
                process.GuiderCamera.SetupDialog();

            if (CamResolutionEvent != null)
                this.CamResolutionEvent(false);
        }
        #endregion

        private void cmdDarkFrame_Click(object sender, EventArgs e)
        {
            // The dark-frame button is visible only in guider mode; the work is left to
            // process.InitMDark.
            process.InitMDark();
        }

        private void cGuiderDev_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (busy) return;
            // Raised here so that reselecting the old mode below doesn't re-enter this handler.
            busy = true;

            string mode = (string)cGuiderDev.SelectedItem;
            string oldmode = process.RENLALIOOptions.GuideMode;
            if (mode.Contains("ASCOM") )
            {
            }

            // If the new guider fails, the previous mode from the options is tried and reselected
            // only when it succeeds; if both fail, the list keeps the failed choice.
            if(!process.SetGuider(mode))
            {
                if (!string.IsNullOrEmpty(oldmode))
                {
                    if (process.SetGuider(oldmode))
                        cGuiderDev.SelectedItem = oldmode;
                }
            }
            busy = false;
        }
    }
}
