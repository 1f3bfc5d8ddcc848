using System;
using System.Globalization;

namespace RENLALIO.Astronomy
{
    /// <summary>
    /// Convert a hours double to string
    /// </summary>
    public static class Hours
    {
        /// <summary>
        /// Convert a double time to a string (hours), default internatioanl format
        /// </summary>
        /// <param name="t">Hours value to convert (double)</param>
        /// <returns>String</returns>
        public static string ToString(double t)
        {
            return ToString(t, true, true, true, 0, "h", "m", "s");
        }

        /// <summary>
        /// Convert a double time to a string (hours), default internatioanl format
        /// </summary>
        /// <param name="t">Hours value to convert (double)</param>
        /// <param name="SecondPresition">Seconds presition</param>
        /// <returns>String</returns>
        public static string ToString(double t, int SecondPresition)
        {
            return ToString(t, true, true, true, SecondPresition, "h", "m", "s");
        }

        /// <summary>
        /// Convert a double time to a string (hours), default internatioanl format
        /// </summary>
        /// <param name="t">Hours value to convert (double)</param>
        /// <returns>String</returns>
        public static string ToString(double t, bool ShowHours, bool ShowMinutes, bool ShowSeconds)
        {
            return ToString(t, ShowHours, ShowMinutes, ShowSeconds, 0, "h", "m", "s");

        }
        public static string ToString(double t, string HDelim, string MDelim, string SDelim)
        {
            return ToString(t, true, true, true, 0, HDelim, MDelim, SDelim);
        }

        public static string ToString(double t, int SecondPresition, string HDelim, string MDelim, string SDelim)
        {
            return ToString(t, true, true, true, SecondPresition, HDelim, MDelim, SDelim);
        }

        /// <summary>
        /// Convert a double time to a string (hours).
        /// </summary>
        /// <param name="t">Hours value to convert (double)</param>
        /// <param name="ShowHours">Show hours in format</param>
        /// <param name="ShowMinutes">Show minutes in format</param>
        /// <param name="ShowSeconds">Show seconds in format</param>
        /// <param name="SecondPresition">Seconds presition</param>
        /// <param name="HDelim">Hours end delimiter</param>
        /// <param name="MDelim">Minutes end delimiter</param>
        /// <param name="SDelim">seconds end delimiter</param>
        /// <returns>String</returns>
        public static string ToString(double t, bool ShowHours, bool ShowMinutes, bool ShowSeconds, int SecondPresition, string HDelim, string MDelim, string SDelim)
        {
            CultureInfo CInfo = new CultureInfo("en-US", false);
            System.Globalization.NumberFormatInfo nfi = CInfo.NumberFormat;
            // As in Grades, the parts come from the absolute value and a negative time loses its
            // sign in the text.
            int hours = (int)System.Math.Abs(t);
            double minutes = (System.Math.Abs(t) - hours) * 60;
            double seconds = System.Math.Round((minutes - (int)minutes) * 60, System.Math.Min(SecondPresition, 15), MidpointRounding.AwayFromZero); ;
            minutes = (int)minutes;
            if (seconds >= 60) { seconds -= 60; minutes++; }
            if (minutes >= 60) { minutes -= 60; hours++; }
            int HMStrLen = 2;
            int MStrLen = 2;

            if (!ShowHours)
            {
                // Without the hours field its time moves into minutes, so 2.5 hours shows 150
                // minutes; HMStrLen grows so those digits are kept.
                minutes += hours * 60;
                hours = 0;
                HMStrLen = (minutes < 10) ? 2 : minutes.ToString().Length;
            }
            if (!ShowMinutes)
            {
                // Without the minutes field its value moves into seconds, including hours already
                // moved into minutes.
                seconds += minutes * 60;
                minutes = 0;
                MStrLen = ((int)seconds).ToString().Length;
            }

            string str = "";
            // Hours of 100 or more are cut to their first two digits by Substring(0, 2).
            if (ShowHours) str += (((hours < 10) ? "0" : "") + hours.ToString()).Substring(0, 2) + HDelim;
            // Substring uses HMStrLen, which stays 2 when hours are shown, because minutes then
            // stay below 60.
            if (ShowMinutes) str += (((minutes < 10) ? "0" : "") + minutes.ToString()).Substring(0, HMStrLen) + MDelim;
            // Invariant dot separator via en-US; seconds are already rounded, with any 60 carried.
            if (ShowSeconds) str += ((seconds < 10) ? "0" : "") + seconds.ToString("F"+SecondPresition.ToString(), nfi) + SDelim;
            return str;
        }
        /// <summary>
        /// Convert a string (hours) with hours, minutes, seconds format to a double (hours)
        /// </summary>
        /// <param name="str">String</param>
        /// <returns>double</returns>
        public static double Value(string str)
        {
            CultureInfo CInfo = new CultureInfo("en-US", false);
            System.Globalization.NumberFormatInfo nfi = CInfo.NumberFormat;
            double u;
            // Expects hours at 0..1, minutes at 3..4 and seconds from 6 on, with no sign handled;
            // shorter strings throw.
            u = double.Parse(str.Substring(0, 2));
            u += double.Parse(str.Substring(3, 2)) / 60;
            str = str.Substring(6);

            // Accepts a current culture currency decimal separator by turning it into the dot that
            // the en-US parse expects.
            str = str.Replace(System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator, ".").Trim();

            u += double.Parse(str, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent, nfi) / 3600;
            return u;
        }
    }
}
