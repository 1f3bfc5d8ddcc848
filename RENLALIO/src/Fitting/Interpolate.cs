using System;
using RENLALIO.Discrete;
using RENLALIO.Matrix;

namespace RENLALIO.Fitting
{
    /// <summary>
    /// Base class for fits over a Sampler. It keeps running sums for a least-squares line and
    /// offers a polynomial fit.
    /// </summary>
    public abstract class Interpolate : IDisposable
    {
        protected double N;
        protected double SumT;
        protected double SumV;
        protected double SumTT;
        protected double SumTV;
        protected double slope;
        protected double intercept;

        protected Sampler sampler;

        /// <summary>
        /// Destroys the interpolation
        /// </summary>
        public abstract void Destroy();

        /// <summary>
        /// Fits a value using T
        /// </summary>
        /// <param name="T">Time</param>
        /// <returns>Fitted value</returns>
        public abstract double Fit(double T);

        /// <summary>
        /// Constructor
        /// </summary>
        public Interpolate(Sampler sampler)
        {
            // The sampler is held by reference, so polyRegression reads its current data.
            this.sampler = sampler;
            Reset();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~Interpolate()
        {
            Dispose();
        }

        /// <summary>
        /// Destroys this object
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Resets the data of statistics
        /// </summary>
        public void Reset()
        {
            N = 0;
            SumT = 0;
            SumV = 0;
            SumTT = 0;
            SumTV = 0;
            slope = 0;
            intercept = 0;
        }
        /// <summary>
        /// Stats obtains statistical information for each point
        /// </summary>
        /// <param name="T">Absisc value</param>
        /// <param name="Val">Ordinant value</param>
        public void Stats(double T, double Val)
        {
            // Updates the running sums and refits the line in O(1). For the points (0,1),(1,3): X
            // = 2*1 - 1 = 1, slope = (6-4)/1 = 2, and intercept = (4-2)/2 = 1.
            N++;
            SumT += T;
            SumTT += T * T;
            SumV += Val;
            SumTV += T * Val;
            double X = N * SumTT - SumT * SumT;
            // X is 0 while all T values are equal, which includes the first point. slope and
            // intercept then keep their earlier values.
            if (X != 0)
            {
                slope = (N * SumTV - SumT * SumV) / X;
                intercept = (SumV - slope * SumT) / N;
            }
        }
        /// <summary>
        /// Method to make a polynominal statistical pitting to the data of the sampler
        /// </summary>
        /// <param name="m">degree of interpolation</param>
        /// <returns>an array with in m+1 element with the values of the interpolation</returns>
        protected double[] polyRegression(int m)
        {
            // Fits a polynomial of degree m through the normal equations. P[i] is the coefficient
            // of t^i. The result is null when n < m or the matrix cannot be inverted.
            int i, j, k;
            double x;
            double[] Y = new double[m + 1];
            double[] X = new double[2 * m + 1];
            double[,] a = new double[m + 1, m + 1];
            double[,] B;
            int minorsize = m + 1;
            int n = sampler.dT.Count;

            if (n < m) return null;

            for (i = 0; i <= m; i++)
            {
                x = 0;
                for (j = 0; j < n; j++)
                {
                    // Only the first channel of each sample, dV[j][0], is fitted.
                    if (i == 0)
                        x = x + sampler.dV[j][0];
                    else
                        x = x + (double)Math.Pow(sampler.dT[j], i) * sampler.dV[j][0];
                }
                Y[i] = x;
            }

            for (i = 0; i <= 2 * m; i++)
            {
                x = 0;
                for (j = 0; j < n; j++)
                {
                    // X[i] is the sum of t^i, which is needed up to power 2m. Math.Pow(0,0) is 1,
                    // so X[0] equals n.
                    x = x + (double)Math.Pow(sampler.dT[j], i);
                }
                X[i] = x;
            }

            for (i = 0; i < m + 1; i++)
            {
                k = 0;
                while (k < m + 1)
                {
                    // a[i,k] = sum of t^(i+k), the Hankel matrix of the normal equations.
                    a[i, k] = X[i + k];
                    k++;
                }
            }

            SquareMatrix M = new SquareMatrix(a);		// Inverse of SquareMatrix
            B = M.Inverse();
            if (B == null) // system couldn't be solved
                return null;

            double[] P = new double[m + 1];

            // P = B·Y solves the normal equations.
            for (i = 0; i <= m; i++)
            {
                x = 0;
                for (k = 0; k <= m; k++)
                {
                    x = x + B[i, k] * Y[k];
                }
                P[i] = x;
            }
            return P;
        }
    }
}
