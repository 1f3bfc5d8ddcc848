namespace EQAlign.Controls
{
    partial class UCProcessBlock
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCProcessBlock));
            this.lDescription = new System.Windows.Forms.Label();
            this.imglstDay1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.processActive = new JCS.ToggleSwitch();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnControls = new System.Windows.Forms.Panel();
            this.cmdConnect = new System.Windows.Forms.Button();
            this.imglstDay2 = new System.Windows.Forms.ImageList(this.components);
            this.cmdConfig = new System.Windows.Forms.Button();
            this.pnRight = new System.Windows.Forms.Panel();
            this.cmdWindowSwitch = new System.Windows.Forms.Button();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.panel6.SuspendLayout();
            this.pnControls.SuspendLayout();
            this.pnRight.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // lDescription
            // 
            this.lDescription.BackColor = System.Drawing.Color.Transparent;
            this.lDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lDescription.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.lDescription.ForeColor = System.Drawing.Color.DimGray;
            this.lDescription.Location = new System.Drawing.Point(68, 0);
            this.lDescription.Name = "lDescription";
            this.lDescription.Size = new System.Drawing.Size(274, 52);
            this.lDescription.TabIndex = 1;
            this.lDescription.Text = "Description";
            this.lDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lDescription.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mouseDown);
            this.lDescription.MouseLeave += new System.EventHandler(this.mouseLeave);
            this.lDescription.MouseHover += new System.EventHandler(this.lDescription_MouseHover);
            this.lDescription.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseMove);
            this.lDescription.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mouseUp);
            // 
            // imglstDay1
            // 
            this.imglstDay1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstDay1.ImageStream")));
            this.imglstDay1.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstDay1.Images.SetKeyName(0, "ic_ui_off_black.png");
            this.imglstDay1.Images.SetKeyName(1, "ic_ui_on_black.png");
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.panel6);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(68, 52);
            this.panel1.TabIndex = 5;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mouseDown);
            this.panel1.MouseLeave += new System.EventHandler(this.mouseLeave);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseMove);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mouseUp);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.processActive);
            this.panel6.Controls.Add(this.panel2);
            this.panel6.Controls.Add(this.panel3);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel6.Location = new System.Drawing.Point(12, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(56, 52);
            this.panel6.TabIndex = 3;
            this.panel6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mouseDown);
            this.panel6.MouseLeave += new System.EventHandler(this.mouseLeave);
            this.panel6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseMove);
            this.panel6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mouseUp);
            // 
            // processActive
            // 
            this.processActive.BackColor = System.Drawing.Color.Transparent;
            this.processActive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.processActive.Location = new System.Drawing.Point(0, 12);
            this.processActive.Name = "processActive";
            this.processActive.OffFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.processActive.OnFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.processActive.Size = new System.Drawing.Size(56, 28);
            this.processActive.Style = JCS.ToggleSwitch.ToggleSwitchStyle.IOS5;
            this.processActive.TabIndex = 2;
            this.toolTip1.SetToolTip(this.processActive, "Connect");
            this.processActive.CheckedChanged += new JCS.ToggleSwitch.CheckedChangedDelegate(this.processActive_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(56, 12);
            this.panel2.TabIndex = 9;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 40);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(56, 12);
            this.panel3.TabIndex = 1;
            this.panel3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mouseDown);
            this.panel3.MouseLeave += new System.EventHandler(this.mouseLeave);
            this.panel3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseMove);
            this.panel3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mouseUp);
            // 
            // pnControls
            // 
            this.pnControls.Controls.Add(this.lDescription);
            this.pnControls.Controls.Add(this.cmdConnect);
            this.pnControls.Controls.Add(this.cmdConfig);
            this.pnControls.Controls.Add(this.panel1);
            this.pnControls.Controls.Add(this.pnRight);
            this.pnControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnControls.Location = new System.Drawing.Point(0, 0);
            this.pnControls.Margin = new System.Windows.Forms.Padding(0);
            this.pnControls.Name = "pnControls";
            this.pnControls.Size = new System.Drawing.Size(413, 52);
            this.pnControls.TabIndex = 7;
            // 
            // cmdConnect
            // 
            this.cmdConnect.BackColor = System.Drawing.Color.Transparent;
            this.cmdConnect.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdConnect.ForeColor = System.Drawing.Color.Transparent;
            this.cmdConnect.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdConnect.ImageIndex = 0;
            this.cmdConnect.ImageList = this.imglstDay2;
            this.cmdConnect.Location = new System.Drawing.Point(342, 0);
            this.cmdConnect.Margin = new System.Windows.Forms.Padding(0);
            this.cmdConnect.Name = "cmdConnect";
            this.cmdConnect.Size = new System.Drawing.Size(18, 52);
            this.cmdConnect.TabIndex = 8;
            this.cmdConnect.Tag = "2";
            this.toolTip1.SetToolTip(this.cmdConnect, "Select device");
            this.cmdConnect.UseVisualStyleBackColor = false;
            this.cmdConnect.Click += new System.EventHandler(this.cmdConnect_Click);
            // 
            // imglstDay2
            // 
            this.imglstDay2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstDay2.ImageStream")));
            this.imglstDay2.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstDay2.Images.SetKeyName(0, "ic_connect_black_16px.png");
            this.imglstDay2.Images.SetKeyName(1, "ic_dev_settings_black.png");
            // 
            // cmdConfig
            // 
            this.cmdConfig.BackColor = System.Drawing.Color.Transparent;
            this.cmdConfig.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdConfig.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdConfig.ForeColor = System.Drawing.Color.Transparent;
            this.cmdConfig.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdConfig.ImageIndex = 1;
            this.cmdConfig.ImageList = this.imglstDay2;
            this.cmdConfig.Location = new System.Drawing.Point(360, 0);
            this.cmdConfig.Margin = new System.Windows.Forms.Padding(0);
            this.cmdConfig.Name = "cmdConfig";
            this.cmdConfig.Size = new System.Drawing.Size(18, 52);
            this.cmdConfig.TabIndex = 7;
            this.cmdConfig.Tag = "2";
            this.toolTip1.SetToolTip(this.cmdConfig, "Properties");
            this.cmdConfig.UseVisualStyleBackColor = false;
            this.cmdConfig.Click += new System.EventHandler(this.cmdConfig_Click);
            // 
            // pnRight
            // 
            this.pnRight.Controls.Add(this.cmdWindowSwitch);
            this.pnRight.Controls.Add(this.panel7);
            this.pnRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnRight.Location = new System.Drawing.Point(378, 0);
            this.pnRight.Margin = new System.Windows.Forms.Padding(2);
            this.pnRight.Name = "pnRight";
            this.pnRight.Size = new System.Drawing.Size(35, 52);
            this.pnRight.TabIndex = 9;
            // 
            // cmdWindowSwitch
            // 
            this.cmdWindowSwitch.BackColor = System.Drawing.Color.Transparent;
            this.cmdWindowSwitch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdWindowSwitch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdWindowSwitch.ForeColor = System.Drawing.Color.Transparent;
            this.cmdWindowSwitch.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdWindowSwitch.ImageIndex = 0;
            this.cmdWindowSwitch.ImageList = this.imglstDay1;
            this.cmdWindowSwitch.Location = new System.Drawing.Point(0, 12);
            this.cmdWindowSwitch.Margin = new System.Windows.Forms.Padding(0);
            this.cmdWindowSwitch.Name = "cmdWindowSwitch";
            this.cmdWindowSwitch.Size = new System.Drawing.Size(35, 40);
            this.cmdWindowSwitch.TabIndex = 5;
            this.cmdWindowSwitch.Tag = "1";
            this.cmdWindowSwitch.UseVisualStyleBackColor = false;
            this.cmdWindowSwitch.Click += new System.EventHandler(this.windowsState_Click);
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.Transparent;
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(35, 12);
            this.panel7.TabIndex = 10;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Transparent;
            this.panel5.Controls.Add(this.groupBox1);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 52);
            this.panel5.Name = "panel5";
            this.panel5.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.panel5.Size = new System.Drawing.Size(413, 6);
            this.panel5.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(10, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(393, 4);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            // 
            // UCProcessBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.pnControls);
            this.Controls.Add(this.panel5);
            this.Name = "UCProcessBlock";
            this.Size = new System.Drawing.Size(413, 58);
            this.panel1.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.pnControls.ResumeLayout(false);
            this.pnRight.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lDescription;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel pnControls;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel pnRight;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.ToolTip toolTip1;
        public System.Windows.Forms.Button cmdConnect;
        public System.Windows.Forms.Button cmdConfig;
        public System.Windows.Forms.Button cmdWindowSwitch;
        public System.Windows.Forms.ImageList imglstDay1;
        public System.Windows.Forms.ImageList imglstDay2;
        protected JCS.ToggleSwitch processActive;
    }
}
