namespace EQAlign.controls
{
    partial class UCImageContainer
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCImageContainer));
            this.hScroll = new CustomScrollBar.ScrollBarEx();
            this.cmdProps = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pnVSCroll = new System.Windows.Forms.Panel();
            this.vScroll = new CustomScrollBar.ScrollBarEx();
            this.pnImage = new System.Windows.Forms.Panel();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.pnHScroll = new System.Windows.Forms.Panel();
            this.pnVSCroll.SuspendLayout();
            this.pnImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.pnHScroll.SuspendLayout();
            this.SuspendLayout();
            // 
            // hScroll
            // 
            this.hScroll.BorderColor = System.Drawing.Color.Gray;
            this.hScroll.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScroll.Location = new System.Drawing.Point(0, 1);
            this.hScroll.Name = "hScroll";
            this.hScroll.Orientation = CustomScrollBar.ScrollBarOrientation.Horizontal;
            this.hScroll.Size = new System.Drawing.Size(460, 19);
            this.hScroll.TabIndex = 2;
            this.hScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScroll_Scroll);
            // 
            // cmdProps
            // 
            this.cmdProps.BackColor = System.Drawing.SystemColors.Control;
            this.cmdProps.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdProps.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdProps.ImageIndex = 0;
            this.cmdProps.ImageList = this.imageList1;
            this.cmdProps.Location = new System.Drawing.Point(460, 0);
            this.cmdProps.Name = "cmdProps";
            this.cmdProps.Size = new System.Drawing.Size(20, 20);
            this.cmdProps.TabIndex = 1;
            this.cmdProps.Tag = "block";
            this.cmdProps.UseVisualStyleBackColor = false;
            this.cmdProps.Click += new System.EventHandler(this.cmdProps_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ic_tune_black_18dp.png");
            this.imageList1.Images.SetKeyName(1, "ic_dev_settings_black.png");
            // 
            // pnVSCroll
            // 
            this.pnVSCroll.Controls.Add(this.vScroll);
            this.pnVSCroll.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnVSCroll.Location = new System.Drawing.Point(460, 0);
            this.pnVSCroll.Margin = new System.Windows.Forms.Padding(0);
            this.pnVSCroll.Name = "pnVSCroll";
            this.pnVSCroll.Size = new System.Drawing.Size(20, 385);
            this.pnVSCroll.TabIndex = 1;
            this.pnVSCroll.Tag = "heather";
            // 
            // vScroll
            // 
            this.vScroll.BorderColor = System.Drawing.Color.Gray;
            this.vScroll.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScroll.Location = new System.Drawing.Point(1, 0);
            this.vScroll.Name = "vScroll";
            this.vScroll.Size = new System.Drawing.Size(19, 385);
            this.vScroll.TabIndex = 0;
            this.vScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScroll_Scroll);
            // 
            // pnImage
            // 
            this.pnImage.Controls.Add(this.pbImage);
            this.pnImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnImage.Location = new System.Drawing.Point(0, 0);
            this.pnImage.Name = "pnImage";
            this.pnImage.Size = new System.Drawing.Size(460, 385);
            this.pnImage.TabIndex = 2;
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.SystemColors.Control;
            this.pbImage.Cursor = System.Windows.Forms.Cursors.Cross;
            this.pbImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbImage.Location = new System.Drawing.Point(0, 0);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(460, 385);
            this.pbImage.TabIndex = 0;
            this.pbImage.TabStop = false;
            this.pbImage.Tag = "block";
            this.pbImage.DoubleClick += new System.EventHandler(this.pbImage_DoubleClick);
            this.pbImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbImage_MouseDown);
            this.pbImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbImage_MouseMove);
            this.pbImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbImage_MouseUp);
            // 
            // pnHScroll
            // 
            this.pnHScroll.Controls.Add(this.hScroll);
            this.pnHScroll.Controls.Add(this.cmdProps);
            this.pnHScroll.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnHScroll.Location = new System.Drawing.Point(0, 385);
            this.pnHScroll.Name = "pnHScroll";
            this.pnHScroll.Size = new System.Drawing.Size(480, 20);
            this.pnHScroll.TabIndex = 3;
            this.pnHScroll.Tag = "heather";
            // 
            // UCImageContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnImage);
            this.Controls.Add(this.pnVSCroll);
            this.Controls.Add(this.pnHScroll);
            this.Name = "UCImageContainer";
            this.Size = new System.Drawing.Size(480, 405);
            this.Resize += new System.EventHandler(this.UCImageContainer_Resize);
            this.pnVSCroll.ResumeLayout(false);
            this.pnImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.pnHScroll.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnVSCroll;
        private System.Windows.Forms.Button cmdProps;
        private System.Windows.Forms.Panel pnImage;
        private System.Windows.Forms.PictureBox pbImage;
        private System.Windows.Forms.ImageList imageList1;
        private CustomScrollBar.ScrollBarEx hScroll;
        private CustomScrollBar.ScrollBarEx vScroll;
        private System.Windows.Forms.Panel pnHScroll;
    }
}
