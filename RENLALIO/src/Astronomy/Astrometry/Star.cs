using System;

namespace RENLALIO.Astronomy.Astrometry
{
    /// <summary>
    /// A star of an image or of a catalogue. Image stars have their centre in pixels (x, y);
    /// catalogue stars their position (alpha in hours, delta in degrees, at the date and at
    /// J2000), and once projected about a field centre, x and y are their standard coordinates
    /// in radians. RMagnitude is smaller for brighter stars.
    /// </summary>
    public class Star
    {
        private const double rads = Math.PI / 180;

        public int id;
        public int id_match = -1;
        public double x;
        public double y;
        public double alpha;
        public double delta;
        public double alphaJ2000;
        public double deltaJ2000;
        public double RMagnitude;
        public double radious;
        public double peak;
        public double flux;
        /// <summary>Residual in alpha and delta against the catalogue partner.</summary>
        public double dAR;
        public double dDe;

        public Star() { }

        public Star(int id, double x, double y, double magnitude)
        {
            this.id = id;
            this.x = x;
            this.y = y;
            RMagnitude = magnitude;
        }

        public Star Clone()
        {
            return (Star)MemberwiseClone();
        }

        /// <summary>
        /// Gnomonic projection of alpha, delta about the centre (hours, degrees): x grows with
        /// right ascension, y with declination.
        /// </summary>
        public void Project(double centreRA, double centreDec)
        {
            double a = (alpha - centreRA) * 15 * rads, d = delta * rads, d0 = centreDec * rads;
            double div = Math.Sin(d) * Math.Sin(d0) + Math.Cos(d) * Math.Cos(d0) * Math.Cos(a);
            x = Math.Cos(d) * Math.Sin(a) / div;
            y = (Math.Sin(d) * Math.Cos(d0) - Math.Cos(d) * Math.Sin(d0) * Math.Cos(a)) / div;
        }

        /// <summary>
        /// Takes x, y through the plate transformation to standard coordinates, and those back
        /// to alpha, delta about the centre (hours, degrees).
        /// </summary>
        public void DeProject(double centreRA, double centreDec, Trans trans)
        {
            double xi = 0, eta = 0;
            trans.Solve(x, y, ref xi, ref eta);
            double d0 = centreDec * rads;
            double a = Math.Atan2(xi, Math.Cos(d0) - eta * Math.Sin(d0));
            alpha = (centreRA + a / rads / 15 + 24) % 24;
            delta = Math.Atan2((eta * Math.Cos(d0) + Math.Sin(d0)) * Math.Cos(a), Math.Cos(d0) - eta * Math.Sin(d0)) / rads;
        }
    }
}
