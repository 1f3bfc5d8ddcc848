/*
 * Interpolates the first series of a Sampler with one Newton polynomial through every stored point
 * and returns its value at T. Fit rebuilds the divided-difference coefficients only when the
 * counts or first-series sums differ from those cached at the last build.
 */
using System;
using RENLALIO.Discrete;

namespace RENLALIO.Fitting
{

	public class PolynomicalNewtonFitting : Interpolate
	{
		#region Attributes
		// Coefficients of last computation of Fit
		private double[] yCoords;
		// Statistic of lasr performed fit
		private double dTSum;
		private int dTCount;
		private double dVSum;
		private int dVCount;
		private bool compute;
		#endregion
		#region Constructors
		public PolynomicalNewtonFitting(Sampler sampler) : base (sampler)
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
			yCoords = null;
		}
		public override double Fit(double T)
		{
			// Compute the number of samples we're going to use
			int MaxSamples = Math.Min(sampler.dT.Count, sampler.dV.Count);
			double[] xCoords = new double[MaxSamples];
			for (int i = 0; i < MaxSamples; i++) {
				xCoords[i] = sampler.dT[i];
			}
			if (compute || dTCount != sampler.dT.Count || dTSum != sampler.SumT[0] ||
			    dVCount != sampler.dV.Count || dVSum != sampler.SumV[0]) 
			{
				// Prepare the coefficients
				compute = false;
				dTCount = sampler.dT.Count;
				dTSum = sampler.SumT[0];
				dVCount = sampler.dV.Count;
				dVSum = sampler.SumV[0];
				yCoords = new double[MaxSamples];
				for (int i = 0; i < MaxSamples; i++)
				{
					yCoords[i] = sampler.dV[i][0];
				}
				// Divided differences are built in place. Afterwards yCoords[j] covers points
				// j..n-1, so yCoords[0] is the top-order coefficient. For (0,1),(1,3) the array
				// becomes [2,3].
				for (int i = 1; i <= MaxSamples-1; i++)
				{
					for (int j = 0; j <= MaxSamples-(1+i); j++)
						yCoords[j] = (yCoords[j+1] - yCoords[j])/(xCoords[j+i] - xCoords[j]);
				}
			}
			// Evaluate the Newton polynomial at point T
			double result = 0;
			// Horner form anchored on the last points: with [2,3] and T=2, the result is 2*(2-1)+3
			// = 5. With no samples, the result is 0.
			for (int i = 0; i <= MaxSamples-1; i++) result = (result * (T - xCoords[i]) + yCoords[i]);
			
			xCoords = null;
		    return result;
		}
		#endregion Implements interpolate
		#endregion
	}

}
