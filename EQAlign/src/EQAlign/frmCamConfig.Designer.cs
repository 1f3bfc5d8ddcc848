namespace EQAlign
{
    partial class frmCamConfig
    {
        private System.Windows.Forms.ComboBox cFilterWheelNames;
        private System.Windows.Forms.GroupBox grpFilterWheel;
        private System.Windows.Forms.Label lFilterWheelDriver;
        private System.Windows.Forms.Label lFilterPosition;
        private System.Windows.Forms.Button cmdConnectFilterWheel;
        private System.Windows.Forms.ComboBox cbTelescopes;
        private System.Windows.Forms.GroupBox grTelescope;
        private System.Windows.Forms.GroupBox grpSave;
        private System.Windows.Forms.Panel pnAutonum;
        internal System.Windows.Forms.NumericUpDown TSaveSeed;
        private System.Windows.Forms.CheckBox chkAutoSave;
        private System.Windows.Forms.ImageList imageList1;
        public System.Windows.Forms.Button cmdSelectSaveFolder;
        public System.Windows.Forms.Button cmdSaveImage;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Button cmdDarkFrame;
        public System.Windows.Forms.Button cmdCamConfig;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox grAutoguider;
        private System.Windows.Forms.ComboBox cGuiderDev;

        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar 
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCamConfig));
            grpFilterWheel = new System.Windows.Forms.GroupBox();
            lFilterWheelDriver = new System.Windows.Forms.Label();
            lFilterPosition = new System.Windows.Forms.Label();
            cmdConnectFilterWheel = new System.Windows.Forms.Button();
            cFilterWheelNames = new System.Windows.Forms.ComboBox();
            grTelescope = new System.Windows.Forms.GroupBox();
            cbTelescopes = new System.Windows.Forms.ComboBox();
            grpSave = new System.Windows.Forms.GroupBox();
            cmdSelectSaveFolder = new System.Windows.Forms.Button();
            imageList1 = new System.Windows.Forms.ImageList(components);
            cmdSaveImage = new System.Windows.Forms.Button();
            pnAutonum = new System.Windows.Forms.Panel();
            TSaveSeed = new System.Windows.Forms.NumericUpDown();
            chkAutoSave = new System.Windows.Forms.CheckBox();
            panel1 = new System.Windows.Forms.Panel();
            cmdDarkFrame = new System.Windows.Forms.Button();
            cmdCamConfig = new System.Windows.Forms.Button();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            grAutoguider = new System.Windows.Forms.GroupBox();
            cGuiderDev = new System.Windows.Forms.ComboBox();
            grpFilterWheel.SuspendLayout();
            grTelescope.SuspendLayout();
            grpSave.SuspendLayout();
            pnAutonum.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)TSaveSeed).BeginInit();
            panel1.SuspendLayout();
            grAutoguider.SuspendLayout();
            SuspendLayout();
            // 
            // grpFilterWheel
            // 
            grpFilterWheel.Controls.Add(lFilterWheelDriver);
            grpFilterWheel.Controls.Add(lFilterPosition);
            grpFilterWheel.Controls.Add(cmdConnectFilterWheel);
            grpFilterWheel.Controls.Add(cFilterWheelNames);
            grpFilterWheel.Dock = System.Windows.Forms.DockStyle.Top;
            grpFilterWheel.Location = new System.Drawing.Point(0, 55);
            grpFilterWheel.Name = "grpFilterWheel";
            grpFilterWheel.Size = new System.Drawing.Size(202, 82);
            grpFilterWheel.TabIndex = 3;
            grpFilterWheel.TabStop = false;
            grpFilterWheel.Text = "Rueda portafiltros";
            // 
            // lFilterWheelDriver
            // 
            lFilterWheelDriver.AutoSize = true;
            lFilterWheelDriver.Location = new System.Drawing.Point(12, 25);
            lFilterWheelDriver.Name = "lFilterWheelDriver";
            lFilterWheelDriver.Size = new System.Drawing.Size(35, 13);
            lFilterWheelDriver.TabIndex = 147;
            lFilterWheelDriver.Text = "Driver";
            // 
            // lFilterPosition
            // 
            lFilterPosition.AutoSize = true;
            lFilterPosition.Location = new System.Drawing.Point(12, 49);
            lFilterPosition.Name = "lFilterPosition";
            lFilterPosition.Size = new System.Drawing.Size(32, 13);
            lFilterPosition.TabIndex = 146;
            lFilterPosition.Text = "Filter:";
            // 
            // cmdConnectFilterWheel
            // 
            cmdConnectFilterWheel.Location = new System.Drawing.Point(123, 17);
            cmdConnectFilterWheel.Name = "cmdConnectFilterWheel";
            cmdConnectFilterWheel.Size = new System.Drawing.Size(65, 23);
            cmdConnectFilterWheel.TabIndex = 145;
            cmdConnectFilterWheel.Text = "Choose";
            cmdConnectFilterWheel.UseVisualStyleBackColor = true;
            cmdConnectFilterWheel.Click += cmdConnectFilterWheel_Click;
            // 
            // cFilterWheelNames
            // 
            cFilterWheelNames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cFilterWheelNames.Enabled = false;
            cFilterWheelNames.FormattingEnabled = true;
            cFilterWheelNames.Location = new System.Drawing.Point(53, 46);
            cFilterWheelNames.Name = "cFilterWheelNames";
            cFilterWheelNames.Size = new System.Drawing.Size(135, 21);
            cFilterWheelNames.TabIndex = 144;
            cFilterWheelNames.SelectedIndexChanged += cFilterWheelNames_SelectedIndexChanged;
            // 
            // grTelescope
            // 
            grTelescope.Controls.Add(cbTelescopes);
            grTelescope.Dock = System.Windows.Forms.DockStyle.Top;
            grTelescope.Location = new System.Drawing.Point(0, 0);
            grTelescope.Name = "grTelescope";
            grTelescope.Size = new System.Drawing.Size(202, 55);
            grTelescope.TabIndex = 4;
            grTelescope.TabStop = false;
            grTelescope.Text = "Telescopio";
            // 
            // cbTelescopes
            // 
            cbTelescopes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbTelescopes.FormattingEnabled = true;
            cbTelescopes.Location = new System.Drawing.Point(15, 19);
            cbTelescopes.Name = "cbTelescopes";
            cbTelescopes.Size = new System.Drawing.Size(173, 21);
            cbTelescopes.TabIndex = 144;
            cbTelescopes.SelectedIndexChanged += cbTelescopes_SelectedIndexChanged;
            // 
            // grpSave
            // 
            grpSave.Controls.Add(cmdSelectSaveFolder);
            grpSave.Controls.Add(cmdSaveImage);
            grpSave.Controls.Add(pnAutonum);
            grpSave.Dock = System.Windows.Forms.DockStyle.Top;
            grpSave.Location = new System.Drawing.Point(0, 192);
            grpSave.Name = "grpSave";
            grpSave.Size = new System.Drawing.Size(202, 71);
            grpSave.TabIndex = 5;
            grpSave.TabStop = false;
            grpSave.Tag = "iconSave";
            grpSave.Text = "Imágenes";
            // 
            // cmdSelectSaveFolder
            // 
            cmdSelectSaveFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            cmdSelectSaveFolder.ForeColor = System.Drawing.Color.Transparent;
            cmdSelectSaveFolder.ImageIndex = 1;
            cmdSelectSaveFolder.ImageList = imageList1;
            cmdSelectSaveFolder.Location = new System.Drawing.Point(110, 25);
            cmdSelectSaveFolder.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            cmdSelectSaveFolder.Name = "cmdSelectSaveFolder";
            cmdSelectSaveFolder.Size = new System.Drawing.Size(39, 38);
            cmdSelectSaveFolder.TabIndex = 161;
            cmdSelectSaveFolder.Tag = "iconSelectFolder";
            cmdSelectSaveFolder.UseVisualStyleBackColor = true;
            cmdSelectSaveFolder.Click += cmdSelectSaveFolder_Click;
            // 
            // imageList1
            // 
            imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = System.Drawing.Color.Transparent;
            imageList1.Images.SetKeyName(0, "ic_save_black.png");
            imageList1.Images.SetKeyName(1, "ic_folder_black.png");
            imageList1.Images.SetKeyName(2, "ic_settings_black.png");
            imageList1.Images.SetKeyName(3, "ic_fark_frame_black.png");
            imageList1.Images.SetKeyName(4, "ic_align_black.png");
            // 
            // cmdSaveImage
            // 
            cmdSaveImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            cmdSaveImage.ForeColor = System.Drawing.Color.Transparent;
            cmdSaveImage.ImageIndex = 0;
            cmdSaveImage.ImageList = imageList1;
            cmdSaveImage.Location = new System.Drawing.Point(149, 25);
            cmdSaveImage.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            cmdSaveImage.Name = "cmdSaveImage";
            cmdSaveImage.Size = new System.Drawing.Size(39, 38);
            cmdSaveImage.TabIndex = 160;
            cmdSaveImage.Tag = "iconSave";
            cmdSaveImage.UseVisualStyleBackColor = true;
            cmdSaveImage.Click += cmdSaveImage_Click;
            // 
            // pnAutonum
            // 
            pnAutonum.Controls.Add(TSaveSeed);
            pnAutonum.Controls.Add(chkAutoSave);
            pnAutonum.Dock = System.Windows.Forms.DockStyle.Left;
            pnAutonum.Location = new System.Drawing.Point(3, 16);
            pnAutonum.Name = "pnAutonum";
            pnAutonum.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            pnAutonum.Size = new System.Drawing.Size(100, 52);
            pnAutonum.TabIndex = 153;
            // 
            // TSaveSeed
            // 
            TSaveSeed.BackColor = System.Drawing.SystemColors.Window;
            TSaveSeed.Dock = System.Windows.Forms.DockStyle.Top;
            TSaveSeed.ForeColor = System.Drawing.SystemColors.WindowText;
            TSaveSeed.Location = new System.Drawing.Point(10, 27);
            TSaveSeed.Maximum = new decimal(new int[] { 7200, 0, 0, 0 });
            TSaveSeed.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            TSaveSeed.Name = "TSaveSeed";
            TSaveSeed.Size = new System.Drawing.Size(80, 20);
            TSaveSeed.TabIndex = 144;
            TSaveSeed.Tag = "edit";
            TSaveSeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            TSaveSeed.Value = new decimal(new int[] { 1, 0, 0, 0 });
            TSaveSeed.ValueChanged += TSaveSeed_ValueChanged;
            // 
            // chkAutoSave
            // 
            chkAutoSave.AutoSize = true;
            chkAutoSave.Dock = System.Windows.Forms.DockStyle.Top;
            chkAutoSave.Location = new System.Drawing.Point(10, 10);
            chkAutoSave.Name = "chkAutoSave";
            chkAutoSave.Size = new System.Drawing.Size(80, 17);
            chkAutoSave.TabIndex = 143;
            chkAutoSave.Text = "Autosave";
            chkAutoSave.UseVisualStyleBackColor = true;
            chkAutoSave.CheckedChanged += chkAutoSave_CheckedChanged;
            // 
            // panel1
            // 
            panel1.Controls.Add(cmdDarkFrame);
            panel1.Controls.Add(cmdCamConfig);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 263);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(202, 54);
            panel1.TabIndex = 6;
            // 
            // cmdDarkFrame
            // 
            cmdDarkFrame.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            cmdDarkFrame.ForeColor = System.Drawing.Color.Transparent;
            cmdDarkFrame.ImageIndex = 3;
            cmdDarkFrame.ImageList = imageList1;
            cmdDarkFrame.Location = new System.Drawing.Point(110, 6);
            cmdDarkFrame.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            cmdDarkFrame.Name = "cmdDarkFrame";
            cmdDarkFrame.Size = new System.Drawing.Size(39, 38);
            cmdDarkFrame.TabIndex = 163;
            cmdDarkFrame.Tag = "iconDarkFrame";
            cmdDarkFrame.UseVisualStyleBackColor = true;
            cmdDarkFrame.Click += cmdDarkFrame_Click;
            // 
            // cmdCamConfig
            // 
            cmdCamConfig.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            cmdCamConfig.ForeColor = System.Drawing.Color.Transparent;
            cmdCamConfig.ImageIndex = 2;
            cmdCamConfig.ImageList = imageList1;
            cmdCamConfig.Location = new System.Drawing.Point(149, 6);
            cmdCamConfig.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            cmdCamConfig.Name = "cmdCamConfig";
            cmdCamConfig.Size = new System.Drawing.Size(39, 38);
            cmdCamConfig.TabIndex = 162;
            cmdCamConfig.Tag = "iconConfig";
            cmdCamConfig.UseVisualStyleBackColor = true;
            cmdCamConfig.Click += cmdCamConfig_Click;
            // 
            // grAutoguider
            // 
            grAutoguider.Controls.Add(cGuiderDev);
            grAutoguider.Dock = System.Windows.Forms.DockStyle.Top;
            grAutoguider.Location = new System.Drawing.Point(0, 137);
            grAutoguider.Name = "grAutoguider";
            grAutoguider.Size = new System.Drawing.Size(202, 55);
            grAutoguider.TabIndex = 7;
            grAutoguider.TabStop = false;
            grAutoguider.Text = "Dispositivo de guiado";
            // 
            // cGuiderDev
            // 
            cGuiderDev.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cGuiderDev.FormattingEnabled = true;
            cGuiderDev.Location = new System.Drawing.Point(15, 19);
            cGuiderDev.Name = "cGuiderDev";
            cGuiderDev.Size = new System.Drawing.Size(173, 21);
            cGuiderDev.TabIndex = 144;
            cGuiderDev.SelectedIndexChanged += cGuiderDev_SelectedIndexChanged;
            // 
            // frmCamConfig
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(202, 317);
            Controls.Add(panel1);
            Controls.Add(grpSave);
            Controls.Add(grAutoguider);
            Controls.Add(grpFilterWheel);
            Controls.Add(grTelescope);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "frmCamConfig";
            Text = "Configuración:";
            Activated += frmCamConfig_Activated;
            Load += frmCamConfig_Load;
            grpFilterWheel.ResumeLayout(false);
            grpFilterWheel.PerformLayout();
            grTelescope.ResumeLayout(false);
            grpSave.ResumeLayout(false);
            pnAutonum.ResumeLayout(false);
            pnAutonum.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)TSaveSeed).EndInit();
            panel1.ResumeLayout(false);
            grAutoguider.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
