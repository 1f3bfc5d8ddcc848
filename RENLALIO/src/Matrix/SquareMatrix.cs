/*
 * Computes the determinant of a square matrix by cofactor expansion along the first row, and the
 * inverse as the adjugate divided by the determinant. Both recurse over minors, so the work grows
 * factorially with dimension; Inverse returns null when the determinant is exactly zero.
 */
using System;

namespace RENLALIO.Matrix
{
    public class SquareMatrix
    {
        public double[,] A;
        int dimension;
        public SquareMatrix(double[,] A)
        {
            // The array is kept by reference, not copied, and its first dimension is taken as the
            // size.
            this.A = A;
            dimension = A.GetLength(0);

        }
        public SquareMatrix(int dimension)
        {
            this.dimension = dimension;
            A = new double[dimension, dimension];
            for (int i = 0; i < dimension; i++)
            {
                for (int j = 0; j < dimension; j++)
                    A[i, j] = 0;
            }
        }
        public double[,] Inverse()
        {
            double[,] Inv = new double[dimension, dimension];
            double det = Determinant(A);
            if (det == 0)
                return null;
            else
            {
                for (int a = 0; a < dimension; a++)
                {
                    for (int b = 0; b < dimension; b++)
                    {
                        // p is the minor of A without row a and column b.
                        double[,] p = new double[dimension - 1, dimension - 1];
                        int m;
                        int n;
                        for (int i = 0; i < dimension - 1; i++)
                        {
                            if (i < b) m = i;
                            else m = i + 1;
                            for (int j = 0; j < dimension - 1; j++)
                            {
                                if (j < a) n = j;
                                else n = j + 1;
                                p[j, i] = A[n, m];
                            }
                        }
                        double s;
                        // The sign is +1 when a + b is even; for a = 0, b = 1, (1+2)/2 = 1.5 does
                        // not round to itself, giving −1.
                        if (System.Math.Round((a + 1 + b + 1) / 2.0) == (a + 1 + b + 1) / 2.0) s = 1;
                        else s = -1;
                        // Writing the cofactor of (a, b) into [b, a] transposes it, as the
                        // adjugate requires.
                        Inv[b, a] = Determinant(p) * s / det;
                        
                    }
                    
                }
                return Inv;
            }
        }
        public double Determinant()
        {
            return Determinant(A);
        }
        private double Determinant(double[,] A)
        {
            double det = 0;
            int n = A.GetLength(0);
            if (n == 1)
                return A[0, 0];
            else
            {
                int s = 1;
                for (int m = 0; m < n; m++)
                {
                    // Zero entries add nothing, so their minors are skipped.
                    if (A[0, m] != 0)
                    {
                        double[,] p = new double[n - 1, n - 1];
                        int k;
                        for (int i = 0; i < n - 1; i++)
                        {
                            if (i < m) k = i;
                            else k = i + 1;
                            for (int j = 0; j < n - 1; j++)
                            {
                                // The minor drops row 0 and column m; for [[a,b],[c,d]] the sum
                                // gives a·d − b·c.
                                p[j, i] = A[j + 1, k];
                            }
                        }
                        det += A[0, m] * s * Determinant(p);
                    }
                    s = -s;
                }
                return det;
            }
        }
    }
}
