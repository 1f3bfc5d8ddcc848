/*
 * Names the two transform directions, forward as 1 and backward as -1.
 */
namespace AForge.Fourier
{
    public enum FFTDirection
    {
        Forward = 1,
        Backward = -1
    }
}
