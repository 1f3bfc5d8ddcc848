/*
 * A black status panel that shows a guider's drift in pixels and arcseconds, RMS, elapsed time,
 * hour angle, FWHM, SNR, centroid, camera angle and correction count, with a traffic-light image
 * and four direction pulse lights. The caller assigns status and then calls UpdateStats, which
 * fills every value label and then calls SetSemaphore and SetPulse to pick images. The images come
 * from bitmaps loaded once in the constructor and shared by those setters. Double-clicking any RMS
 * label raises Command with ResetRMS.
 */
using RENLALIO.Devices;
using EQAlign;
using RENLALIONetworking;
using System.Drawing;
using System;
using System.Windows.Forms;
using System.Reflection;


namespace RENLALIO.Controls
{
    /// <summary>
    /// The drift panel to monitor the modes of the guider
    /// </summary>
    public partial class UCDriftPanel : UserControl
    {
        public UCDriftPanel()
        {
            InitializeComponent();

            // The bitmaps are read from resources embedded in the executing assembly, so these
            // names must match the manifest resource names exactly.
            Assembly a = System.Reflection.Assembly.GetExecutingAssembly();
            bSemR = new Bitmap(a.GetManifestResourceStream("EQAlign.Resources.SemRedOn.gif"));
            bSemY = new Bitmap(a.GetManifestResourceStream("EQAlign.Resources.SemYellowOn.gif"));
            bSemG = new Bitmap(a.GetManifestResourceStream("EQAlign.Resources.SemGreenOn.gif"));
            bSemOff = new Bitmap(a.GetManifestResourceStream("EQAlign.Resources.SemOff.gif"));
            bGuideOn = new Bitmap(a.GetManifestResourceStream("EQAlign.Resources.bullet_star.png"));
            bGuideOff = new Bitmap(a.GetManifestResourceStream("EQAlign.Resources.bullet_gray.png"));
        }

        /// <summary>
        /// Variable with the current status of the guider
        /// </summary>
        public RENLALIOCurrentStatus status
        {
            get;
            set;
        }

        /// <summary>
        /// Calls when the guider was allready reseted
        /// </summary>
        public void Reset()
        {
            // Only the drift, time, hour angle, FWHM, centroid and correction labels are cleared;
            // RMS, SNR, camera angle and the images keep their last values.
            ldT.Text = "00m00s";
            ldX.Text = "0.0px";
            ldY.Text = "0.0px";
            ldAR.Text = "00.00";
            ldDC.Text = "00.00";
            lAH.Text = "00h00m00s";
            lFWHM.Text = "00.00";
            lCentroid.Text = "(000.00, 000.00)";
            lCorrection.Text = "0";
        }
        /// <summary>
        /// Set the language UI
        /// </summary>
        /// <param name="messages">The global language messages</param>
        public void SetUILanguage(MessageServer messages)
        {
            // Each caption is the looked-up message plus a colon; the RMS and SNR captions are not
            // localised here.
            lbHA.Text = messages.getString("_inf_HA") + ":";
            lbCentroid.Text = messages.getString("_inf_Centroid") + ":";
            lbCameraAngle.Text = messages.getString("_inf_CameraAngle") + ":";
            lbCorrection.Text = messages.getString("_inf_Correction") + ":";
            lbldAR.Text = messages.getString("DatadAR") + ":";
            lbldDC.Text = messages.getString("DatadDC") + ":";
            lbldX.Text = messages.getString("DatadX") + ":";
            lbldY.Text = messages.getString("DatadY") + ":";
            lbldT.Text = messages.getString("DatadT") + ":";
            lblFWHM.Text = messages.getString("DataFWHM") + ":";
        }

        /// <summary>
        /// Removes the guide pulses indicators
        /// </summary>
        public void ResetPulses()
        {
            picNorth.Image = bGuideOff;
            picSouth.Image = bGuideOff;
            picEast.Image = bGuideOff;
            picWest.Image = bGuideOff;
        }

        /// <summary>
        /// Update the status information
        /// </summary>
        public void UpdateStats()
        {
            // Reads status, which must be assigned before this is called; index 0 feeds the X/AR
            // column and index 1 the Y/Dec column.
            ldX.Text = status.deltaPix[0].ToString("F") + "px";
            ldY.Text = status.deltaPix[1].ToString("F") + "px";
            ldAR.Text = status.deltaArcSec[0].ToString("F");
            ldDC.Text = status.deltaArcSec[1].ToString("F");
            lRMSAR.Text = status.RMS[0].ToString("F1") + "\"";
            lRMSDC.Text = status.RMS[1].ToString("F1") + "\"";
            // Elapsed time is shown without hours, so whole hours fold into the minutes, as in 1.5
            // giving "90m00s".
            ldT.Text = HourToString(status.DeltaTime, false, true, true, 0, "h", "m", "s");
            lAH.Text = HourToString(status.HourAngle, true, true, true, 0, "h", "m", "s");
            lFWHM.Text = status.FWHM.ToString("F2");
            lSNR.Text = status.SNR.ToString("F2");
            lCentroid.Text = "(" + status.Centroid[0].ToString("F") + ", " + status.Centroid[1].ToString("F") + ")";
            lCameraAngle.Text = status.CameraAngle.ToString("F");
            // Shows the whole correction and how many whole MaxCorrection steps it spans, as in
            // 2500 and 1000 giving "2500 = 2 iter".
            lCorrection.Text = ((int)status.Correction).ToString() + " = " + ((int)Math.Abs(status.Correction / status.MaxCorrection)).ToString() + " iter";
            SetSemaphore();
            SetPulse();
        }

        /// <summary>
        /// Update the red, yellow, green indicator lights
        /// </summary>
        public void SetSemaphore()
        {
            // A value outside the four listed cases leaves the previous image in place.
            switch (status.Semaphore)
            {
                case eStatSem.None: imgSem.Image = bSemOff; break;
                case eStatSem.Red: imgSem.Image = bSemR; break;
                case eStatSem.Yellow: imgSem.Image = bSemY; break;
                case eStatSem.Green: imgSem.Image = bSemG; break;
            }
        }

        /// <summary>
        /// Update the values of the guide pulse indicators
        /// </summary>
        public void SetPulse()
        {
            // All four lights are cleared first, so a pulse from the last update does not stay
            // lit; a value not listed below leaves them all off.
            ResetPulses();

            switch (status.Pulse)
            {
                case ePulse.North: picNorth.Image = bGuideOn; break;
                case ePulse.South: picSouth.Image = bGuideOn; break;
                case ePulse.East: picEast.Image = bGuideOn; break;
                case ePulse.West: picWest.Image = bGuideOn; break;
                // Diagonal pulses light both of the lights they combine.
                case ePulse.NorthEast: picNorth.Image = bGuideOn; picEast.Image = bGuideOn; break;
                case ePulse.NorthWest: picNorth.Image = bGuideOn; picWest.Image = bGuideOn; break;
                case ePulse.SouthEast: picSouth.Image = bGuideOn; picEast.Image = bGuideOn; break;
                case ePulse.SouthWest: picSouth.Image = bGuideOn; picWest.Image = bGuideOn; break;
            }
        }

        /// <summary>
        /// Converts a time in hours into a string
        /// </summary>
        static string HourToString(double t, bool ShowHours, bool ShowMinutes, bool ShowSeconds, int SecondPresition, string HDelim, string MDelim, string SDelim)
        {
            System.Globalization.NumberFormatInfo nf = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
            // Works on the absolute value, so the sign is dropped: -2.25 with hours shown becomes
            // "02h15m00s".
            int H = (int)Math.Abs(t);
            double M = (Math.Abs(t) - H) * 60;
            double S = (M - (int)M) * 60;
            M = (int)M;
            int MLEN = 2, SLEN = 2;

            if (!ShowHours)
            {
                // With hours hidden, whole hours move into the minutes and MLEN grows to the digit
                // count, so 90 minutes is not cut to two characters by the Substring below.
                M += H * 60;
                H = 0;
                MLEN = M < 10 ? 2 : M.ToString().Length;
            }
            if (!ShowMinutes)
            {
                // With minutes hidden, the minutes are folded into the seconds instead.
                S += M * 60;
                M = 0;
                SLEN = ((int)S).ToString().Length;
            }
            string res = "";
            if (ShowHours)
            {
                res += string.Format("{0:00}{1}", H, HDelim);
                if (ShowMinutes) res += string.Format("{0:00}{1}", M, MDelim);
            }
            else if (ShowMinutes) res += ((M < 10 ? "0" : "") + M.ToString()).Substring(0, MLEN) + MDelim;
            // Seconds are zero-padded below 10 and formatted with en-US rules, so the decimal
            // separator is a point whatever the system culture; SecondPresition sets the number of
            // decimals.
            if (ShowSeconds) res += (S < 10 ? "0" : "") + S.ToString("F" + SecondPresition.ToString(), nf) + SDelim;

            return res;
        }

        private void lRMSX_DoubleClick(object sender, EventArgs e)
        {
            // The null check skips the raise when nothing has subscribed; the command carries no
            // argument.
            if (Command != null) Command(this, renlalioCommand.ResetRMS, null);
        }


    }
}
