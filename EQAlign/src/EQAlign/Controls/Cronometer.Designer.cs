namespace EQAlign.Controls
{
    partial class Cronometer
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
            this.picCrono = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picCrono)).BeginInit();
            this.SuspendLayout();
            // 
            // picCrono
            // 
            this.picCrono.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.picCrono.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picCrono.Location = new System.Drawing.Point(0, 0);
            this.picCrono.Name = "picCrono";
            this.picCrono.Padding = new System.Windows.Forms.Padding(5);
            this.picCrono.Size = new System.Drawing.Size(412, 88);
            this.picCrono.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picCrono.TabIndex = 0;
            this.picCrono.TabStop = false;
            this.picCrono.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picCrono_MouseDown);
            // 
            // Cronometer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.picCrono);
            this.Name = "Cronometer";
            this.Size = new System.Drawing.Size(412, 88);
            ((System.ComponentModel.ISupportInitialize)(this.picCrono)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox picCrono;
    }
}
