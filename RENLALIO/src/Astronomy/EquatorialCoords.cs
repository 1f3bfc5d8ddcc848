/*
 * Holds one sky position, right ascension in hours and declination in degrees, together with an
 * observatory and a private CoordsTime that does the time and horizon conversions. Each
 * constructor and the Observatory setter pass the location on to that CoordsTime, so its cached
 * refraction constants match. Overloads without a time use the current UTC time; those taking a
 * DateTime read its fields as they stand.
 */
namespace RENLALIO.Astronomy {
    using System;

    public class EquatorialCoords {
        private double ra;
        private double dc;
        private ObservatoryLocation observatory;
        private CoordsTime coord;

        const double A2radians = 0.017453292519943295; //Math.PI / 180.0;
        const double A2degs = 57.29577951308232; //180.0 / Math.PI;

        public double RightAscension {// larger is east, in Hours
            get { return ra; }
            set { ra = value; }
        }

        public double Declination {
            get { return dc; }
            set { dc = value; }
        }

        /// <summary>
        /// Assigning here is what refreshes the converter's constants; changes made through an
        /// existing ObservatoryLocation are not pushed on.
        /// </summary>
        public ObservatoryLocation Observatory {
            get { return observatory; }
            set {
                observatory = value;
                this.coord.Observatory = observatory;
            }
        }

        public EquatorialCoords() {
            ra = 0;
            dc = 0;
            observatory = new ObservatoryLocation();
            coord = new CoordsTime();
            coord.Observatory = observatory;
        }

        public EquatorialCoords(double RA, double DC) {
            ra = RA;
            dc = DC;
            observatory = new ObservatoryLocation();
            coord = new CoordsTime();
            coord.Observatory = observatory;
        }

        /// <summary>
        /// The copy gets its own CoordsTime but is given this instance's observatory value.
        /// </summary>
        public EquatorialCoords Clone() {
            EquatorialCoords eq = new EquatorialCoords(ra, dc);
            eq.Observatory = this.observatory;
            return eq;
        }

        public double GetHourAngle() {
            DateTime dt = DateTime.Now.ToUniversalTime();
            return GetHourAngle(dt);
        }

        /// <summary>
        /// t is used without ToUniversalTime, so callers pass UTC, as the overload above does.
        /// </summary>
        public double GetHourAngle(DateTime t) {
            double xHour = t.Hour + t.Minute / 60.0 + t.Second / 3600.0;
            return coord.HourAngle(coord.JulianDay(t.Day, t.Month, t.Year, xHour), ra);
        }

        public void GetHorizontalCoord(ref double Azmt, ref double Alt) {
            DateTime dt = DateTime.Now.ToUniversalTime();
            this.GetHorizontalCoord(ref Azmt, ref Alt, dt);
        }

        public void GetHorizontalCoord(ref double Azmt, ref double Alt, DateTime t) {
            double xHour = t.Hour + t.Minute / 60.0 + t.Second / 3600.0;
            double td0 = coord.JulianDay(t.Day, t.Month, t.Year, xHour);
            coord.Equatorial2Horizontal(td0, ra, dc, ref Azmt, ref Alt);
        }

        public void FromHorizontal(double Azmt, double Alt) {
            DateTime dt = DateTime.Now.ToUniversalTime();
            this.FromHorizontal(Azmt, Alt, dt);
        }

        public void FromHorizontal(double Azmt, double Alt, DateTime t) {
            double xHour = t.Hour + t.Minute / 60.0 + t.Second / 3600.0;
            double td0 = coord.JulianDay(t.Day, t.Month, t.Year, xHour);
            // Overwrites ra and dc with the position found at that azimuth and altitude.
            coord.Horizontal2Equatorial(td0, Azmt, Alt, ref ra, ref dc);
        }

        /// <summary>
        /// Angle in degrees between the two positions by the spherical cosine rule; the clamp keeps
        /// rounding from giving Acos an argument past ±1, and equal positions give 0.
        /// </summary>
        public double AngularSeparation(EquatorialCoords eq2) {
            double cosA = Math.Cos(dc * A2radians);
            double sinA = Math.Sin(dc * A2radians);
            double cosB = Math.Cos(ra * 15.0 * A2radians);
            double sinB = Math.Sin(ra * 15.0 * A2radians);
            double cosC = Math.Cos(eq2.dc * A2radians);
            double sinC = Math.Sin(eq2.dc * A2radians);
            double cosD = Math.Cos(eq2.ra * 15.0 * A2radians);
            double sinD = Math.Sin(eq2.ra * 15.0 * A2radians);

            return (double)(Math.Acos(Math.Max(-1.0, Math.Min(1.0, cosA * cosB * cosC * cosD + cosA * sinB * cosC * sinD + sinA * sinC))) * A2degs);
        }


        /// <summary>
        /// Adds the offsets and wraps RA into [0, 24): 23 + 2 gives 1, and -1 gives 23, since the
        /// int cast comes before the division. A declination of magnitude 90 or more folds back
        /// toward the pole: 95 becomes 85, while exactly 90 stays 90.
        /// </summary>
        public void Add(double deltaRa, double deltaDC) {
            this.ra += deltaRa;
            this.ra -= ((int)this.ra / 24) * 24;
            if (this.ra < 0)
                this.ra += 24;
            this.dc += deltaDC;
            if (Math.Abs((int)this.dc / 90) > 0)
                this.dc = Math.Sign(this.dc) * (90 - Math.Abs(this.dc) % 90);
        }

    }
}
