// Working replacement of the AForge.NET complex image, with the correlation the star tracker
// asks of it (the library isn't in the repo). Images are square, a power of 2 on each side.
using System;
using System.Drawing;

namespace AForge.Fourier
{
    public class ComplexImage : IDisposable
    {
        private Complex[,] data;

        /// <summary>The brightness of a bitmap as a complex image.</summary>
        public ComplexImage FromBitmap(Bitmap image)
        {
            ComplexImage res = new ComplexImage();
            res.data = new Complex[image.Height, image.Width];
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    Color c = image.GetPixel(x, y);
                    res.data[y, x].Re = (c.R + c.G + c.B) / 765f;
                }
            return res;
        }

        /// <summary>
        /// Cross-correlation with another image of the same size: (x, y) is the cyclic shift d
        /// where the sum of image(p) * this(p + d) peaks.
        /// </summary>
        public void Correlation(Bitmap image, ref float x, ref float y)
        {
            Complex[,] a = (Complex[,])data.Clone();
            Complex[,] b = FromBitmap(image).data;
            Transform(a, FFTDirection.Forward);
            Transform(b, FFTDirection.Forward);
            int h = a.GetLength(0), w = a.GetLength(1);
            for (int i = 0; i < h; i++)
                for (int j = 0; j < w; j++)
                {
                    b[i, j].Conjugate();
                    a[i, j] = a[i, j] * b[i, j];
                }
            Transform(a, FFTDirection.Backward);
            float best = float.MinValue;
            for (int i = 0; i < h; i++)
                for (int j = 0; j < w; j++)
                    if (a[i, j].Re > best) { best = a[i, j].Re; x = j; y = i; }
        }

        private static void Transform(Complex[,] d, FFTDirection direction)
        {
            int h = d.GetLength(0), w = d.GetLength(1);
            Complex[] row = new Complex[w];
            for (int i = 0; i < h; i++)
            {
                for (int j = 0; j < w; j++) row[j] = d[i, j];
                FourierTransform.FFT(row, direction);
                for (int j = 0; j < w; j++) d[i, j] = row[j];
            }
            Complex[] col = new Complex[h];
            for (int j = 0; j < w; j++)
            {
                for (int i = 0; i < h; i++) col[i] = d[i, j];
                FourierTransform.FFT(col, direction);
                for (int i = 0; i < h; i++) d[i, j] = col[i];
            }
        }

        public void Dispose() { data = null; }
    }
}
