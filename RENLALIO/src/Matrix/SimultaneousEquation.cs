/*
 * Solves n linear equations in n unknowns by recursive elimination: each step removes the last
 * unknown from the other equations, solves the smaller system, then back-substitutes. Results
 * overwrite coef, so the coefficients are lost after solve and answers are read with getAnswer.
 */
namespace RENLALIO.Matrix
{
    public class SimultaneousEquation
    {
        /// <summary>
        /// Row i holds coef[i,0]·x0 + … + coef[i,n−1]·x(n−1) + coef[i,n] = 0, the constant in the
        /// last column.
        /// </summary>
        public double[,] coef;
        protected int dimension;

        public SimultaneousEquation(int dimension)
        {
            this.dimension = dimension;
            coef = new double[dimension, dimension + 1];
            for (int i = 0; i < dimension; i++)
            {
                for (int j = 0; j < dimension + 1; j++)
                    coef[i, j] = 0;
            }
        }
        public double getAnswer(int i)
        {
            return coef[i, i + 1];
        }
        public void solve()
        {
            solve(dimension);
        }
        private void solve(int k) // the first k equations (or variables)
        {
            if (k == 1)
            {
                // A zero coefficient yields the answer 0 instead of a division.
                if (coef[0, 0] == 0)
                {
                   coef[0, 1] = 0;
                }
                else
                    coef[0, 1] = -coef[0, 1] / coef[0, 0];
            }
            else
            {
                int i, j;
                int nLastEnt = -1;
                // The last of the first k rows that uses unknown k−1 becomes the pivot.
                for (i = 0; i < k; i++)
                {
                    if (coef[i, k - 1] != 0)
                        nLastEnt = i;
                }
                if (nLastEnt == -1)
                {
                    // Unknown k−1 appears nowhere, so constants shift left to the smaller system's
                    // constant slot and the unknown is set to 0.
                    for (i = 0; i < k - 1; i++)
                        coef[i, k - 1] = coef[i, k];
                    solve(k - 1);
                    coef[k - 1, k] = 0;
                }
                else
                {
                    // swap equationss
                    if (nLastEnt < k - 1)
                    {
                        j = 0;
                        while (j < k + 1)
                        {
                            double temp = coef[nLastEnt, j];
                            coef[nLastEnt, j] = coef[k - 1, j];
                            coef[k - 1, j] = temp;
                            j++;
                        }
                    }
                    // Rows using unknown k−1 are divided by that coefficient, which is then
                    // treated as 1 without being rewritten.
                    for (i = 0;  i < k; i++)
                    {
                        if (coef[i, k - 1] != 0)
                        {

                            for (j = 0; j < k + 1; j++)
                            {
                                if (j != k - 1)
                                {
                                    coef[i, j] /= coef[i, k - 1];
                                }
                            }
                        }
                    }
                    for (i = 0; i < k - 1; i++)
                    {
                        if (coef[i, k - 1] == 0)
                        {
                            coef[i, k - 1] = coef[i, k];
                        }
                        else
                        {
                            // Subtracting the pivot row removes unknown k−1; the new constant goes
                            // to column k−1, the smaller system's constant slot.
                            for (j = 0; j < k - 1; j++)
                                coef[i, j] -= coef[k - 1, j];
                            coef[i, k - 1] = coef[i, k] - coef[k - 1, k];
                        }
                    }
                    solve(k - 1);
                    // x(k−1) = −(constant + Σ coef·x_j); for x0 + x1 − 3 = 0 and x0 − x1 − 1 = 0
                    // this gives x0 = 2, then x1 = 1.
                    for (j = 0; j < k - 1; j++)
                    {
                        coef[k - 1, j] *= coef[j, j + 1];
                        coef[k - 1, k] += coef[k - 1, j];
                    }
                    coef[k - 1, k] = -coef[k - 1, k];
                    return;
                }
            }

        }
       
        
    }
}
