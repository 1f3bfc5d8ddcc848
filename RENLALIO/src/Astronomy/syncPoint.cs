/*
 * Pairs a telescope-reported equatorial position with a plate position taken at time t.
 */
using System;
using RENLALIO.Astronomy;

namespace RENLALIO.Astronomy
{
    public class syncPoint
    {
        public bool Use;
        public EquatorialCoords telescopeCoord;
        public EquatorialCoords plateCoord;
        public DateTime t;

        public double errorRA;
        public double errorDC;

        /// <summary>
        /// Starts enabled, with both error terms at zero.
        /// </summary>
        public syncPoint(EquatorialCoords telescopeCoord, EquatorialCoords plateCoord, DateTime t)
        {
            this.Use = true;
            this.telescopeCoord = telescopeCoord;
            this.plateCoord = plateCoord;
            this.t = t;
            this.errorRA = 0;
            this.errorDC = 0;
        }
    }
}
