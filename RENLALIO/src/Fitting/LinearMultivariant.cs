/*
 * Fits a multiple linear regression with an intercept by least squares, then computes fit and
 * residual diagnostics. Add appends one observation at a time: a target value, a row of
 * independent variables padded or trimmed to the declared count, and a zero placeholder residual.
 * Solve first runs Regression, which builds and inverts the normal equations to fill the
 * coefficient array. Only if that succeeds does it run Statistics, which overwrites the residuals
 * and sets the error, correlation and autocorrelation measures. Reset reallocates every list and
 * sizes the coefficients to the variable count plus one, so it must be called before reuse with a
 * different variable count.
 */
using System;
using System.Collections.Generic;

namespace RENLALIO.Fitting
{
    public class LinearMultivariant: IDisposable
    {
        /// <summary>
        /// Rows of independent variables, kept parallel to values and residuals: Add appends to all
        /// three together, so index k means the same observation in each list.
        /// </summary>
        private List<double[]> variables;
        private List<double> values;
        private List<double> residuals;
        /// <summary>
        /// coeff[0] holds the intercept and coeff[k] multiplies variable k-1; Reset allocates it as
        /// independientVariables + 1 entries.
        /// </summary>
        private double[] coeff;
        private int independientVariables;
        /// <summary>
        /// Limits how many leading variables Regression and Statistics use; the setter keeps it at
        /// or below independientVariables.
        /// </summary>
        private int variablesConsidered;

        /// <summary>
        /// Public results written by Statistics; they keep their earlier values whenever Solve
        /// returns false.
        /// </summary>
        public double MAE;
        public double RRSQ;
        public double DW;
        public double FR;
        /// <summary>
        /// Further diagnostics that Statistics computes and mostly rounds to seven decimals; no
        /// accessor exposes them.
        /// </summary>
        private double RMEAN;
        private double mean1;
        private double mean2;
        private double ESQV;
        private double VR1;
        private double VR2;
        private double FR1;
        private double SR2;

        public LinearMultivariant(int independientVariables)
        {
            Reset(independientVariables);
        }

        ~LinearMultivariant()
        {
            // Dispose only drops list and array references, so running it again from the finalizer
            // is harmless.
            Dispose();
        }

        /// <summary>
        /// After this call the lists are null, and Add or Solve will throw until Reset rebuilds
        /// them.
        /// </summary>
        public void Dispose()
        {
            if (variables != null)
            {
                variables.Clear();
                variables = null;
            }

            if (values != null)
            {
                values.Clear();
                values = null;
            }

            if (coeff != null) coeff = null;
        }

        public List<double[]> Variables
        {
            get { return variables; }
            set { variables = value; }
        }

        public List<double> Values
        {
            get { return values; }
            set { values = value; }
        }

        public double[] Coefficients { get { return coeff; } }

        public int VariablesConsidered
        {
            get { return variablesConsidered; }
            // Values above independientVariables are silently ignored and the previous setting is
            // kept; zero or negative values are accepted.
            set { if (value <= independientVariables) variablesConsidered = value; }
        }

        public void Reset(int independientVariables)
        {
            // Disposing first drops any earlier observations, so Reset always starts from an empty
            // data set.
            Dispose();
            variables = new List<double[]>();
            values = new List<double>();
            residuals = new List<double>();
            this.independientVariables = independientVariables;
            variablesConsidered = independientVariables;
            // The extra slot is for the intercept, e.g. 3 variables give 4 coefficients.
            coeff = new double[independientVariables + 1];
        }

        public bool Add(double value, double[] variables)
        {
            // Rows of the wrong length are normalised to independientVariables: with 3 declared,
            // {2,5} becomes {2,5,0} and {1,2,3,4} becomes {1,2,3}.
            if (variables.Length != this.independientVariables)
            {
                double[] newVariables = new double[this.independientVariables];
                for (int i = 0; i < Math.Min(variables.Length, this.independientVariables); i++)
                    newVariables[i] = variables[i];
                for (int i = variables.Length; i < this.independientVariables; i++)
                    newVariables[i] = 0;

                variables = newVariables;
            }

            this.values.Add(value);
            // When the length already matches, the caller's own array is stored rather than a
            // copy, so later edits to it change the data.
            this.variables.Add(variables);
            residuals.Add(0);
            return true;
        }

        public bool Solve()
        {
            // Statistics needs valid coefficients and at least a few observations, so it is
            // skipped whenever Regression fails.
            bool ok = Regression();
            if(ok)
                Statistics();

            return ok;
        }

        private bool Regression()
        {

            #region Calculations

            // The model uses at most as many variables as there are observations, e.g. 3 variables
            // with 2 points gives n = 2.
            int n = Math.Min(Math.Min(independientVariables, values.Count), variablesConsidered);
            int N = values.Count;
            int count, i, j;
            double sum;

            double[] others = new double[n + 1];

            // Check
            if (N == 1)
            {
                // With one observation the intercept is set to that value, and false keeps Solve
                // from running Statistics.
                coeff[0] = values[0];
                return false;
            }


            /* Definimos las matrices necesarias */
            double[,] DV = new double[N + 1, n + 1];

            /* Rellenamos con unos la columna cero de la matriz DV */
            for (i = 1; i <= N; i++) DV[i, 0] = 1;

            // DV is indexed from row 1, so row 0 stays unused; column 0 holds ones so that
            // coeff[0] becomes the intercept.
            for (i = 1; i <= N; i++)
                for (j = 1; j <= n; j++)
                    DV[i, j] = variables[i - 1][j - 1];


            /* Calculo de b */
            Matrix.SquareMatrix C = new Matrix.SquareMatrix(n + 1);
            // Builds the normal equations: others = DVᵀ·values and C = DVᵀ·DV, both of size n + 1,
            // accumulated over every observation.
            for (i = 0; i < n + 1; i++)
            {
                sum = 0;

                for (count = 1; count <= N; count++)
                {
                    sum += DV[count, i] * values[count - 1];
                }
                others[i] = sum;

                for (j = 0; j < n + 1; j++)
                {
                    sum = 0;
                    for (count = 1; count <= N; count++)
                    {
                        sum += DV[count, i] * DV[count, j];
                    }
                    C.A[i, j] = sum;
                }
            }

            // Formación de b
            double[,] matrixInv = C.Inverse();
            // A null inverse aborts the fit, and the coefficients keep their previous contents.
            if (matrixInv == null) return false;


            // Resolvemos el sistema de ecuaciones: 

            for (count = 0; count <= n; count++)
            {
                // Each coefficient is one row of the inverse times others, so coeff =
                // (DVᵀDV)⁻¹·DVᵀ·values.
                sum = 0;
                for (j = 0; j < n + 1; j++)
                {
                    sum += matrixInv[count, j] * others[j];
                }

                /* Sacamos b del resultado sum trasnformado en un double */
                coeff[count] = sum;
            }

            matrixInv = null;
            others = null;

            return true;
            #endregion
        }

        private void Statistics()
        {
            int count, i;
            int N = values.Count;
            // As in Regression, variablesConsidered limits n here. The fitted value
            // sums coeff[1..n] with n = min(independientVariables, N, variablesConsidered).
            int n = Math.Min(Math.Min(independientVariables, values.Count), variablesConsidered);
            double errorsum = 0;
            double valuessum = 0;

            #region RRSQ/FR
            // Get errors and Theoritical value.
            for (count = 0; count < N; count++)
            {
                // Fitted value = intercept plus the first n variables times their coefficients;
                // the residual is observed minus fitted.
                double Yt = coeff[0];
                for (i = 0; i < n; i++)
                    Yt += coeff[i + 1] * variables[count][i];

                residuals[count] = values[count] - Yt;
                errorsum += residuals[count];
                valuessum += values[count];
            }

            double errorMean, valueMean, s1, s2, s3;
            int N1, N2;

            errorMean = errorsum / N;
            valueMean = valuessum / N;
            s1 = 0;
            s2 = 0;

            for (count = 0; count < N; count++)
            {
                s1 += (residuals[count] - errorMean) * (residuals[count] - errorMean);
                s2 += (values[count] - valueMean) * (values[count] - valueMean);
            }

            // One minus the ratio of the residual sum of squares to the sum of squares of the
            // values about their mean, both taken about their means.
            RRSQ = 1.0 - s1 / s2;
            // F-style ratio of explained to residual variation with n and N-n-1 degrees of
            // freedom, e.g. N=20 and n=2 gives the factor 17/2.
            FR = (N - n - 1) * (s2 - s1) / (n * s1);
            #endregion

            #region RMEAN/ESQV/VR
            double sumErrors = 0;

            // This block uses only the first N-1 residuals (N1), skipping the last one.
            for (count = 0; count < N - 1; count++)
            {
                sumErrors += residuals[count];
            }

            N1 = N - 1;
            // Splits those N1 residuals into halves: for N=10, N1=9 and N2=4, so the first half is
            // residuals 0..3 and the second is 4..8.
            N2 = N1 / 2;
            double error_h1 = 0;

            for (count = 0; count < N2; count++)
            {
                error_h1 = error_h1 + residuals[count];
            }

            double error_h2 = 0;
            double N_div_2 = 0;

            for (count = 0; count < N2; count++)
            {
                N_div_2 = N_div_2 + 1.0;
            }

            error_h2 = 0;
            double N_Div2_err = 0;
            for (count = N2; count < N1; count++)
            {
                error_h2 = error_h2 + residuals[count];
                N_Div2_err = N_Div2_err + 1;
            }

            mean1 = error_h1 / N_div_2;
            mean2 = error_h2 / N_Div2_err;
            s3 = sumErrors / N1;

            // Rounded to seven decimal places, e.g. 0.123456789 becomes 0.1234568.
            RMEAN = (double)Math.Round(10000000.0 * s3) / 10000000.0;
            mean1 = (double)Math.Round(10000000.0 * mean1) / 10000000.0;
            mean2 = (double)Math.Round(10000000.0 * mean2) / 10000000.0;

            double sum1 = 0;
            for (count = 0; count < N - 1; count++)
            {
                sum1 = sum1 + ((double)Math.Pow((residuals[count] - s3), 2.0));
            }

            // The variance about s3 divides by N1 - 2, not by N1 - 1.
            sum1 = sum1 / (N1 - 2);
            ESQV = (double)Math.Round(((double)sum1 * 10000000.0)) / 10000000.0;

            double sum_h1 = 0;
            double sum_h2 = 0;

            for (count = 0; count < N2; count++)
            {
                sum_h1 = sum_h1 + ((double)Math.Pow((residuals[count] - mean1), 2.0));
            }

            for (count = N2; count < N1; count++)
            {
                sum_h2 = sum_h2 + ((double)Math.Pow((residuals[count] - mean2), 2.0));
            }

            // Each half's variance about its own mean divides by its count minus 2, e.g. 4 - 2 = 2
            // for the first half when N=10.
            VR1 = sum_h1 / (N_div_2 - 2.0);
            VR1 = (double)Math.Round((10000000.0 * VR1)) / 10000000.0;

            VR2 = sum_h2 / (N_Div2_err - 2.0);
            VR2 = (double)Math.Round((10000000.0 * VR2)) / 10000000.0;

            #endregion

            #region FR1/SR2
            double[] res_i = new double[N];
            double[] res_i1 = new double[N];
            double[] res_i2 = new double[N];
            double[] res_i3 = new double[N];

            int countA = 0;
            double med_i = 0;

            // res_i takes residuals 1..N1-1, while res_i2 (below) takes residuals 0..N1-2; both
            // hold N-2 values, forming lag-1 pairs from the first N1 residuals.
            for (count = 1; count < N1; count++)
            {
                res_i[countA] = residuals[count];
                med_i = med_i + residuals[count];

                countA = countA + 1;
            }

            int countB = 0;
            double med_i1 = 0;

            // res_i1 takes residuals 2..N1-1 and res_i3 takes 0..N1-3; both hold N-3 values,
            // forming lag-2 pairs.
            for (count = 2; count < N1; count++)
            {
                res_i1[countB] = residuals[count];
                med_i1 = med_i1 + residuals[count];

                countB = countB + 1;
            }

            int countC = 0;
            double med_i2 = 0;

            for (count = 0; count < N1 - 1; count++)
            {
                res_i2[countC] = residuals[count];
                med_i2 = med_i2 + residuals[count];

                countC = countC + 1;
            }

            int countD = 0;
            double med_i3 = 0;

            for (count = 0; count < N1 - 2; count++)
            {
                res_i3[countD] = residuals[count];
                med_i3 = med_i3 + residuals[count];

                countD = countD + 1;
            }

            med_i = med_i / countA;
            med_i1 = med_i1 / countB;
            med_i2 = med_i2 / countC;
            med_i3 = med_i3 / countD;

            double FR1_dif = 0;
            double FR1_dif1 = 0;
            double FR1_rest = 0;

            // N-2 equals countA and countC, so only the filled slots of the oversized arrays are
            // read.
            for (count = 0; count < (N - 2); count++)
            {
                FR1_dif = FR1_dif + Math.Pow(res_i[count] - med_i, 2.0);
                FR1_dif1 = FR1_dif1 + Math.Pow(res_i2[count] - med_i2, 2.0);
                FR1_rest = FR1_rest + (res_i2[count] - med_i2) * (res_i[count] - med_i);
            }
            // Pearson correlation of each residual with the residual one step earlier, so it lies
            // in [-1, 1].
            FR1 = (FR1_rest) / Math.Sqrt((FR1_dif) * (FR1_dif1));
            FR1 = (double)Math.Round((10000000.0 * FR1)) / 10000000.0;

            double dif_i = 0;
            double dif_t = 0;
            double err = 0;

            for (count = 0; count < (N - 3); count++)
            {
                dif_i = dif_i + Math.Pow(res_i1[count] - med_i1, 2.0);
                dif_t = dif_t + Math.Pow(res_i3[count] - med_i3, 2.0);

                err = err + (res_i1[count] - med_i1) * (res_i3[count] - med_i3);
            }

            // The same correlation for residuals two steps apart, over N-3 pairs.
            SR2 = err / Math.Sqrt((dif_i) * (dif_t));
            SR2 = (double)Math.Round((10000000.0 * SR2)) / 10000000.0;
            #endregion

            #region DW
            double error;
            double MAE_dif = 0;
            double DW_dif = 0;
            double DW_part = 0;

            error = residuals[0];
            MAE_dif = Math.Abs(error);
            DW_part = residuals[0] * residuals[0];
            DW_dif = 0;

            double DW_div = residuals[0] * residuals[0];
            double DW_error = residuals[0];


            // Unlike the blocks above, these sums run over all N residuals.
            for (count = 1; count < N; count++)
            {
                error = residuals[count];
                DW_error = DW_error + error;
                MAE_dif = MAE_dif + Math.Abs(error);

                DW_dif = DW_dif + (residuals[count] - residuals[count - 1]) * (residuals[count] - residuals[count - 1]);
                DW_div = DW_div + residuals[count] * residuals[count];

                DW_part = DW_part + (error * error);

            }

            MAE = MAE_dif / N;
            // Sum of squared successive residual differences over the sum of squared residuals;
            // identical residuals give 0, alternating signs push it towards 4.
            DW = (DW_dif) / (DW_div);

            MAE = (double)Math.Round((MAE) * 100000) / 100000;
            DW = (double)Math.Round(DW * 100000) / 100000;
            #endregion

            #region SR1
            double SR1_sum1 = 0;
            double SR1_sum2 = 0;
            double SR1_part1 = 0;

            double[] SR1_1 = new double[N - 1];
            double[] SR1_2 = new double[N - 1];

            // Every weight is 1, so SR1_sum1 ends as N1 and the weighted mean and variance below
            // are plain ones.
            for (count = 0; count < N1; count++)
            {
                SR1_1[count] = residuals[count];
                SR1_2[count] = 1.0;
            }

            for (int a = 0; a < N1; a++)
            {
                SR1_sum1 = SR1_sum1 + SR1_2[a];
                SR1_part1 = SR1_part1 + SR1_1[a] * SR1_2[a];
                SR1_sum2 = SR1_sum2 + SR1_2[a] * (double)Math.Pow(SR1_1[a], 2.0);
            }

            // Weighted variance by the shortcut Σw·x² − (Σw·x)²/Σw, divided by Σw (population
            // form); SR1_final is its square root.
            double SR1_div = SR1_sum2 - (SR1_part1 * SR1_part1) / SR1_sum1;
            SR1_div = SR1_div / SR1_sum1;

            double SR1_final = Math.Sqrt(SR1_div);

            double SR1_mean = SR1_part1 / SR1_sum1;

            double[] SR1_st = new double[N - 1];

            for (int b = 0; b < N1; b++)
            {
                SR1_st[b] = (SR1_1[b] - SR1_mean) / SR1_final;
            }

            double[] SR1_st_order = new double[N1];

            for (count = 0; count < N1; count++)
            {
                SR1_st_order[count] = SR1_st[count];
            }

            countA = 0;
            // Exchange sort of the standardised residuals into ascending order in SR1_st_order,
            // leaving SR1_st in its original order.
            for (count = 0; count < N1 - 1; count++)
            {
                countA = count + 1;
                while (countA < N1)
                {
                    if (SR1_st_order[countA] < SR1_st_order[count])
                    {
                        double temp = (double)SR1_st_order[count];
                        SR1_st_order[count] = (double)SR1_st_order[countA];
                        SR1_st_order[countA] = (double)temp;
                    }
                    countA = countA + 1;
                }
            }

            double[] SR1_p = new double[N1];
            for (count = 0; count < N1; count++)
            {
                SR1_p[count] = SR1_2[count];
            }

            // Looks up each sorted value's weight by matching equal values; since all weights are
            // 1, SR1_p stays all ones.
            for (count = 0; count < N1; count++)
            {
                for (int g = 0; g < N1; g++)
                {
                    if (SR1_st_order[count] == SR1_st[g])
                    {
                        SR1_p[count] = SR1_2[g];
                    }
                }
            }

            double[] SR1_Pest = new double[N1];
            double SR1_cumP = 0;
            for (int m = 0; m < N1; m++)
            {
                // For a standardised value z, the estimate is 1 − z/2 when z ≥ 0 and z/2
                // otherwise, e.g. z = 0.4 gives 0.8.
                SR1_cumP = SR1_st_order[m];

                if (SR1_st_order[m] >= 0)
                {
                    SR1_Pest[m] = (1 - SR1_cumP / 2);
                }
                else
                {
                    SR1_Pest[m] = (SR1_cumP / 2);
                }
                SR1_cumP = 0;
            }

            double[] SR1_fo = new double[N1];
            // Cumulative observed fraction: with unit weights entry m is (m+1)/N1, e.g. 1/9, 2/9,
            // … for N1 = 9.
            SR1_fo[0] = SR1_p[0] / SR1_sum1;
            for (int m = 1; m < N1; m++)
            {
                SR1_fo[m] = SR1_fo[m - 1] + (SR1_p[m] / SR1_sum1);
            }

            double[] SR1_FC = new double[N1];
            SR1_FC[0] = Math.Abs((SR1_fo[0] - SR1_Pest[0]));
            countA = 0;
            for (countA = 1; countA < N1; countA++)
            {
                // At each step the larger of two gaps is kept: observed minus estimate at this
                // step, and estimate minus observed at the previous step.
                double C1 = Math.Abs((SR1_fo[countA] - SR1_Pest[countA]));
                double C2 = Math.Abs((SR1_Pest[countA] - SR1_fo[(countA - 1)]));
                SR1_FC[countA] = Math.Max(C1, C2);
            }

            for (count = 0; count < N1 - 1; count++)
            {

                countA = count + 1;
                while (countA < N1)
                {
                    if (SR1_FC[countA] < SR1_FC[count])
                    {
                        double temp = SR1_FC[count];
                        SR1_FC[count] = SR1_FC[countA];
                        SR1_FC[countA] = temp;
                    }
                    countA = countA + 1;
                }
            }

            // After the ascending sort the last entry is the largest gap.
            double SR1_Dmax = SR1_FC[N1 - 1];
            double SR1_final2 = SR1_Dmax;

            double SR1_d = Math.Sqrt(SR1_sum1);

            // Scales the comparison thresholds from SR1_d, the square root of the observation
            // count N1.
            double SR1_d27 = SR1_d - 0.01 + (0.85 / SR1_d);
            double SR1_10usa = 0.775 / SR1_d27;
            double SR1_5usa = 0.819 / SR1_d27;
            double SR1_1usa = 0.895 / SR1_d27;
            double SR1_no = 0.995 / SR1_d27;

            double SR1_V = SR1_final2;

            // The thresholds rise with their constants (SR1_10usa < SR1_5usa < SR1_1usa < SR1_no),
            // so the chain tests bands of SR1_V from the narrowest upward, and each band ends the
            // method.
            if (SR1_V <= SR1_no && SR1_V > SR1_1usa)
            {
                return;
            }
            else if (SR1_V <= SR1_1usa && SR1_V > SR1_5usa)
            {
                return;
            }
            else if (SR1_V <= SR1_5usa && SR1_V > SR1_10usa)
            {
                return;
            }
            else if (SR1_V <= SR1_10usa)
            {
                return;
            }
            #endregion
        }
    }
}
