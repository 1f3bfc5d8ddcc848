/*
 * Converts astronomical coordinates and times for one observatory: equatorial to and from
 * horizontal and ecliptic, spherical to and from rectangular, screen pixels to and from sky
 * offsets, and calendar dates to and from Julian days. Most conversions take a Julian day, turn it
 * into local sidereal time with SideralTime, and use the latitude and longitude held in the
 * observatory field. Refraction and parallax use values that SetObservatoryConst caches from that
 * location. The screen mappings use a cached camera rotation and pixel scale. Right ascension
 * travels in hours, and declination, altitude, azimuth and ecliptic angles in degrees; most
 * methods convert to radians internally.
 */
namespace RENLALIO.Astronomy {
    using System;

    public class CoordsTime {
        const double degs = 57.29577951308232; // 180/PI
        const double rads = 0.017453292519943295; // PI/180
        const double pi2 = 6.283185307179586; // 2*PI;
        const double pid2 = 1.5707963267948966; // PI/2.0;
        private const double eps2000 = 23.43929100036621; // ecliptic for 2000.0 
        const double jd2000 = 2451545.0; // 2000-01-01 00:00 = JD 2451544.500
        const double secarc = 4.84813681109536E-06;
        const double abek = 9.936508321981392E-05;

        /// <summary>
        /// The location that every latitude- and longitude-dependent method reads. The derived obs*
        /// values below are computed from it once, in SetObservatoryConst, so assigning through the
        /// Observatory property is what keeps them current.
        /// </summary>
        private ObservatoryLocation observatory;
        /// <summary>
        /// Cached by SetObservatoryConst: the refraction scale used by both horizontal conversions
        /// and the geocentric terms that Paralaxe uses.
        /// </summary>
        double obsRefractionCor;
        double obsHorizonDepression;
        double obsRoSinPhi;
        double obsRoCosPhi;

        /// <summary>
        /// Cosine and sine of cameraAngle, recomputed by the constructor and the CameraAngle setter
        /// so Screen2xy and xy2Screen need not call the trigonometric functions for each point.
        /// </summary>
        double cosang;
        double sinang;
        double cameraAngle;
        /// <summary>
        /// Multiplies the screen y term in Screen2xy and xy2Screen; with 1 or -1 the two methods
        /// stay exact inverses, and -1 mirrors the screen y axis.
        /// </summary>
        double invertDCAxis;

        /// <summary>
        /// Pixel scale per axis, multiplied in Screen2xy and divided by in xy2Screen; both default
        /// to 1, and a zero value makes xy2Screen divide by zero.
        /// </summary>
        double arcSecPerPixelX;
        double arcSecPerPixelY;

        /// <summary>
        /// Starts with a camera angle of pi, unit pixel scale, no axis flip and a default
        /// ObservatoryLocation, then caches the observatory-derived constants so conversions work
        /// before any property is set.
        /// </summary>
        public CoordsTime() {
            cameraAngle = Math.PI; //default;
            cosang = Math.Cos(cameraAngle);
            sinang = Math.Sin(cameraAngle);
            arcSecPerPixelY = 1.0;
            arcSecPerPixelX = 1.0;
            invertDCAxis = 1.0;
            observatory = new ObservatoryLocation();
            this.SetObservatoryConst();
        }

        /// <summary>
        /// Gets the hour angle in hours for Julian day tdj, turns it and the declination into
        /// radians, solves the spherical triangle for altitude and azimuth, applies refraction, and
        /// returns both in degrees with azimuth counted from north. RA is in hours, Dc in degrees.
        /// </summary>
        public void Equatorial2Horizontal(double tdj, double RA, double Dc, ref Double Azimut, ref Double Altitude) {
            double phi, lc;

            double ha = HourAngle(tdj, RA);

            phi = rads * observatory.ObsLatitude;
            lc = rads * Dc;
            double HA = rads * ha * 15.0;

            double sinaltit = Math.Sin(phi) * Math.Sin(lc) + Math.Cos(phi) * Math.Cos(lc) * Math.Cos(HA);
            // Rounding can push the sine slightly past ±1, which would make Math.Asin return NaN.
            sinaltit = Math.Max(-1.0, Math.Min(1.0, sinaltit));
            Altitude = Math.Asin(sinaltit);

            // This atan2 form gives azimuth measured from the south; wrapping to [0, 2π) here and
            // adding 180 degrees at the end turns it into a north-based value in [0, 360).
            Azimut = Math.Atan2(Math.Sin(HA), (Math.Cos(HA) * Math.Sin(phi) - Math.Tan(lc) * Math.Cos(phi)));
            Azimut = rmod(Azimut + pi2, pi2);
            Double Altitudg = degs * Altitude;
            // Above -1 degree of true altitude, a cotangent refraction term in arcminutes, scaled
            // by obsRefractionCor, is divided by 60, converted to radians and added, with the
            // result capped at pi/2 so the zenith is never passed; below that a fixed constant in
            // radians is added instead.
            if (Altitudg > -1) Altitude = Math.Min(pid2, Altitude + rads * obsRefractionCor * (1.02 / Math.Tan(rads * (Altitudg + 10.3 / (Altitudg + 5.11)))) / 60.0);
            else Altitude += 0.011284960986588528;

            Altitude = Altitude * degs;
            Azimut = rmod(Azimut * degs + 180.0, 360.0);
        }

        /// <summary>
        /// Inverse of Equatorial2Horizontal: removes refraction from the observed altitude, solves
        /// for declination and hour angle, and turns the hour angle into right ascension with the
        /// local sidereal time of tdj. Azimuth is north-based in degrees; RA comes back in hours in
        /// [0, 24) and Dc in degrees.
        /// </summary>
        public void Horizontal2Equatorial(double tdj, double Azimut, double Altitude, ref Double RA, ref Double Dc) {
            // Shifts back to the south-based azimuth that the atan2 formulas below use.
            Azimut = rmod(Azimut - 180.0, 360.0);

            Azimut *= rads;
            double phi = rads * observatory.ObsLatitude;
            double A = Azimut;
            double h = Altitude;
            Altitude *= rads;
            // The refraction test and the cotangent term use h, the altitude still in degrees,
            // while Altitude is already in radians; the corrected value is then copied into h for
            // the triangle solution.
            if (h > -0.3534193791) Altitude = Math.Min(pid2, Altitude - rads * obsRefractionCor * (1.0 / Math.Tan(rads * (h + 7.31 / (h + 4.4)))) / 60.0);
            else Altitude -= 0.011284960986588528;

            h = Altitude;

            Dc = Math.Asin(Math.Sin(phi) * Math.Sin(h) - Math.Cos(phi) * Math.Cos(h) * Math.Cos(A));
            double HA = Math.Atan2(Math.Sin(A), Math.Cos(A) * Math.Sin(phi) + Math.Tan(h) * Math.Cos(phi));

            HA = degs * rmod(HA + pi2, pi2) / 15.0;
            double STime = this.SideralTime(tdj);

            RA = STime - HA;
            if (RA < 0) RA = RA + 24;
            Dc = Dc * degs;
        }

        /// <summary>
        /// Rotates equatorial coordinates about the equinox axis by the obliquity of tdj from
        /// Ecliptic; RA is in hours, and DC and both results are in degrees.
        /// </summary>
        public void Equatorial2Ecliptic(double tdj, double RA, double DC, ref double ecllongitude, ref double ecllatitude) {
            double eclip = rads * this.Ecliptic(tdj);

            RA = RA * 15.0 * rads;
            DC *= rads;
            // Math.Atan only returns -90 to 90 degrees, so the quadrant is fixed below. After
            // negatives are wrapped by 2π, a result more than 90 degrees from the right ascension,
            // as measured by Angle, is moved by 180 degrees.
            double temp = Math.Atan(Math.Tan(RA) * Math.Cos(eclip) + Math.Tan(DC) * Math.Sin(eclip) / Math.Cos(RA));
            if (temp < 0.0) temp += pi2;
            temp *= degs;

            double aber = Math.Abs(this.Angle(temp, (RA * degs)));
            if (aber < -90.0) temp += 180.0;
            if (aber > 90.0) temp += 180.0;
            if (temp > 360.0) temp -= 360.0;

            double xl2 = Math.Asin(Math.Sin(DC) * Math.Cos(eclip) - Math.Cos(DC) * Math.Sin(eclip) * Math.Sin(RA));

            ecllongitude = temp;
            ecllatitude = xl2 * degs;
        }

        /// <summary>
        /// Reverse rotation of Equatorial2Ecliptic, using the same Atan quadrant fix against the
        /// ecliptic longitude, then dividing by 15 so RA returns in hours; DC is in degrees.
        /// </summary>
        public void Ecliptic2Equatorial(double tdj, double ecllongitude, double ecllatitude, ref double RA, ref double DC) {
            double eclip = rads * this.Ecliptic(tdj);

            double al = ecllongitude * rads;
            double bl = ecllatitude * rads;
            RA = Math.Atan(Math.Tan(al) * Math.Cos(eclip) - Math.Tan(bl) * Math.Sin(eclip) / Math.Cos(al));
            if (RA < 0.0) RA = RA + pi2;
            RA = RA * degs;

            double aber = Math.Abs(this.Angle(degs * al, RA));
            if (aber < -90.0) RA = RA + 180.0;
            if (aber > 90.0) RA = RA + 180.0;
            if (RA > 360.0) RA = RA - 360.0;

            RA = RA / 15.0;
            DC = degs * Math.Asin(Math.Sin(bl) * Math.Cos(eclip) + Math.Cos(bl) * Math.Sin(eclip) * Math.Sin(al));
        }

        /// <summary>
        /// Gives the rectangular components of a point at distance r, with RA in hours and DC in
        /// degrees; X points to RA 0 and Z toward declination +90.
        /// </summary>
        public void Esferic2Rect(ref double X, ref double Y, ref double Z, double RA, double DC, double r) {

            RA = RA * 15.0 * rads;
            DC *= rads;
            X = r * (Math.Cos(RA) * Math.Cos(DC));
            Y = r * (Math.Sin(RA) * Math.Cos(DC));
            Z = r * (Math.Sin(DC));
        }

        /// <summary>
        /// Inverse of Esferic2Rect. Using Atan2 for DC keeps it defined when X and Y are both zero;
        /// Range360 removes whole turns without changing sign.
        /// </summary>
        public void Rect2Esferic(double X, double Y, double Z, ref double RA, ref double DC, ref double r) {
            r = Math.Sqrt(X * X + Y * Y + Z * Z);
            RA = this.Range360(degs * Math.Atan2(Y, X)) / 15.0;
            DC = degs * Math.Atan2(Z, Math.Sqrt(X * X + Y * Y));
        }

        public double HourAngle(double RA) {
            double td0 = JulianDay();
            return HourAngle(td0, RA);
        }

        public double HourAngle(int day, int month, int year, double hour, double RA) {
            double td0 = JulianDay(day, month, year, hour);
            return this.HourAngle(td0, RA);
        }

        /// <summary>
        /// Local hour angle in hours in [0, 24): local sidereal time minus RA. For sidereal time 2
        /// and RA 22, the difference -20 becomes 4.
        /// </summary>
        public double HourAngle(double tdj, double RA) {
            double ha = SideralTime(tdj) - RA;
            while (ha < 0) ha = ha + 24.0;
            return ha - ((int)(ha / 24)) * 24;
        }

        /// <summary>
        /// Same arithmetic as HourAngle with the roles swapped: sidereal time minus HA gives the
        /// right ascension that has that hour angle at tdj, wrapped into [0, 24).
        /// </summary>
        public double RAFromHourAngle(double tdj, double HA) {
            double ha = SideralTime(tdj) - HA;
            while (ha < 0) ha = ha + 24.0;
            return ha - ((int)(ha / 24)) * 24;
        }

        /// <summary>
        /// Maps a screen pixel position to right ascension and declination around a field centre.
        /// Screen2xy gives offsets, which are scaled into radians with a different divisor per
        /// axis, turned into a radial distance and a bearing beta, and rotated onto the sky at
        /// DecCenter.
        /// </summary>
        public void Screen2Eq(double xScreen, double yScreen, double RaCenter, double DecCenter, ref double RaScreen, ref double DecScreen) {
            double x = 0, y = 0;
            Screen2xy(xScreen, yScreen, ref x, ref y);
            x = rads * x / 54000;
            y = rads * y / 3600;
            // distance is pi/2 minus the radial offset, so it acts as an elevation above the field
            // plane and equals pi/2 at the centre pixel.
            double distance = Math.PI / 2 - Math.Sqrt(x * x + y * y);
            double beta = Math.Atan2(x, y);
            double dec = rads * DecCenter;
            double Dsquare = Math.Asin(Math.Sin(dec) * Math.Sin(distance) - Math.Cos(dec) * Math.Cos(distance) * Math.Cos(beta)) + 0.000000001;
            double Ssquare = Math.Atan2(Math.Cos(distance) * Math.Sin(beta), Math.Cos(dec) * Math.Sin(distance) + Math.Sin(dec) * Math.Cos(distance) * Math.Cos(beta));
            double Hsquare = rads * RaCenter - Ssquare - 0.000000001f;
            RaScreen = rmod(degs * Hsquare, 24);
            DecScreen = degs * Dsquare;
            // A declination past 90 is reflected back below the pole.
            if (DecScreen > 90.0) DecScreen = 180 - DecScreen;
        }

        /// <summary>
        /// Projects a sky position onto offsets in arcseconds from a field centre. The direction
        /// cosines are multiplied by distance/sin(distance), so the radial length of (x, y) equals
        /// the angular separation, as in an azimuthal equidistant projection.
        /// </summary>
        public void Eq2xy(double RaScreen, double DecScreen, double RaCenter, double DecCenter, ref double x, ref double y) {
            RaCenter *= 0.2617993877991494;
            RaScreen *= 0.2617993877991494;
            DecCenter *= rads;
            DecScreen *= rads;
            double HA = RaCenter - RaScreen;
            double sinD = Math.Sin(DecCenter);
            double sind = Math.Sin(DecScreen);
            double cosD = Math.Cos(DecCenter);
            double cosd = Math.Cos(DecScreen);
            double cosHA = Math.Cos(HA);
            // Subtracting 1e-12 keeps the Acos argument below 1, so a point at the centre gives a
            // tiny nonzero distance instead of 0/0 on the next line.
            double distance = Math.Acos(sinD * sind + cosD * cosd * cosHA - 0.000000000001);
            distance /= Math.Sin(distance);
            x = degs * distance * cosd * Math.Sin(HA) * 3600;
            y = degs * distance * (sind * cosD - cosd * sinD * cosHA) * 3600;
        }

        /// <summary>
        /// Rotates a pixel offset by the camera angle and scales each axis to arcseconds. With the
        /// default angle pi, cos is -1 and sin is about 0, so pixel (10, 0) becomes x = 10, y ≈ 0.
        /// </summary>
        public void Screen2xy(double xScreen, double yScreen, ref double x, ref double y) {
            x = -xScreen * cosang * this.arcSecPerPixelX - yScreen * sinang * arcSecPerPixelY * invertDCAxis;
            y = xScreen * sinang * this.arcSecPerPixelX - yScreen * cosang * arcSecPerPixelY * invertDCAxis;
        }

        /// <summary>
        /// Exact inverse of Screen2xy when invertDCAxis is 1 or -1: rotating back by the camera
        /// angle recovers the scaled, negated pixel terms, and the scales are then divided out.
        /// </summary>
        public void xy2Screen(double x, double y, ref double xScreen, ref double yScreen) {
            xScreen = -(x * cosang - y * sinang) / this.arcSecPerPixelX;
            yScreen = -(x * sinang + y * cosang) * invertDCAxis / this.arcSecPerPixelY;
        }

#region Sideral Time

        /// <summary>
        /// Both date overloads take the Julian day of 0h and pass the hour separately, so hour is
        /// counted from the start of that date.
        /// </summary>
        public double SideralTime(int day, int month, int year) {
            double td0 = JulianDay(day, month, year, 0.0);
            return SideralTime(td0, 0.0);
        }

        public double SideralTime(int day, int month, int year, double hour) {
            double td0 = JulianDay(day, month, year, 0.0);
            return SideralTime(td0, hour);
        }

        /// <summary>
        /// Splits a Julian day into the JD of the preceding 0h, which ends in .5, and the hours
        /// since then. JD 2451545.0 first gives HO 2451545.5 and hour -12, which the branch turns
        /// into HO 2451544.5 and hour 12.
        /// </summary>
        public double SideralTime(double JD) {
            double HO;
            HO = ((double)System.Math.Floor(JD)) + 0.5;
            double hour = ((JD - HO) * 24.0);
            if (hour < 0) {
                HO--;
                hour += 24;
            }
            return SideralTime(HO, hour);
        }

        /// <summary>
        /// Local sidereal time in hours in [0, 24). t0, a polynomial in centuries since jd2000,
        /// gives the 0h angle in degrees. The observatory longitude is subtracted, so it counts
        /// positive westward. The hours since 0h are added at the rate factor times 15 degrees per
        /// hour.
        /// </summary>
        public double SideralTime(double jd0, double hour) {
            double d = (jd0 - jd2000) / 36525.0;
            double t0 = 100.46061706542969 + 36000.76953125 * d + 0.0003879329888150096 * d * d - d * d * d / 38710000.0;
            double st = rmod(t0 - observatory.ObsLongitude + 1.0027378797531128 * hour * 15.0, 360.0) / 15.0;
            return st;
        }

        /// <summary>
        /// Inverts SideralTime for a date: subtracts the local sidereal time at 0h, divides by the
        /// same rate factor and wraps into [0, 24), giving the hour of that date at which SidTime
        /// occurs.
        /// </summary>
        public double HourFromST(int day, int month, int year, double SidTime) {
            double jd0 = JulianDay(day, month, year, 0.0);
            double d = (jd0 - jd2000) / 36525.0;
            double t0 = 100.46061706542969 + 36000.76953125 * d + 0.0003879329888150096 * d * d - d * d * d / 38710000.0;
            double hour = rmod((SidTime - rmod(t0 - observatory.ObsLongitude, 360.0) / 15.0) / 1.0027378797531128, 24.0);
            return hour;
        }
#endregion

#region Julian Day

        /// <summary>
        /// Converts date to UTC before reading its fields; ToUniversalTime treats an Unspecified
        /// kind as local time, and milliseconds are dropped.
        /// </summary>
        public double JulianDay(DateTime date) {
            DateTime dateUtc = date.ToUniversalTime();
            double hour = dateUtc.Hour + dateUtc.Minute / 60.0 + dateUtc.Second / 3600.0;
            return JulianDay(dateUtc.Day, dateUtc.Month, dateUtc.Year, hour);
        }

        /// <summary>
        /// Julian day of the current UTC time, to whole seconds.
        /// </summary>
        public double JulianDay() {
            DateTime ObsDate = DateTime.Now.ToUniversalTime();
            double hour = ObsDate.Hour + ObsDate.Minute / 60.0 + ObsDate.Second / 3600.0;
            return JulianDay(ObsDate.Day, ObsDate.Month, ObsDate.Year, hour);
        }

        /// <summary>
        /// Julian day from a calendar date and a decimal hour. January and February count as months
        /// 13 and 14 of the year before, and ip adds the century correction only when the packed
        /// year*10000+month*100+day reaches the limit. Example: day 1, month 1, year 2000, hour 0
        /// gives J 1999, K 13 and ip 2 - 19 + 4 = -13, then -13 + 730134 + 428 + 1 + 1720994.5 =
        /// 2451544.5; hour 12 adds 0.5.
        /// </summary>
        public double JulianDay(int day, int month, int year, double hour) {
            int i = year;
            int j = month;

            int J;
            int K;

            if (j > 2) {
                J = i;
                K = j;
            }
            else {
                J = i - 1;
                K = j + 12;
            }

            int ip;
            if (year * 10000 + month * 100 + day >= 15821015) ip = 2 - (J / 100) + (J / 100 / 4); //meses posteriores ao 15/10/1582 são gregorianos
            else ip = 0; // termo de correção
            return ip + ((int)(365.25f * J)) + ((int)(30.6001f * (K + 1))) + day + 1720994.5f + hour / 24;
        }

        /// <summary>
        /// Reverses JulianDay into a day, month, year and decimal hour. JD 2451545.0 yields day 1,
        /// month 1, year 2000 and hour 12, and JulianDay(1, 1, 2000, 12) returns the same JD.
        /// </summary>
        public void DateFromJD(double JD, ref int day, ref int month, ref int year, ref double hour) {
            double A, B, C, D, E;
            double D1;
            bool gregorian;

            // Julian days from 2299161 on, after the shift by 0.5 and truncation, go through the
            // Gregorian century correction; earlier ones skip it.
            gregorian = (int)(JD + 0.5) >= 2299161;
            A = JD + 32082.5;
            if (gregorian) {
                B = A + Math.Floor(A / 36525) - Math.Floor(A / 146100) - 38;
                if (JD >= 1830691.5) B++;
                A = A + Math.Floor(B / 36525) - Math.Floor(B / 146100) - 38;
            }

            C = Math.Floor(A + 123);
            D = Math.Floor((C - 122.2) / 365.25);
            E = Math.Floor((C - Math.Floor(365.25 * D)) / 30.6001);

            month = (int)Math.Round((E - 1));
            if (month > 12) month = (int)(month - 12);

            day = (int)Math.Round((C - Math.Floor(365.25 * D) - Math.Floor(30.6001 * E)));
            year = (int)Math.Round((D + Math.Floor((E - 2) / 12) - 4800));

            // Julian days begin at noon, so the fraction since the last .5 is the time since 0h:
            // 2451545.0 gives 0.5 day, or 12 hours, and 2451544.5 gives 0.
            D1 = JD - Math.Floor(JD + 0.5) + 0.5;
            hour = D1 * 24;
        }

        /// <summary>
        /// Same date arithmetic as the ref overload, then splits the hour into hours, minutes and
        /// truncated seconds for a DateTime of Unspecified kind; the DateTime constructor throws if
        /// a field falls outside its range.
        /// </summary>
        public DateTime DateFromJD(double JD) {
            double A, B, C, D, E;
            double D1;
            bool gregorian;
            int day, month, year, hour, segundos;
            double min, segun;

            gregorian = (int)(JD + 0.5) >= 2299161;
            A = JD + 32082.5;
            if (gregorian) {
                B = A + Math.Floor(A / 36525) - Math.Floor(A / 146100) - 38;
                if (JD >= 1830691.5) B++;
                A = A + Math.Floor(B / 36525) - Math.Floor(B / 146100) - 38;
            }

            C = Math.Floor(A + 123);
            D = Math.Floor((C - 122.2) / 365.25);
            E = Math.Floor((C - Math.Floor(365.25 * D)) / 30.6001);

            month = (int)Math.Round((E - 1));
            if (month > 12) month -= 12;

            day = (int)Math.Round((C - Math.Floor(365.25 * D) - Math.Floor(30.6001 * E)));
            year = (int)Math.Round((D + Math.Floor((E - 2) / 12) - 4800));

            D1 = JD - Math.Floor(JD + 0.5) + 0.5;
            double f_hour = D1 * 24; //horas

            hour = (int)Math.Floor(f_hour);
            min = (f_hour - hour) * 60; //minutos
            segun = (min - (Math.Floor(min))) * 60; //segundos
            segundos = (int)segun;

            return new DateTime(year, month, day, hour, (int)Math.Floor(min), segundos);
        }
        #endregion

        /// <summary>
        /// Gives rise, culmination and set in hours in [0, 24) for an object at RA (hours) and DC
        /// (degrees) on the date of tdj. typeobj picks the horizon altitude from hor and must be 0,
        /// 1 or 2. The three events are first placed as fractions of a day from the sidereal time
        /// at 0h. Rise and set are then refined by the altitude error at those times.
        /// </summary>
        public void RiseCulminationSet(int typeobj, double tdj, double RA, double DC, ref double rise, ref double culmination, ref double set) {
            double[] hor = { -0.5666999816894531, -0.833299994468689, 0.125 };
            int YY = 0, MM = 0, DD = 0;
            double hh = 0;
            double Tempo_RST;

            // Only the date is used; the hour written into hh is later overwritten with the
            // culmination time.
            this.DateFromJD(tdj, ref DD, ref MM, ref YY, ref hh); //converte JD para data

            double STime = 0.2617993877991494 * this.SideralTime(DD, MM, YY);

            double DecRad = DC * rads;
            double RARad = RA * 15 * rads;
            double LatitudeRad = this.observatory.ObsLatitude * rads;

            double DevioHoriz;
            double latitude, dd_RST;
            double absolutnr, yy, HA, x;

            DevioHoriz = hor[typeobj];
            absolutnr = 0;
            // Cosine of the hour angle at which the altitude equals DevioHoriz; outside [-1, 1]
            // the object never reaches that altitude.
            yy = (Math.Sin(rads * DevioHoriz) - Math.Sin(LatitudeRad) * Math.Sin(DecRad)) / (Math.Cos(LatitudeRad) * Math.Cos(DecRad));

            if (Math.Abs(yy) <= 1) {
                absolutnr = Math.Acos(yy);

                // turn1 is the meridian transit as a fraction of a day, and linha_RST and turn3
                // lie absolutnr/2π before and after it; each is shifted by at most one whole day
                // toward [0, 1].
                double turn1 = (RARad - STime) / pi2, linha_RST = turn1 - (absolutnr / pi2), turn3 = turn1 + (absolutnr / pi2);
                if (turn1 < 0) turn1++;
                if (turn1 > 1) turn1--;
                if (linha_RST < 0) linha_RST++;
                if (linha_RST > 1) linha_RST--;
                if (turn3 < 0) turn3++;
                if (turn3 > 1) turn3--;

                dd_RST = STime + 6.300388262557062 * linha_RST;
                HA = dd_RST - RARad;
                latitude = degs * Math.Asin(Math.Sin(rads * this.observatory.ObsLatitude) * Math.Sin(DecRad) + Math.Cos(rads * this.observatory.ObsLatitude) * Math.Cos(DecRad) * Math.Cos(HA));
                // x turns the gap between the computed altitude and DevioHoriz into a fraction of
                // a day, which is added before scaling by 24.
                x = (latitude - DevioHoriz) / (360 * Math.Cos(DecRad) * Math.Cos(rads * this.observatory.ObsLatitude) * Math.Sin(HA));
                rise = (linha_RST + x) * 24;

                dd_RST = STime + 6.300388262557062 * turn1;
                HA = dd_RST - RARad;
                x = -(HA / pi2);
                hh = rmod(((turn1 + x) * 24 + 24), 24);
                if (hh < 10 && turn1 > 0.6) hh += 24;
                if (hh > 14 && turn1 < 0.4) hh -= 24;

                Tempo_RST = (STime + 6.300388262557062 * turn3);
                HA = Tempo_RST - RARad;
                latitude = degs * Math.Asin(Math.Sin(rads * this.observatory.ObsLatitude) * Math.Sin(DecRad) + Math.Cos(rads * this.observatory.ObsLatitude) * Math.Cos(DecRad) * Math.Cos(HA));
                x = (latitude - DevioHoriz) / (360 * Math.Cos(DecRad) * Math.Cos(rads * this.observatory.ObsLatitude) * Math.Sin(HA));
                set = (turn3 + x) * 24;
            }
            else {
                // When the horizon altitude is never crossed, rise and set stay 0, and a
                // culmination is computed only when the declination has the same sign as the
                // latitude; otherwise it is 0.
                rise = 0;
                set = 0;

                if (Math.Sign(DecRad) == Math.Sign(observatory.ObsLatitude)) {
                    double turn1_RST = (RARad - STime) / pi2;
                    dd_RST = STime + 6.300388262557062 * turn1_RST;
                    HA = dd_RST - RARad;
                    x = -(HA / pi2);
                    hh = rmod((turn1_RST + x) * 24 + 24, 24);
                }
                else {
                    hh = 0;
                }
            }

            rise = rmod(rise, 24);
            set = rmod(set, 24);
            culmination = rmod(hh, 24);
        }


        /// <summary>
        /// Assigning a location recomputes the cached refraction and parallax constants; changing
        /// fields of the current ObservatoryLocation afterwards does not, unless it is assigned
        /// again.
        /// </summary>
        public ObservatoryLocation Observatory {
            get {
                return this.observatory;
            }
            set {
                this.observatory = value;
                this.SetObservatoryConst();
            }
        }

        /// <summary>
        /// Derives geocentric terms from latitude and ObsAltitude: A is the latitude adjusted by
        /// the aplaine ratio, and ObsAltitude over Tplaine adds the height, so both must share a
        /// unit. obsRefractionCor is 1 at ObsPressure 1010 and ObsTemperature 10, rises with
        /// pressure and falls with temperature.
        /// </summary>
        private void SetObservatoryConst() {
            double A, B;
            double aplaine = 0.9966471791267395;
            double Tplaine = 6378140.0;
            B = rads * observatory.ObsLatitude;
            A = Math.Atan(aplaine * Math.Tan(B));
            obsRoSinPhi = aplaine * Math.Sin(A) + observatory.ObsAltitude / Tplaine * Math.Sin(B);
            obsRoCosPhi = Math.Cos(A) + observatory.ObsAltitude / Tplaine * Math.Cos(B);
            obsRefractionCor = (observatory.ObsPressure / 1010.0) * (283.0 / (273.0 + observatory.ObsTemperature));
            obsHorizonDepression = -rads * Math.Sqrt(observatory.ObsAltitude) * 0.02930999919772148 + 0.011284960986588528;
        }

        /// <summary>
        /// Camera rotation in radians; setting it refreshes the cached sine and cosine used by the
        /// screen conversions.
        /// </summary>
        public double CameraAngle {
            get {
                return cameraAngle;
            }
            set {
                this.cameraAngle = value;
                cosang = Math.Cos(cameraAngle);
                sinang = Math.Sin(cameraAngle);
            }
        }

        public double InvertDCAxis {
            get {
                return this.invertDCAxis;
            }
            set {
                this.invertDCAxis = value;
            }
        }

        /// <summary>
        /// Write-only scales in arcseconds per pixel, used by Screen2xy and xy2Screen.
        /// </summary>
        public double ArcSecPerPixelX {
            set { this.arcSecPerPixelX = value; }
        }
        public double ArcSecPerPixelY {
            set { this.arcSecPerPixelY = value; }
        }

        /// <summary>
        /// Shifts a position at distance dist from the geocentre to the observer's place. The
        /// coordinates are precessed from JDref to JDcur, corrected with obsRoCosPhi and
        /// obsRoSinPhi at the local sidereal time (in hours), then precessed back to JDref. ar
        /// comes back in hours and dc in degrees; q is the length of the shifted direction vector,
        /// relative to dist.
        /// </summary>
        public void Paralaxe(double JDref, double JDcur, double sideraltime, double dist, double ar1, double dc1, ref double ar, ref double dc, ref double q) {
            double a, b, c, d, e;

            double WW = 0.00004263451410224661;

            this.Precession(JDref, JDcur, ar1, dc1, ref ar1, ref dc1);

            b = rads * (sideraltime - ar1) * 15.0;
            dc1 *= rads;
            a = WW / dist;
            c = Math.Cos(dc1) * Math.Sin(b);
            d = Math.Cos(dc1) * Math.Cos(b) - this.obsRoCosPhi * a;
            e = Math.Sin(dc1) - this.obsRoSinPhi * a;
            q = Math.Sqrt(c * c + d * d + e * e);
            ar = degs * (rads * sideraltime * 15.0 - Math.Atan2(c, d)) / 15.0;
            while (ar < 0) ar += 24;
            ar = Range24(ar);
            dc = degs * Math.Asin(e / q);

            this.Precession(JDcur, JDref, ar, dc, ref ar, ref dc);
        }

        /// <summary>
        /// Precesses RA (hours) and DC (degrees) from Julian day ti to tf with the zeta, z and
        /// theta polynomials; t counts centuries from jd2000 to ti, and T the centuries between ti
        /// and tf. Equal days return the inputs unchanged. ARp is in hours in [0, 24), and DCp is
        /// in degrees.
        /// </summary>
        public void Precession(double ti, double tf, double AR, double DC, ref Double ARp, ref Double DCp) {
            if (ti == tf) {
                ARp = AR;
                DCp = DC;
            }
            else {
                AR = AR * 15.0 * rads;
                DC *= rads;
                double t = (ti - jd2000) / 36525.0; // Epoch
                double T = (tf - ti) / 36525.0; // Centuries

                // The polynomials give arcseconds; multiplying by rads and dividing by 3600 turns
                // them into radians.
                double dzeta = rads * ((2306.2181 + 1.39656 * t - 0.000139 * t * t) * T + (0.30188 - 0.000344 * t) * T * T + 0.017998 * T * T * T);
                dzeta /= 3600;
                double z = rads * ((2306.2181 + 1.39656 * t - 0.000139 * t * t) * T + (1.09468 + 0.000066 * t) * T * T + 0.018203 * T * T * T);
                z /= 3600;
                double theta = rads * ((2004.3109 - 0.8533 * t - 0.000217 * t * t) * T - (0.42665 + 0.000217 * t) * T * T - 0.041833 * T * T * T);
                theta /= 3600;

                double A = Math.Cos(DC) * Math.Sin(AR + dzeta);
                double B = Math.Cos(theta) * Math.Cos(DC) * Math.Cos(AR + dzeta) - Math.Sin(theta) * Math.Sin(DC);
                double C = Math.Sin(theta) * Math.Cos(DC) * Math.Cos(AR + dzeta) + Math.Cos(theta) * Math.Sin(DC);
                // C is clamped because rounding could push it past ±1 and make Math.Asin return
                // NaN.
                if (C > 1) C = 1;
                if (C < -1) C = -1;
                DCp = degs * Math.Asin(C);
                ARp = Math.Atan2(A, B) + z;
                ARp = degs * rmod(ARp + pi2, pi2) / 15;
            }
        }

        /// <summary>
        /// Applies nutation and aberration in place to ra (hours) and dc (degrees) for Julian day
        /// td0, with sunl in degrees.
        /// </summary>
        public void ApparentEquatorial(double td0, double sunl, ref double ra, ref double dc) {
            double sr = 0, cs = 0;
            double sd = 0, cd = 0;
            double se = 0, ce = 0;
            double sL = 0, cL = 0;
            double sX = 0, cX = 0;
            double delta, deltaDEC;
            double abe = 0;
            double abp = 0;
            double nutl = 0;
            double nuto = 0;
            double ecl;
            double ecllongitude = 0, ecllatitude = 0;

            this.Nutation(td0, ref nutl, ref nuto);
            this.Aberration(td0, ref abe, ref abp);
            ecl = this.Ecliptic(td0);
            // The sines and cosines of ra and dc are taken before the nutation step, so the
            // aberration terms below use the original position.
            this.sincos(ra * 15.0 * rads, ref sr, ref cs);
            this.sincos(dc * rads, ref sd, ref cd);
            this.sincos(ecl * rads, ref se, ref ce);
            this.sincos(sunl * rads, ref sL, ref cL);
            this.sincos(abp, ref sX, ref cX);

            // The tan(dc) terms grow without bound near the poles, so above 89 degrees nutation is
            // applied in ecliptic coordinates instead: nutl is added to longitude and nuto to
            // latitude, in degrees, and the result is converted back.
            if (Math.Abs(dc) < 89.0) {
                delta = nutl * (ce + se * sr * Math.Tan(dc * rads)) - nuto * (cs * Math.Tan(dc * rads));
                deltaDEC = nutl * se * cs + nuto * sr;
                ra += degs * delta / 15;
                dc += degs * deltaDEC;
            }
            else {
                this.Equatorial2Ecliptic(td0, ra, dc, ref ecllongitude, ref ecllatitude);
                ecllongitude += degs * nutl;
                ecllatitude += degs * nuto;
                this.Ecliptic2Equatorial(td0, ecllongitude, ecllatitude, ref ra, ref dc);
            }

            double aux = Math.Tan(ecl * rads);
            // Aberration shift in radians: an abek term from sunl and an abe-weighted term from
            // the angle abp, converted to hours for ra and degrees for dc.
            delta = -abek * (cs * cL * ce + sr * sL) / cd + abe * abek * (cs * cX * ce + sr * sX) / cd;
            deltaDEC = -abek * (cL * ce * (aux * cd - sr * sd) + cs * sd * sL) + abe * abek * (cX * ce * (aux * cd - sr * sd) + cs * sd * sX);
            ra = ra + delta * degs / 15;
            dc = dc + deltaDEC * degs;
        }

        /// <summary>
        /// abe and abp are polynomials in t, the centuries since jd2000; abp is returned in
        /// radians.
        /// </summary>
        public void Aberration(double td0, ref double abe, ref double abp) {
            double t = (td0 - jd2000) / 36525;

            abe = 0.0167086161673069 - 0.00004203700154903345 * t - 0.0000001236000031212825 * t * t;
            abp = rads * (102.93734741210938 + 1.7195299863815308 * t + 0.00046000001020729542 * t * t);
        }

        /// <summary>
        /// Four periodic terms in t, the centuries since jd2000, give nutl and nuto scaled by
        /// secarc; ApparentEquatorial uses them as radians.
        /// </summary>
        public void Nutation(double td0, ref double nutl, ref double nuto) {
            double t = (td0 - jd2000) / 36525;

            double amoon = rads * ((125.04451751708984 - 1934.13623046875 * t));
            double asun = rads * (280.46649169921875 + 36000.76953125 * t);
            double amoon2 = rads * (218.31649780273438 + 481267.875 * t);

            nutl = secarc * (-17.2 * Math.Sin(amoon) - 1.32 * Math.Sin(2 * asun) - 0.23 * Math.Sin(2 * amoon2) + 0.21 * Math.Sin(2 * amoon));
            nuto = secarc * (9.2 * Math.Cos(amoon) + 0.57 * Math.Cos(2 * asun) + 0.1 * Math.Cos(2 * amoon2) - 0.09 * Math.Cos(2 * amoon));
        }

        /// <summary>
        /// Obliquity in degrees for Julian day jdt: a power series in t, measured in units of
        /// 3,652,500 days from jd2000, whose sum in arcseconds is divided by 3600 and added to
        /// eps2000.
        /// </summary>
        double Ecliptic(double jdt) {
            double t = (jdt - jd2000) / 3652500;
            double eclip = eps2000 + (-4680.93 * t - 1.550 * t * t + 1999.25 * Math.Pow(t, 3.0) - 51.38 * Math.Pow(t, 4.0) - 249.67 * Math.Pow(t, 5.0) - 39.05 * Math.Pow(t, 6.0) + 7.12 * Math.Pow(t, 7.0) + 27.87 * Math.Pow(t, 8.0) + 5.79 * Math.Pow(t, 9.0) + 2.45 * Math.Pow(t, 10.0)) / 3600.0;
            return eclip;
        }

        /// <summary>
        /// Signed difference between two angles in degrees, folded to at most 180 in size: positive
        /// when gr2 is the larger input, negative otherwise. Angle(10, 350) is 20, and Angle(350,
        /// 10) is -20.
        /// </summary>
        public double Angle(double gr1, double gr2) {
            double angle, tempo;
            bool minor;

            minor = false;
            tempo = gr1;
            angle = gr2;

            if (angle < tempo) {
                minor = true;
                double swap = angle;
                angle = tempo;
                tempo = swap;
            }

            tempo = angle - tempo;
            if (tempo > 180.0) tempo = 360.0 - tempo;
            if (minor) tempo = -tempo;

            return tempo;
        }

        #region math
        /// <summary>
        /// Range360 and Range24 remove whole turns by truncation, so the sign is kept: Range24(25)
        /// is 1, and Range24(-1) stays -1.
        /// </summary>
        public double Range360(double n) {
            return n - ((int)(n / 360)) * 360;
        }
        public double Range24(double n) {
            return n - ((int)(n / 24)) * 24;
        }
        /// <summary>
        /// Remainder in [0, y) for positive y: rmod(370, 360) is 10, and rmod(-30, 360) is 330.
        /// </summary>
        double rmod(double x, double y) {
            x -= (int)(x / y) * y;
            if (x < 0) x += y;
            return x;
        }

        void sincos(double ang, ref double sin, ref double cos) {
            sin = Math.Sin(ang);
            cos = Math.Cos(ang);
        }
        #endregion
    }
}
