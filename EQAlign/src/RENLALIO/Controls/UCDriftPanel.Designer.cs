namespace RENLALIO.Controls
{
    partial class UCDriftPanel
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCDriftPanel));
            this.lCentroid = new System.Windows.Forms.Label();
            this.lbCentroid = new System.Windows.Forms.Label();
            this.lFWHM = new System.Windows.Forms.Label();
            this.lblFWHM = new System.Windows.Forms.Label();
            this.lAH = new System.Windows.Forms.Label();
            this.lbHA = new System.Windows.Forms.Label();
            this.ldDC = new System.Windows.Forms.Label();
            this.lbldDC = new System.Windows.Forms.Label();
            this.ldAR = new System.Windows.Forms.Label();
            this.lbldAR = new System.Windows.Forms.Label();
            this.ldT = new System.Windows.Forms.Label();
            this.lbldT = new System.Windows.Forms.Label();
            this.ldY = new System.Windows.Forms.Label();
            this.lbldY = new System.Windows.Forms.Label();
            this.ldX = new System.Windows.Forms.Label();
            this.lbldX = new System.Windows.Forms.Label();
            this.lCameraAngle = new System.Windows.Forms.Label();
            this.lbCameraAngle = new System.Windows.Forms.Label();
            this.lCorrection = new System.Windows.Forms.Label();
            this.lbCorrection = new System.Windows.Forms.Label();
            this.picSouth = new System.Windows.Forms.PictureBox();
            this.picWest = new System.Windows.Forms.PictureBox();
            this.picNorth = new System.Windows.Forms.PictureBox();
            this.picEast = new System.Windows.Forms.PictureBox();
            this.imgSem = new System.Windows.Forms.PictureBox();
            this.lRMSAR = new System.Windows.Forms.Label();
            this.lRMSDC = new System.Windows.Forms.Label();
            this.lRMSX = new System.Windows.Forms.Label();
            this.lRMSY = new System.Windows.Forms.Label();
            this.lSNR = new System.Windows.Forms.Label();
            this.lblSNR = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picSouth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNorth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgSem)).BeginInit();
            this.SuspendLayout();
            // 
            // lCentroid
            // 
            this.lCentroid.ForeColor = System.Drawing.Color.Snow;
            this.lCentroid.Location = new System.Drawing.Point(139, 66);
            this.lCentroid.Name = "lCentroid";
            this.lCentroid.Size = new System.Drawing.Size(92, 13);
            this.lCentroid.TabIndex = 15;
            this.lCentroid.Text = "(000.00, 000.00)";
            this.lCentroid.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbCentroid
            // 
            this.lbCentroid.AutoSize = true;
            this.lbCentroid.ForeColor = System.Drawing.Color.Snow;
            this.lbCentroid.Location = new System.Drawing.Point(83, 66);
            this.lbCentroid.Name = "lbCentroid";
            this.lbCentroid.Size = new System.Drawing.Size(55, 13);
            this.lbCentroid.TabIndex = 14;
            this.lbCentroid.Text = "Centroide:";
            // 
            // lFWHM
            // 
            this.lFWHM.ForeColor = System.Drawing.Color.Snow;
            this.lFWHM.Location = new System.Drawing.Point(195, 20);
            this.lFWHM.Name = "lFWHM";
            this.lFWHM.Size = new System.Drawing.Size(34, 13);
            this.lFWHM.TabIndex = 13;
            this.lFWHM.Text = "00.00";
            this.lFWHM.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblFWHM
            // 
            this.lblFWHM.AutoSize = true;
            this.lblFWHM.ForeColor = System.Drawing.Color.Snow;
            this.lblFWHM.Location = new System.Drawing.Point(154, 20);
            this.lblFWHM.Name = "lblFWHM";
            this.lblFWHM.Size = new System.Drawing.Size(44, 13);
            this.lblFWHM.TabIndex = 12;
            this.lblFWHM.Text = "FWHM:";
            // 
            // lAH
            // 
            this.lAH.ForeColor = System.Drawing.Color.Snow;
            this.lAH.Location = new System.Drawing.Point(158, 51);
            this.lAH.Name = "lAH";
            this.lAH.Size = new System.Drawing.Size(72, 13);
            this.lAH.TabIndex = 11;
            this.lAH.Text = "00h00m00s";
            this.lAH.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbHA
            // 
            this.lbHA.AutoSize = true;
            this.lbHA.ForeColor = System.Drawing.Color.Snow;
            this.lbHA.Location = new System.Drawing.Point(136, 51);
            this.lbHA.Name = "lbHA";
            this.lbHA.Size = new System.Drawing.Size(31, 13);
            this.lbHA.TabIndex = 10;
            this.lbHA.Text = "A.H.:";
            // 
            // ldDC
            // 
            this.ldDC.AutoSize = true;
            this.ldDC.ForeColor = System.Drawing.Color.Orange;
            this.ldDC.Location = new System.Drawing.Point(109, 20);
            this.ldDC.Name = "ldDC";
            this.ldDC.Size = new System.Drawing.Size(38, 13);
            this.ldDC.TabIndex = 9;
            this.ldDC.Text = "00\'00\"";
            // 
            // lbldDC
            // 
            this.lbldDC.AutoSize = true;
            this.lbldDC.ForeColor = System.Drawing.Color.Orange;
            this.lbldDC.Location = new System.Drawing.Point(78, 20);
            this.lbldDC.Name = "lbldDC";
            this.lbldDC.Size = new System.Drawing.Size(36, 13);
            this.lbldDC.TabIndex = 8;
            this.lbldDC.Text = "dDec:";
            // 
            // ldAR
            // 
            this.ldAR.AutoSize = true;
            this.ldAR.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.ldAR.Location = new System.Drawing.Point(34, 20);
            this.ldAR.Name = "ldAR";
            this.ldAR.Size = new System.Drawing.Size(38, 13);
            this.ldAR.TabIndex = 7;
            this.ldAR.Text = "00\'00\"";
            // 
            // lbldAR
            // 
            this.lbldAR.AutoSize = true;
            this.lbldAR.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.lbldAR.Location = new System.Drawing.Point(5, 20);
            this.lbldAR.Name = "lbldAR";
            this.lbldAR.Size = new System.Drawing.Size(31, 13);
            this.lbldAR.TabIndex = 6;
            this.lbldAR.Text = "dAR:";
            // 
            // ldT
            // 
            this.ldT.ForeColor = System.Drawing.Color.Snow;
            this.ldT.Location = new System.Drawing.Point(186, 5);
            this.ldT.Name = "ldT";
            this.ldT.Size = new System.Drawing.Size(44, 13);
            this.ldT.TabIndex = 5;
            this.ldT.Text = "00m00s";
            this.ldT.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbldT
            // 
            this.lbldT.AutoSize = true;
            this.lbldT.ForeColor = System.Drawing.Color.Snow;
            this.lbldT.Location = new System.Drawing.Point(163, 5);
            this.lbldT.Name = "lbldT";
            this.lbldT.Size = new System.Drawing.Size(23, 13);
            this.lbldT.TabIndex = 4;
            this.lbldT.Text = "dT:";
            // 
            // ldY
            // 
            this.ldY.AutoSize = true;
            this.ldY.ForeColor = System.Drawing.Color.Orange;
            this.ldY.Location = new System.Drawing.Point(109, 5);
            this.ldY.Name = "ldY";
            this.ldY.Size = new System.Drawing.Size(33, 13);
            this.ldY.TabIndex = 3;
            this.ldY.Text = "0.0px";
            // 
            // lbldY
            // 
            this.lbldY.AutoSize = true;
            this.lbldY.ForeColor = System.Drawing.Color.Orange;
            this.lbldY.Location = new System.Drawing.Point(78, 5);
            this.lbldY.Name = "lbldY";
            this.lbldY.Size = new System.Drawing.Size(23, 13);
            this.lbldY.TabIndex = 2;
            this.lbldY.Text = "dY:";
            // 
            // ldX
            // 
            this.ldX.AutoSize = true;
            this.ldX.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.ldX.Location = new System.Drawing.Point(34, 5);
            this.ldX.Name = "ldX";
            this.ldX.Size = new System.Drawing.Size(33, 13);
            this.ldX.TabIndex = 1;
            this.ldX.Text = "0.0px";
            // 
            // lbldX
            // 
            this.lbldX.AutoSize = true;
            this.lbldX.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.lbldX.Location = new System.Drawing.Point(5, 5);
            this.lbldX.Name = "lbldX";
            this.lbldX.Size = new System.Drawing.Size(23, 13);
            this.lbldX.TabIndex = 0;
            this.lbldX.Text = "dX:";
            // 
            // lCameraAngle
            // 
            this.lCameraAngle.ForeColor = System.Drawing.Color.Snow;
            this.lCameraAngle.Location = new System.Drawing.Point(189, 81);
            this.lCameraAngle.Name = "lCameraAngle";
            this.lCameraAngle.Size = new System.Drawing.Size(40, 13);
            this.lCameraAngle.TabIndex = 17;
            this.lCameraAngle.Text = "000.00";
            this.lCameraAngle.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbCameraAngle
            // 
            this.lbCameraAngle.AutoSize = true;
            this.lbCameraAngle.ForeColor = System.Drawing.Color.Snow;
            this.lbCameraAngle.Location = new System.Drawing.Point(83, 81);
            this.lbCameraAngle.Name = "lbCameraAngle";
            this.lbCameraAngle.Size = new System.Drawing.Size(107, 13);
            this.lbCameraAngle.TabIndex = 16;
            this.lbCameraAngle.Text = "Ángulo de la cámara:";
            // 
            // lCorrection
            // 
            this.lCorrection.ForeColor = System.Drawing.Color.Snow;
            this.lCorrection.Location = new System.Drawing.Point(151, 96);
            this.lCorrection.Name = "lCorrection";
            this.lCorrection.Size = new System.Drawing.Size(78, 13);
            this.lCorrection.TabIndex = 19;
            this.lCorrection.Text = "00000 = 00 iter";
            this.lCorrection.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbCorrection
            // 
            this.lbCorrection.AutoSize = true;
            this.lbCorrection.ForeColor = System.Drawing.Color.Snow;
            this.lbCorrection.Location = new System.Drawing.Point(83, 96);
            this.lbCorrection.Name = "lbCorrection";
            this.lbCorrection.Size = new System.Drawing.Size(61, 13);
            this.lbCorrection.TabIndex = 18;
            this.lbCorrection.Text = "Corrección:";
            // 
            // picSouth
            // 
            this.picSouth.Image = ((System.Drawing.Image)(resources.GetObject("picSouth.Image")));
            this.picSouth.Location = new System.Drawing.Point(32, 93);
            this.picSouth.Name = "picSouth";
            this.picSouth.Size = new System.Drawing.Size(16, 16);
            this.picSouth.TabIndex = 50;
            this.picSouth.TabStop = false;
            // 
            // picWest
            // 
            this.picWest.Image = ((System.Drawing.Image)(resources.GetObject("picWest.Image")));
            this.picWest.Location = new System.Drawing.Point(10, 72);
            this.picWest.Name = "picWest";
            this.picWest.Size = new System.Drawing.Size(16, 16);
            this.picWest.TabIndex = 49;
            this.picWest.TabStop = false;
            // 
            // picNorth
            // 
            this.picNorth.Image = ((System.Drawing.Image)(resources.GetObject("picNorth.Image")));
            this.picNorth.Location = new System.Drawing.Point(32, 51);
            this.picNorth.Name = "picNorth";
            this.picNorth.Size = new System.Drawing.Size(16, 16);
            this.picNorth.TabIndex = 48;
            this.picNorth.TabStop = false;
            // 
            // picEast
            // 
            this.picEast.Image = ((System.Drawing.Image)(resources.GetObject("picEast.Image")));
            this.picEast.Location = new System.Drawing.Point(55, 72);
            this.picEast.Name = "picEast";
            this.picEast.Size = new System.Drawing.Size(16, 16);
            this.picEast.TabIndex = 47;
            this.picEast.TabStop = false;
            // 
            // imgSem
            // 
            this.imgSem.Location = new System.Drawing.Point(29, 69);
            this.imgSem.Name = "imgSem";
            this.imgSem.Size = new System.Drawing.Size(22, 22);
            this.imgSem.TabIndex = 46;
            this.imgSem.TabStop = false;
            // 
            // lRMSAR
            // 
            this.lRMSAR.AutoSize = true;
            this.lRMSAR.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.lRMSAR.Location = new System.Drawing.Point(34, 35);
            this.lRMSAR.Name = "lRMSAR";
            this.lRMSAR.Size = new System.Drawing.Size(45, 13);
            this.lRMSAR.TabIndex = 52;
            this.lRMSAR.Text = "000.0px";
            this.lRMSAR.DoubleClick += new System.EventHandler(this.lRMSX_DoubleClick);
            // 
            // lRMSDC
            // 
            this.lRMSDC.AutoSize = true;
            this.lRMSDC.ForeColor = System.Drawing.Color.Orange;
            this.lRMSDC.Location = new System.Drawing.Point(109, 35);
            this.lRMSDC.Name = "lRMSDC";
            this.lRMSDC.Size = new System.Drawing.Size(45, 13);
            this.lRMSDC.TabIndex = 54;
            this.lRMSDC.Text = "000.0px";
            this.lRMSDC.DoubleClick += new System.EventHandler(this.lRMSX_DoubleClick);
            // 
            // lRMSX
            // 
            this.lRMSX.AutoSize = true;
            this.lRMSX.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.lRMSX.Location = new System.Drawing.Point(5, 35);
            this.lRMSX.Name = "lRMSX";
            this.lRMSX.Size = new System.Drawing.Size(34, 13);
            this.lRMSX.TabIndex = 51;
            this.lRMSX.Text = "RMS:";
            this.lRMSX.DoubleClick += new System.EventHandler(this.lRMSX_DoubleClick);
            // 
            // lRMSY
            // 
            this.lRMSY.AutoSize = true;
            this.lRMSY.ForeColor = System.Drawing.Color.Orange;
            this.lRMSY.Location = new System.Drawing.Point(78, 35);
            this.lRMSY.Name = "lRMSY";
            this.lRMSY.Size = new System.Drawing.Size(34, 13);
            this.lRMSY.TabIndex = 53;
            this.lRMSY.Text = "RMS:";
            this.lRMSY.DoubleClick += new System.EventHandler(this.lRMSX_DoubleClick);
            // 
            // lSNR
            // 
            this.lSNR.ForeColor = System.Drawing.Color.Snow;
            this.lSNR.Location = new System.Drawing.Point(195, 35);
            this.lSNR.Name = "lSNR";
            this.lSNR.Size = new System.Drawing.Size(34, 13);
            this.lSNR.TabIndex = 56;
            this.lSNR.Text = "00.00";
            this.lSNR.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblSNR
            // 
            this.lblSNR.AutoSize = true;
            this.lblSNR.ForeColor = System.Drawing.Color.Snow;
            this.lblSNR.Location = new System.Drawing.Point(154, 35);
            this.lblSNR.Name = "lblSNR";
            this.lblSNR.Size = new System.Drawing.Size(33, 13);
            this.lblSNR.TabIndex = 55;
            this.lblSNR.Text = "SNR:";
            // 
            // UCDriftPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.lSNR);
            this.Controls.Add(this.lblSNR);
            this.Controls.Add(this.lRMSAR);
            this.Controls.Add(this.lRMSDC);
            this.Controls.Add(this.lRMSX);
            this.Controls.Add(this.lRMSY);
            this.Controls.Add(this.ldAR);
            this.Controls.Add(this.picSouth);
            this.Controls.Add(this.picWest);
            this.Controls.Add(this.picNorth);
            this.Controls.Add(this.picEast);
            this.Controls.Add(this.lbHA);
            this.Controls.Add(this.imgSem);
            this.Controls.Add(this.lCorrection);
            this.Controls.Add(this.lbCorrection);
            this.Controls.Add(this.lCameraAngle);
            this.Controls.Add(this.lbCameraAngle);
            this.Controls.Add(this.lCentroid);
            this.Controls.Add(this.lbldX);
            this.Controls.Add(this.lbCentroid);
            this.Controls.Add(this.ldX);
            this.Controls.Add(this.lFWHM);
            this.Controls.Add(this.lbldY);
            this.Controls.Add(this.lblFWHM);
            this.Controls.Add(this.ldY);
            this.Controls.Add(this.lAH);
            this.Controls.Add(this.lbldT);
            this.Controls.Add(this.ldT);
            this.Controls.Add(this.ldDC);
            this.Controls.Add(this.lbldAR);
            this.Controls.Add(this.lbldDC);
            this.ForeColor = System.Drawing.Color.AntiqueWhite;
            this.Name = "UCDriftPanel";
            this.Size = new System.Drawing.Size(237, 113);
            ((System.ComponentModel.ISupportInitialize)(this.picSouth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNorth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgSem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Drawing.Bitmap bSemR; //Bitmap viene de System.Drawing
        private System.Drawing.Bitmap bSemY;
        private System.Drawing.Bitmap bSemG;
        private System.Drawing.Bitmap bSemOff;
        private System.Drawing.Bitmap bGuideOn;
        private System.Drawing.Bitmap bGuideOff;
        private const double degs = 180 / System.Math.PI;
        private System.Windows.Forms.Label ldDC;
        private System.Windows.Forms.Label lbldDC;
        private System.Windows.Forms.Label ldAR;
        private System.Windows.Forms.Label lbldAR;
        private System.Windows.Forms.Label ldT;
        private System.Windows.Forms.Label lbldT;
        private System.Windows.Forms.Label ldY;
        private System.Windows.Forms.Label lbldY;
        private System.Windows.Forms.Label ldX;
        private System.Windows.Forms.Label lbldX;
        private System.Windows.Forms.Label lFWHM;
        private System.Windows.Forms.Label lblFWHM;
        private System.Windows.Forms.Label lAH;
        private System.Windows.Forms.Label lbHA;
        private System.Windows.Forms.Label lCentroid;
        private System.Windows.Forms.Label lbCentroid;
        private System.Windows.Forms.Label lCameraAngle;
        private System.Windows.Forms.Label lbCameraAngle;
        private System.Windows.Forms.Label lCorrection;
        private System.Windows.Forms.Label lbCorrection;
        private System.Windows.Forms.PictureBox imgSem;
        private System.Windows.Forms.PictureBox picEast;
        private System.Windows.Forms.PictureBox picNorth;
        private System.Windows.Forms.PictureBox picWest;
        private System.Windows.Forms.PictureBox picSouth;
        private System.Windows.Forms.Label lRMSAR;
        private System.Windows.Forms.Label lRMSDC;
        private System.Windows.Forms.Label lRMSX;
        private System.Windows.Forms.Label lRMSY;
        private System.Windows.Forms.Label lSNR;
        private System.Windows.Forms.Label lblSNR;

        public event EQAlign.RENLALIOCommand Command;


    }
}
