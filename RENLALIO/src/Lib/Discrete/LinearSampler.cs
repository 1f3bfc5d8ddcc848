using System;
using System.Collections.Generic;

namespace RENLALIO.Discrete
{
	/// <summary>
	/// Allows to compute several statistic data from a linaer sequence of samples.
	/// </summary>
	public class Sampler
	{
		#region Constants and pulic values
		public int series;
		// Logged time in JD and calendar
		public List<double> dT;
		public List<DateTime> lstDate;
		// Series of samples
		public List<double[]> dV;
		// Differences between t and t+1
		public List<double[]> lstDifferences;
		// Global minimun and maximum in all samples
		public double GMax;
		public double GMin;
		// Minimun and maximum values for each sample
		public double[] Max;
		public double[] Min;
		// Sum of T^n * V^m
		public double[] SumT;
		public double[] SumTT;
		public double[] SumV;
		public double[] SumVV;
		public double[] SumTV;
		// Least square regression
		public double[] slope;
		public double[] intercept;
		public double[] r;
		// TRUE if the values are stored
		public bool store_values = true;
		// The size of the samples window to keep in cached values
		public int stMaxSamples = 0;
		// Sum of the squared of the values stored in the window
		private double[] sample2;
		// Standard deviation
		public double[] stddev;
		// Mean value
		public double[] mean;
		// Sum of the sample stored in the window
		private double[] sum;
		// Sum of the positive and negative differences
		private double[] sumDP;
		private double[] sumDM;
		// Number of positive and negative differences
		private int[] sumDPK;
		private int[] sumDMK;
		// Number of samples stored within the window
		private int stK;
		// Total number of samples stored
		private int N;
		#endregion
		#region Properties
		/// <summary>
		/// Returns the number of samples included in the sampling process.
		/// </summary>
		public int Count { get { return N; } }
		#endregion Properties
		
		#region Constructors
		/// <summary>
		/// All per-series arrays are sized to series, and every sample passed to Add must have
		/// exactly that length.
		/// </summary>
		public Sampler(int series)
		{
			this.series = series;
			Reset();
		}
		#endregion Constructors
		
		#region Methods
		public void Dispose()
		{
			Free();
		}
		/// <summary>
		/// Frees the resources used to store the samples.
		/// </summary>
		private void Free() 
		{
			if (dV != null) {
				dV.Clear();
				dV = null;
			}
			if (lstDifferences != null) {
				lstDifferences.Clear();
				lstDifferences = null;
			}
			if (dT != null) {
				dT.Clear();
				dT = null;
			}
			Min = null;
			Max= null;
			SumT = null;
			SumTT = null;
			SumV = null;
			SumVV = null;
			SumTV = null;
			slope = null;
			intercept = null;
			sample2 = null;
			stddev = null;
			mean = null;
			mean = null;
			sum = null;
			sumDP = null;
			sumDM = null;
			sumDPK = null;
			sumDMK = null;
			GC.Collect();
		}
		#region ComputeStatistics
		/// <summary>
		/// This function computes least square regression.
		/// </summary>
		private bool ComputeStatistics(int serie)
		{
			double No = (double) N;
			// A zero denominator means all times are equal (or there are no samples), and then no
			// regression is stored.
			if ((No * SumTT[serie] - SumT[serie]*SumT[serie]) != 0) {
				double xy1 = No * SumTV[serie] - SumT[serie] * SumV[serie];
				double xx1 = No * SumTT[serie] - SumT[serie]*SumT[serie];
				slope[serie] = xy1 /
				                 (No * SumTT[serie] - 
				                 SumT[serie]*SumT[serie]);
				intercept[serie] = 
					(SumV[serie] - slope[serie] * SumT[serie]) / No;
				// This is the Pearson correlation coefficient; it is NaN if every value is the
				// same, because the value variance term is zero.
				r[serie]  = xy1 / Math.Sqrt(xx1 * 
				                (No * SumVV[serie] - SumV[serie]*SumV[serie]));
		       	return true;
			} else return false;
		}
		#endregion ComputeStatistics
		#region Reset
		public void Reset(int serie) {
			Max[serie] = -1e10;
			Min[serie] = 1e10;
			SumT[serie] = 0f;
			SumTT[serie] = 0f;
			SumV[serie] = 0f;
			SumVV[serie] = 0f;
			SumTV[serie] = 0f;
			sum[serie] = 0f;
			sumDP[serie] = 0f;
			sumDM[serie] = 0f;
			sumDPK[serie] = 0;
			sumDMK[serie] = 0;
		}
		#endregion Reset
		#region State
		/// <summary>
		/// Must be called after N has been incremented and the new sample stored, because the
		/// indexes below are relative to N.
		/// </summary>
		private void State(int serie, double T, double value) 
		{
			SumT[serie] += T;
			SumTT[serie] += T * T;
			SumV[serie] += value;
			SumVV[serie] += value * value;
			SumTV[serie] += T * value;
			sum[serie] += value;
			sample2[serie] += value * value;
			// Calculate the difference with the previous sample
			double difference;
			// The difference for the new sample is read from lstDifferences[N-3], which exists
			// only from the third sample on, so the first two samples give no difference.
			if (store_values && N > 2) 
			{
				difference = lstDifferences[N-3][serie];
				if (difference >= 0)
				{
					sumDPK[serie]++;
					sumDP[serie] = sumDP[serie] + difference;
				} else {
					sumDMK[serie]++;
					sumDM[serie] = sumDM[serie] - difference;
				}
			}
			// Update sum to only keep track of a sample window.
			if (store_values && stMaxSamples > 0 && stK == stMaxSamples) {
			  difference = dV[N-stMaxSamples-1][serie];
			  sum[serie] = sum[serie] - difference;
			  sample2[serie] = sample2[serie] - difference*difference;
			  if (N-stMaxSamples-3 >= 0) {
			  difference = lstDifferences[N-stMaxSamples-3][serie];
			  if (difference >= 0)
				{
					sumDPK[serie]--;
					sumDP[serie] = sumDP[serie] - difference;
				} else {
					sumDMK[serie]--;
					sumDM[serie] = sumDM[serie] + difference;
				}
			  }
			}
			// stK has not yet been incremented for the current sample, so the current sample is
			// counted here unless the window is already full.
			int count = (stMaxSamples > 0 && stK == stMaxSamples) ? stK : stK + 1;
			mean[serie] = sum[serie] / count;
			// Abs guards against a small negative value caused by rounding in the sum-of-squares
			// formula.
			stddev[serie] =  Math.Sqrt(Math.Abs(count * sample2[serie] 
			                                    - sum[serie]*sum[serie])) / count;
			if (value > GMax) GMax = value;
			if (value < GMin) GMin = value;
			if (value > Max[serie]) Max[serie] = value;
			if (value < Min[serie]) Min[serie] = value;
		}
		#endregion State
		#region Reset
		/// <summary>
		/// Drops and reallocates all storage, so references to the old lists and arrays held
		/// outside this object are no longer updated.
		/// </summary>
		public void Reset() {
			Free();
			dV = new List<double[]>();
			lstDifferences = new List<double[]>();
			dT = new List<double>();
			lstDate = new List<DateTime>();
			Min = new double[series];
			Max= new double[series];
			SumT = new double[series];
			SumTT = new double[series];
			SumV = new double[series];
			SumVV = new double[series];
			SumTV = new double[series];
			slope = new double[series];
			intercept = new double[series];
			sample2 = new double[series];
			stddev = new double[series];
			mean = new double[series];
			sum = new double[series];
			sumDP = new double[series];
			sumDM = new double[series];
			sumDPK = new int[series];
			sumDMK = new int[series];
			r = new double[series];
			stK = 0;
			N = 0;
			GMax = -1e10;
			GMin = 1e10;
			for (int i = 0; i < series; i++) {
				Max[i] = -1e10;
				Min[i] = 1e10;
				SumT[i] = 0f;
				SumTT[i] = 0f;
				SumV[i] = 0f;
				SumVV[i] = 0f;
				SumTV[i] = 0f;
				sum[i] = 0f;
				sumDP[i] = 0f;
				sumDM[i] = 0f;
				sumDPK[i] = 0;
				sumDMK[i] = 0;
			}
		}
		#endregion Reset
		#region Add
		#region Base
		/// <summary>
		/// Adds the most recent sample to computing. The Date is only used as information.
		/// </summary>
		/// <param name="T">A new sample in JD format.</param>
		public void Add(double T, double[] sample)
		{
			// A sample with the wrong length is silently ignored and nothing is counted.
			if (!(sample.Length == series)) return;
			if (store_values) {
				dT.Add(T);
				dV.Add(sample);
			}
			N++;
			// Compute the difference between the previous and actual samples
			if (store_values && N > 2) {
				double[] currentDif = new double[series];
				for (int i = 0; i < series; i++) {
					// Substract previous sample from actual sample
					// t+1 - t for the last position and differences are not stored
					currentDif[i] = dV[N-1][i] - dV[N-2][i];
				}
				lstDifferences.Add(currentDif);
			}
			// Compute rest of statistics
			for (int i = 0; i < series; i++) {
				double value = sample[i];
				State(i, T, value);
			}
			// Once the window is full, stK stays fixed at stMaxSamples.
			if (stMaxSamples == 0 || stK < stMaxSamples) stK++;
		}
		/// <summary>
		/// Adds the most recent sample to computing.
		/// </summary>
		/// <param name="T">A new sample in JD format.</param>
		/// <param name="date">Date and time of the sample.</param>
		public void Add(double T, DateTime date, double[] sample)
		{
			// Checked here as well, so that a rejected sample does not leave an unmatched entry in
			// lstDate.
			if (!(sample.Length == series)) return;
			lstDate.Add(date);
			Add(T, sample);
		}
		#endregion Base
		#endregion Add
		#region Statistics methods
		/// <summary>
		/// Computes the Root Mean Square for the given serie.
		/// </summary>
		/// <returns>The Root Mean Square.</returns>
		public double RMS(int serie) 
		{
			// A single sample returns 0 instead of its absolute value.
			if (N > 1) 
				return Math.Sqrt(SumVV[serie] / N);
			else return 0;
		}
		/// <summary>
		/// Computes the Relative Strength Index for the given serie.
		/// </summary>
		/// <returns>RSI.</returns>
		public double RSI(int serie) 
		{
			if (store_values) {
				double avg_dif_p = sumDPK[serie] == 0 ? 
					                     0 : sumDP[serie] / sumDPK[serie];
				double avg_dif_m = sumDMK[serie] == 0 ? 
					                     0 : sumDM[serie] / sumDMK[serie];
				// With gains and no downward moves the result is 100; for example, gains averaging
				// 2 and losses averaging 1 give 100 - 100/3, about 66.7.
				return avg_dif_m != 0 ? 
				         100 - 100 / (1 + avg_dif_p / avg_dif_m) : (avg_dif_p != 0 ? 100 : 0);
			} else throw new Exception("Can't compute RSI. Try to set store_values to true");
		}
		/// <summary>
		/// Computes the Variance for the given serie.
		/// </summary>
		/// <returns>The Variance.</returns>
		public double Sigma(int serie) 
		{
			if (Count == 0) return 0;
			else {
				double sigma = 0;
				double avg = SumV[serie] / Count;
				// Population variance, E[V²] - E[V]², taken over all samples rather than the
				// window.
				sigma = (SumVV[serie] / Count) - (avg*avg);
			    return sigma;
			}
		}
		/// <summary>
		/// Computes the Standard Deviation for the given serie.
		/// </summary>
		/// <returns>The Standard Deviation.</returns>
		public double StdDev(int serie) 
		{
			return Math.Sqrt(Sigma(serie));
		}
		/// <summary>
		/// Computes Least square regression for the given serie.
		/// </summary>
		/// <returns>The typical error of the sample.</returns>
		public double TipicalError(int serie) 
		{
			if (store_values && ComputeStatistics(serie)) {
				double error = 0;
				for (int i = 0; i < N; i++) 
				{
					double tmp = slope[serie] * dT[i] + 
						intercept[serie];
					error += ((dV[i][serie] - tmp) * (dV[i][serie] - tmp));
				}
				// Divides by n-2, the degrees of freedom left after fitting slope and intercept;
				// two samples give a division by zero.
				return Math.Sqrt(error /(dT.Count -2));
			} else throw new Exception("Can't compute tipycal error. Try to set store_values to true");
		}
		/// <summary>
		/// Computes the tangent angle from the origin for the given serie.
		/// </summary>
		/// <returns>
		/// A <see cref="System.Double"/>
		/// </returns>
		public double TrendAngle(int serie) 
		{
			double angle = 0;
			// Called only so that slope is refreshed; its return value is overwritten.
			angle = GetLeastSquareLinearFit(0, serie);
			angle = -Math.Atan(slope[serie]);
			return angle;
		}
		/// <summary>
		/// Returns the value of the least square linear fit for t and the given serie.
		/// </summary>
		/// <returns>
		/// A <see cref="System.Double"/>
		/// </returns>
		public double GetLeastSquareLinearFit(double t, int serie)
		{
		  // Degenerate times return 0 and leave slope and intercept unchanged from before.
		  if (((N * SumTT[serie]) - (SumT[serie] * SumT[serie])) == 0) return 0;
		  slope[serie] = ((N * SumTV[serie]) - (SumT[serie] * SumV[serie])) / 
		                        ((N * SumTT[serie]) - (SumT[serie] * SumT[serie]));
		  intercept[serie] = (SumV[serie] - (slope[serie] * SumT[serie])) / N;
		  return (slope[serie] * t + intercept[serie]);
		}
		/// <summary>
		/// Computes the root of the trend line taking into account the tangent angle.
		/// </summary>
		/// <param name="serie">Number of serie to operate.</param>
		/// <returns>Root of the trend line for the given serie.</returns>
		public double Root(int serie) 
		{
			double angle = 0;
			// Uses the slope from the last fit, so a fit must have been computed before this is
			// called.
			angle = -Math.Atan(slope[serie]);
			if (angle == 0) return 0;
			else return -(intercept[serie] / Math.Sin(angle)) * Math.Cos(angle);
		}
		/// <summary>
		/// Rotates the set of samples so that trend line has a zero tangent.
		/// </summary>
		/// <param name="serie">Number of serie to operate.</param>
		public void Normalize(int serie) 
		{
			if (store_values) {
				GetLeastSquareLinearFit(0, serie);
				double angle = -Math.Atan(slope[serie]);
				double root = Root(serie);
				double length, psi;
				double cosa = Math.Cos(angle);
				double sina = Math.Sin(angle);
				SumTV[serie] = 0;
				slope[serie] = 0;
				intercept[serie] = 0;
				// Recompute SumT, SumTT, SumV, SumVV, SumTV
				Reset(serie);
				sample2[serie] = 0;
				int savedN = N, savedK = stK;
				N = 0;
				stK = 0;
				for (int i = 0; i < dT.Count; i++) {
					double T = dT[i];
					// Each point is shifted by the trend root, rotated by -atan(slope) and the y
					// coordinate kept; the times themselves stay unchanged.
					double x = T + root;
					double y = dV[i][serie];
					length = x * cosa - 
						     y * sina - root;
					psi = x * sina + 
						    y * cosa;
					dV[i][serie] = psi;
					N++;
					State(serie, T, psi);
					if (stMaxSamples == 0 || stK < stMaxSamples) stK++;
				}
				N = savedN;
				stK = savedK;
				ComputeStatistics(serie);
			} else throw new Exception("Can't normalize, no values stored");
		}
		#endregion Statistics methods
		#endregion Methods
	}
}
