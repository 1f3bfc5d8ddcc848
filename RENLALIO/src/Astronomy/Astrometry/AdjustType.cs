
/*
 * Names three adjustment orders: linear, quadratic and cubic.
 */
namespace RENLALIO.Astronomy.Astrometry
{
    public enum AdjustType { Linear, Quadratic, Cubic }
}
