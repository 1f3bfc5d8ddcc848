namespace RENLALIO.Astronomy.Astrometry
{
    /// <summary>
    /// A triangle of three stars of a list. Its sides are sorted a >= b >= c; vertex A joins
    /// sides a and b, B joins a and c, C joins b and c, so similar triangles name their vertices
    /// alike. ba and ca are the shape, a the size.
    /// </summary>
    public class s_triangle
    {
        public int A, B, C;
        public double a, ba, ca;
    }
}
