using System;

namespace RENLALIO.Astronomy.Astrometry
{
    /// <summary>
    /// Plate transformation from the (x, y) of one list to the (x, y) of another: a polynomial
    /// of the given order, with the terms of Terms for each output coordinate.
    /// </summary>
    public class Trans
    {
        public AdjustType order = AdjustType.Linear;
        /// <summary>Coefficients of x' and y': the constant, then one per term.</summary>
        public double[] a = new double[8];
        public double[] b = new double[8];
        /// <summary>Stars matched with this transformation.</summary>
        public int nm;
        /// <summary>Residual deviation of the matched stars on each axis.</summary>
        public double sx, sy;

        /// <summary>The terms of the polynomial at (x, y): linear x, y; quadratic adds x², xy,
        /// y²; cubic adds x r² and y r².</summary>
        public static double[] Terms(double x, double y, AdjustType order)
        {
            switch (order)
            {
                case AdjustType.Quadratic:
                    return new double[] { x, y, x * x, x * y, y * y };
                case AdjustType.Cubic:
                    double r2 = x * x + y * y;
                    return new double[] { x, y, x * x, x * y, y * y, x * r2, y * r2 };
                default:
                    return new double[] { x, y };
            }
        }

        public void Solve(double x, double y, ref double outX, ref double outY)
        {
            double[] t = Terms(x, y, order);
            outX = a[0];
            outY = b[0];
            for (int i = 0; i < t.Length; i++)
            {
                outX += a[i + 1] * t[i];
                outY += b[i + 1] * t[i];
            }
        }

        /// <summary>
        /// Image scale in arcseconds a pixel from the linear terms (standard coordinates in
        /// radians); gives the focal length in mm for the pixel size in micrometres, and in
        /// angle the rotation of the image x axis on the sky in degrees. alpha and delta, the
        /// field centre, are where the scale is wanted: the linear terms hold it for the field.
        /// </summary>
        public double GetScale(double alpha, double delta, double pixelSize, ref double focalLength, ref double angle)
        {
            double radPerPixel = Math.Sqrt(Math.Abs(a[1] * b[2] - a[2] * b[1]));
            focalLength = pixelSize / 1000.0 / Math.Tan(radPerPixel);
            angle = Math.Atan2(b[1], a[1]) * 180 / Math.PI;
            return radPerPixel * 180 / Math.PI * 3600;
        }
    }
}
