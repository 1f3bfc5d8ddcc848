using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using RENLALIO.Fitting;

namespace RENLALIO.Discrete
{
	/// <summary>
	/// One series x(t) of samples, the single-curve form of Measures: the guiding calibration
	/// lists (x: pixels moved, t: pulse in milliseconds) and the periodic error curves.
	/// </summary>
	public class DiscreteSamples
	{
		public ArrayListEx dX;
		public ArrayListEx dT;

		double SumT, SumTT, SumX, SumXX, SumTX;
		Color color = Color.DeepSkyBlue;
		bool drawTLine;

		public DiscreteSamples()
		{
			dX = new ArrayListEx();
			dT = new ArrayListEx();
			ResetStatistics();
		}

		public int Count { get { return dX.Count; } }
		public double TSum { get { return SumT; } }
		public double XSum { get { return SumX; } }

		public Color SetColor { set { color = value; } }
		/// <summary>Draws the least squares line of the curve too.</summary>
		public bool DreawTLine { set { drawTLine = value; } }

		/// <summary>Slope of the least squares line x = Gain t + Offset.</summary>
		public double Gain
		{
			get
			{
				double d = Count * SumTT - SumT * SumT;
				return d == 0 ? 0 : (Count * SumTX - SumT * SumX) / d;
			}
		}

		/// <summary>Value at t = 0 of the least squares line.</summary>
		public double Offset
		{
			get { return Count == 0 ? 0 : (SumX - Gain * SumT) / Count; }
		}

		public void Add(double x, double t)
		{
			dX.Append(x);
			dT.Append(t);
			Accumulate(x, t);
		}

		void Accumulate(double x, double t)
		{
			SumT += t;
			SumTT += t * t;
			SumX += x;
			SumXX += x * x;
			SumTX += t * x;
		}

		/// <summary>
		/// Rebuilds the sums from the samples, after they were changed or removed in place.
		/// </summary>
		public void ResetStatistics()
		{
			SumT = SumTT = SumX = SumXX = SumTX = 0;
			for (int i = 0; i < Count; i++)
				Accumulate(dX[i], dT[i]);
		}

		public void Reset()
		{
			dX.Reset();
			dT.Reset();
			ResetStatistics();
		}

		public void Dispose()
		{
			Reset();
		}

		/// <summary>Standard deviation of x.</summary>
		public double StdDev()
		{
			if (Count == 0)
				return 0;
			double m = SumX / Count;
			return Math.Sqrt(Math.Max(0, SumXX / Count - m * m));
		}

		/// <summary>Root mean square of x.</summary>
		public double RMS()
		{
			return Count == 0 ? 0 : Math.Sqrt(SumXX / Count);
		}

		/// <summary>The typical x: the median of the samples.</summary>
		public double Pattern()
		{
			if (Count == 0)
				return 0;
			List<double> sorted = new List<double>();
			for (int i = 0; i < Count; i++)
				sorted.Add(dX[i]);
			sorted.Sort();
			int h = Count / 2;
			return Count % 2 == 1 ? sorted[h] : (sorted[h - 1] + sorted[h]) / 2;
		}

		public void Amplify(double factor)
		{
			for (int i = 0; i < Count; i++)
				dX[i] = dX[i] * factor;
			ResetStatistics();
		}

		/// <summary>
		/// Centres the curve: x gets its mean removed and t starts at 0.
		/// </summary>
		public void Normalize()
		{
			if (Count == 0)
				return;
			double mean = SumX / Count;
			double t0 = dT[0];
			for (int i = 0; i < Count; i++)
			{
				dX[i] = dX[i] - mean;
				dT[i] = dT[i] - t0;
			}
			ResetStatistics();
		}

		/// <summary>
		/// Resamples to a constant step (at most 1 s), each point from a least squares line
		/// through its neighbouring samples, as Measures.Resample does.
		/// </summary>
		public void Resample(double step)
		{
			if (step == 0 || step > 1 || Count == 0)
				return;
			step = 1.0 / (int)(1.0 / step);
			double length = dT[Count - 1];
			List<double> nx = new List<double>(), nt = new List<double>();
			LeastSquaresLinear fit = new LeastSquaresLinear();
			int i = 0;
			for (double t = 0; t <= length; t += step)
			{
				while (i < Count && dT[i] < t)
					i++;
				for (int j = Math.Max(0, i - 3); j < Math.Min(Count, i + 3); j++)
					fit.Stats(dT[j], dX[j]);
				nx.Add(fit.Fit(t));
				nt.Add(t);
				fit.Reset();
			}
			Reset();
			for (int j = 0; j < nx.Count; j++)
				Add(nx[j], nt[j]);
		}

		/// <summary>
		/// Draws the curve, centred vertically, on a new bitmap; xFactor pixels a second and
		/// yFactor pixels a unit. Unless forceSize, the width is the length of the curve.
		/// </summary>
		public Bitmap DrawHist(int width, int height, float xFactor, float yFactor, bool forceSize)
		{
			if (Count == 0 || width <= 0 || height <= 0)
				return null;
			if (!forceSize)
				width = (int)((Math.Round(dT[Count - 1]) + 1) * xFactor);
			Bitmap bmp = new Bitmap(Math.Max(1, width), Math.Min(height, 800), PixelFormat.Format24bppRgb);
			using (Graphics g = Graphics.FromImage(bmp))
			using (Pen axis = new Pen(Color.White))
				g.DrawLine(axis, 0, bmp.Height / 2, bmp.Width - 1, bmp.Height / 2);
			double maxD = 0;
			DrawHist(ref bmp, xFactor, yFactor, forceSize, ref maxD);
			return bmp;
		}

		/// <summary>
		/// Draws the curve on an existing bitmap, right-aligned when shorter than it; maxD gets
		/// the largest distance in pixels from the centre line.
		/// </summary>
		public void DrawHist(ref Bitmap image, float xFactor, float yFactor, bool forceSize, ref double maxD)
		{
			if (Count == 0 || image == null)
				return;
			int center = image.Height / 2;
			float from = Math.Max(0, image.Width - 1 - (float)(dT[Count - 1] * xFactor));
			using (Graphics g = Graphics.FromImage(image))
			using (Pen pen = new Pen(color))
			{
				g.SmoothingMode = SmoothingMode.HighQuality;
				PointF last = new PointF(from + (float)(dT[0] * xFactor), center - (float)(dX[0] * yFactor));
				for (int i = 1; i < Count; i++)
				{
					PointF p = new PointF(from + (float)(dT[i] * xFactor), center - (float)(dX[i] * yFactor));
					g.DrawLine(pen, last, p);
					maxD = Math.Max(maxD, Math.Abs(center - p.Y));
					last = p;
				}
				if (drawTLine)
				{
					double t1 = dT[0], t2 = dT[Count - 1];
					g.DrawLine(pen, from + (float)(t1 * xFactor), center - (float)((Gain * t1 + Offset) * yFactor),
						from + (float)(t2 * xFactor), center - (float)((Gain * t2 + Offset) * yFactor));
				}
			}
		}
	}
}
