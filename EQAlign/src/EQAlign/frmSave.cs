/*
 * Small always-on-top tool window that edits the save settings held on a shared process object:
 * target folder and name seed, an autosave switch, and a number, plus a button that saves the
 * current main image at once. Each control's handler writes its change straight to process, and
 * UpdateSeed copies process back into the controls whenever the window is activated. The busy flag
 * separates these two directions. Because every handler and UpdateSeed dereference process without
 * a check, it must be assigned before the window is shown.
 */
using System.IO;
using System.Windows.Forms;

namespace EQAlign
{
    public class frmSave : Form
    {
        System.Windows.Forms.Panel panel11;
        internal System.Windows.Forms.NumericUpDown TSaveSeed;
        private System.Windows.Forms.CheckBox chkAutoSave;
        public System.Windows.Forms.Button cmdSelectSaveFolder;
        public System.Windows.Forms.Button cmdSaveMainImage;
        private System.Windows.Forms.ImageList imageList1;

        /// <summary>
        /// Must be set before the form is shown, since Activated reaches UpdateSeed, which reads
        /// it.
        /// </summary>
        public RENLALIOProcesses process { get; set; }
        /// <summary>
        /// True only while UpdateSeed runs.
        /// </summary>
        private bool busy = false;

        private System.ComponentModel.IContainer components = null;

        public frmSave()
        {
            InitializeComponent();
        }

        private void cmdSelectSaveFolder_Click(object sender, System.EventArgs e)
        {
            // If the dialog is cancelled, both SavePath and SaveSeed keep their previous values.
            FileDialog NF = new SaveFileDialog();

            NF.Filter = "Fits|*.fit";
            if (NF.ShowDialog() == DialogResult.OK)
            {
                // The chosen file gives both settings: "C:\Img\m31.fit" yields SavePath "C:\Img\"
                // with a trailing separator and SaveSeed "m31".
                process.SavePath = System.IO.Path.GetDirectoryName(NF.FileName) + "\\";
                process.SaveSeed = System.IO.Path.GetFileNameWithoutExtension(NF.FileName);
            }
        }
        private void cmdSaveMainImage_Click(object sender, System.EventArgs e)
        {
            // Without a main image the button does nothing.
            if (process.MainImage != null)
            {
                SaveFileDialog saveImage = new SaveFileDialog();

                saveImage.Filter = "Fit image|*.fit";
                saveImage.FilterIndex = 0;
                // Restores the process's current directory after the dialog closes, so picking a
                // folder here does not change it.
                saveImage.RestoreDirectory = true;

                if (saveImage.ShowDialog() == DialogResult.OK)
                {
                    // A save that fails is told, not taken as written.
                    try { process.SaveImage(process.MainImage, saveImage.FileName, true); }
                    catch (System.Exception ex) { MessageBox.Show(ex.Message, "EQAlign", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                }
            }
        }

        private void TSaveSeed_ValueChanged(object sender, System.EventArgs e)
        {
            if (busy)
                return;

            // Value is a whole number between 1 and 7200, so the cast is exact; for example, 12
            // becomes SaveNumber 12.
            process.SaveNumber = (int)TSaveSeed.Value;
        }

        /// <summary>
        /// Refreshes the controls from process each time the window is activated.
        /// </summary>
        private void frmSave_Activated(object sender, System.EventArgs e)
        {
            UpdateSeed();
        }
        public void UpdateSeed()
        {
            // Setting Value and Checked below raises ValueChanged and CheckedChanged, so busy
            // keeps those handlers from writing back to process or opening the folder dialog.
            busy = true;
            // SaveNumber must lie within the control's range of 1 to 7200, or NumericUpDown throws
            // ArgumentOutOfRangeException.
            TSaveSeed.Value = process.SaveNumber;
            chkAutoSave.Checked = process.AutoSave;
            busy = false;
        }

        private void chkAutoSave_CheckedChanged(object sender, System.EventArgs e)
        {
            if (busy)
                return;

            // When the main camera's CamInfo.id is "EOS", turning autosave on never prompts for a
            // folder.
            bool _NikonD5600 = process.MainCamera != null && process.MainCamera.CamInfo.id == "EOS";
            // Otherwise, checking the box with an empty SavePath or SaveSeed opens the folder
            // dialog first.
            if(!_NikonD5600)
                if (chkAutoSave.Checked && (string.IsNullOrEmpty(process.SavePath) || string.IsNullOrEmpty(process.SaveSeed)))
                    cmdSelectSaveFolder_Click(this, new System.EventArgs());

            // This is stored even if that dialog was cancelled, so AutoSave can be true while the
            // path or seed is still empty.
            process.AutoSave = chkAutoSave.Checked;
        }

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns imageList1, so it is released here together with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Builds the controls. TSaveSeed's starting Value of 1 is assigned before ValueChanged is
        /// attached, so construction never touches the still-unset process.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSave));
            this.panel11 = new System.Windows.Forms.Panel();
            this.TSaveSeed = new System.Windows.Forms.NumericUpDown();
            this.chkAutoSave = new System.Windows.Forms.CheckBox();
            this.cmdSelectSaveFolder = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.cmdSaveMainImage = new System.Windows.Forms.Button();
            this.panel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TSaveSeed)).BeginInit();
            this.SuspendLayout();
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.TSaveSeed);
            this.panel11.Controls.Add(this.chkAutoSave);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel11.Location = new System.Drawing.Point(0, 0);
            this.panel11.Name = "panel11";
            this.panel11.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.panel11.Size = new System.Drawing.Size(100, 63);
            this.panel11.TabIndex = 152;
            // 
            // TSaveSeed
            // 
            this.TSaveSeed.BackColor = System.Drawing.SystemColors.Window;
            this.TSaveSeed.Dock = System.Windows.Forms.DockStyle.Top;
            this.TSaveSeed.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TSaveSeed.Location = new System.Drawing.Point(10, 27);
            this.TSaveSeed.Maximum = new decimal(new int[] {
            7200,
            0,
            0,
            0});
            this.TSaveSeed.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TSaveSeed.Name = "TSaveSeed";
            this.TSaveSeed.Size = new System.Drawing.Size(80, 20);
            this.TSaveSeed.TabIndex = 144;
            this.TSaveSeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TSaveSeed.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TSaveSeed.ValueChanged += new System.EventHandler(this.TSaveSeed_ValueChanged);
            // 
            // chkAutoSave
            // 
            this.chkAutoSave.AutoSize = true;
            this.chkAutoSave.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkAutoSave.Location = new System.Drawing.Point(10, 10);
            this.chkAutoSave.Name = "chkAutoSave";
            this.chkAutoSave.Size = new System.Drawing.Size(80, 17);
            this.chkAutoSave.TabIndex = 143;
            this.chkAutoSave.Text = "Autosave";
            this.chkAutoSave.UseVisualStyleBackColor = true;
            this.chkAutoSave.CheckedChanged += new System.EventHandler(this.chkAutoSave_CheckedChanged);
            // 
            // cmdSelectSaveFolder
            // 
            this.cmdSelectSaveFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdSelectSaveFolder.ForeColor = System.Drawing.Color.Transparent;
            this.cmdSelectSaveFolder.ImageIndex = 1;
            this.cmdSelectSaveFolder.ImageList = this.imageList1;
            this.cmdSelectSaveFolder.Location = new System.Drawing.Point(109, 12);
            this.cmdSelectSaveFolder.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdSelectSaveFolder.Name = "cmdSelectSaveFolder";
            this.cmdSelectSaveFolder.Size = new System.Drawing.Size(39, 38);
            this.cmdSelectSaveFolder.TabIndex = 159;
            this.cmdSelectSaveFolder.UseVisualStyleBackColor = true;
            this.cmdSelectSaveFolder.Click += new System.EventHandler(this.cmdSelectSaveFolder_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ic_save_black.png");
            this.imageList1.Images.SetKeyName(1, "ic_folder_black.png");
            // 
            // cmdSaveMainImage
            // 
            this.cmdSaveMainImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdSaveMainImage.ForeColor = System.Drawing.Color.Transparent;
            this.cmdSaveMainImage.ImageIndex = 0;
            this.cmdSaveMainImage.ImageList = this.imageList1;
            this.cmdSaveMainImage.Location = new System.Drawing.Point(148, 12);
            this.cmdSaveMainImage.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmdSaveMainImage.Name = "cmdSaveMainImage";
            this.cmdSaveMainImage.Size = new System.Drawing.Size(39, 38);
            this.cmdSaveMainImage.TabIndex = 158;
            this.cmdSaveMainImage.UseVisualStyleBackColor = true;
            this.cmdSaveMainImage.Click += new System.EventHandler(this.cmdSaveMainImage_Click);
            // 
            // frmSave
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(190, 63);
            this.Controls.Add(this.cmdSelectSaveFolder);
            this.Controls.Add(this.cmdSaveMainImage);
            this.Controls.Add(this.panel11);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmSave";
            this.ShowIcon = false;
            this.Text = "Save Image settings";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.frmSave_Activated);
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TSaveSeed)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
