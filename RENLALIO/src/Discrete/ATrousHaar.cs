using System;
using System.Collections.Generic;

namespace RENLALIO.Discrete
{
	/// <summary>
	/// À trous wavelet transform with the Haar kernel over the latest samples of one or more
	/// series, computed causally: each scale j+1 averages scale j with its value 2^j samples
	/// earlier, and the detail of a scale is what the averaging removed.
	/// </summary>
	public class ATrousHaar
	{
		int scales;
		int series;
		List<double[]> samples = new List<double[]>();
		List<double> times = new List<double>();
		/// <summary>With autodenoise, details within three deviations of their scale's noise are dropped.</summary>
		public bool autodenoise;

		public ATrousHaar(int scales, int series)
		{
			this.scales = scales;
			this.series = series;
		}

		public void AddSample(double t, double[] values)
		{
			times.Add(t);
			samples.Add((double[])values.Clone());
			// 2^scales samples reach the coarsest scale; four times that estimates its noise.
			if (samples.Count > (4 << scales))
			{
				samples.RemoveAt(0);
				times.RemoveAt(0);
			}
		}

		// Smooth planes c[0..scales] of series s, each a value per kept sample.
		double[][] Planes(int s)
		{
			int n = samples.Count;
			double[][] c = new double[scales + 1][];
			c[0] = new double[n];
			for (int i = 0; i < n; i++)
				c[0][i] = samples[i][s];
			for (int j = 0; j < scales; j++)
			{
				c[j + 1] = new double[n];
				int step = 1 << j;
				for (int i = 0; i < n; i++)
					c[j + 1][i] = (c[j][i] + c[j][Math.Max(0, i - step)]) / 2;
			}
			return c;
		}

		/// <summary>
		/// The latest value of each series rebuilt with each detail scale (finest first) and
		/// then the residual weighted by weights.
		/// </summary>
		public double[] Filter(double[] weights)
		{
			double[] res = new double[series];
			if (samples.Count == 0)
				return res;
			int last = samples.Count - 1;
			for (int s = 0; s < series; s++)
			{
				double[][] c = Planes(s);
				double v = 0;
				for (int j = 0; j < scales; j++)
				{
					double w = c[j][last] - c[j + 1][last];
					if (autodenoise && Math.Abs(w) < 3 * Noise(c[j], c[j + 1]))
						w = 0;
					v += (j < weights.Length ? weights[j] : 1) * w;
				}
				v += (scales < weights.Length ? weights[scales] : 1) * c[scales][last];
				res[s] = v;
			}
			return res;
		}

		static double Noise(double[] fine, double[] coarse)
		{
			double s = 0;
			for (int i = 0; i < fine.Length; i++)
				s += (fine[i] - coarse[i]) * (fine[i] - coarse[i]);
			return Math.Sqrt(s / fine.Length);
		}

		/// <summary>The smooth residual of each series at the latest sample.</summary>
		public double[] GetResidual()
		{
			double[] res = new double[series];
			if (samples.Count == 0)
				return res;
			for (int s = 0; s < series; s++)
				res[s] = Planes(s)[scales][samples.Count - 1];
			return res;
		}

		public void Dispose()
		{
			samples.Clear();
			times.Clear();
		}
	}
}
