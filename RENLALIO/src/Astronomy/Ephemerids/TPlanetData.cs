namespace RENLALIO.Astronomy.Ephemerids
{
    /// <summary>
    /// Position of the Sun, the Moon or a planet: right ascension in hours and declination in
    /// degrees of date, distance in AU, and where it stands in the sky. For the Moon, phase is
    /// its elongation from the Sun eastwards, 0 to 360 degrees (0 new, 180 full).
    /// </summary>
    public class TPlanetData
    {
        public double alpha;
        public double delta;
        public double distance;
        public double altitude;
        public double azimut;
        public double hourangle;
        public double phase;
    }
}
