// Working replacement of the AForge.NET fast Fourier transform (the library isn't in the repo).
using System;

namespace AForge.Fourier
{
    public static class FourierTransform
    {
        /// <summary>
        /// Radix-2 transform in place; the length must be a power of 2. The exponent takes the
        /// sign of direction, and the forward transform is divided by the length, so a backward
        /// transform restores the data and 2 |X[k]| is the amplitude of the k-th harmonic.
        /// </summary>
        public static void FFT(Complex[] data, FFTDirection direction)
        {
            int n = data.Length;
            for (int i = 1, j = 0; i < n; i++)
            {
                int bit = n >> 1;
                for (; (j & bit) != 0; bit >>= 1) j ^= bit;
                j ^= bit;
                if (i < j) { Complex t = data[i]; data[i] = data[j]; data[j] = t; }
            }
            for (int len = 2; len <= n; len <<= 1)
            {
                double angle = (int)direction * 2 * Math.PI / len;
                Complex w = new Complex((float)Math.Cos(angle), (float)Math.Sin(angle));
                for (int i = 0; i < n; i += len)
                {
                    Complex wk = new Complex(1, 0);
                    for (int k = 0; k < len / 2; k++)
                    {
                        Complex u = data[i + k];
                        Complex v = data[i + k + len / 2] * wk;
                        data[i + k] = new Complex(u.Re + v.Re, u.Im + v.Im);
                        data[i + k + len / 2] = new Complex(u.Re - v.Re, u.Im - v.Im);
                        wk = wk * w;
                    }
                }
            }
            if (direction == FFTDirection.Forward)
                for (int i = 0; i < n; i++) data[i] = new Complex(data[i].Re / n, data[i].Im / n);
        }
    }
}
