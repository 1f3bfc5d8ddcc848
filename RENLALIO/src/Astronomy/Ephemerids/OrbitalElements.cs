namespace RENLALIO.Astronomy.Ephemerids
{
    /// <summary>
    /// Orbital elements of a comet (ObjetType "C": perihelion distance q at perihelion time JD)
    /// or an asteroid ("A": semi-major axis a, mean anomaly M at the epoch JD). Angles in
    /// degrees referred to the equinox (2000); MH and MG are the magnitude parameters.
    /// </summary>
    public class OrbitalElements
    {
        public string Name;
        public string ObjetType;
        public string ProvisionatlDesignation;
        public double JD;
        public double equinox;
        public double a;
        public double q;
        public double e;
        public double i;
        public double node;
        public double peri;
        public double M;
        public double MH;
        public double MG;
    }
}
