namespace RENLALIO.Astronomy.Ephemerids
{
    /// <summary>
    /// Position of a comet or asteroid: right ascension in hours and declination in degrees
    /// (J2000 and of date), distance to the Sun and Delta to the Earth in AU, elongation and
    /// phase angle in degrees, the expected magnitude, and where it stands in the sky.
    /// </summary>
    public class TCometData
    {
        public string Name;
        public string ObjetType;
        public double alphaJ2000;
        public double deltaJ2000;
        public double alpha;
        public double delta;
        public double distance;
        public double Delta;
        public double elongation;
        public double phase;
        public double magnitude;
        public double altitude;
        public double azimut;
        public double hourangle;
    }
}
