namespace EQAlign.Controls.ScopeControls
{
    partial class UCScopeTarget
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCScopeTarget));
            this.ARs = new System.Windows.Forms.NumericUpDown();
            this.ARm = new System.Windows.Forms.NumericUpDown();
            this.lH = new System.Windows.Forms.Label();
            this.ARh = new System.Windows.Forms.NumericUpDown();
            this.lM = new System.Windows.Forms.Label();
            this.ls = new System.Windows.Forms.Label();
            this.lAR = new System.Windows.Forms.Label();
            this.DCs = new System.Windows.Forms.NumericUpDown();
            this.DCm = new System.Windows.Forms.NumericUpDown();
            this.lG = new System.Windows.Forms.Label();
            this.DCg = new System.Windows.Forms.NumericUpDown();
            this.lmm = new System.Windows.Forms.Label();
            this.lss = new System.Windows.Forms.Label();
            this.lDC = new System.Windows.Forms.Label();
            this.gotoButton = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.syncButton = new System.Windows.Forms.Button();
            this.getTargetButton = new System.Windows.Forms.Button();
            this.abortSlewButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.ARs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ARm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ARh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DCs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DCm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DCg)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // ARs
            // 
            this.ARs.BackColor = System.Drawing.SystemColors.Window;
            this.ARs.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ARs.Location = new System.Drawing.Point(136, 8);
            this.ARs.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.ARs.Name = "ARs";
            this.ARs.Size = new System.Drawing.Size(36, 20);
            this.ARs.TabIndex = 75;
            this.ARs.ValueChanged += new System.EventHandler(this.ARs_ValueChanged);
            this.ARs.Enter += new System.EventHandler(this.ARs_Enter);
            this.ARs.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ARs_KeyUp);
            // 
            // ARm
            // 
            this.ARm.BackColor = System.Drawing.SystemColors.Window;
            this.ARm.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ARm.Location = new System.Drawing.Point(88, 8);
            this.ARm.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.ARm.Name = "ARm";
            this.ARm.Size = new System.Drawing.Size(36, 20);
            this.ARm.TabIndex = 74;
            this.ARm.ValueChanged += new System.EventHandler(this.ARm_ValueChanged);
            this.ARm.Enter += new System.EventHandler(this.ARm_Enter);
            this.ARm.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ARm_KeyUp);
            // 
            // lH
            // 
            this.lH.AutoSize = true;
            this.lH.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lH.Location = new System.Drawing.Point(76, 12);
            this.lH.Name = "lH";
            this.lH.Size = new System.Drawing.Size(13, 13);
            this.lH.TabIndex = 77;
            this.lH.Text = "h";
            // 
            // ARh
            // 
            this.ARh.BackColor = System.Drawing.SystemColors.Window;
            this.ARh.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ARh.Location = new System.Drawing.Point(36, 8);
            this.ARh.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
            this.ARh.Name = "ARh";
            this.ARh.Size = new System.Drawing.Size(40, 20);
            this.ARh.TabIndex = 73;
            this.ARh.ValueChanged += new System.EventHandler(this.ARh_ValueChanged);
            this.ARh.Enter += new System.EventHandler(this.ARh_Enter);
            this.ARh.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ARh_KeyUp);
            // 
            // lM
            // 
            this.lM.AutoSize = true;
            this.lM.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lM.Location = new System.Drawing.Point(124, 12);
            this.lM.Name = "lM";
            this.lM.Size = new System.Drawing.Size(15, 13);
            this.lM.TabIndex = 78;
            this.lM.Text = "m";
            // 
            // ls
            // 
            this.ls.AutoSize = true;
            this.ls.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ls.Location = new System.Drawing.Point(172, 12);
            this.ls.Name = "ls";
            this.ls.Size = new System.Drawing.Size(12, 13);
            this.ls.TabIndex = 79;
            this.ls.Text = "s";
            // 
            // lAR
            // 
            this.lAR.AutoSize = true;
            this.lAR.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lAR.Location = new System.Drawing.Point(3, 12);
            this.lAR.Name = "lAR";
            this.lAR.Size = new System.Drawing.Size(31, 13);
            this.lAR.TabIndex = 76;
            this.lAR.Text = "A.R.:";
            // 
            // DCs
            // 
            this.DCs.BackColor = System.Drawing.SystemColors.Window;
            this.DCs.ForeColor = System.Drawing.SystemColors.WindowText;
            this.DCs.Location = new System.Drawing.Point(136, 28);
            this.DCs.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.DCs.Name = "DCs";
            this.DCs.Size = new System.Drawing.Size(36, 20);
            this.DCs.TabIndex = 68;
            this.DCs.ValueChanged += new System.EventHandler(this.DCs_ValueChanged);
            this.DCs.Enter += new System.EventHandler(this.DCs_Enter);
            this.DCs.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DCs_KeyUp);
            // 
            // DCm
            // 
            this.DCm.BackColor = System.Drawing.SystemColors.Window;
            this.DCm.ForeColor = System.Drawing.SystemColors.WindowText;
            this.DCm.Location = new System.Drawing.Point(88, 28);
            this.DCm.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.DCm.Name = "DCm";
            this.DCm.Size = new System.Drawing.Size(36, 20);
            this.DCm.TabIndex = 67;
            this.DCm.ValueChanged += new System.EventHandler(this.DCm_ValueChanged);
            this.DCm.Enter += new System.EventHandler(this.DCm_Enter);
            this.DCm.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DCm_KeyUp);
            // 
            // lG
            // 
            this.lG.AutoSize = true;
            this.lG.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lG.Location = new System.Drawing.Point(76, 28);
            this.lG.Name = "lG";
            this.lG.Size = new System.Drawing.Size(11, 13);
            this.lG.TabIndex = 70;
            this.lG.Text = "º";
            // 
            // DCg
            // 
            this.DCg.BackColor = System.Drawing.SystemColors.Window;
            this.DCg.ForeColor = System.Drawing.SystemColors.WindowText;
            this.DCg.Location = new System.Drawing.Point(36, 28);
            this.DCg.Maximum = new decimal(new int[] { 90, 0, 0, 0 });
            this.DCg.Minimum = new decimal(new int[] { 90, 0, 0, -2147483648 });
            this.DCg.Name = "DCg";
            this.DCg.Size = new System.Drawing.Size(40, 20);
            this.DCg.TabIndex = 66;
            this.DCg.ValueChanged += new System.EventHandler(this.DCg_ValueChanged);
            this.DCg.Enter += new System.EventHandler(this.DCg_Enter);
            this.DCg.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DCg_KeyUp);
            // 
            // lmm
            // 
            this.lmm.AutoSize = true;
            this.lmm.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lmm.Location = new System.Drawing.Point(128, 28);
            this.lmm.Name = "lmm";
            this.lmm.Size = new System.Drawing.Size(9, 13);
            this.lmm.TabIndex = 71;
            this.lmm.Text = "'";
            // 
            // lss
            // 
            this.lss.AutoSize = true;
            this.lss.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lss.Location = new System.Drawing.Point(172, 28);
            this.lss.Name = "lss";
            this.lss.Size = new System.Drawing.Size(12, 13);
            this.lss.TabIndex = 72;
            this.lss.Text = "\"";
            // 
            // lDC
            // 
            this.lDC.AutoSize = true;
            this.lDC.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lDC.Location = new System.Drawing.Point(3, 32);
            this.lDC.Name = "lDC";
            this.lDC.Size = new System.Drawing.Size(33, 13);
            this.lDC.TabIndex = 69;
            this.lDC.Text = "Dec.:";
            // 
            // gotoButton
            // 
            this.gotoButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gotoButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.gotoButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gotoButton.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.gotoButton.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.gotoButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.gotoButton.ImageIndex = 0;
            this.gotoButton.ImageList = this.imageList1;
            this.gotoButton.Location = new System.Drawing.Point(0, 0);
            this.gotoButton.Name = "gotoButton";
            this.gotoButton.Size = new System.Drawing.Size(88, 26);
            this.gotoButton.TabIndex = 80;
            this.gotoButton.Text = "GoTo";
            this.gotoButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.gotoButton.UseVisualStyleBackColor = false;
            this.gotoButton.Click += new System.EventHandler(this.gotoButton_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ic_goto_black_24dp.png");
            this.imageList1.Images.SetKeyName(1, "ic_clear_black_18dp.png");
            this.imageList1.Images.SetKeyName(2, "ic_refresh_black_18dp.png");
            this.imageList1.Images.SetKeyName(3, "ic_rotate_left_black_18dp.png");
            // 
            // syncButton
            // 
            this.syncButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.syncButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.syncButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.syncButton.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.syncButton.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.syncButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.syncButton.ImageIndex = 2;
            this.syncButton.ImageList = this.imageList1;
            this.syncButton.Location = new System.Drawing.Point(0, 0);
            this.syncButton.Name = "syncButton";
            this.syncButton.Size = new System.Drawing.Size(88, 28);
            this.syncButton.TabIndex = 81;
            this.syncButton.Text = "Sync";
            this.syncButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.syncButton.UseVisualStyleBackColor = true;
            this.syncButton.Click += new System.EventHandler(this.syncButton_Click);
            // 
            // getTargetButton
            // 
            this.getTargetButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.getTargetButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.getTargetButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.getTargetButton.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Bold);
            this.getTargetButton.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.getTargetButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.getTargetButton.ImageIndex = 3;
            this.getTargetButton.ImageList = this.imageList1;
            this.getTargetButton.Location = new System.Drawing.Point(88, 0);
            this.getTargetButton.Name = "getTargetButton";
            this.getTargetButton.Size = new System.Drawing.Size(95, 28);
            this.getTargetButton.TabIndex = 82;
            this.getTargetButton.Text = "Scope Coord";
            this.getTargetButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.getTargetButton.UseVisualStyleBackColor = true;
            this.getTargetButton.Click += new System.EventHandler(this.getTargetButton_Click);
            // 
            // abortSlewButton
            // 
            this.abortSlewButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.abortSlewButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.abortSlewButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.abortSlewButton.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.abortSlewButton.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.abortSlewButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.abortSlewButton.ImageIndex = 1;
            this.abortSlewButton.ImageList = this.imageList1;
            this.abortSlewButton.Location = new System.Drawing.Point(88, 0);
            this.abortSlewButton.Name = "abortSlewButton";
            this.abortSlewButton.Size = new System.Drawing.Size(95, 26);
            this.abortSlewButton.TabIndex = 83;
            this.abortSlewButton.Text = "Halt";
            this.abortSlewButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.abortSlewButton.UseVisualStyleBackColor = true;
            this.abortSlewButton.Click += new System.EventHandler(this.abortSlewButton_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.DCs);
            this.panel1.Controls.Add(this.lAR);
            this.panel1.Controls.Add(this.lDC);
            this.panel1.Controls.Add(this.lss);
            this.panel1.Controls.Add(this.lmm);
            this.panel1.Controls.Add(this.DCg);
            this.panel1.Controls.Add(this.ARs);
            this.panel1.Controls.Add(this.lG);
            this.panel1.Controls.Add(this.ARm);
            this.panel1.Controls.Add(this.DCm);
            this.panel1.Controls.Add(this.lH);
            this.panel1.Controls.Add(this.ARh);
            this.panel1.Controls.Add(this.ls);
            this.panel1.Controls.Add(this.lM);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(187, 53);
            this.panel1.TabIndex = 84;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.abortSlewButton);
            this.panel2.Controls.Add(this.gotoButton);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 28);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(183, 26);
            this.panel2.TabIndex = 85;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.getTargetButton);
            this.panel3.Controls.Add(this.syncButton);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(183, 28);
            this.panel3.TabIndex = 86;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel2);
            this.panel4.Controls.Add(this.panel3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(187, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(183, 53);
            this.panel4.TabIndex = 87;
            // 
            // UCScopeTarget
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel1);
            this.Name = "UCScopeTarget";
            this.Size = new System.Drawing.Size(370, 53);
            ((System.ComponentModel.ISupportInitialize)(this.ARs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ARm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ARh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DCs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DCm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DCg)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        internal System.Windows.Forms.NumericUpDown ARs;
        internal System.Windows.Forms.NumericUpDown ARm;
        internal System.Windows.Forms.Label lH;
        internal System.Windows.Forms.NumericUpDown ARh;
        internal System.Windows.Forms.Label lM;
        internal System.Windows.Forms.Label ls;
        internal System.Windows.Forms.Label lAR;
        internal System.Windows.Forms.NumericUpDown DCs;
        internal System.Windows.Forms.NumericUpDown DCm;
        internal System.Windows.Forms.Label lG;
        internal System.Windows.Forms.NumericUpDown DCg;
        internal System.Windows.Forms.Label lmm;
        internal System.Windows.Forms.Label lss;
        internal System.Windows.Forms.Label lDC;
        private System.Windows.Forms.Button gotoButton;
        private System.Windows.Forms.Button syncButton;
        private System.Windows.Forms.Button getTargetButton;
        private System.Windows.Forms.Button abortSlewButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panel4;
    }
}
