namespace EQAlign.Controls
{
    partial class UCCameraStats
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
            this.lResolucion = new System.Windows.Forms.Label();
            this.labelMainCamExp = new System.Windows.Forms.Label();
            this.labelMainCamName = new System.Windows.Forms.Label();
            this.labelMainCamStatus = new System.Windows.Forms.Label();
            this.lMainCamName = new System.Windows.Forms.Label();
            this.lMainCamStatus = new System.Windows.Forms.Label();
            this.lGuiderStatus = new System.Windows.Forms.Label();
            this.lGuiderCamName = new System.Windows.Forms.Label();
            this.labelGuiderSatus = new System.Windows.Forms.Label();
            this.labelGuiderCamName = new System.Windows.Forms.Label();
            this.lGuiderFPS = new System.Windows.Forms.Label();
            this.labelGuiderPFS = new System.Windows.Forms.Label();
            this.lGuiderTExp = new System.Windows.Forms.Label();
            this.labelGuiderTExp = new System.Windows.Forms.Label();
            this.lGuiderTProc = new System.Windows.Forms.Label();
            this.labelGuiderTProc = new System.Windows.Forms.Label();
            this.lMainTelescope = new System.Windows.Forms.Label();
            this.labelMainTelescope = new System.Windows.Forms.Label();
            this.lMainCamExp = new System.Windows.Forms.Label();
            this.labelResolucion = new System.Windows.Forms.Label();
            this.lGuiderResolucion = new System.Windows.Forms.Label();
            this.labelGuiderResolucion = new System.Windows.Forms.Label();
            this.lGuiderTelescope = new System.Windows.Forms.Label();
            this.labelGuiderTelescope = new System.Windows.Forms.Label();
            this.lGuiderDevice = new System.Windows.Forms.Label();
            this.labelGuiderDevice = new System.Windows.Forms.Label();
            this.lFilterWheelPos = new System.Windows.Forms.Label();
            this.labelFilterWheelPos = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lResolucion
            // 
            this.lResolucion.ForeColor = System.Drawing.Color.Snow;
            this.lResolucion.Location = new System.Drawing.Point(156, 35);
            this.lResolucion.Name = "lResolucion";
            this.lResolucion.Size = new System.Drawing.Size(78, 13);
            this.lResolucion.TabIndex = 60;
            this.lResolucion.Text = "-";
            this.lResolucion.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMainCamExp
            // 
            this.labelMainCamExp.AutoSize = true;
            this.labelMainCamExp.ForeColor = System.Drawing.Color.Snow;
            this.labelMainCamExp.Location = new System.Drawing.Point(20, 81);
            this.labelMainCamExp.Name = "labelMainCamExp";
            this.labelMainCamExp.Size = new System.Drawing.Size(102, 13);
            this.labelMainCamExp.TabIndex = 59;
            this.labelMainCamExp.Text = "Exposición restante:";
            // 
            // labelMainCamName
            // 
            this.labelMainCamName.AutoSize = true;
            this.labelMainCamName.ForeColor = System.Drawing.Color.Snow;
            this.labelMainCamName.Location = new System.Drawing.Point(3, 5);
            this.labelMainCamName.Name = "labelMainCamName";
            this.labelMainCamName.Size = new System.Drawing.Size(88, 13);
            this.labelMainCamName.TabIndex = 61;
            this.labelMainCamName.Text = "Cámara principal:";
            // 
            // labelMainCamStatus
            // 
            this.labelMainCamStatus.AutoSize = true;
            this.labelMainCamStatus.ForeColor = System.Drawing.Color.Snow;
            this.labelMainCamStatus.Location = new System.Drawing.Point(20, 20);
            this.labelMainCamStatus.Name = "labelMainCamStatus";
            this.labelMainCamStatus.Size = new System.Drawing.Size(43, 13);
            this.labelMainCamStatus.TabIndex = 62;
            this.labelMainCamStatus.Text = "Estado:";
            // 
            // lMainCamName
            // 
            this.lMainCamName.ForeColor = System.Drawing.Color.IndianRed;
            this.lMainCamName.Location = new System.Drawing.Point(97, 5);
            this.lMainCamName.Name = "lMainCamName";
            this.lMainCamName.Size = new System.Drawing.Size(137, 13);
            this.lMainCamName.TabIndex = 63;
            this.lMainCamName.Text = "No conectada";
            this.lMainCamName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lMainCamStatus
            // 
            this.lMainCamStatus.ForeColor = System.Drawing.Color.IndianRed;
            this.lMainCamStatus.Location = new System.Drawing.Point(106, 20);
            this.lMainCamStatus.Name = "lMainCamStatus";
            this.lMainCamStatus.Size = new System.Drawing.Size(128, 13);
            this.lMainCamStatus.TabIndex = 64;
            this.lMainCamStatus.Text = "No conectada";
            this.lMainCamStatus.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lGuiderStatus
            // 
            this.lGuiderStatus.ForeColor = System.Drawing.Color.IndianRed;
            this.lGuiderStatus.Location = new System.Drawing.Point(103, 111);
            this.lGuiderStatus.Name = "lGuiderStatus";
            this.lGuiderStatus.Size = new System.Drawing.Size(131, 15);
            this.lGuiderStatus.TabIndex = 70;
            this.lGuiderStatus.Text = "No conectada";
            this.lGuiderStatus.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lGuiderCamName
            // 
            this.lGuiderCamName.ForeColor = System.Drawing.Color.IndianRed;
            this.lGuiderCamName.Location = new System.Drawing.Point(100, 96);
            this.lGuiderCamName.Name = "lGuiderCamName";
            this.lGuiderCamName.Size = new System.Drawing.Size(134, 13);
            this.lGuiderCamName.TabIndex = 69;
            this.lGuiderCamName.Text = "No conectada";
            this.lGuiderCamName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelGuiderSatus
            // 
            this.labelGuiderSatus.AutoSize = true;
            this.labelGuiderSatus.ForeColor = System.Drawing.Color.Snow;
            this.labelGuiderSatus.Location = new System.Drawing.Point(20, 111);
            this.labelGuiderSatus.Name = "labelGuiderSatus";
            this.labelGuiderSatus.Size = new System.Drawing.Size(43, 13);
            this.labelGuiderSatus.TabIndex = 68;
            this.labelGuiderSatus.Text = "Estado:";
            // 
            // labelGuiderCamName
            // 
            this.labelGuiderCamName.AutoSize = true;
            this.labelGuiderCamName.ForeColor = System.Drawing.Color.Snow;
            this.labelGuiderCamName.Location = new System.Drawing.Point(3, 96);
            this.labelGuiderCamName.Name = "labelGuiderCamName";
            this.labelGuiderCamName.Size = new System.Drawing.Size(71, 13);
            this.labelGuiderCamName.TabIndex = 67;
            this.labelGuiderCamName.Text = "Cámara guía:";
            // 
            // lGuiderFPS
            // 
            this.lGuiderFPS.ForeColor = System.Drawing.Color.Snow;
            this.lGuiderFPS.Location = new System.Drawing.Point(159, 171);
            this.lGuiderFPS.Name = "lGuiderFPS";
            this.lGuiderFPS.Size = new System.Drawing.Size(78, 13);
            this.lGuiderFPS.TabIndex = 66;
            this.lGuiderFPS.Text = "-";
            this.lGuiderFPS.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelGuiderPFS
            // 
            this.labelGuiderPFS.AutoSize = true;
            this.labelGuiderPFS.ForeColor = System.Drawing.Color.Snow;
            this.labelGuiderPFS.Location = new System.Drawing.Point(20, 171);
            this.labelGuiderPFS.Name = "labelGuiderPFS";
            this.labelGuiderPFS.Size = new System.Drawing.Size(95, 13);
            this.labelGuiderPFS.TabIndex = 65;
            this.labelGuiderPFS.Text = "Tasa de muestreo:";
            // 
            // lGuiderTExp
            // 
            this.lGuiderTExp.ForeColor = System.Drawing.Color.Snow;
            this.lGuiderTExp.Location = new System.Drawing.Point(159, 186);
            this.lGuiderTExp.Name = "lGuiderTExp";
            this.lGuiderTExp.Size = new System.Drawing.Size(78, 13);
            this.lGuiderTExp.TabIndex = 72;
            this.lGuiderTExp.Text = "-";
            this.lGuiderTExp.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelGuiderTExp
            // 
            this.labelGuiderTExp.AutoSize = true;
            this.labelGuiderTExp.ForeColor = System.Drawing.Color.Snow;
            this.labelGuiderTExp.Location = new System.Drawing.Point(20, 186);
            this.labelGuiderTExp.Name = "labelGuiderTExp";
            this.labelGuiderTExp.Size = new System.Drawing.Size(106, 13);
            this.labelGuiderTExp.TabIndex = 71;
            this.labelGuiderTExp.Text = "Tiempo de muestreo:";
            // 
            // lGuiderTProc
            // 
            this.lGuiderTProc.ForeColor = System.Drawing.Color.Snow;
            this.lGuiderTProc.Location = new System.Drawing.Point(159, 201);
            this.lGuiderTProc.Name = "lGuiderTProc";
            this.lGuiderTProc.Size = new System.Drawing.Size(78, 13);
            this.lGuiderTProc.TabIndex = 74;
            this.lGuiderTProc.Text = "-";
            this.lGuiderTProc.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelGuiderTProc
            // 
            this.labelGuiderTProc.AutoSize = true;
            this.labelGuiderTProc.ForeColor = System.Drawing.Color.Snow;
            this.labelGuiderTProc.Location = new System.Drawing.Point(20, 201);
            this.labelGuiderTProc.Name = "labelGuiderTProc";
            this.labelGuiderTProc.Size = new System.Drawing.Size(113, 13);
            this.labelGuiderTProc.TabIndex = 73;
            this.labelGuiderTProc.Text = "Tiempo de procesado:";
            // 
            // lMainTelescope
            // 
            this.lMainTelescope.ForeColor = System.Drawing.Color.Snow;
            this.lMainTelescope.Location = new System.Drawing.Point(92, 50);
            this.lMainTelescope.Name = "lMainTelescope";
            this.lMainTelescope.Size = new System.Drawing.Size(142, 13);
            this.lMainTelescope.TabIndex = 76;
            this.lMainTelescope.Text = "-";
            this.lMainTelescope.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMainTelescope
            // 
            this.labelMainTelescope.AutoSize = true;
            this.labelMainTelescope.ForeColor = System.Drawing.Color.Snow;
            this.labelMainTelescope.Location = new System.Drawing.Point(20, 50);
            this.labelMainTelescope.Name = "labelMainTelescope";
            this.labelMainTelescope.Size = new System.Drawing.Size(62, 13);
            this.labelMainTelescope.TabIndex = 75;
            this.labelMainTelescope.Text = "Telescopio:";
            // 
            // lMainCamExp
            // 
            this.lMainCamExp.ForeColor = System.Drawing.Color.Snow;
            this.lMainCamExp.Location = new System.Drawing.Point(162, 81);
            this.lMainCamExp.Name = "lMainCamExp";
            this.lMainCamExp.Size = new System.Drawing.Size(72, 13);
            this.lMainCamExp.TabIndex = 78;
            this.lMainCamExp.Text = "-";
            this.lMainCamExp.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelResolucion
            // 
            this.labelResolucion.AutoSize = true;
            this.labelResolucion.ForeColor = System.Drawing.Color.Snow;
            this.labelResolucion.Location = new System.Drawing.Point(20, 35);
            this.labelResolucion.Name = "labelResolucion";
            this.labelResolucion.Size = new System.Drawing.Size(63, 13);
            this.labelResolucion.TabIndex = 77;
            this.labelResolucion.Text = "Resolución:";
            // 
            // lGuiderResolucion
            // 
            this.lGuiderResolucion.ForeColor = System.Drawing.Color.Snow;
            this.lGuiderResolucion.Location = new System.Drawing.Point(92, 126);
            this.lGuiderResolucion.Name = "lGuiderResolucion";
            this.lGuiderResolucion.Size = new System.Drawing.Size(145, 13);
            this.lGuiderResolucion.TabIndex = 82;
            this.lGuiderResolucion.Text = "-";
            this.lGuiderResolucion.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelGuiderResolucion
            // 
            this.labelGuiderResolucion.AutoSize = true;
            this.labelGuiderResolucion.ForeColor = System.Drawing.Color.Snow;
            this.labelGuiderResolucion.Location = new System.Drawing.Point(20, 126);
            this.labelGuiderResolucion.Name = "labelGuiderResolucion";
            this.labelGuiderResolucion.Size = new System.Drawing.Size(63, 13);
            this.labelGuiderResolucion.TabIndex = 81;
            this.labelGuiderResolucion.Text = "Resolución:";
            // 
            // lGuiderTelescope
            // 
            this.lGuiderTelescope.ForeColor = System.Drawing.Color.Snow;
            this.lGuiderTelescope.Location = new System.Drawing.Point(95, 141);
            this.lGuiderTelescope.Name = "lGuiderTelescope";
            this.lGuiderTelescope.Size = new System.Drawing.Size(142, 13);
            this.lGuiderTelescope.TabIndex = 80;
            this.lGuiderTelescope.Text = "-";
            this.lGuiderTelescope.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelGuiderTelescope
            // 
            this.labelGuiderTelescope.AutoSize = true;
            this.labelGuiderTelescope.ForeColor = System.Drawing.Color.Snow;
            this.labelGuiderTelescope.Location = new System.Drawing.Point(20, 141);
            this.labelGuiderTelescope.Name = "labelGuiderTelescope";
            this.labelGuiderTelescope.Size = new System.Drawing.Size(62, 13);
            this.labelGuiderTelescope.TabIndex = 79;
            this.labelGuiderTelescope.Text = "Telescopio:";
            // 
            // lGuiderDevice
            // 
            this.lGuiderDevice.ForeColor = System.Drawing.Color.Snow;
            this.lGuiderDevice.Location = new System.Drawing.Point(92, 156);
            this.lGuiderDevice.Name = "lGuiderDevice";
            this.lGuiderDevice.Size = new System.Drawing.Size(145, 13);
            this.lGuiderDevice.TabIndex = 84;
            this.lGuiderDevice.Text = "-";
            this.lGuiderDevice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelGuiderDevice
            // 
            this.labelGuiderDevice.AutoSize = true;
            this.labelGuiderDevice.ForeColor = System.Drawing.Color.Snow;
            this.labelGuiderDevice.Location = new System.Drawing.Point(20, 156);
            this.labelGuiderDevice.Name = "labelGuiderDevice";
            this.labelGuiderDevice.Size = new System.Drawing.Size(32, 13);
            this.labelGuiderDevice.TabIndex = 83;
            this.labelGuiderDevice.Text = "Guia:";
            // 
            // lFilterWheelPos
            // 
            this.lFilterWheelPos.ForeColor = System.Drawing.Color.Snow;
            this.lFilterWheelPos.Location = new System.Drawing.Point(92, 65);
            this.lFilterWheelPos.Name = "lFilterWheelPos";
            this.lFilterWheelPos.Size = new System.Drawing.Size(142, 13);
            this.lFilterWheelPos.TabIndex = 86;
            this.lFilterWheelPos.Text = "-";
            this.lFilterWheelPos.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelFilterWheelPos
            // 
            this.labelFilterWheelPos.AutoSize = true;
            this.labelFilterWheelPos.ForeColor = System.Drawing.Color.Snow;
            this.labelFilterWheelPos.Location = new System.Drawing.Point(20, 65);
            this.labelFilterWheelPos.Name = "labelFilterWheelPos";
            this.labelFilterWheelPos.Size = new System.Drawing.Size(69, 13);
            this.labelFilterWheelPos.TabIndex = 85;
            this.labelFilterWheelPos.Text = "Portafiltros #:";
            // 
            // UCCameraStats
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.lFilterWheelPos);
            this.Controls.Add(this.labelFilterWheelPos);
            this.Controls.Add(this.lGuiderDevice);
            this.Controls.Add(this.labelGuiderDevice);
            this.Controls.Add(this.lGuiderResolucion);
            this.Controls.Add(this.labelGuiderResolucion);
            this.Controls.Add(this.lGuiderTelescope);
            this.Controls.Add(this.labelGuiderTelescope);
            this.Controls.Add(this.lMainCamExp);
            this.Controls.Add(this.labelResolucion);
            this.Controls.Add(this.lMainTelescope);
            this.Controls.Add(this.labelMainTelescope);
            this.Controls.Add(this.lGuiderTProc);
            this.Controls.Add(this.labelGuiderTProc);
            this.Controls.Add(this.lGuiderTExp);
            this.Controls.Add(this.labelGuiderTExp);
            this.Controls.Add(this.lGuiderStatus);
            this.Controls.Add(this.lGuiderCamName);
            this.Controls.Add(this.labelGuiderSatus);
            this.Controls.Add(this.labelGuiderCamName);
            this.Controls.Add(this.lGuiderFPS);
            this.Controls.Add(this.labelGuiderPFS);
            this.Controls.Add(this.lMainCamStatus);
            this.Controls.Add(this.lMainCamName);
            this.Controls.Add(this.labelMainCamStatus);
            this.Controls.Add(this.labelMainCamName);
            this.Controls.Add(this.lResolucion);
            this.Controls.Add(this.labelMainCamExp);
            this.ForeColor = System.Drawing.Color.AntiqueWhite;
            this.Name = "UCCameraStats";
            this.Size = new System.Drawing.Size(237, 235);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lResolucion;
        private System.Windows.Forms.Label labelMainCamExp;
        private System.Windows.Forms.Label labelMainCamName;
        private System.Windows.Forms.Label labelMainCamStatus;
        private System.Windows.Forms.Label lMainCamName;
        private System.Windows.Forms.Label lMainCamStatus;
        private System.Windows.Forms.Label lGuiderStatus;
        private System.Windows.Forms.Label lGuiderCamName;
        private System.Windows.Forms.Label labelGuiderSatus;
        private System.Windows.Forms.Label labelGuiderCamName;
        private System.Windows.Forms.Label lGuiderFPS;
        private System.Windows.Forms.Label labelGuiderPFS;
        private System.Windows.Forms.Label lGuiderTExp;
        private System.Windows.Forms.Label labelGuiderTExp;
        private System.Windows.Forms.Label lGuiderTProc;
        private System.Windows.Forms.Label labelGuiderTProc;
        private System.Windows.Forms.Label lMainTelescope;
        private System.Windows.Forms.Label labelMainTelescope;
        private System.Windows.Forms.Label lMainCamExp;
        private System.Windows.Forms.Label labelResolucion;
        private System.Windows.Forms.Label lGuiderResolucion;
        private System.Windows.Forms.Label labelGuiderResolucion;
        private System.Windows.Forms.Label lGuiderTelescope;
        private System.Windows.Forms.Label labelGuiderTelescope;
        private System.Windows.Forms.Label lGuiderDevice;
        private System.Windows.Forms.Label labelGuiderDevice;
        private System.Windows.Forms.Label lFilterWheelPos;
        private System.Windows.Forms.Label labelFilterWheelPos;
    }
}
