/*
 * Lets the user edit the display settings of an ImageProcess: histogram limits, gamma, log,
 * contrast, blur, the hot-pixel flag and automatic histogram stretching. Each numeric setting has
 * a NumericUpDown and a TrackBar. A change in either one copies the value to the other with a
 * fixed scale factor, writes it into process and raises ImagePropChanged. The ready flag blocks
 * re-entry: handlers act only while it is set and clear it while they update the partner control.
 * The handlers read process, so Process must be assigned before the controls are used.
 */
using System;
using System.Windows.Forms;

namespace EQAlign
{
    public partial class frmProcess : Form
    {
        /// <summary>
        /// Starts false and turns true only at the end of the Process setter, so numeric edits made
        /// before a process is attached are ignored.
        /// </summary>
        private bool ready;
        private ImageProcess process;

        /// <summary>
        /// Evento para notificar cambios en los valores
        /// </summary>
        public event EventHandler ImagePropChanged;

        /// <summary>
        /// Write-only: applies the skin to this form at once and keeps no reference to it.
        /// </summary>
        public Skin.RENLALIOSkin skin
        {
            set
            {
                value.ApplySkin(this);
            }
        }

        public ImageProcess Process
        {
            get { return process; }
            // Loads every control from the new process with ready cleared, so no numeric handler
            // writes back or raises the event. Histogram limits are fractions scaled by 65535 and
            // clamped to the spinner range, e.g. HistMax 1.0 gives 65535. The other values are not
            // clamped, and a value outside a spinner's range makes NumericUpDown throw
            // ArgumentOutOfRangeException.
            set
            {
                process = value;
                ready = false;
                THistMin.Value = Math.Max(THistMin.Minimum, Math.Min(THistMin.Maximum, (decimal)(process.HistMin * 65535f)));
                trkHistMin.Value = (int)THistMin.Value;
                THistMax.Value = Math.Max(THistMax.Minimum, Math.Min(THistMax.Maximum, (decimal)(process.HistMax * 65535f)));
                trkHistMax.Value = (int)THistMax.Value;
                TGamma.Value = (decimal)process.Gamma;
                // The track bars hold scaled integers: gamma in thousandths, log and blur in
                // hundredths, contrast in tenths.
                trkGamma.Value = (int)(TGamma.Value * 1000);
                TLog.Value = (decimal)process.Log;
                trkLog.Value = (int)(TLog.Value * 100);
                TContrast.Value = (decimal)process.Contrast;
                trkContrast.Value = (int)(TContrast.Value * 10);
                TBlur.Value = (decimal)process.Blur;
                trkBlur.Value = (int)(TBlur.Value * 100);
                chkAuto.Checked = process.AutoStretch;
                // These assignments raise CheckedChanged on the radio buttons, which runs
                // AutoHist; that handler does not check ready.
                chkAHLineal.Checked = process.autoHistMethod == ImageProcess.eAutoHistMetod.lineal;
                chkAHStv.Checked = process.autoHistMethod == ImageProcess.eAutoHistMetod.stdev;
                chkPoisson.Checked = process.Poisson;
                ready = true;
            }
        }

        /// <summary>
        /// Takes a fraction, e.g. 0.5 becomes 32767, and updates only the two controls. It does not
        /// write process or raise ImagePropChanged.
        /// </summary>
        public float Max
        {
            set
            {
                ready = false;
                trkHistMax.Value = (Int32)(value * 65535);
                THistMax.Value = trkHistMax.Value;
                ready = true;
            }
        }

        public float Min
        {
            set
            {
                ready = false;
                trkHistMin.Value = (Int32)(value * 65535);
                THistMin.Value = trkHistMin.Value;
                ready = true;
            }
        }

        public frmProcess()
        {
            InitializeComponent();
            ready = false;
        }

        /// <summary>
        /// Labels get a trailing colon added to the looked-up text; the check boxes use the text as
        /// returned.
        /// </summary>
        public void SetUILanguage(MessageServer messages)
        {
            Text = messages.getString("camprocess");
            chkActive.Text = messages.getString("camprocess");
            lHstMin.Text = messages.getString("CamProcHstMin") + ":";
            lHstMax.Text = messages.getString("CamProcHstMax") + ":";
            lGamma.Text = messages.getString("CamProcGamma") + ":";
            lContrast.Text = messages.getString("CamProcContrast") + ":";
            lBlur.Text = messages.getString("CamProcBlur") + ":";
            chkAuto.Text = messages.getString("CamProcAutoHist");
            chkPoisson.Text = messages.getString("CamProcPoisson");
            toolTip1.SetToolTip(chkPoisson, messages.getString("CamProcPoisson"));
            toolTip1.SetToolTip(cmdReset, messages.getString("_camCtrl_Reset"));
        }

        #region events

        /// <summary>
        /// The track bar is read only on mouse release. Clearing ready keeps THistMin_ValueChanged
        /// from repeating the work when the spinner changes. The stored value is a fraction, e.g.
        /// 13107 gives 0.2.
        /// </summary>
        private void trkHistMin_MouseUp(object sender, MouseEventArgs e)
        {
            if (ready)
            {
                ready = false;
                THistMin.Value = trkHistMin.Value;
                process.HistMin = (float)THistMin.Value / 65535;
                if (ImagePropChanged != null) ImagePropChanged(this, new EventArgs());
                ready = true;
            }
        }

        /// <summary>
        /// Handles spinner edits. The cast to int truncates any fraction before the track bar is
        /// moved.
        /// </summary>
        private void THistMin_ValueChanged(object sender, EventArgs e)
        {
            if (ready)
            {
                ready = false;
                trkHistMin.Value = (int)THistMin.Value;
                process.HistMin = (float)THistMin.Value / 65535;
                if (ImagePropChanged != null) ImagePropChanged(this, new EventArgs());
                ready = true;
            }
        }

        private void trkHistMax_MouseUp(object sender, MouseEventArgs e)
        {
            if (ready)
            {
                ready = false;
                THistMax.Value = trkHistMax.Value;
                process.HistMax = (float)THistMax.Value / 65535;
                if (ImagePropChanged != null) ImagePropChanged(this, new EventArgs());
                ready = true;
            }
        }

        private void THistMax_ValueChanged(object sender, EventArgs e)
        {
            if (ready)
            {
                ready = false;
                trkHistMax.Value = (int)THistMax.Value;
                process.HistMax = (float)THistMax.Value / 65535;
                if (ImagePropChanged != null) ImagePropChanged(this, new EventArgs());
                ready = true;
            }
        }

        /// <summary>
        /// The track bar runs from 0 to 5000 thousandths, so 1500 becomes a gamma of 1.5.
        /// </summary>
        private void trkGamma_MouseUp(object sender, MouseEventArgs e)
        {
            if (ready)
            {
                ready = false;
                TGamma.Value = (decimal)trkGamma.Value / 1000;
                process.Gamma = (float)TGamma.Value;
                if (ImagePropChanged != null) ImagePropChanged(this, new EventArgs());
                ready = true;
            }
        }

        private void TGamma_ValueChanged(object sender, EventArgs e)
        {
            if (ready)
            {
                ready = false;
                trkGamma.Value = (int)(TGamma.Value * 1000);
                process.Gamma = (float)TGamma.Value;
                if (ImagePropChanged != null) ImagePropChanged(this, new EventArgs());
                ready = true;
            }
        }

        /// <summary>
        /// The track bar is in hundredths from 0 to 1000, so 250 becomes 2.5.
        /// </summary>
        private void trkLog_MouseUp(object sender, MouseEventArgs e)
        {
            if (ready)
            {
                ready = false;
                TLog.Value = (decimal)trkLog.Value / 100;
                process.Log = (float)TLog.Value;
                if (ImagePropChanged != null) ImagePropChanged(this, new EventArgs());
                ready = true;
            }
        }

        private void TLog_ValueChanged(object sender, EventArgs e)
        {
            if (ready)
            {
                ready = false;
                trkLog.Value = (int)(TLog.Value * 100);
                process.Log = (float)TLog.Value;
                if (ImagePropChanged != null) ImagePropChanged(this, new EventArgs());
                ready = true;
            }
        }

        /// <summary>
        /// The track bar is in tenths from -1000 to 1000, so -250 becomes -25.
        /// </summary>
        private void trkContrast_MouseUp(object sender, MouseEventArgs e)
        {
            if (ready)
            {
                ready = false;
                TContrast.Value = (decimal)trkContrast.Value / 10;
                process.Contrast = (float)TContrast.Value;
                if (ImagePropChanged != null) ImagePropChanged(this, new EventArgs());
                ready = true;
            }
        }

        private void TContrast_ValueChanged(object sender, EventArgs e)
        {
            if (ready)
            {
                ready = false;
                trkContrast.Value = (int)(TContrast.Value * 10);
                process.Contrast = (float)TContrast.Value;
                if (ImagePropChanged != null) ImagePropChanged(this, new EventArgs());
                ready = true;
            }
        }

        /// <summary>
        /// The track bar is in hundredths from 0 to 500, so 120 becomes 1.2.
        /// </summary>
        private void trkBlur_MouseUp(object sender, MouseEventArgs e)
        {
            if (ready)
            {
                ready = false;
                TBlur.Value = (decimal)trkBlur.Value / 100;
                process.Blur = (float)TBlur.Value;
                if (ImagePropChanged != null) ImagePropChanged(this, new EventArgs());
                ready = true;
            }
        }

        private void TBlur_ValueChanged(object sender, EventArgs e)
        {
            if (ready)
            {
                ready = false;
                trkBlur.Value = (int)(TBlur.Value * 100);
                process.Blur = (float)TBlur.Value;
                if (ImagePropChanged != null) ImagePropChanged(this, new EventArgs());
                ready = true;
            }
        }

        /// <summary>
        /// Not gated by ready, so it also runs when Process or Reset changes the box.
        /// </summary>
        private void chkPoisson_CheckedChanged(object sender, EventArgs e)
        {
            SetValues();
        }
        #endregion

        /// <summary>
        /// Copies both the hot-pixel flag and the auto-histogram method from the controls, then
        /// notifies listeners.
        /// </summary>
        private void SetValues()
        {
            process.autoHistMethod = chkAHLineal.Checked ? ImageProcess.eAutoHistMetod.lineal : ImageProcess.eAutoHistMetod.stdev;
            process.Poisson = chkPoisson.Checked;
            if (ImagePropChanged != null) ImagePropChanged(this, new EventArgs());
        }

        /// <summary>
        /// Sets the histogram limits from the image statistics in process and does nothing when
        /// process.Max is negative. Lineal uses Min and Max directly. Stdev uses Mean + 10·StdDev
        /// and Mean − StdDev. For example, Mean 0.2 and StdDev 0.01 give about 19660 and 12451. It
        /// runs whether or not chkAuto is checked.
        /// </summary>
        private void AutoHist()
        {
            if (process.Max >= 0)
            {
                process.autoHistMethod = chkAHLineal.Checked ? ImageProcess.eAutoHistMetod.lineal : ImageProcess.eAutoHistMetod.stdev;
                ready = false;
                Int32 histmax = (int)(process.Max * 65535);
                if (process.autoHistMethod == ImageProcess.eAutoHistMetod.stdev) histmax = (int)((process.Mean + (process.StdDev * 10f)) * 65535);
                // Clamping keeps the result inside the 0..65535 range of the track bars and
                // spinners, which would otherwise throw.
                histmax = Math.Max(0, Math.Min(65535, histmax));
                Int32 histmin = (int)(process.Min * 65535);
                if (process.autoHistMethod == ImageProcess.eAutoHistMetod.stdev) histmin = (int)((process.Mean - process.StdDev) * 65535);
                histmin = Math.Max(0, Math.Min(65535, histmin));
                // process is written first. The controls are then set while ready is false, so
                // their handlers do not write the same values again.
                process.HistMax = (float)histmax / 65535f;
                THistMax.Value = trkHistMax.Value = histmax;
                process.HistMin = (float)histmin / 65535f;
                THistMin.Value = trkHistMin.Value = histmin;
                if (ImagePropChanged != null) ImagePropChanged(this, new EventArgs());
                ready = true;
            }
        }

        private void cmdReset_Click_1(object sender, EventArgs e)
        {
            Reset();
        }

        /// <summary>
        /// Turning processing off disables the whole settings group. This handler does not raise
        /// ImagePropChanged.
        /// </summary>
        private void chkActive_CheckedChanged(object sender, EventArgs e)
        {
            process.Active = gProc.Enabled = chkActive.Checked;
        }

        /// <summary>
        /// While auto-stretch is on, the manual histogram controls are locked. AutoHist still runs
        /// once when the box is unchecked. AutoHist sets ready itself, so it is set again here in
        /// case AutoHist returned early.
        /// </summary>
        private void cmdAutoHist_Click(object sender, EventArgs e)
        {
            ready = false;
            process.AutoStretch = chkAuto.Checked;
            THistMin.Enabled = THistMax.Enabled = trkHistMin.Enabled = trkHistMax.Enabled = !chkAuto.Checked;
            AutoHist();
            ready = true;
        }

        /// <summary>
        /// Switching the method changes both radio buttons, so AutoHist runs twice for one click.
        /// </summary>
        private void chkAHStv_CheckedChanged(object sender, EventArgs e)
        {
            AutoHist();
        }

        private void chkAHLineal_CheckedChanged(object sender, EventArgs e)
        {
            AutoHist();
        }

        /// <summary>
        /// ready is set while resetting, so each change goes through its control's handler, which
        /// syncs the track bar, writes process and raises ImagePropChanged when the value changes.
        /// </summary>
        private void Reset()
        {
            ready = true;
            // This raises chkActive_CheckedChanged, which re-enables the group and sets
            // process.Active.
            chkActive.Checked = true;
            // Each assignment goes through its ValueChanged handler. chkAuto and the
            // auto-histogram method are left as they are.
            THistMin.Value = 0;
            THistMax.Value = 65535;
            TGamma.Value = 1;
            TLog.Value = 0;
            TContrast.Value = 0;
            TBlur.Value = 0;
            // Through chkPoisson_CheckedChanged this also writes the current auto-histogram method
            // into process.
            chkPoisson.Checked = false;
        }

    }
}
