/*
 * Holds one snapshot of guiding status values and converts it to and from a small XML text. ToXml
 * writes each numeric value into a fixed <status> element with en-US formatting, and FromXml reads
 * the same element names back into an existing instance, so a status built on one side can be
 * rebuilt on the other. Two-element arrays hold x at index 0 and y at index 1. Semaphore and Pulse
 * are not part of the XML.
 */
using System;
using System.Linq;
using System.Xml;
using System.Globalization;

namespace RENLALIONetworking
{
    public class RENLALIOCurrentStatus
    {
        private static System.Globalization.NumberFormatInfo nf = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
        /// <summary>
        /// Both ToXml and FromXml format and parse through this en-US culture, so decimals always
        /// use a period: 1.5 is written as 1.5 even on a machine whose own culture writes 1,5, and
        /// it reads back the same.
        /// </summary>
        private static System.IFormatProvider culture = new System.Globalization.CultureInfo("en-US", true);

        public eStatSem Semaphore;
        public ePulse Pulse;

        public double DeltaTime { get; set; }
        /// <summary>
        /// Index 0 is x and index 1 is y, as with the other array properties; ToXml and FromXml
        /// index both slots, so any array assigned here needs at least two elements.
        /// </summary>
        public double[] Centroid { get; set; }
        public double FWHM { get; set; }
        public double SNR { get; set; }
        public double HourAngle { get; set; }
        public double[] deltaPix { get; set; }
        public double[] deltaArcSec { get; set; }
        public double[] RMS { get; set; }
        public double CameraAngle { get; set; }
        public double Correction { get; set; }
        public double MaxCorrection { get; set; }

        /// <summary>
        /// Allocates every array with two zeroed slots so FromXml can write into them in place and
        /// ToXml can read them before any data arrives.
        /// </summary>
        public RENLALIOCurrentStatus()
        {
            DeltaTime = 0;
            Centroid = new double[2];
            FWHM = 0;
            SNR = 0;
            HourAngle = 0;
            deltaPix = new double[2];
            deltaArcSec = new double[2];
            RMS = new double[2];
            CameraAngle = 0;
            Correction = 0;
            MaxCorrection = 0;
            Semaphore = eStatSem.None;
            Pulse = ePulse.None;
        }

        /// <summary>
        /// Builds the text by plain concatenation in a fixed order, and values are not escaped,
        /// which holds because only numbers are written. Correction goes out under the
        /// &lt;error&gt; tag, and Semaphore and Pulse are left out.
        /// </summary>
        public string ToXml()
        {
            string xml = "<status>";
            xml += string.Format(culture, "<dt>{0}</dt>", DeltaTime);
            xml += string.Format(culture, "<centroid><x>{0}</x><y>{1}</y></centroid>", Centroid[0], Centroid[1]);
            xml += string.Format(culture, "<fwhm>{0}</fwhm>", FWHM);
            xml += string.Format(culture, "<snr>{0}</snr>", SNR);
            xml += string.Format(culture, "<ah>{0}</ah>", HourAngle);
            xml += string.Format(culture, "<deltapix><x>{0}</x><y>{1}</y></deltapix>", deltaPix[0], deltaPix[1]);
            xml += string.Format(culture, "<deltaarcsec><x>{0}</x><y>{1}</y></deltaarcsec>", deltaArcSec[0], deltaArcSec[1]);
            xml += string.Format(culture, "<rms><x>{0}</x><y>{1}</y></rms>", RMS[0], RMS[1]);
            xml += string.Format(culture, "<camangle>{0}</camangle>", CameraAngle);
            xml += string.Format(culture, "<error>{0}</error>", Correction);
            xml += string.Format(culture, "<maxcorrection>{0}</maxcorrection>", MaxCorrection);
            xml += "</status>";
            return xml;
        }

        /// <summary>
        /// Updates this instance from text made by ToXml and reports success; it fills fields in
        /// place rather than resetting them, so any element absent from the text keeps its current
        /// value.
        /// </summary>
        public bool FromXml(string xml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, the parser does not fetch external resources such as DTDs or
                // entities referred to by the text.
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                // If the root is not <status>, node is null, the foreach below throws, and the
                // catch turns that into false.
                XmlNode node = doc.SelectSingleNode("/status");

                double d;

                foreach (XmlNode n in node)
                {
                    // Top-level names are matched case-insensitively, so <DT> also sets DeltaTime,
                    // but the x and y child names below are matched exactly; unknown elements are
                    // skipped.
                    switch (n.Name.ToLower())
                    {
                        case "dt":
                            // NumberStyles.Any also accepts thousands separators, signs, exponents
                            // and a currency symbol, so "1,234.5" reads as 1234.5; text that still
                            // fails leaves the field unchanged instead of failing the call.
                            if (double.TryParse(n.InnerText, System.Globalization.NumberStyles.Any, culture, out d))
                                DeltaTime = d;
                            break;

                        case "centroid":
                            // Each axis is set on its own, so a <centroid> holding only <x>
                            // changes Centroid[0] and keeps the old y.
                            foreach (XmlNode c in n.ChildNodes)
                            {
                                if (c.Name == "x")
                                {
                                    if (double.TryParse(c.InnerText, System.Globalization.NumberStyles.Any, culture, out d))
                                        Centroid[0] = d;
                                }
                                else if (c.Name == "y")
                                {
                                    if (double.TryParse(c.InnerText, System.Globalization.NumberStyles.Any, culture, out d))
                                        Centroid[1] = d;
                                }
                            }
                            break;

                        case "fwhm":
                            if (double.TryParse(n.InnerText, System.Globalization.NumberStyles.Any, culture, out d))
                                FWHM = d;
                            break;

                        case "snr":
                            if (double.TryParse(n.InnerText, System.Globalization.NumberStyles.Any, culture, out d))
                                SNR = d;
                            break;

                        case "ah":
                            if (double.TryParse(n.InnerText, System.Globalization.NumberStyles.Any, culture, out d))
                                HourAngle = d;
                            break;

                        case "deltapix":
                            foreach (XmlNode c in n.ChildNodes)
                            {
                                if (c.Name == "x")
                                {
                                    if (double.TryParse(c.InnerText, System.Globalization.NumberStyles.Any, culture, out d))
                                        this.deltaPix[0] = d;
                                }
                                else if (c.Name == "y")
                                {
                                    if (double.TryParse(c.InnerText, System.Globalization.NumberStyles.Any, culture, out d))
                                        this.deltaPix[1] = d;
                                }
                            }
                            break;

                        case "deltaarcsec":
                            foreach (XmlNode c in n.ChildNodes)
                            {
                                if (c.Name == "x")
                                {
                                    if (double.TryParse(c.InnerText, System.Globalization.NumberStyles.Any, culture, out d))
                                        this.deltaArcSec[0] = d;
                                }
                                else if (c.Name == "y")
                                {
                                    if (double.TryParse(c.InnerText, System.Globalization.NumberStyles.Any, culture, out d))
                                        this.deltaArcSec[1] = d;
                                }
                            }
                            break;

                        case "rms":
                            foreach (XmlNode c in n.ChildNodes)
                            {
                                if (c.Name == "x")
                                {
                                    if (double.TryParse(c.InnerText, System.Globalization.NumberStyles.Any, culture, out d))
                                        this.RMS[0] = d;
                                }
                                else if (c.Name == "y")
                                {
                                    if (double.TryParse(c.InnerText, System.Globalization.NumberStyles.Any, culture, out d))
                                        this.RMS[1] = d;
                                }
                            }
                            break;

                        case "camangle":
                            if (double.TryParse(n.InnerText, System.Globalization.NumberStyles.Any, culture, out d))
                                this.CameraAngle = d;
                            break;

                        // The <error> element maps back to Correction, matching the tag ToXml
                        // writes.
                        case "error":
                            if (double.TryParse(n.InnerText, System.Globalization.NumberStyles.Any, culture, out d))
                                Correction = d;
                            break;

                        case "maxcorrection":
                            if (double.TryParse(n.InnerText, System.Globalization.NumberStyles.Any, culture, out d))
                                MaxCorrection = d;
                            break;
                    }
                }
            }
            catch
            {
                return false;
            }
            // Returns true only when parsing completed; a failure partway returns false, and fields
            // set before the failure stay changed.
            return true;
        }
    }
}
