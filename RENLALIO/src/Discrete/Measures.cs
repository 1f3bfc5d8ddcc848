using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using AForge.Fourier;
using System.Collections.Generic;
using RENLALIO.Fitting;

namespace RENLALIO.Discrete
{
    /// <summary>
    /// La clase Meassures guarda un conjunto de mediciones aisladas (x,y,t) en tres arraylist  
    /// sobre el que se pueden aplicar algoritmos estadisticos
    /// </summary>
	public class Measures
	{
		#region dumb

		//discrete functions are stored in three arrayLists
		public ArrayListEx dX;
		public ArrayListEx dY;
		public ArrayListEx dT;

		/// <summary>
		/// Running sums are kept next to the three lists. Every method that changes samples must
		/// update both, or the fit, mean and RMS values go stale.
		/// </summary>
		bool xtrend, removextrend;
		bool ytrend, removeytrend;
		bool smoothXCurve, smoothYCurve;
        bool declinationcorrection;
        double declination;

		public int Count
		{
			get
			{
				return dX.Count;
			}
		}

		public bool DrawXTrend
		{
			set { xtrend = value; }
		}

		public bool RemoveXTrend
		{
			get { return removextrend; }
			set { removextrend = value; }
		}

		public bool DrawYTrend
		{
			set { ytrend = value; }
		}

		public bool RemoveYTrend
		{
			get { return removeytrend; }
			set { removeytrend = value; }
		}

		public bool SmoothXCurve
		{
			get { return smoothXCurve; }
			set { smoothXCurve = value; }
		}

		public bool SmoothYCurve
		{
			get { return smoothYCurve; }
			set { smoothYCurve = value; }
		}

		public double DCTrendAngle
		{
			get
			{
				double f = 0.0;
				// The Y fit is recomputed here to refresh slopeY. With 19 samples or fewer the
				// angle is 0.
				if (dT.Count > 19)
				{
					f = GetLeastSquareLinearFitY(0);
					// The sign is negative so that rotating by this angle cancels the fitted
					// slope.
					f = -Math.Atan(slopeY);
				}
				return f;
			}
		}

		public double ARTrendAngle
		{
			get
			{
				double f = 0.0;
				// The X angle needs more than 50 samples, the same threshold DrawHist and the
				// normalising methods use.
				if (dT.Count > 50)
				{
					f = GetLeastSquareLinearFitX(0);
					f = -Math.Atan(slopeX);
				}
				return f;
			}
		}

		public double TSum { get { return SumT; } }
		public double YSum { get { return SumY; } }
		public double XSum { get { return SumX; } }

		public bool DeclinationCorrection { set { declinationcorrection = value; } }
		public double Declination { set { declination = value; } }

		/// <summary>
		/// X, Y and T return this value for an index past the end instead of throwing.
		/// </summary>
		const double dummy = 1E-10;

		double SumT, SumTT, SumY, SumX, SumXX, SumYY, SumTX, SumTY;
		double slopeX, interceptX, slopeY, interceptY;

		public double PEMax, PEMin;
		public double PEPeriodeA, PEPeriodeB;
		public double PETrendAngle;

		double maxX, minX, maxY, minY;
		#endregion

		public Measures()
		{
			Reset();
			xtrend = ytrend = removextrend = removeytrend = smoothXCurve = smoothYCurve = false;
		}

		public void Dispose()
		{
			dX.Reset();
			dY.Reset();
			dT.Reset();
		}

		public void Reset()
		{
			if (dX != null)
			{
				dX.Reset();
				dX = null;
			}
			dX = new ArrayListEx();

			if (dY != null)
			{
				dY.Reset();
				dY = null;
			}
			dY = new ArrayListEx();

			if (dT != null)
			{
				dT.Reset();
				dT = null;
			}
			dT = new ArrayListEx();

			SumT = 0;
			SumTT = 0;
			SumX = 0;
			SumXX = 0;
			SumY = 0;
			SumYY = 0;
			SumTX = 0;
			SumTY = 0;
			slopeX = 0;
			interceptX = 0;
			slopeY = 0;
			interceptY = 0;
			// Max and min start at ±1000, so before any Add they report these sentinels rather
			// than real data.
			maxX = -1000;
			minX = 1000;
			maxY = -1000;
			minY = 1000;
		}

		public double[] Max()
		{
			double[] m = new double[2];
			m[0] = maxX;
			m[1] = maxY;
			return m;
		}

		public double[] Min()
		{
			double[] m = new double[2];
			m[0] = minX;
			m[1] = minY;
			return m;
		}

		public double[] Mean()
		{
			double[] me = new double[2];
			me[0] = dX.Mean();
			me[1] = dY.Mean();
			return me;
		}

		public double[] MeanLast(int n)
		{
			double[] me = new double[2];
			me[0] = dX.MeanLast(n);
			me[1] = dY.MeanLast(n);
			return me;
		}

		public double[] MeanFirst(int n)
		{
			double[] me = new double[2];
			me[0] = dX.MeanFirst(n);
			me[1] = dY.MeanFirst(n);
			return me;
		}

		double MeanX()
		{
			// With Count 0 this divides by zero.
			return SumX / Count;
		}

		double MeanY()
		{
			return SumY / Count;
		}

		public double SlopeX { get { return slopeX; } }
		public double SlopeY { get { return slopeY; } }
		public double InterceptX { get { return interceptX; } }
		public double InterceptY { get { return interceptY; } }

		/// <summary>
		/// Proporciona el ajuste para un determinado valor de la variable al recta de regresión de minimos cuadrados  de la curva X(T)
		/// </summary>
		public double GetLeastSquareLinearFitX(double t)
		{
			double fd = dT.Count;
			// When the times have no spread, for example when there are no samples or all times
			// are equal, this returns 0 and leaves the previous slope and intercept unchanged.
			if ((fd * SumTT - SumT * SumT) == 0)
				return 0;

			slopeX = (fd * SumTX - SumT * SumX) / (fd * SumTT - SumT * SumT);
			interceptX = (SumX - slopeX * SumT) / fd;
			return slopeX * t + interceptX;
		}

		/// <summary>
		/// Proporciona el ajuste para un determinado valor de la variable t de la recta de regresión de minimos cuadrados  de la cruva Y(T)
		/// </summary>
		public double GetLeastSquareLinearFitY(double t)
		{
			double fd = dT.Count;
			if ((fd * SumTT - SumT * SumT) == 0)
				return 0;

			slopeY = (fd * SumTY - SumT * SumY) / (fd * SumTT - SumT * SumT);
			interceptY = (SumY - slopeY * SumT) / fd;
			return slopeY * t + interceptY;
		}

		/// <summary>
		/// Ajuste a la recta de regresión de minimos cuadrados de la cruva X(T) que minimiza el cuadrado de las diferencias
		/// entre los puntos y los obtenidos al evaluar la recta.
		/// </summary>
		public double GetSigmaLinearFitX()
		{
			int N = dT.Count;
			if (N < 2)
				return 0;

			double S = 0;
			// This call is made only to refresh slopeX and interceptX; the loop overwrites the
			// value it returns.
			double lY = (float)GetLeastSquareLinearFitX(10);
			for (int i = 0; i < N; i++)
			{
				lY = X(i);

				lY -= slopeX * T(i) + interceptX;
				lY *= lY;
				S += lY;
			}
			// Dividing by N-2 rather than N accounts for the two parameters fitted by the
			// regression.
			S /= (N - 2);

			return S;
		}

        /// <summary>
        /// Onda del robot correcta en tiempo
        /// </summary>
        public double GetYTrend()
        {
            double trend = 0;

            if (dT.Count > 0)
            {
                // The fitted value at the last time minus the intercept equals slope × last time,
                // which is the drift accumulated over the run.
                trend = GetLeastSquareLinearFitY(T(dT.Count - 1));
                trend -= interceptY;
            }

            return trend;
        }

        /// <summary>
        /// Onda del cielo correcta en tiempo
        /// </summary>
        public double GetXTrend()
        {
            double trend = 0;

            if (dT.Count > 0)
            {
                trend = GetLeastSquareLinearFitX(T(dT.Count - 1));
                trend -= interceptX;
            }

            return trend;
        }

		/// <summary>
		/// Ajuste a la recta de regresión de minimos cuadrados de la cruva Y(T) que minimiza el cuadrado de las diferencias
		/// entre los puntos y los obtenidos al evaluar la recta.
		/// </summary>
		public double GetSigmaLinearFitY()
		{
			int N = dT.Count;
			if (N < 2)
				return 0;

			double S = 0;
			double lY = (float)GetLeastSquareLinearFitY(10);
			for (int i = 0; i < N; i++)
			{
				lY = Y(i);

				lY -= slopeY * T(i) + interceptY;
				lY *= lY;
				S += lY;
			}
			S /= (N - 2);

			return S;
		}

		/// <summary>
		/// Proporciona el tiempo de la curva X(T) para el qu se pierde el alineamiento. Es tiempo que tarda la recta de regresión en
		/// cruzar el eje de tiempos corregido del giro acumulado por la translación debida a la rotación del plano XY.
		/// </summary>
		public double GetCrossTX()
		{
			if (dT.Count < 50)
				return 0;

			double angle = 0;
			angle = GetLeastSquareLinearFitX(0);
			angle = -Math.Atan(slopeX);

			// This is the time at which the fitted line crosses the axis after rotating by the
			// trend angle. A slope of zero makes the sine zero.
			return -(interceptX / Math.Sin(angle)) * Math.Cos(angle);
		}

		/// <summary>
		/// Proporciona el tiempo de la curva Y(T) para el qu se pierde el alineamiento. Es tiempo que tarda la recta de regresión en
		/// cruzar el eje de tiempos corregido del giro acumulado por la translación debida a la rotación del plano XY.
		/// </summary>
		public double GetCrossTY()
		{
			if (dT.Count < 50)
				return 0;

			double angle = 0;
			angle = GetLeastSquareLinearFitY(0);
			angle = -Math.Atan(slopeY);

			return -(interceptY / Math.Sin(angle)) * Math.Cos(angle);
		}

		/// <summary>
		/// Proporciona el valor en punto idx de la función X(T)
		/// </summary>
		public double X(int idx)
		{
			if (idx < Count)
				return dX[idx];
			else
				return dummy;
		}

		/// <summary>
		/// Proporciona el valor en punto idx de la función Y(T)
		/// </summary>
		public double Y(int idx)
		{
			if (idx < Count)
				return dY[idx];
			else
				return dummy;
		}

		/// <summary>
		/// Proporciona el valor en punto idx de T
		/// </summary>
		public double T(int idx)
		{
			if (idx < Count)
				return dT[idx];
			else
				return dummy;
		}

		/// <summary>
		/// Proporciona la raíz de la media de los cuadrados de todos los puntos de la curva X(T)
		/// </summary>
		public double RMSX()
		{
			// A single sample reports 0 rather than its own magnitude.
			if (Count > 1)
				return Math.Sqrt(SumXX / Count);
			else
				return 0;
		}

		/// <summary>
		/// Proporciona la raíz de la media de los cuadrados de todos los puntos de la curva Y(T)
		/// </summary>
		public double RMSY()
		{
			if (Count > 1)
				return Math.Sqrt(SumYY / Count);
			else
				return 0;
		}

		/// <summary>
		/// Añade un dato a arrayListEx.
		/// </summary>
		public void Add(double dx, double dy, double dt)
		{
			SumT += dt;
			SumTT += dt * dt;
			SumX += dx;
			SumY += dy;
			SumXX += dx * dx;
			SumYY += dy * dy;
			SumTX += dx * dt;
			SumTY += dy * dt;
			maxX = Math.Max(maxX, dx);
			minX = Math.Min(minX, dx);
			maxY = Math.Max(maxY, dy);
			minY = Math.Min(minY, dy);
			dX.Append(dx);
			dY.Append(dy);
			dT.Append(dt);
		}

		/// <summary>
		/// Añade un dato al arrayList. Si el  arrayList excede el tamaño m, se elimina el primer elemento. 
		/// </summary>
		public void FIFO(double dx, double dy, double dt, int n)
		{
			// The new sample is added to the sums before the oldest is removed, so the sums always
			// match the window that results.
			SumT += dt;
			SumTT += dt * dt;
			SumX += dx;
			SumY += dy;
			SumXX += dx * dx;
			SumYY += dy * dy;
			SumTX += dx * dt;
			SumTY += dy * dt;
			maxX = Math.Max(maxX, dx);
			minX = Math.Min(minX, dx);
			maxY = Math.Max(maxY, dy);
			minY = Math.Min(minY, dy);

			// The subtraction happens only when the window is already full, because only then does
			// ArrayListEx.FIFO drop the first element.
			if (dX.Count == n)
			{
				double t = T(0);
				double x = X(0);
				double y = Y(0);
				SumT -= t;
				SumTT -= t * t;
				SumX -= x;
				SumY -= y;
				SumTX -= x * t;
				SumTY -= y * t;
				SumXX -= x * x;
				SumYY -= y * y;
			}
			dX.FIFO(dx, n);
			dY.FIFO(dy, n);
			dT.FIFO(dt, n);
		}


		/// <summary>
		/// Representa las dos funciones X(T), Y(T) en un mapa de bits. 
		/// Width debe ser el tiempo en segundos que se quiere representar. (200px = 1 hora).
		/// Height debe ser la amplitud, preferiblemente un número impar (100px=15 segundos de arco). 
		/// </summary>
		public Bitmap DrawHist(int width, int height, float Xfactor, float Yfactor, bool forcesize)
		{
			if (dT.Count == 0 || width <= 0 || height <= 0)
				return null;

			// The total time in seconds is rounded and increased by one, so the last sample still
			// fits inside the computed width.
			int tt = (int)Math.Round(T(dT.Count - 1)) + 1;
			//force all the data to be drawn if forcesize is not true
			if (!forcesize)
				width = (int)(tt * Xfactor);

			// Height is capped at 800 px, and the final crop below keeps to the same cap.
			height = Math.Min(height, 800);

			Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);

			Graphics g = Graphics.FromImage(bmp);

			g.CompositingQuality = CompositingQuality.HighQuality;
			g.SmoothingMode = SmoothingMode.HighQuality;

			Pen penX = new Pen(Color.DeepSkyBlue);
			Pen penY = new Pen(Color.Orange);
			Pen penXT = new Pen(Color.DeepSkyBlue);
			Pen penYT = new Pen(Color.Red);
			Pen penA = new Pen(Color.Snow);
			Pen penW = new Pen(Color.White, 2);

			bool bar = false;

			int center = height / 2;
			penA.DashOffset = 4;

			//determine a short period of time  where lines go at the background
			int stepH=1;
			// Grid spacing grows in steps of 5 until the lines are at least 10 px apart. Example:
			// a Yfactor of 3 gives a stepH of 5, and a Yfactor of 1 gives a stepH of 10.
			while (stepH*Yfactor < 10 )
			{
				if (stepH == 1)
					stepH = 5;
				else
					stepH += 5;
			};


			for (int i = 0; i < height / Yfactor; i+=stepH)
			{
				if (bar)
					penA.DashStyle = DashStyle.DashDotDot;
				else
					penA.DashStyle = DashStyle.Solid;
				bar = !bar;

				Pen penWi = penA;
				if (i == 0)
					penWi=penW;

				g.DrawLine(penWi, 0, center + i * Yfactor, width - 1, center + i * Yfactor);
				g.DrawLine(penWi, 0, center - i * Yfactor, width - 1, center - i * Yfactor);
				// At Yfactor 1 the step is applied twice, which halves the number of grid lines.
				if (Yfactor == 1)
					i+=stepH;//slow modern computers 
			}

			int nn = dX.Count;
			nn = (int)Math.Round(T(dT.Count - 1));
			// from right-aligns data that is shorter than the width. toofly shifts data that is
			// longer than the width to the left, so the newest samples stay visible.
			int from = Math.Max(0, width - 1 - (int)(nn * Xfactor));
			int toofly = Math.Max(0, (int)(nn * Xfactor) - width - 1);

			float prevX = center;
			float prevY = center;

			double angleX = 0, anchorX = 0;
			double cosX = 1, sinX = 0;
			double toffx = 0;
			double lastX = from - toofly;
			if (removextrend && dT.Count > 50)
			{
				angleX = ARTrendAngle;
				anchorX = GetCrossTX();
				cosX = Math.Cos(angleX);
				sinX = Math.Sin(angleX);
			}

			double angleY = 0, anchorY = 0;
			double cosY = 1, sinY = 0;
			double toffy = 0;
			double lastY = from - toofly;
			if (removeytrend && dT.Count > 50)
			{
				angleY = DCTrendAngle;
				anchorY = GetCrossTY();
				cosY = Math.Cos(angleY);
				sinY = Math.Sin(angleY);
			}

			double lastT = Math.Round(T(dT.Count - 1));
			int firstvisibleidx = 0;
			//when not all the data fits, start at the first visible sample
			if (from == 0 && forcesize)
			{
				// This finds the first sample whose rounded time falls in the visible span, so
				// lines start from a real point and not from the centre.
				int firstT = (int)lastT - (int)(width / (double)Xfactor);
				while (firstvisibleidx < dT.Count && (int)Math.Round(T(firstvisibleidx)) < firstT)
					firstvisibleidx++;

				prevX = center - (float)X(firstvisibleidx) * Yfactor;
				prevY = center - (float)Y(firstvisibleidx) * Yfactor;
			}

			int step = 0;
			double maxd = -1;
			try
			{
				// Vertical grid lines are drawn every 30 s of data time.
				for (step = 0; step < (int)T(dX.Count - 1); step += 30)
					g.DrawLine(penA, step * Xfactor + from - toofly, 0, step * Xfactor + from - toofly, height);

				step = from;
				for (int i = firstvisibleidx; i < dX.Count; i++, step++)
				{
					int x = (int)(Math.Round(T(i)) * Xfactor + from - toofly);
					float y = (float)X(i);

					if (smoothXCurve)
					{
						double val = 0;
						int items = 0;
						// The window covers 11 points centred on i and is cut short at either end,
						// which is why the average uses the actual number of items.
						for (int j = Math.Max(0, i - 5); j < Math.Min(dX.Count, i + 5 + 1); j++, items++)
							val += X(j);
						val /= items;

						y = (float)val;
					}

					if (removextrend && dX.Count > 50)
					{
						// A detrended point is the sample rotated by the trend angle about the
						// crossing time. Its horizontal position is shifted so the first visible
						// point starts at x = 0.
						double ttt = T(i) + anchorX;
						double yy = ttt * cosX - y * sinX - anchorX - toffx;
						if (i == firstvisibleidx)
						{
							toffx = yy;
							yy = 0;
						}

						yy *= Xfactor;

						double yvalue = center - (ttt * sinX + y * cosX) * Yfactor;
						y = (float)yvalue;
						g.DrawLine(penX, (float)lastX, prevX, (float)yy, y);
						lastX = yy;
					}
					else
					{
						y = center - y * Yfactor;
						g.DrawLine(penX, (float)lastX, prevX, (float)x, y);
						lastX = x;
					}

					prevX = y;
					// maxd records the largest pixel distance from the centre. It drives the
					// vertical crop below.
					maxd = Math.Max(maxd, Math.Abs(center - y));

					y = (float)Y(i);
					if (smoothYCurve)
					{
						double val = 0;
						int items = 0;
						for (int j = Math.Max(0, i - 5); j < Math.Min(dY.Count, i + 5 + 1); j++, items++)
							val += Y(j);
						val /= items;

						y = (float)val;
					}

					if (removeytrend && dT.Count > 50)
					{
						double ttt = T(i) + anchorY;
						double yy = ttt * cosY - y * sinY - anchorY - toffy;
						if (i == firstvisibleidx)
						{
							toffy = yy;
							yy = 0;
						}

						yy *= Xfactor;

						double yvalue = center - (ttt * sinY + y * cosY) * Yfactor;
						y = (float)yvalue;
						g.DrawLine(penY, (float)lastY, prevY, (float)yy, y);
						lastY = yy;
					}
					else
					{
						y = center - y * Yfactor;
						g.DrawLine(penY, (float)lastY, prevY, (float)x, y);
						lastY = x;
					}

					prevY = y;
					maxd = Math.Max(maxd, Math.Abs(center - y));
				}
			}
			catch (Exception e)
			{
                // A drawing error stops the loop and only writes a message, so a partly drawn
                // bitmap is still returned.
                Console.Write("Error en el módulo DrawHist paso {0} Error: {1}", step, e.Message);
			}

            //Lineas de tendencia
			if (xtrend && dT.Count > 50)
			{
				double x1 = T(firstvisibleidx);
				double x2 = T(dT.Count - 1);
				int y1 = center - (int)(GetLeastSquareLinearFitX(x1) * Yfactor);
				int y2 = center - (int)(GetLeastSquareLinearFitX(x2) * Yfactor);

				g.DrawLine(penXT, from, y1, width, y2);
			}

			if (ytrend && dT.Count > 50)
			{
				double x1 = T(firstvisibleidx);
				double x2 = T(dT.Count - 1);
				int y1 = center - (int)(GetLeastSquareLinearFitY(x1) * Yfactor);
				int y2 = center - (int)(GetLeastSquareLinearFitY(x2) * Yfactor);

				g.DrawLine(penYT, from, y1, width, y2);
			}            

            g.Dispose();
            // When the curves use less than a third of the height, the bitmap is cropped around
            // the centre. Example: a maxd of 40 gives a new height of 110.
            if (maxd * 3 < height && forcesize != true)
            {
                height = ((int)Math.Min(2.5 * maxd + 10, 800));
                Bitmap bmpij = new Bitmap(width, height, PixelFormat.Format24bppRgb);
                g = Graphics.FromImage(bmpij);

                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;

                g.DrawImage(bmp, 0, -(bmp.Height - height) / 2);
                g.Dispose();
                bmp.Dispose();
                bmp = null;
                bmp = bmpij;
            }

            return bmp;

		}

		/// <summary>
		/// Calculates de FFT of the data
		/// </summary>
		void CalcFFT(float filterPercent)
		{
		}

		// Returns the number of samples needed to use in a FFT computation
		static int NSamplesNeeded(int len)
		{
			for (int n = 16; n >= 0; n--)
			{
				if (1 << n < len)
					return 1 << (n + 1);
			}

			return 0;
		}

		/// <summary>
		/// Resamples the data to a new discrete function with isotropic sample rate deltaT.
		/// A linear regression is applied to the adjacent points of each point. 
		/// </summary>
		public void Resample(double deltaT)
		{
			// Steps of 0, above 1 s, or an empty curve leave the data unchanged.
			if (deltaT==0 || deltaT > 1 || dT.Count==0)
				return;

			// The step is rounded so that 1/step is a whole number. Example: 0.3 becomes 1/3.
			deltaT = 1.0/(int)(1.0/deltaT);
			double lenght = dT[Count - 1];
			Sampler sX = new Sampler(1);
			Sampler sY = new Sampler(1);
			LeastSquaresLinear lX = new LeastSquaresLinear();
			LeastSquaresLinear lY = new LeastSquaresLinear();

			int i = 0;
			// The new time axis always starts at 0 and runs to the last original time.
			for (double t = 0; t <= lenght; t += deltaT)
			{
				while ((int)(T(i)) < t && i < Count)
					i++;

				// A local line is fitted to the samples i-3 to i+2, and the last original sample
				// is never used.
				for (int j = Math.Max(0, i - 3); j < Math.Min(Count - 1, i + 3); j++)
				{
					lX.Stats(dT[j], dX[j]);
					lY.Stats(dT[j], dY[j]);
				}
				sX.Add(t, new double[] { lX.Fit(t) });
				sY.Add(t, new double[] { lY.Fit(t) });
				lX.Reset();
				lY.Reset();
			}

			// Reset followed by Add rebuilds every running sum, minimum and maximum from the
			// resampled points.
			Reset();

			for (int j = 0; j < sX.Count; j ++)
				Add(sX.dV[j][0],sY.dV[j][0],sX.dT[j]);

			sX.Dispose();
			sY.Dispose();
		}

		/// <summary>
		/// Subtracts half of the previous sample from each sample of both curves.
		/// </summary>
		public void SmoothCurves()
		{
			int len = Count;
			for (int i = 1; i < len; i ++)
			{
				// The previous sample has already been changed at this point, so the effect
				// accumulates along the curve.
				dX[i] = dX[i] - dX[i - 1] * 0.5;
				dY[i] = dY[i] - dY[i - 1] * 0.5;
			}

			// Reset followed by Add rebuilds every running sum, minimum and maximum from the
			// smoothed points; the lists are taken out first so that Reset does not clear them.
			ArrayListEx sX = dX, sY = dY, sT = dT;
			dX = dY = dT = null;
			Reset();
			for (int j = 0; j < len; j ++)
				Add(sX[j], sY[j], sT[j]);
		}

		/// <summary>
		/// Smooths the curves using eleven points average.
		/// </summary>
		public void SmoothCurvesOld()
		{
			int len = Count;
			for (int i = 0; i < len; i++)
			{
				double val = 0;
				int items = 0;
				// Each point is replaced in place, so later windows already include smoothed
				// values.
				for (int j = Math.Max(0, i - 5); j < Math.Min(len, i + 5 + 1); j++, items++)
					val += X(j);
				val /= items;
				dX[i] = val;

				val = 0;
				items = 0;
				for (int j = Math.Max(0, i - 5); j < Math.Min(len, i + 5 + 1); j++, items++)
					val += Y(j);
				val /= items;
				dY[i] = val;
			}
		}

		/// <summary>
		/// Normalizes the X curve data
		/// </summary>
		public void NormalizeX()
		{
			if (Count == 0)
				return;

			int i;
			double lambda1 = 0, anchor = 0;
			double lambdaCos = 1;
			double lambdaSin = 0;
			if (dT.Count > 50)
			{
				double y = GetLeastSquareLinearFitX(0);
				lambda1 = ARTrendAngle;
                anchor = GetCrossTX();
				lambdaCos = Math.Cos(lambda1);
				lambdaSin = Math.Sin(lambda1);
			}

			// The X sums, maximum and minimum are rebuilt for the new values.
			SumX = 0; SumXX = 0; SumTX = 0;
			maxX = -1000;
			minX = 1000;
			for (i = 0; i < dX.Count; i++)
			{
				double primai = T(i) + anchor;
				double primad = X(i);
				double tprimaprime = primai * lambdaSin + primad * lambdaCos ;

				dX[i] = tprimaprime;
				SumX += tprimaprime;
				SumXX += tprimaprime * tprimaprime;
				SumTX += tprimaprime * T(i);
				maxX = Math.Max(maxX, tprimaprime);
				minX = Math.Min(minX, tprimaprime);
			}
		}

		/// <summary>
		/// Normalizes the Y curve data
		/// </summary>
		public void NormalizeY()
		{
			if (Count == 0)
				return;

			int i;
			double lambda1 = 0, anchor = 0;
			double lambdaCos = 1;
			double lambdaSin = 0;
			if (dT.Count > 50)
			{
				double y = GetLeastSquareLinearFitY(0);
				lambda1 = DCTrendAngle;
                anchor = GetCrossTY();
				lambdaCos = Math.Cos(lambda1);
				lambdaSin = Math.Sin(lambda1);
			}

			// The Y sums, maximum and minimum are rebuilt for the new values.
			SumY = 0; SumYY = 0; SumTY = 0;
			maxY = -1000;
			minY = 1000;
			for (i = 0; i < dX.Count; i++)
			{
				double primai = T(i) + anchor;
				double primad = Y(i);
				double tprimaprime = primai * lambdaSin + primad * lambdaCos;

				dY[i] = tprimaprime;
                SumY += tprimaprime;
                SumYY += tprimaprime * tprimaprime;
                SumTY += tprimaprime * T(i);
				maxY = Math.Max(maxY, tprimaprime);
				minY = Math.Min(minY, tprimaprime);
			}
		}

		/// <summary>
		/// Returns the RMS of the normalized Y curve data
		/// </summary>
		public double NormalizedRMSY()
		{
			if (Count == 0)
				return 0;

			int i;
			double lambda1 = 0, anchor = 0;
			double lambdaCos = 1;
			double lambdaSin = 0;
			if (dT.Count > 50)
			{
				double y = GetLeastSquareLinearFitY(0);
				lambda1 = DCTrendAngle;
                anchor = GetCrossTY();
				lambdaCos = Math.Cos(lambda1);
				lambdaSin = Math.Sin(lambda1);
			}

			double sum = 0;
			for (i = 0; i < dX.Count; i++)
			{
				double primai = T(i) + anchor;
				double primad = Y(i);
				double tprimaprime = primai * lambdaSin + primad * lambdaCos;
				sum += tprimaprime * tprimaprime;
			}

			// This reports the same values that NormalizeY would store, without changing the data.
			return Math.Sqrt(sum / Count);
		}

		/// <summary>
		/// Calculates the frequencies of the detrended X curve data using a FFT at length 2^n. 
		/// Results are sorted from the highest magnitude to the lowest.
		/// </summary>
		public List<Frequency> GetFrequencies(double wormPeriod)
		{
			List<Frequency> res = null;
			// An empty curve returns null rather than an empty list.
			if (dT.Count == 0)
				return res;

			int i;
			double lambda1 = 0, anchor = 0;
			double lambdaCos = 1;
			double lambdaSin = 0;
			if (dT.Count > 50)
			{
				double y = GetLeastSquareLinearFitX(0);
				lambda1 = ARTrendAngle;
                anchor = GetCrossTX();
				lambdaCos = Math.Cos(lambda1);
				lambdaSin = Math.Sin(lambda1);
			}

            // The angle used for detrending is kept in PETrendAngle for later calculations.
            PETrendAngle = lambda1;//save it for next calculations

			Measures m = new Measures();
			double declinationfix = 1;

			if (declinationcorrection)
				declinationfix = 1 / Math.Cos(declination * Math.PI / 180.0);
				
			for (i = 0; i < dX.Count; i++)
			{
				double primai = T(i) + anchor;
				double primad = X(i);
				// The detrended curve is built in rotated coordinates, with the rotated time as
				// its time axis.
				double tprimapre = primai * lambdaCos - primad * lambdaSin - anchor;
				double tprimaprime = (primai * lambdaSin + primad * lambdaCos) * declinationfix;

				m.Add(tprimaprime, 0, tprimapre);
			}
			//here we need to resample to 0.5 s. so we will be able to 
			//detect other periods not yet found 
			
			double newsample = 2;
			m.Resample(1 / newsample);

			// Analyze frequencies
			int N = NSamplesNeeded(m.dT.Count);
			if (N > 0)
			{
				AForge.Fourier.Complex[] fd = new AForge.Fourier.Complex[N];

				PEMax = -1000;
				PEMin = 1000;
				for (i = 0; i < m.dT.Count; i++)
				{
					double sample = m.dX[i];
					if (sample > PEMax)
						PEMax = sample;
					if (sample < PEMin)
						PEMin = sample;

					fd[i].Re = (float)sample;
					fd[i].Im = 0;
				}
				FourierTransform.FFT(fd, FFTDirection.Forward);
				res = new List<Frequency>();

				int n = 1;
				// Bins run from 1 to N/2-1, so the constant term and the Nyquist bin are skipped.
				while (n < N / 2)
				{
					// The period in seconds is N divided by n × 2, because the samples are 0.5 s
					// apart. Example: with N = 1024, bin 4 is 128 s.
					float period = N / ((float)(n * newsample));
					double phase = Math.Atan2(fd[n].Im, fd[n].Re);
                    // The magnitude is doubled to account for the mirrored half of the spectrum.
                    res.Add(new Frequency(period, (float)phase, 2 * fd[n].Magnitude, (float)(Math.Log(1 / period))));
					n++;
				}

				res.Sort(MagnitudeComparer);
				if (res.Count > 0)
					PEPeriodeA = res[0].Period;

				if (res.Count > 1)
					PEPeriodeB = res[1].Period;

				fd = null;
			}

			return res;
		}

		/// <summary>
		/// Null entries sort after all others, and the rest sort by descending magnitude.
		/// </summary>
		public static int MagnitudeComparer(Frequency a, Frequency b)
		{
			if (b == null)
			{
				if (a == null)
				{
					return 0;
				}
				else
				{
					return -1;
				}
			}
			else // (b != null)
			{
				if (a == null)
				{
					return 1;
				}
			}

			if (a.Magnitude > b.Magnitude)
				return -1;

			if (a.Magnitude < b.Magnitude)
				return 1;

			return 0;
		}

	}
}
