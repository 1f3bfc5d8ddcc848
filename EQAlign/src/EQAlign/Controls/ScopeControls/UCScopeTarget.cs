/*
 * Lets the user type a target's right ascension (hours, minutes, seconds) and declination
 * (degrees, arcminutes, arcseconds) into six spin boxes, and keeps one shared EquatorialCoords in
 * step with them. Editing any field recomputes that coordinate and raises UserTargetChanged, while
 * the Target setter pushes coordinates back into the fields through Dec2Sexa. The four buttons
 * only raise Command with Sync, Goto, GetScopeCoord or Halt, and the host handles the action.
 */
using RENLALIO.Astronomy;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EQAlign.Controls.ScopeControls
{
    public partial class UCScopeTarget : UserControl
    {
        /// <summary>
        /// Raised with the shared target after each edit; exceptions from the call, including when
        /// no handler is attached, are caught and ignored.
        /// </summary>
        public event TargetChanged UserTargetChanged;
        /// <summary>
        /// One instance for the control's lifetime; the Target getter returns this same object, so
        /// later edits change what callers already hold.
        /// </summary>
        private EquatorialCoords target;
        public event RENLALIOCommand Command;
        /// <summary>
        /// CalcDC and CalcAR do nothing while this is true; the Target setter leaves it false.
        /// </summary>
        private bool StarCoordChanging;

        public Image synkIcon { get; set; }
        public Image getCoordIcon { get; set; }
        public Image gotoIcon { get; set; }
        public Image haltIcon { get; set; }

        public UCScopeTarget()
        {
            InitializeComponent();
            target = new EquatorialCoords();
        }

        public void SetUILanguage(MessageServer messages)
        {
            lAR.Text = messages.getString("AR");
            lDC.Text = messages.getString("DC");
            gotoButton.Text =  messages.getString("_mw_gotoButton");
            abortSlewButton.Text = messages.getString("Halt");
            getTargetButton.Text = messages.getString("ScopeCoord");
            syncButton.Text = messages.getString("Sync");
        }

        /// <summary>
        /// overcolor becomes the mouse-over background of the flat buttons.
        /// </summary>
        public void SetColors(Color forecolor, Color backcolor, Color overcolor)
        {
            lAR.ForeColor = lDC.ForeColor = lH.ForeColor = lG.ForeColor = lM.ForeColor = lmm.ForeColor = ls.ForeColor = lss.ForeColor = forecolor;
            getTargetButton.ForeColor = syncButton.ForeColor = gotoButton.ForeColor = abortSlewButton.ForeColor = forecolor;
            getTargetButton.FlatAppearance.MouseOverBackColor = syncButton.FlatAppearance.MouseOverBackColor = gotoButton.FlatAppearance.MouseOverBackColor = abortSlewButton.FlatAppearance.MouseOverBackColor = overcolor;
        }

        /// <summary>
        /// Splits a decimal value into whole part, minutes and rounded seconds. Example: 10.5125
        /// gives h=10, ff=30.75, m=30, s=45. Carries roll upward: 5.99999 gives s=60, so s=0 and
        /// m=60, so m=0 and h=6. For negative input the cast truncates toward zero (-12.5 gives
        /// h=-12, m=30) and a carry lowers h. h equal to max wraps to 0.
        /// </summary>
        private void Dec2Sexa(double dec, ref int h, ref int m, ref int s, int max)
        {
            h = (int)dec;
            double ff = Math.Abs((dec - h) * 60.0);
            m = (int)ff;
            s = (int)Math.Round((ff - m) * 60, 0);
            if (s == 60) { s = 0; m++; }
            if (m == 60) { m = 0; if (dec < 0) h--; else h++; }
            if (h == max) h = 0;
        }

        public EquatorialCoords Target
        {
            get
            {
                // Rebuilt from the spin boxes on every read, so the fields, not the stored value,
                // are the source of truth.
                target.RightAscension = (double)ARh.Value + (double)ARm.Value / 60.0 + (double)ARs.Value / 3600.0;
                // Only the degree box carries the sign; the magnitude is built from its absolute
                // value.
                double dec = (double)Math.Abs(DCg.Value) + (double)DCm.Value / 60.0 + (double)DCs.Value / 3600.0;
                if (DCg.Value < 0) dec = -dec;
                target.Declination = dec;
                return target;
            }
            set
            {
                target.RightAscension = value.RightAscension;
                target.Declination = value.Declination;
                int h = 0, m = 0, s = 0;
                // int.MaxValue keeps declination degrees from wrapping; right ascension wraps 24h
                // to 0.
                Dec2Sexa(target.Declination, ref h, ref m, ref s, int.MaxValue);
                // Each assignment raises ValueChanged, so CalcDC or CalcAR run and rewrite target
                // from the fields as they stand at that moment.
                DCg.Value = h;
                DCm.Value = m;
                DCs.Value = s;
                Dec2Sexa(target.RightAscension, ref h, ref m, ref s, 24);
                ARh.Value = h;
                ARm.Value = m;
                ARs.Value = s;
                StarCoordChanging = false;
            }
        }

        private void DCg_ValueChanged(object sender, EventArgs e)
        { CalcDC(); }

        private void DCm_ValueChanged(object sender, EventArgs e)
        { CalcDC(); }

        private void DCs_ValueChanged(object sender, EventArgs e)
        { CalcDC(); }

        /// <summary>
        /// Example: DCg=-5, DCm=30, DCs=0 gives 5.5, then -5.5.
        /// </summary>
        private void CalcDC()
        {
            if (!StarCoordChanging)
            {
                double dec = Math.Abs((double)DCg.Value) + (double)DCm.Value / 60.0 + (double)DCs.Value / 3600.0;
                if (DCg.Value < 0) dec = -dec;
                target.Declination = dec;
                try { this.UserTargetChanged(target); }
                catch { }
            }
        }

        private void DCg_KeyUp(object sender, KeyEventArgs e)
        {
            // Once two digits, or a minus and two digits, are typed, focus jumps to the minutes
            // box if the value is within ±90. && binds tighter than ||, which gives the intended
            // grouping.
            if (DCg.Text.Length == 2 && DCg.Text.Substring(0, 1) != "-" || (DCg.Text.Length == 3 && DCg.Text.Substring(0, 1) == "-"))
                if (DCg.Value >= -90 && DCg.Value <= 90) DCm.Focus();
                else DCg.Focus();
            CalcDC();
        }

        private void DCm_KeyUp(object sender, KeyEventArgs e)
        {
            // Two digits in range move focus to the seconds box.
            if (DCm.Text.Length == 2)
                if (DCm.Value >= 0 && DCm.Value < 60) DCs.Focus();
                else DCm.Focus();
            CalcDC();
        }

        private void DCs_KeyUp(object sender, KeyEventArgs e)
        { CalcDC(); }

        /// <summary>
        /// Selecting the shown digits on entry lets typing replace them.
        /// </summary>
        private void DCg_Enter(object sender, EventArgs e)
        { DCg.Select(0, DCg.Value.ToString().Length); }

        private void DCm_Enter(object sender, EventArgs e)
        { DCm.Select(0, DCm.Value.ToString().Length); }

        private void DCs_Enter(object sender, EventArgs e)
        { DCs.Select(0, DCs.Value.ToString().Length); }

        private void ARh_ValueChanged(object sender, EventArgs e)
        { CalcAR(); }

        private void ARm_ValueChanged(object sender, EventArgs e)
        { CalcAR(); }

        private void ARs_ValueChanged(object sender, EventArgs e)
        { CalcAR(); }

        /// <summary>
        /// Example: 5h 30m 36s gives 5 + 0.5 + 0.01 = 5.51 hours.
        /// </summary>
        private void CalcAR()
        {
            if (!StarCoordChanging)
            {
                target.RightAscension = (double)ARh.Value + (double)ARm.Value / 60.0 + (double)ARs.Value / 3600.0;
                try { this.UserTargetChanged(target); }
                catch { }
            }
        }

        private void ARh_KeyUp(object sender, KeyEventArgs e)
        {
            if (ARh.Text.Length == 2)
                if (ARh.Value >= 0 && ARh.Value <= 23) ARm.Focus();
                else ARh.Focus();
            CalcAR();
        }

        private void ARm_KeyUp(object sender, KeyEventArgs e)
        {
            if (ARm.Text.Length == 2)
                if (ARm.Value >= 0 && ARm.Value < 60) ARs.Focus();
                else ARm.Focus();
            CalcAR();
        }

        private void ARs_KeyUp(object sender, KeyEventArgs e)
        {
            // A full seconds entry moves on to the declination degrees, chaining the fields in
            // reading order.
            if (ARs.Text.Length == 2)
                if (ARs.Value >= 0 && ARs.Value < 60) DCg.Focus();
                else ARs.Focus();
            CalcAR();
        }

        private void ARh_Enter(object sender, EventArgs e)
        { ARh.Select(0, ARh.Value.ToString().Length); }

        private void ARm_Enter(object sender, EventArgs e)
        { ARm.Select(0, ARm.Value.ToString().Length); }

        private void ARs_Enter(object sender, EventArgs e)
        { ARs.Select(0, ARs.Value.ToString().Length); }

        private void syncButton_Click(object sender, EventArgs e)
        {
            // Raised only when someone subscribes; no argument is passed.
            if (Command != null) Command(this, EQAlign.renlalioCommand.Sync, null);
        }

        private void gotoButton_Click(object sender, EventArgs e)
        {
            if (Command != null) Command(this, EQAlign.renlalioCommand.Goto, null);
        }

        private void getTargetButton_Click(object sender, EventArgs e)
        {
            if (Command != null) Command(this, EQAlign.renlalioCommand.GetScopeCoord, null);
        }

        private void abortSlewButton_Click(object sender, EventArgs e)
        {
            if (Command != null) Command(this, EQAlign.renlalioCommand.Halt, null);
        }

        /// <summary>
        /// Replaces the image-list icons with the images held in the four properties; call after
        /// setting them.
        /// </summary>
        public void RefreshIcons()
        {
            syncButton.Image = synkIcon;
            getTargetButton.Image = getCoordIcon;
            gotoButton.Image = gotoIcon;
            abortSlewButton.Image = haltIcon;
        }
    }
}
