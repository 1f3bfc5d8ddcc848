/*
 * Fits a multiple linear regression by ordinary least squares. Add collects samples, each a target
 * value plus a vector of independent variables. Solve builds the normal equations X'X·c = X'y,
 * inverts X'X through SquareMatrix and stores the intercept and slopes in Coefficients. Only when
 * that succeeds does Statistics recompute residuals from those coefficients and derive R², an F
 * ratio, mean absolute error, a Durbin–Watson ratio, lag-one and lag-two residual correlations,
 * and half-sample means and variances. Reset must run before a new data set, and Add keeps the
 * values, variables and residuals lists the same length, since the later steps index all three by
 * the same position.
 */
using System;
using System.Collections.Generic;

namespace RENLALIO.Matrix
{
    class LinearMultivariant : IDisposable
    {
        #region Properties

        /// <summary>
        /// Variables used to calculate
        /// </summary>
        private List<double[]> variables;
        /// <summary>
        /// The setter stores the caller's list itself and does not resize residuals, so a
        /// replacement list should hold as many entries as Values.
        /// </summary>
        public List<double[]> Variables
        {
            get { return variables; }
            set { variables = value; }
        }

        /// <summary>
        /// Values to match the variables
        /// </summary>
        private List<double> values;
        public List<double> Values
        {
            get { return values; }
            set { values = value; }
        }
        /// <summary>
        /// Residuals of the regression
        /// </summary>
        private List<double> residuals;

        /// <summary>
        /// Number of independent variables
        /// </summary>
        private int independientVariables;

        /// <summary>
        /// Table of results
        /// </summary>
        private double[] coeff;
        public double[] Coefficients
        {
            get { return coeff; }
        }

        /// <summary>
        /// Numbers of variables to be considered
        /// </summary>
        private int variablesConsidered;
        public int VariablesConsidered
        {
            get { return variablesConsidered; }
            // Values above the declared count are ignored, so this setting can only narrow the
            // columns used by Regression and Statistics.
            set { if (value <= independientVariables)variablesConsidered = value; }
        }

        /// <summary>
        /// These results are written only by Statistics, so they keep their previous values when
        /// Regression returns false.
        /// </summary>
        public double MAE = 0;
        public double RRSQ = 0;
        public double DW = 0;
        public double FR = 0;

        /// <summary>
        /// Intermediate figures from Statistics, rounded to seven decimals and not exposed outside
        /// the class.
        /// </summary>
        private double RMEAN = 0;
        private double mean1 = 0;
        private double mean2 = 0;
        private double ESQV = 0;
        private double VR1 = 0;
        private double VR2 = 0;
        private double FR1 = 0;
        private double SR2 = 0;
 
        /// <summary>
        /// Tolerance between data considered a 0
        /// </summary>
        private double tol;

        #endregion Properties

        #region Constructors and Destructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="independientVariables">Numbers of independent variables</param>
        public LinearMultivariant(int independientVariables)
        {
            Reset(independientVariables);
            // tol is set after Reset, because Reset itself does not touch it.
            tol = 0.001f;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~LinearMultivariant()
        {
            // The finalizer only drops managed list references through Dispose.
            Dispose();
        }

        /// <summary>
        /// Destroy the object
        /// </summary>
        public void Dispose() {
            // Clearing before nulling empties the list instance itself, so any caller still
            // holding it through the Variables or Values getter sees it emptied; residuals are
            // left for Reset to replace.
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

        #endregion Constructors and Destructors

        #region Public methods

        /// <summary>
        /// Cose to be done at the begining of a calculation
        /// </summary>
        /// <param name="independientVariables">Number of independent variable</param>
        public void Reset(int independientVariables)
        {
            // Dispose clears the old lists in place, so any list handed in through the Variables
            // or Values setter is emptied here too.
            Dispose();
            variables = new List<double[]>();
            values = new List<double>();
            residuals = new List<double>();
            this.independientVariables = independientVariables;
            this.variablesConsidered = independientVariables;
            // The array has one extra slot: index 0 holds the intercept and index i holds the
            // slope for variable i-1.
            coeff = new double[independientVariables + 1];
        }

        /// <summary>
        /// Adds a new set of variables and required value to the calculation
        /// </summary>
        /// <param name="value">The result of the calculation</param>
        /// <param name="variables">Array of variables</param>
        /// <returns>true if successful</returns>
        public bool Add(double value, double[] variables) {
            // A vector of the wrong length is copied, padded with zeros or truncated; with 3
            // declared variables, {2,5} becomes {2,5,0} and {1,2,3,4} becomes {1,2,3}. When the
            // length already matches, the caller's array itself is stored, so later changes to it
            // show through.
            if (variables.Length != independientVariables)
            { // resize
                double[] v = new double[independientVariables];
                for (int i=0; i < Math.Min(variables.Length, independientVariables); i++) v[i] = variables[i];
                for (int i = variables.Length; i < independientVariables; i++) v[i] = 0;
                variables = v;
            }
            this.values.Add(value);
            this.variables.Add(variables);
            // A placeholder residual keeps the three lists aligned until Statistics overwrites it.
            this.residuals.Add(0);
            return true;
        }

        /// <summary>
        /// Solve linear pseudo regression
        /// </summary>
        /// <returns>always true</returns>
        public bool Solve()
        {
            // The result is true either way; Statistics runs only when Regression managed to
            // compute coefficients.
            bool r = true;
            if (Regression()) Statistics();
            return r;
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Applies a linear regression to the matrix
        /// </summary>
        /// <returns>false if failed</returns>
        private bool Regression() {

            // The effective column count is the smallest of the declared count, the number of
            // samples and variablesConsidered. For example, 4 declared variables and 3 samples
            // give 3 columns, using the first 3 entries of each vector. Any coefficient slots
            // beyond that count keep their earlier values.
            int independientVariables = Math.Min(Math.Min(this.independientVariables, values.Count), variablesConsidered);
            int size = values.Count;
            int i, j, k;
            double sum;
            double[] sumUV = new double[independientVariables + 1];
            int cols = independientVariables + 1;

            // A single sample yields just an intercept equal to its value, and false stops Solve
            // from running Statistics on it.
            if (size == 1) // only 1 line, no regression
            {
                coeff[0] = values[0];
                return false;
            }

            // Rows are 1-based: row 0 stays zero and is skipped by every loop, and column 0 holds
            // 1s so that coeff[0] becomes the intercept.
            double[,] a = new double[size + 1, independientVariables + 1];
            double[,] b;

            for (k = 1; k <= size; k++) a[k, 0] = 1;
            for (k = 1; k <= size; k++) for (j = 1; j <= independientVariables; j++) a[k, j] = variables[k-1][j-1];

            // calculates matrix x*x' and x*y (sumUV)
            SquareMatrix square = new SquareMatrix(independientVariables + 1);

            // Builds X'X in square.A and X'y in sumUV. With one variable and samples (x=1,y=2) and
            // (x=2,y=3), square is [[2,3],[3,5]] and sumUV is [5,8]. The inverse is
            // [[5,-3],[-3,2]], so coeff becomes [1,1], which gives y = 1 + x.
            for (j = 0; j < independientVariables + 1; j++)
            {
                sum = 0;
                for (k = 1; k <= size; k++) 
                    sum += a[k, j] * values[k - 1];
                sumUV[j] = sum;
                for (i = 0; i < independientVariables + 1; i++)
                {
                    sum = 0;
                    for (k = 1; k <= size; k++) sum += a[k, j] * a[k, i];
                    square.A[j, i] = sum;
                }
            }

            b = square.Inverse();			// Inverse of SquareMatrix
            // A null inverse means the system could not be solved; coeff then keeps whatever it
            // held before.
            if (b == null) // system couldn't be solved
                return false;

            // The coefficients are the inverse of X'X multiplied by X'y.
            for (i = 0; i < independientVariables + 1; i++)
            {
                sum = 0;
                for (j = 0; j < independientVariables + 1; j++)
                {
                    sum = sum + b[i, j] * sumUV[j];
                }
                coeff[i] = sum;
            }

            b = null;
            sumUV = null;

            return true;
        }

        /// <summary>
        /// Calculates some statistics on the calculus perfomes
        /// </summary>
        private void Statistics() {
            int n, m;
            int L = this.values.Count;
            // K counts the same variable columns that Regression used, capped by variablesConsidered.
            int K = Math.Min(Math.Min(this.independientVariables, this.values.Count), variablesConsidered);

            double SUMU = 0;
            double SUMUU = 0;

            // Residual n is the observed value minus the prediction from the intercept and the
            // first K slopes; SUMU totals the residuals and SUMUU totals the observed values.
            for (n = 0; n < L; n++)
            {
                double zi = this.coeff[0];
                for (m = 0; m < K; m++) zi += this.coeff[m + 1] * variables[n][m];
                this.residuals[n] = this.values[n] - zi;
                SUMU += this.residuals[n];
                SUMUU += this.values[n];
            }

            double MEANU = SUMU / L;
            double MEANUU = SUMUU / L;

            double SSE = 0;
            double SSF = 0;

            for (n = 0; n < L; n++)
            {
                SSE += (this.residuals[n] - MEANU) * (this.residuals[n] - MEANU);
                SSF += (this.values[n] - MEANUU) * (this.values[n] - MEANUU);
            }

            // R² compares the spread of the residuals about their mean (SSE) with the spread of
            // the values about theirs (SSF). With doubles, a constant target (SSF = 0) yields an
            // infinite or NaN result rather than an exception.
            this.RRSQ = 1 - (SSE / SSF);

            // F ratio = (L−K−1)(SSF−SSE)/(K·SSE), which grows as the model explains more of the
            // spread.
            this.FR = (L - K - 1) * (SSF - SSE) / (K * SSE);

            double SUMRES = 0;
            double S2 = 0;
            for (n = 0; n < L-1; n++)
            {
                SUMRES += this.residuals[n];
            }
            // From here on, most figures use only the first L−1 residuals, split at half =
            // Length/2; for example, L=11 gives Length 10, with halves 0–4 and 5–9.
            int Length = L - 1;
            int half = Length / 2;
            double SUMSUB1 = 0;
            double SUMSUB2 = 0;
            double H1 = 0;
            double H2 = 0;

            for (n = 0; n < half; n++)
            {
                SUMSUB1 += this.residuals[n];
                H1++;
            }
            for (n = half; n < Length; n++)
            {
                SUMSUB2 += this.residuals[n];
                H2++;
            }


            this.mean1 = (double)SUMSUB1 / H1;
            this.mean2 = (double)SUMSUB2 / H2;

            double MEAN = SUMRES / Length;

            // Rounding to seven decimals multiplies, rounds and divides, so 0.123456789 becomes
            // 0.1234568.
            this.RMEAN = Math.Round(MEAN * Math.Pow(10, 7)) / Math.Pow(10, 7);
            this.mean1 = Math.Round(this.mean1 * Math.Pow(10, 7)) / Math.Pow(10, 7);
            this.mean2 = Math.Round(this.mean2 * Math.Pow(10, 7)) / Math.Pow(10, 7);



            //calculates Ru
            for (n = 0; n < L - 1; n++)
            {
                S2 += Math.Pow((this.residuals[n] - MEAN), 2);

            }
            // The residual variance divides by Length−2, and the half-sample variances below
            // divide by each half's count minus 2.
            double RU = S2 / (Length - 2);
            this.ESQV = Math.Round(RU * Math.Pow(10, 7)) / Math.Pow(10, 7);

            double R1 = 0;
            double R2 = 0;

            for (n = 0; n < half; n++)
            {
                R1 += Math.Pow((this.residuals[n] - this.mean1), 2);
            }
            for (n = half; n < Length; n++)
            {
                R2 += Math.Pow((this.residuals[n] - this.mean2), 2);
            }

            this.VR1 = R1 / (H1 - 2);
            this.VR1 = Math.Round(this.VR1 * Math.Pow(10, 7)) / Math.Pow(10, 7);
            this.VR2 = R2 / (H2 - 2);
            this.VR2 = Math.Round(this.VR2 * Math.Pow(10, 7)) / Math.Pow(10, 7);


            double[] Xplot = new double[L];
            double[] Yplot = new double[L];
            double[] STYPlot = new double[L];
            double[] STZPlot = new double[L];

            double SXPlot = 0;
            int STXplotI = 0;

            // Builds shifted copies of the residuals. Xplot holds residuals 1..Length−1 and Yplot
            // holds 0..Length−2, so index n pairs residual n+1 with residual n (lag one). STYPlot
            // holds 2..Length−1 and STZPlot holds 0..Length−3 (lag two).
            for (n = 1; n < Length; n++)
            {
                Xplot[STXplotI] = this.residuals[n];
                SXPlot += this.residuals[n];
                STXplotI++;
            }

            int STSPlotI = 0;			//this variable is used to calculate sum of series z in autocorrelation (second)
            double SSPlot = 0;

            for (n = 2; n < Length; n++)
            {
                STYPlot[STSPlotI] = this.residuals[n];
                SSPlot += this.residuals[n];
                STSPlotI++;
            }

            int STYPlotI = 0;			//this variable is used to calculate sum of series Y
            double SYPlot = 0;

            for (n = 0; n < Length - 1; n++)
            {
                Yplot[STYPlotI] = this.residuals[n];
                SYPlot += this.residuals[n];
                STYPlotI++;
            }


            int STZPlotI = 0;							//CALCULATING SUM OF SERIES Z
            double SZPlot = 0;
            for (n = 0; n < Length - 2; n++)
            {
                STZPlot[STZPlotI] = this.residuals[n];
                SZPlot += this.residuals[n];
                STZPlotI++;
            }




            double meanX = SXPlot / STXplotI;
            double meanS = SSPlot / STSPlotI;
            double meanY = SYPlot / STYPlotI;
            double meanZ = SZPlot / STZPlotI;


            double S2X = 0;
            double S2Y = 0;
            double SPXY = 0;
            double S2S = 0;
            double S2T = 0;
            double SPSTTable = 0;


            // L−2 equals Length−1, the number of lag-one pairs, and the next loop's L−3 matches
            // the lag-two pairs.
            for (n = 0; n < L - 2; n++)
            {
                S2X += (double)Math.Pow((Xplot[n] - meanX), 2);

                S2Y += (double)Math.Pow((Yplot[n] - meanY), 2);

                SPXY += (double)(Yplot[n] - meanY) * (Xplot[n] - meanX);



            }


            for (n = 0; n < L - 3; n++)
            {


                S2S += Math.Pow((STYPlot[n] - meanS), 2);
                S2T += Math.Pow(STZPlot[n] - meanZ, 2);
                SPSTTable += (STYPlot[n] - meanS) * (STZPlot[n] - meanZ);
            }
            // autocorrelation serie x:

            this.FR1 = SPXY / (Math.Sqrt((double)(S2X * S2Y)));
            // FR1 is the Pearson correlation of the lag-one pairs, and SR2 below is the same for
            // lag two.
            this.FR1 = Math.Round(this.FR1 * Math.Pow(10, 7)) / Math.Pow(10, 7);

            this.SR2 = SPSTTable / (Math.Sqrt((double)(S2S * S2T)));
            this.SR2 = Math.Round(this.SR2 * Math.Pow(10, 7)) / Math.Pow(10, 7);



            // MAE and DW cover all L residuals, seeded with residual 0 before the loop starts at
            // 1. With residuals 1, −1, 1, the squared differences sum to 8 and the squares sum to
            // 3, so DW = 2.66667 after five-decimal rounding and MAE = 1.
            double semilla = this.residuals[0];
            double MAEsuma = Math.Abs(semilla);
            double DWsuma = this.residuals[0] * this.residuals[0];
            double DWresta = 0;
            double DWsuma2 = this.residuals[0] * this.residuals[0];
            double ESQsuma = this.residuals[0];


            this.MAE = 0;



            double divisionfinal1;
            double MAEfinal;
            for (int i = 1; i < L; i++)
            {
                semilla = this.residuals[i];
                ESQsuma += semilla;
                MAEsuma += Math.Abs(semilla);

                DWresta += (this.residuals[i] - this.residuals[i - 1]) * (this.residuals[i] - this.residuals[i - 1]);
                DWsuma2 += this.residuals[i] * this.residuals[i];
                DWsuma += semilla * semilla;
            }

            divisionfinal1 = DWresta / DWsuma2;
            MAEfinal = MAEsuma / L;

            this.MAE = MAEfinal;
            this.MAE = Math.Round(this.MAE * Math.Pow(10, 5)) / Math.Pow(10, 5);
            this.DW = divisionfinal1;
            this.DW = Math.Round(this.DW *

            Math.Pow(10, 5)) / Math.Pow(10, 5);


            double suma1, suma2, suma3, sumatoriaG;

            // The residuals are weighted by G, which holds all 1s here, so suma1 is the count,
            // Xbar is the mean and Q2 is the standard deviation divided by the count rather than
            // count−1.
            double[] X = new double[L - 1];
            double[] G = new double[L - 1];

            suma1 = 0;
            suma2 = 0;
            suma3 = 0;
            sumatoriaG = 0;

            for (int i = 0; i < L - 1; i++)
            {
                X[i] = this.residuals[i];
                G[i] = 1;
            }

            for (int i = 0; i < Length; i++)
            {
                suma1 = suma1 + G[i];
                suma2 = suma2 + X[i] * G[i];
                suma3 = suma3 + G[i] * (Math.Pow(X[i], 2));

            }


            double Q = suma3 - (suma2 * suma2 / suma1);
            Q = Q / suma1;

            double Q2 = Math.Sqrt(Q);

            double Xbar = suma2 / suma1;



            double[] T = new double[L - 1];

            // Each T value is a residual standardized by that mean and deviation.
            for (int i = 0; i < Length; i++)
            {
                T[i] = (X[i] - Xbar) / Q2;
            }

            double[] Xordenados = new double[Length];
            for (int i = 0; i < Length; i++)
            {
                Xordenados[i] = T[i];
            }

            // An exchange sort puts the standardized residuals in ascending order.
            for (int i = 0; i < (Length) - 1; i++)
            {
                for (int j = i + 1; j < Length; j++)
                {
                    if (Xordenados[j] < Xordenados[i])
                    {
                        double temporal = Xordenados[i];
                        Xordenados[i] = Xordenados[j];
                        Xordenados[j] = temporal;
                    }
                }
            }

            double[] GmasX = new double[Length];
            for (int i = 0; i < Length; i++)
            {
                GmasX[i] = G[i];
            }



            // The weights are reordered to follow the sorted values by matching equal entries;
            // with unit weights the array stays all 1s.
            for (int i = 0; i < Length; i++)
            {
                for (int j = 0; j < Length; j++)
                {
                    if (Xordenados[i] == T[j])
                    {
                        GmasX[i] = G[j];
                    }
                }
            }



            double[] FI = new double[Length];
            double semillaran = 0;
            for (int i = 0; i < Length; i++)
            {
                // FI maps each sorted value z to 1 − z/2 when z ≥ 0 and to z/2 otherwise.
                semillaran = Xordenados[i];
                if (Xordenados[i] >= 0)
                {
                    FI[i] = 1 - (semillaran / 2);
                }
                else
                {
                    FI[i] = semillaran / 2;
                }
                semillaran = 0;
            }


            // PO is the cumulative weighted proportion; for example, four unit weights give 0.25,
            // 0.5, 0.75 and 1.
            double[] PO = new double[Length];
            PO[0] = GmasX[0] / suma1;

            for (int i = 1; i < Length; i++)
            {
                PO[i] = PO[i - 1] + GmasX[i] / suma1;

            }



            double[] DT = new double[Length];
            DT[0] = Math.Abs(PO[0] - FI[0]);

            // Each DT entry takes the larger gap between FI and the step of PO on either side of
            // point i, in the manner of a Kolmogorov–Smirnov distance.
            for (int i = 1; i < Length; i++)
            {
                double FUNO, FUNO1;
                FUNO = Math.Abs(PO[i] - FI[i]);
                FUNO1 = Math.Abs(FI[i] - PO[i - 1]);

                DT[i] = Math.Max(FUNO, FUNO1);
            }

            //caslula dtmax:

            for (int i = 0; i < Length - 1; i++)
            {
                for (int j = i + 1; j < Length; j++)
                {
                    if (DT[j] < DT[i])
                    {
                        double temporal = DT[i];
                        DT[i] = DT[j];
                        DT[j] = temporal;
                    }
                }
            }


            // After the ascending sort, the last entry is the largest gap.
            double DTMAX = DT[Length - 1];
            double DN = DTMAX;

            double RAIZN = Math.Sqrt(suma1);



            // The thresholds depend only on the sample count through RAIZN; with 16 residuals,
            // RAIZN is 4 and DN70 = 4 − 0.01 + 0.2125 = 4.2025.
            double DN70 = RAIZN - .01 + (.85 / RAIZN);
            double ES10 = .775 / DN70;
            double ES5 = .819 / DN70;
            double ES2 = .895 / DN70;
            double ES1 = .995 / DN70;
            double DN1 = DN;
        }


      #endregion Private methods
    }
}
