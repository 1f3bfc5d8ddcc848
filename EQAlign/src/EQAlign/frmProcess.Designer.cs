namespace EQAlign
{
    partial class frmProcess
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProcess));
            this.THistMax = new System.Windows.Forms.NumericUpDown();
            this.trkHistMax = new System.Windows.Forms.TrackBar();
            this.lHstMax = new System.Windows.Forms.Label();
            this.THistMin = new System.Windows.Forms.NumericUpDown();
            this.trkHistMin = new System.Windows.Forms.TrackBar();
            this.lHstMin = new System.Windows.Forms.Label();
            this.TGamma = new System.Windows.Forms.NumericUpDown();
            this.trkGamma = new System.Windows.Forms.TrackBar();
            this.lGamma = new System.Windows.Forms.Label();
            this.TContrast = new System.Windows.Forms.NumericUpDown();
            this.trkContrast = new System.Windows.Forms.TrackBar();
            this.lContrast = new System.Windows.Forms.Label();
            this.TBlur = new System.Windows.Forms.NumericUpDown();
            this.trkBlur = new System.Windows.Forms.TrackBar();
            this.lBlur = new System.Windows.Forms.Label();
            this.chkPoisson = new System.Windows.Forms.CheckBox();
            this.cmdReset = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.TLog = new System.Windows.Forms.NumericUpDown();
            this.trkLog = new System.Windows.Forms.TrackBar();
            this.lLog = new System.Windows.Forms.Label();
            this.gProc = new System.Windows.Forms.GroupBox();
            this.chkAuto = new System.Windows.Forms.CheckBox();
            this.grAutoHist = new System.Windows.Forms.GroupBox();
            this.chkAHLineal = new System.Windows.Forms.RadioButton();
            this.chkAHStv = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.chkActive = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.THistMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkHistMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.THistMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkHistMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TGamma)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkGamma)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TBlur)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkBlur)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkLog)).BeginInit();
            this.gProc.SuspendLayout();
            this.grAutoHist.SuspendLayout();
            this.SuspendLayout();
            // 
            // THistMax
            // 
            this.THistMax.Location = new System.Drawing.Point(239, 45);
            this.THistMax.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.THistMax.Name = "THistMax";
            this.THistMax.Size = new System.Drawing.Size(56, 20);
            this.THistMax.TabIndex = 5;
            this.THistMax.Tag = "edit";
            this.THistMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.THistMax.Value = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.THistMax.ValueChanged += new System.EventHandler(this.THistMax_ValueChanged);
            // 
            // trkHistMax
            // 
            this.trkHistMax.AutoSize = false;
            this.trkHistMax.LargeChange = 100;
            this.trkHistMax.Location = new System.Drawing.Point(62, 45);
            this.trkHistMax.Maximum = 65535;
            this.trkHistMax.Name = "trkHistMax";
            this.trkHistMax.Size = new System.Drawing.Size(175, 20);
            this.trkHistMax.TabIndex = 4;
            this.trkHistMax.TickFrequency = 3000;
            this.trkHistMax.Value = 65535;
            this.trkHistMax.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trkHistMax_MouseUp);
            // 
            // lHstMax
            // 
            this.lHstMax.AutoSize = true;
            this.lHstMax.Location = new System.Drawing.Point(8, 47);
            this.lHstMax.Name = "lHstMax";
            this.lHstMax.Size = new System.Drawing.Size(51, 13);
            this.lHstMax.TabIndex = 3;
            this.lHstMax.Text = "Hist.Max:";
            // 
            // THistMin
            // 
            this.THistMin.Location = new System.Drawing.Point(239, 19);
            this.THistMin.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.THistMin.Name = "THistMin";
            this.THistMin.Size = new System.Drawing.Size(56, 20);
            this.THistMin.TabIndex = 2;
            this.THistMin.Tag = "edit";
            this.THistMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.THistMin.ValueChanged += new System.EventHandler(this.THistMin_ValueChanged);
            // 
            // trkHistMin
            // 
            this.trkHistMin.AutoSize = false;
            this.trkHistMin.LargeChange = 100;
            this.trkHistMin.Location = new System.Drawing.Point(62, 19);
            this.trkHistMin.Maximum = 65535;
            this.trkHistMin.Name = "trkHistMin";
            this.trkHistMin.Size = new System.Drawing.Size(175, 20);
            this.trkHistMin.TabIndex = 1;
            this.trkHistMin.TickFrequency = 3000;
            this.trkHistMin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trkHistMin_MouseUp);
            // 
            // lHstMin
            // 
            this.lHstMin.AutoSize = true;
            this.lHstMin.Location = new System.Drawing.Point(8, 21);
            this.lHstMin.Name = "lHstMin";
            this.lHstMin.Size = new System.Drawing.Size(48, 13);
            this.lHstMin.TabIndex = 0;
            this.lHstMin.Text = "Hist.Min:";
            // 
            // TGamma
            // 
            this.TGamma.DecimalPlaces = 2;
            this.TGamma.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.TGamma.Location = new System.Drawing.Point(239, 71);
            this.TGamma.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.TGamma.Name = "TGamma";
            this.TGamma.Size = new System.Drawing.Size(56, 20);
            this.TGamma.TabIndex = 2;
            this.TGamma.Tag = "edit";
            this.TGamma.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TGamma.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TGamma.ValueChanged += new System.EventHandler(this.TGamma_ValueChanged);
            // 
            // trkGamma
            // 
            this.trkGamma.AutoSize = false;
            this.trkGamma.LargeChange = 100;
            this.trkGamma.Location = new System.Drawing.Point(62, 71);
            this.trkGamma.Maximum = 5000;
            this.trkGamma.Name = "trkGamma";
            this.trkGamma.Size = new System.Drawing.Size(175, 20);
            this.trkGamma.TabIndex = 1;
            this.trkGamma.TickFrequency = 200;
            this.trkGamma.Value = 1000;
            this.trkGamma.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trkGamma_MouseUp);
            // 
            // lGamma
            // 
            this.lGamma.AutoSize = true;
            this.lGamma.Location = new System.Drawing.Point(8, 73);
            this.lGamma.Name = "lGamma";
            this.lGamma.Size = new System.Drawing.Size(46, 13);
            this.lGamma.TabIndex = 0;
            this.lGamma.Text = "Gamma:";
            // 
            // TContrast
            // 
            this.TContrast.DecimalPlaces = 2;
            this.TContrast.Location = new System.Drawing.Point(239, 123);
            this.TContrast.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.TContrast.Name = "TContrast";
            this.TContrast.Size = new System.Drawing.Size(56, 20);
            this.TContrast.TabIndex = 2;
            this.TContrast.Tag = "edit";
            this.TContrast.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TContrast.ValueChanged += new System.EventHandler(this.TContrast_ValueChanged);
            // 
            // trkContrast
            // 
            this.trkContrast.AutoSize = false;
            this.trkContrast.LargeChange = 100;
            this.trkContrast.Location = new System.Drawing.Point(62, 123);
            this.trkContrast.Maximum = 1000;
            this.trkContrast.Minimum = -1000;
            this.trkContrast.Name = "trkContrast";
            this.trkContrast.Size = new System.Drawing.Size(175, 20);
            this.trkContrast.TabIndex = 1;
            this.trkContrast.TickFrequency = 100;
            this.trkContrast.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trkContrast_MouseUp);
            // 
            // lContrast
            // 
            this.lContrast.AutoSize = true;
            this.lContrast.Location = new System.Drawing.Point(8, 125);
            this.lContrast.Name = "lContrast";
            this.lContrast.Size = new System.Drawing.Size(49, 13);
            this.lContrast.TabIndex = 0;
            this.lContrast.Text = "Contrast:";
            // 
            // TBlur
            // 
            this.TBlur.DecimalPlaces = 1;
            this.TBlur.Location = new System.Drawing.Point(239, 149);
            this.TBlur.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.TBlur.Name = "TBlur";
            this.TBlur.Size = new System.Drawing.Size(56, 20);
            this.TBlur.TabIndex = 2;
            this.TBlur.Tag = "edit";
            this.TBlur.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TBlur.ValueChanged += new System.EventHandler(this.TBlur_ValueChanged);
            // 
            // trkBlur
            // 
            this.trkBlur.AutoSize = false;
            this.trkBlur.LargeChange = 50;
            this.trkBlur.Location = new System.Drawing.Point(62, 149);
            this.trkBlur.Maximum = 500;
            this.trkBlur.Name = "trkBlur";
            this.trkBlur.Size = new System.Drawing.Size(175, 20);
            this.trkBlur.TabIndex = 1;
            this.trkBlur.TickFrequency = 30;
            this.trkBlur.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trkBlur_MouseUp);
            // 
            // lBlur
            // 
            this.lBlur.AutoSize = true;
            this.lBlur.Location = new System.Drawing.Point(8, 151);
            this.lBlur.Name = "lBlur";
            this.lBlur.Size = new System.Drawing.Size(28, 13);
            this.lBlur.TabIndex = 0;
            this.lBlur.Text = "Blur:";
            // 
            // chkPoisson
            // 
            this.chkPoisson.AutoSize = true;
            this.chkPoisson.Location = new System.Drawing.Point(11, 225);
            this.chkPoisson.Name = "chkPoisson";
            this.chkPoisson.Size = new System.Drawing.Size(108, 17);
            this.chkPoisson.TabIndex = 96;
            this.chkPoisson.Text = "Remove hot pixel";
            this.chkPoisson.UseVisualStyleBackColor = true;
            this.chkPoisson.Visible = false;
            this.chkPoisson.CheckedChanged += new System.EventHandler(this.chkPoisson_CheckedChanged);
            // 
            // cmdReset
            // 
            this.cmdReset.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdReset.ForeColor = System.Drawing.SystemColors.Control;
            this.cmdReset.ImageIndex = 0;
            this.cmdReset.ImageList = this.imageList1;
            this.cmdReset.Location = new System.Drawing.Point(257, 201);
            this.cmdReset.Name = "cmdReset";
            this.cmdReset.Size = new System.Drawing.Size(38, 36);
            this.cmdReset.TabIndex = 98;
            this.cmdReset.Tag = "iconRefresh";
            this.cmdReset.Click += new System.EventHandler(this.cmdReset_Click_1);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ic_autorenew_black.png");
            this.imageList1.Images.SetKeyName(1, "ic_panorama_fish_eye_black_36dp.png");
            // 
            // TLog
            // 
            this.TLog.DecimalPlaces = 2;
            this.TLog.Location = new System.Drawing.Point(239, 97);
            this.TLog.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TLog.Name = "TLog";
            this.TLog.Size = new System.Drawing.Size(56, 20);
            this.TLog.TabIndex = 2;
            this.TLog.Tag = "edit";
            this.TLog.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TLog.ValueChanged += new System.EventHandler(this.TLog_ValueChanged);
            // 
            // trkLog
            // 
            this.trkLog.AutoSize = false;
            this.trkLog.LargeChange = 100;
            this.trkLog.Location = new System.Drawing.Point(62, 97);
            this.trkLog.Maximum = 1000;
            this.trkLog.Name = "trkLog";
            this.trkLog.Size = new System.Drawing.Size(175, 20);
            this.trkLog.TabIndex = 1;
            this.trkLog.TickFrequency = 100;
            this.trkLog.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trkLog_MouseUp);
            // 
            // lLog
            // 
            this.lLog.AutoSize = true;
            this.lLog.Location = new System.Drawing.Point(8, 99);
            this.lLog.Name = "lLog";
            this.lLog.Size = new System.Drawing.Size(28, 13);
            this.lLog.TabIndex = 0;
            this.lLog.Text = "Log:";
            // 
            // gProc
            // 
            this.gProc.Controls.Add(this.chkAuto);
            this.gProc.Controls.Add(this.grAutoHist);
            this.gProc.Controls.Add(this.chkPoisson);
            this.gProc.Controls.Add(this.TBlur);
            this.gProc.Controls.Add(this.TContrast);
            this.gProc.Controls.Add(this.cmdReset);
            this.gProc.Controls.Add(this.trkBlur);
            this.gProc.Controls.Add(this.trkHistMin);
            this.gProc.Controls.Add(this.lBlur);
            this.gProc.Controls.Add(this.lHstMin);
            this.gProc.Controls.Add(this.trkContrast);
            this.gProc.Controls.Add(this.THistMin);
            this.gProc.Controls.Add(this.TLog);
            this.gProc.Controls.Add(this.lHstMax);
            this.gProc.Controls.Add(this.lContrast);
            this.gProc.Controls.Add(this.trkHistMax);
            this.gProc.Controls.Add(this.TGamma);
            this.gProc.Controls.Add(this.lGamma);
            this.gProc.Controls.Add(this.trkLog);
            this.gProc.Controls.Add(this.trkGamma);
            this.gProc.Controls.Add(this.lLog);
            this.gProc.Controls.Add(this.THistMax);
            this.gProc.Location = new System.Drawing.Point(5, 12);
            this.gProc.Name = "gProc";
            this.gProc.Size = new System.Drawing.Size(309, 248);
            this.gProc.TabIndex = 99;
            this.gProc.TabStop = false;
            // 
            // chkAuto
            // 
            this.chkAuto.AutoSize = true;
            this.chkAuto.Location = new System.Drawing.Point(11, 175);
            this.chkAuto.Name = "chkAuto";
            this.chkAuto.Size = new System.Drawing.Size(133, 17);
            this.chkAuto.TabIndex = 103;
            this.chkAuto.Text = "Auto-histopgram adjust";
            this.chkAuto.UseVisualStyleBackColor = true;
            this.chkAuto.Click += new System.EventHandler(this.cmdAutoHist_Click);
            // 
            // grAutoHist
            // 
            this.grAutoHist.Controls.Add(this.chkAHLineal);
            this.grAutoHist.Controls.Add(this.chkAHStv);
            this.grAutoHist.Location = new System.Drawing.Point(7, 185);
            this.grAutoHist.Name = "grAutoHist";
            this.grAutoHist.Size = new System.Drawing.Size(137, 34);
            this.grAutoHist.TabIndex = 102;
            this.grAutoHist.TabStop = false;
            // 
            // chkAHLineal
            // 
            this.chkAHLineal.AutoSize = true;
            this.chkAHLineal.Checked = true;
            this.chkAHLineal.Location = new System.Drawing.Point(65, 11);
            this.chkAHLineal.Name = "chkAHLineal";
            this.chkAHLineal.Size = new System.Drawing.Size(53, 17);
            this.chkAHLineal.TabIndex = 100;
            this.chkAHLineal.TabStop = true;
            this.chkAHLineal.Text = "Lineal";
            this.chkAHLineal.UseVisualStyleBackColor = true;
            this.chkAHLineal.CheckedChanged += new System.EventHandler(this.chkAHLineal_CheckedChanged);
            // 
            // chkAHStv
            // 
            this.chkAHStv.AutoSize = true;
            this.chkAHStv.Location = new System.Drawing.Point(6, 11);
            this.chkAHStv.Name = "chkAHStv";
            this.chkAHStv.Size = new System.Drawing.Size(53, 17);
            this.chkAHStv.TabIndex = 99;
            this.chkAHStv.Text = "Stdev";
            this.chkAHStv.UseVisualStyleBackColor = true;
            this.chkAHStv.CheckedChanged += new System.EventHandler(this.chkAHStv_CheckedChanged);
            // 
            // chkActive
            // 
            this.chkActive.AutoSize = true;
            this.chkActive.Checked = true;
            this.chkActive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkActive.Location = new System.Drawing.Point(12, 5);
            this.chkActive.Name = "chkActive";
            this.chkActive.Size = new System.Drawing.Size(64, 17);
            this.chkActive.TabIndex = 103;
            this.chkActive.Text = "Process";
            this.chkActive.UseVisualStyleBackColor = true;
            this.chkActive.CheckedChanged += new System.EventHandler(this.chkActive_CheckedChanged);
            // 
            // frmProcess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 268);
            this.Controls.Add(this.chkActive);
            this.Controls.Add(this.gProc);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmProcess";
            this.ShowInTaskbar = false;
            this.Text = "Process";
            ((System.ComponentModel.ISupportInitialize)(this.THistMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkHistMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.THistMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkHistMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TGamma)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkGamma)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TBlur)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkBlur)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkLog)).EndInit();
            this.gProc.ResumeLayout(false);
            this.gProc.PerformLayout();
            this.grAutoHist.ResumeLayout(false);
            this.grAutoHist.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown THistMax;
        private System.Windows.Forms.TrackBar trkHistMax;
        private System.Windows.Forms.Label lHstMax;
        private System.Windows.Forms.NumericUpDown THistMin;
        private System.Windows.Forms.TrackBar trkHistMin;
        private System.Windows.Forms.Label lHstMin;
        private System.Windows.Forms.NumericUpDown TGamma;
        private System.Windows.Forms.TrackBar trkGamma;
        private System.Windows.Forms.Label lGamma;
        private System.Windows.Forms.NumericUpDown TContrast;
        private System.Windows.Forms.TrackBar trkContrast;
        private System.Windows.Forms.Label lContrast;
        private System.Windows.Forms.NumericUpDown TBlur;
        private System.Windows.Forms.TrackBar trkBlur;
        private System.Windows.Forms.Label lBlur;
        public System.Windows.Forms.CheckBox chkPoisson;
        private System.Windows.Forms.Button cmdReset;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.NumericUpDown TLog;
        private System.Windows.Forms.TrackBar trkLog;
        private System.Windows.Forms.Label lLog;
        private System.Windows.Forms.GroupBox gProc;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox grAutoHist;
        private System.Windows.Forms.RadioButton chkAHStv;
        private System.Windows.Forms.RadioButton chkAHLineal;
        public System.Windows.Forms.CheckBox chkActive;
        public System.Windows.Forms.CheckBox chkAuto;
    }
}
