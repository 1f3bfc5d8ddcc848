using System;
using System.Globalization;

namespace RENLALIO.Astronomy
{
    /// <summary>
    /// Several methods to convert degrees to double and vicecersa
    /// </summary>
    public static class Grades
    {
        /// <summary>
        /// Convert a grades string in HH MM SS format to a double value
        /// </summary>
        /// <param name="HH">Grades (string)</param>
        /// <param name="MM">Minutes (string)</param>
        /// <param name="SS">Seconds (string)</param>
        /// <returns>Grades (double)</returns>
        public static double FromStrHHMMSS(string HH, string MM, string SS)
        {
            // Any part that is null, empty or not all digits counts as zero, so "12", "", "30"
            // yields 12.5 without an error.
            double Grades = 0;
            double Minutes = 0;
            double Seconds = 0;

            // IsNumeric accepts only digit characters, so a sign or decimal point makes that part
            // zero instead of being parsed.
            if (IsNumeric(HH)) Grades = double.Parse(HH);
            if (IsNumeric(MM)) Minutes = double.Parse(MM);
            if (IsNumeric(SS)) Seconds = double.Parse(SS);

            // Example: 12, 30, 36 gives 12 + 0.5 + 0.01 = 12.51 degrees.
            return Grades + Minutes / 60 + Seconds / 3600;
        }

        /// <summary>
        /// Convert a double to a string (grades) default internatioanl format
        /// </summary>
        /// <param name="angle">Grades value to convert (double)</param>
        /// <returns>String</returns>
        public static string ToString(double angle)
        {
            return ToString(angle, true, true, true, true, 0, "º", "'", "''");
        }

        /// <summary>
        /// Convert a double to a string (grades), default internatioanl format
        /// </summary>
        /// <param name="angle">Grades value to convert (double)</param>
        /// <param name="SecondsPresition">Seconds presition</param>
        /// <returns>String</returns>
        public static string ToString(double angle, int SecondsPresition)
        {
            return ToString(angle, true, true, true, true, SecondsPresition, "º", "'", "''");
        }

        /// <summary>
        /// Convert a double to a string (grades) default internatioanl format
        /// </summary>
        /// <param name="angle">Grades value to convert (double)</param>
        /// <returns>String</returns>
        public static string ToString(double angle, string DegDelim, string MinDelim, string SecDelim)
        {
            return ToString(angle, true, true, true, true, 0, DegDelim, MinDelim, SecDelim);

        }

        /// <summary>
        /// Convert a double to a string (grades), default internatioanl format
        /// </summary>
        /// <param name="angle">Grades value to convert (double)</param>
        /// <param name="ShowGrads">Show degrades in the format</param>
        /// <param name="ShowMinutes">Show minutes in the format</param>
        /// <param name="ShowSeconds">Show seconds in the format</param>
        /// <param name="ShowSign">Show signe in the format</param>
        /// <returns>String</returns>
        public static string ToString(double angle, bool ShowGrads, bool ShowMinutes, bool ShowSeconds, bool ShowSign)
        {
            return ToString(angle, ShowGrads, ShowMinutes, ShowSeconds, ShowSign, 0, "º", "'", "''");
        }

        /// <summary>
        /// Convert a double to a string (grades), default internatioanl format
        /// </summary>
        /// <param name="angle">Grades value to convert (double)</param>
        /// <param name="SecPresition">Seconds presition</param>
        /// <returns>String</returns>
        public static string ToString(double angle, int SecPresition, string DegDelim, string MinDelim, string SecDelim)
        {
            return ToString(angle, true, true, true, true, SecPresition, DegDelim, MinDelim, SecDelim);
        }

        /// <summary>
        /// Convert a double to a string (grades)
        /// </summary>
        /// <param name="angle">Grades value to convert (double)</param>
        /// <param name="ShowGrads">Show degrades in the format</param>
        /// <param name="ShowMinutes">Show minutes in the format</param>
        /// <param name="ShowSeconds">Show seconds in the format</param>
        /// <param name="ShowSign">Show signe in the format</param>
        /// <param name="SecPresition">Seconds presition</param>
        /// <param name="DegDelim">Delimiters between grades and minutes</param>
        /// <param name="MinDelim">Minutes and seconds delimiter</param>
        /// <param name="SecDelim">Seconds end delimiter</param>
        /// <returns>String</returns>
        public static string ToString(double angle, bool ShowGrads, bool ShowMinutes, bool ShowSeconds, bool ShowSign, int SecPresition, string DegDelim, string MinDelim, string SecDelim)
        {
            // The fixed en-US format makes the seconds always use a dot as decimal separator,
            // whatever the current culture.
            CultureInfo CInfo = new CultureInfo("en-US", false);
            System.Globalization.NumberFormatInfo nfi = CInfo.NumberFormat;
            // Work on the absolute value so the parts are never negative; the sign is written
            // separately below.
            int intgrades = (int)System.Math.Abs(angle);
            double Minutes = (System.Math.Abs(angle) - intgrades) * 60;
            // Seconds keeps its fraction, while Minutes is cut to a whole number on the next line.
            // Example: 10.51 gives 10, 30 and about 36.
            double Seconds = System.Math.Round((Minutes - (int)Minutes) * 60, System.Math.Min(SecPresition, 15), MidpointRounding.AwayFromZero); ;
            Minutes = (int)Minutes;
            if (Seconds >= 60) { Seconds -= 60; Minutes++; }
            if (Minutes >= 60) { Minutes -= 60; intgrades++; }

            string str = "";
            // A negative angle always gets "-"; ShowSign only controls the "+" on zero or positive
            // values.
            if (angle < 0) str = "-";
            else if (ShowSign) str = "+";

            // Degrees are padded to at least two digits, but values of 100 or more keep all their
            // digits.
            if (ShowGrads) str += ((intgrades < 10) ? "0" : "") + intgrades.ToString() +DegDelim;
            // Minutes are in 0..59, so the padded text is always two characters and Substring(0,
            // 2) cannot fail.
            if (ShowMinutes) str += (((Minutes < 10) ? "0" : "") + Minutes.ToString()).Substring(0, 2) + MinDelim;
            // Seconds are already rounded to the precision above, with any 60 carried into
            // minutes.
            if (ShowSeconds) str += ((Seconds < 10) ? "0" : "") + Seconds.ToString("F" + SecPresition.ToString(), nfi) + SecDelim;

            return str;
        }
        /// <summary>
        /// return true if string contains valid number.
        /// </summary>
        /// <param name="s">string to search in</param>
        /// <returns></returns>
        public static bool IsNumeric(string s)
        {
            // Empty or null text is not numeric; any non-digit character, including sign, dot or
            // space, makes the whole string fail.
            if (string.IsNullOrEmpty(s)) return false;
            bool valid = true;
            for (int i = 0; i < s.Length; i++) valid &= char.IsNumber(s, i);
            return valid;
        }

        /// <summary>
        /// Convert a string (grades) with deegree, minutes, seconds format to a double (grades)
        /// </summary>
        /// <param name="str">String</param>
        /// <returns>double</returns>
        public static double Value(string str)
        {
            CultureInfo CInfo = new CultureInfo("en-US", false);
            System.Globalization.NumberFormatInfo nfi = CInfo.NumberFormat;
            double u;
            double sign = 1;
            // Throws on an empty string; the sign is optional and only one leading character is
            // checked.
            if (str[0] == '+') str = str.Substring(1);
            else if (str[0] == '-')
            {
                sign = -1;
                str = str.Substring(1);
            }
            // Fixed layout: two digit degrees at 0..1, two digit minutes at 3..4 and seconds from
            // 6 on, so a one digit or three digit degree field misreads.
            u = double.Parse(str.Substring(0, 2));

            u += double.Parse(str.Substring(3, 2)) / 60;
            str = str.Substring(6);

            // Replaces the current culture's currency decimal separator with a dot so the en-US
            // parse below accepts either form.
            str = str.Replace(System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator, ".").Trim();

            u += double.Parse(str, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent, nfi) / 3600;

            // The sign applies to the whole sum, so "-10 30 00" gives -10.5.
            u *= sign;
            return u;
        }
    }
}
