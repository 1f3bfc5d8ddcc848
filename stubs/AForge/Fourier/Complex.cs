// Working replacement of the AForge.NET complex number the frequency analysis uses (the
// library isn't in the repo); the project keeps its FFTDirection in 004.
using System;

namespace AForge.Fourier
{
    public struct Complex
    {
        public float Re;
        public float Im;

        public Complex(float re, float im) { Re = re; Im = im; }

        public Complex(Complex c) { Re = c.Re; Im = c.Im; }

        public float Magnitude { get { return (float)Math.Sqrt(Re * Re + Im * Im); } }

        public void Conjugate() { Im = -Im; }

        public static Complex operator *(Complex a, Complex b)
        {
            return new Complex(a.Re * b.Re - a.Im * b.Im, a.Re * b.Im + a.Im * b.Re);
        }
    }
}
