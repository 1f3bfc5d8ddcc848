/*
 * Evaluates a natural cubic spline through the first series of a Sampler. When the counts or
 * first-series sums change, Fit recomputes the spacings h and the second derivatives a, using
 * solveTridiag for the interior knots. It then locates the interval holding T and evaluates the
 * cubic there.
 */
using System;
using RENLALIO.Discrete;

namespace RENLALIO.Fitting
{

	public class Splines : Interpolate
	{
		#region Attributes
		// Statistics of lasr performed fit
		private double dTSum;
		private int dTCount;
		private double dVSum;
		private int dVCount;
		private bool compute;
		// Spline array of values
		private double[] a;
		// Series of deltas between values
		private double[] h;
		#endregion
		#region Constructors
		public Splines(Sampler sampler) : base (sampler)
		{
			compute = true;
			dTSum = 0;
			dTCount = 0;
			dVSum = 0;
			dVCount = 0;
		}
		#endregion
		#region Methods
		#region Implements Interpolate
		public override void Destroy()
		{
			a = null;
			h = null;
		}
		public override double Fit(double T)
		{
			int n = Math.Min(sampler.dT.Count, sampler.dV.Count);
			if (compute || dTCount != sampler.dT.Count || dTSum != sampler.SumT[0] ||
			    dVCount != sampler.dV.Count || dVSum != sampler.SumV[0]) 
			{
				compute = false;
				dTCount = sampler.dT.Count;
				dTSum = sampler.SumT[0];
				dVCount = sampler.Count;
				dVSum = sampler.SumV[0];
				// Compute spline
				a = new double[n];
				h = new double[n];
				for (int i = 1; i < n; i++)
				{
					h[i] = sampler.dT[i] - sampler.dT[i-1];
				}
				// a[0] and a[n-1] are never set, so curvature is zero at both ends. With only two
				// points, a stays all zero and the spline is a straight line.
				if (n > 2) {
					double[] sub = new double[n-1];
					double[] diag = new double [n-1];
					double[] sup = new double [n-1];
					for (int i = 1; i <= n-2; i++) {	
						diag[i] = (h[i] + h[i+1]) / 3;
			   			sup[i] = h[i+1] / 6;
			    		sub[i] = h[i] / 6;
			    		a[i] = (sampler.dV[i+1][0] - sampler.dV[i][0]) / h[i+1] - 
			               (sampler.dV[i][0] - sampler.dV[i-1][0]) / h[i];
					}
					solveTridiag (sub, diag, sup, ref a, n-2);
				}
			}

			if (n < 2)
				return (n == 1) ? sampler.dV[0][0] : 0;
			// Find the interval containing point T
			int pos = 1;
			pos = 1;
			// Stops at the first knot at or above T, limited to 1..n-1, so values of T outside the
			// range extrapolate from the end pieces. This assumes dT is ascending.
			while ((pos < n-1) && (sampler.dT[pos] < T))
				pos++;
			// Compute the polynomial at point T
			double Aux = T - sampler.dT[pos-1];
			double OmegaAux = h[pos]-Aux;
			// For (0,1),(2,5) at T=1, this gives (1*1+5*1)/2 = 3.
			return 
				((((-a[pos-1] / 6 * (OmegaAux + h[pos])) * Aux) + sampler.dV[pos-1][0]) * OmegaAux +
			 	(((-a[pos] / 6 * (Aux + h[pos]) * OmegaAux)) + sampler.dV[pos][0]) * Aux) / h[pos];
		}
		#endregion Implements Interpolate
		/// <summary>
		/// Thomas elimination over indices 1..n only. It overwrites b with the solution and also
		/// changes sub and diag.
		/// </summary>
		private void solveTridiag(double[] sub, double[] diag, double[] sup, ref double[] b, int n)
		{
			int i;
			for (i=2;i<=n;i++) {
		   		sub[i] = sub[i] / diag[i-1];
		   		diag[i] -= sub[i] * sup[i-1];
		   		b[i] -= sub[i] * b[i-1];
			}
			b[n] = b[n] / diag[n];
			for (i=n-1;i>0;i--) {
		   		b[i] = (b[i] - sup[i] * b[i+1]) / diag[i];
			}
		}
		#endregion
	}

}
