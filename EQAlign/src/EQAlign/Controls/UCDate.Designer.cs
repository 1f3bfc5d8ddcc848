namespace EQAlign.Controls
{
    partial class UCDate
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
            this.panel2 = new System.Windows.Forms.Panel();
            this.lJD = new System.Windows.Forms.Label();
            this.labelJD = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lHL = new System.Windows.Forms.Label();
            this.labelHL = new System.Windows.Forms.Label();
            this.pUT = new System.Windows.Forms.Panel();
            this.lUT = new System.Windows.Forms.Label();
            this.labelUT = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lHS = new System.Windows.Forms.Label();
            this.labelHS = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pUT.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lJD);
            this.panel2.Controls.Add(this.labelJD);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 3);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.panel2.Size = new System.Drawing.Size(216, 16);
            this.panel2.TabIndex = 86;
            // 
            // lJD
            // 
            this.lJD.Dock = System.Windows.Forms.DockStyle.Right;
            this.lJD.ForeColor = System.Drawing.Color.IndianRed;
            this.lJD.Location = new System.Drawing.Point(78, 0);
            this.lJD.Name = "lJD";
            this.lJD.Size = new System.Drawing.Size(134, 16);
            this.lJD.TabIndex = 81;
            this.lJD.Text = "2458432.43";
            this.lJD.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelJD
            // 
            this.labelJD.AutoSize = true;
            this.labelJD.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelJD.ForeColor = System.Drawing.Color.Snow;
            this.labelJD.Location = new System.Drawing.Point(4, 0);
            this.labelJD.Name = "labelJD";
            this.labelJD.Size = new System.Drawing.Size(64, 13);
            this.labelJD.TabIndex = 80;
            this.labelJD.Text = "Día Juliano:";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lHL);
            this.panel3.Controls.Add(this.labelHL);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 19);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.panel3.Size = new System.Drawing.Size(216, 16);
            this.panel3.TabIndex = 87;
            // 
            // lHL
            // 
            this.lHL.Dock = System.Windows.Forms.DockStyle.Right;
            this.lHL.ForeColor = System.Drawing.Color.IndianRed;
            this.lHL.Location = new System.Drawing.Point(78, 0);
            this.lHL.Name = "lHL";
            this.lHL.Size = new System.Drawing.Size(134, 16);
            this.lHL.TabIndex = 81;
            this.lHL.Text = "29/11/2018 22h22m";
            this.lHL.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelHL
            // 
            this.labelHL.AutoSize = true;
            this.labelHL.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelHL.ForeColor = System.Drawing.Color.Snow;
            this.labelHL.Location = new System.Drawing.Point(4, 0);
            this.labelHL.Name = "labelHL";
            this.labelHL.Size = new System.Drawing.Size(58, 13);
            this.labelHL.TabIndex = 80;
            this.labelHL.Text = "Hora local:";
            // 
            // pUT
            // 
            this.pUT.Controls.Add(this.lUT);
            this.pUT.Controls.Add(this.labelUT);
            this.pUT.Dock = System.Windows.Forms.DockStyle.Top;
            this.pUT.Location = new System.Drawing.Point(0, 35);
            this.pUT.Name = "pUT";
            this.pUT.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.pUT.Size = new System.Drawing.Size(216, 16);
            this.pUT.TabIndex = 88;
            // 
            // lUT
            // 
            this.lUT.Dock = System.Windows.Forms.DockStyle.Right;
            this.lUT.ForeColor = System.Drawing.Color.IndianRed;
            this.lUT.Location = new System.Drawing.Point(78, 0);
            this.lUT.Name = "lUT";
            this.lUT.Size = new System.Drawing.Size(134, 16);
            this.lUT.TabIndex = 81;
            this.lUT.Text = "29/11/2018 22h22m";
            this.lUT.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelUT
            // 
            this.labelUT.AutoSize = true;
            this.labelUT.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelUT.ForeColor = System.Drawing.Color.Snow;
            this.labelUT.Location = new System.Drawing.Point(4, 0);
            this.labelUT.Name = "labelUT";
            this.labelUT.Size = new System.Drawing.Size(31, 13);
            this.labelUT.TabIndex = 80;
            this.labelUT.Text = "U.T.:";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.lHS);
            this.panel5.Controls.Add(this.labelHS);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 51);
            this.panel5.Name = "panel5";
            this.panel5.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.panel5.Size = new System.Drawing.Size(216, 16);
            this.panel5.TabIndex = 89;
            // 
            // lHS
            // 
            this.lHS.Dock = System.Windows.Forms.DockStyle.Right;
            this.lHS.ForeColor = System.Drawing.Color.IndianRed;
            this.lHS.Location = new System.Drawing.Point(78, 0);
            this.lHS.Name = "lHS";
            this.lHS.Size = new System.Drawing.Size(134, 16);
            this.lHS.TabIndex = 81;
            this.lHS.Text = "00h32m";
            this.lHS.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelHS
            // 
            this.labelHS.AutoSize = true;
            this.labelHS.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelHS.ForeColor = System.Drawing.Color.Snow;
            this.labelHS.Location = new System.Drawing.Point(4, 0);
            this.labelHS.Name = "labelHS";
            this.labelHS.Size = new System.Drawing.Size(31, 13);
            this.labelHS.TabIndex = 80;
            this.labelHS.Text = "H.S.:";
            // 
            // UCDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.pUT);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Name = "UCDate";
            this.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.Size = new System.Drawing.Size(216, 69);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.pUT.ResumeLayout(false);
            this.pUT.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lJD;
        private System.Windows.Forms.Label labelJD;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lHL;
        private System.Windows.Forms.Label labelHL;
        private System.Windows.Forms.Panel pUT;
        private System.Windows.Forms.Label lUT;
        private System.Windows.Forms.Label labelUT;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label lHS;
        private System.Windows.Forms.Label labelHS;
    }
}
