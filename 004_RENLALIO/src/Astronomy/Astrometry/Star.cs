namespace RENLALIO.Astronomy.Astrometry
{
    /// <summary>
    /// A star found in an image: its centre in pixels, radius, peak and total flux.
    /// </summary>
    public class Star
    {
        public double x;
        public double y;
        public double radious;
        public double peak;
        public double flux;
    }
}
