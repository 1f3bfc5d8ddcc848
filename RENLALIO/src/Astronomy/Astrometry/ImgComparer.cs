/*
 * Tracks one or more stars across successive frames and reports their mean position, drift, FWHM
 * and SNR. Each new frame becomes the current bitmap, and a copy of the previous one is kept. From
 * the second frame on, every target's Current position is updated in two steps: an optional FFT
 * correlation between the old and new windows, then a local star search that refines the position
 * and sets FWHM, SNR, radius and Found. Start copies Current into Initial, so MeanDelta measures
 * drift from that moment. The Mean methods average only targets marked Found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Data;
using RENLALIO.Imaging;

namespace RENLALIO.Astronomy.Astrometry
{
	public class ImgComparer
	{
		protected bool useCorrelation;
		protected List<TargetPos> targets; //Always is made an list even if there just one target

		/// <summary>
		/// Copy of the previous frame, used as the reference window for correlation; it is disposed
		/// when replaced.
		/// </summary>
		protected Bitmap bmpOld;
		/// <summary>
		/// Most recent frame; FindStar searches it and Compare correlates against it.
		/// </summary>
		protected Bitmap bmpTacked;
		
		private AstrometryProcces astrom;
		private int FDim; //Dimension of FFT correlation image (must be power of 2)
		

		public ImgComparer()
		{
			this.targets = new List<TargetPos>();
			astrom = new AstrometryProcces();
			FDim = 128;
		}

		/// <summary>
		/// True when at least one target is Found; false for an empty list.
		/// </summary>
		public bool TargetTaked
		{
			get
			{
				bool res = false;
				for (int s = 0; s < this.targets.Count; ++s)
				{
					if (this.targets[s].Found)
					{
						res = true;
						break;
					}
				}

				return res;
			}
		}

		public bool UseCorrelation
		{
			get
			{
				return this.useCorrelation;
			}
			set
			{
				this.useCorrelation = value;
			}
		}

		public List<TargetPos> Targets
		{
			get
			{
				return this.targets;
			}
			set
			{
				this.targets = value;
			}
		}

		public Bitmap LastImage
		{
			get
			{
				return this.bmpTacked;
			}
		}

		/// <summary>
		/// Falls back to 640x480 until the first frame arrives.
		/// </summary>
		public int Width
		{
			get
			{
				if (this.bmpTacked != null)
					return this.bmpTacked.Width;
				else
					return 640;
			}
		}

		public int Height
		{
			get
			{
				if (this.bmpTacked != null)
					return this.bmpTacked.Height;
				else
					return 480;
			}
		}

		/// <summary>
		/// The list holds exactly this one target afterwards, marked Found, with a default FWHM and
		/// radius of 5.
		/// </summary>
		public void InitTarget(float x, float y)
		{
			Reset();
			this.targets.Add(new TargetPos(new PointF(x, y), new PointF(x, y), 5, 5));
		}

		public void InitTarget(float targetX, float targetY, float currentX, float currentY)
		{
			Reset();
			this.targets.Add(new TargetPos(new PointF(targetX, targetY), new PointF(currentX, currentY), 5, 5));
		}

		/// <summary>
		/// Returns false if conversion or comparison throws; bmpTacked may already have been
		/// replaced by then.
		/// </summary>
		public bool SetNewFrame(FloatImage img)
		{
			bool res = false;

			try
			{
				Bitmap bimg = img.ToBitmap();

				if (this.bmpTacked != null)
				{
					if (this.bmpOld != null)
						this.bmpOld.Dispose();

					// The clone must be taken before Dispose, because the disposed bitmap cannot
					// be copied afterwards.
					this.bmpOld = (Bitmap)this.bmpTacked.Clone();
					this.bmpTacked.Dispose();
				}

				this.bmpTacked = bimg;
				res = true;

				// Tracking needs two frames, so the first frame after construction only stores the
				// image.
				if ((this.bmpOld != null) && (this.targets.Count > 0))
					Compare();
			}
			catch
			{
				res = false;
			}

			return res;
		}

		/// <summary>
		/// Example: Found targets at (10,20) and (30,40) give (20,30); with none Found the result
		/// stays (0,0).
		/// </summary>
		public PointF MeanCentroid()
		{
			PointF res = new PointF(0, 0);
			if (this.targets.Count > 0)
			{
				float cnt = 0;

				for (int s = 0; s < this.targets.Count; ++s)
				{
					if (this.targets[s].Found)
					{
						res.X += this.targets[s].Current.X;
						res.Y += this.targets[s].Current.Y;
						++cnt;
					}
				}

				if (cnt > 0)
				{
					res.X /= (float)cnt;
					res.Y /= (float)cnt;
				}
			}

			return res;
		}


		public float MeanFWHM()
		{
			float res = 0;
			if (this.targets.Count > 0)
			{
				float cnt = 0;
				for (int s = 0; s < this.targets.Count; ++s)
				{
					if (this.targets[s].Found)
					{
						res += this.targets[s].FWHM;
						++cnt;
					}
				}

				if (cnt > 0)
					res /= (float)cnt;
			}

			return res;
		}

		public float MeanSNR()
		{
			float res = 0;
			if (this.targets.Count > 0)
			{
				float cnt = 0;
				for (int s = 0; s < this.targets.Count; ++s)
				{
					if (this.targets[s].Found)
					{
						res += this.targets[s].SNR;
						++cnt;
					}
				}

				if (cnt > 0)
					res /= (float)cnt;
			}

			return res;
		}

		/// <summary>
		/// Example: Initial (100,100) and Current (103,98) give (3,2), with Y positive upward.
		/// </summary>
		public PointF MeanDelta()
		{
			PointF res = new PointF(0, 0);
			if (this.targets.Count > 0)
			{
				float cnt = 0;

				for (int s = 0; s < this.targets.Count; ++s)
				{
					if (this.targets[s].Found)
					{
						res.X += this.targets[s].Current.X - this.targets[s].Initial.X;
						res.Y += this.targets[s].Initial.Y - this.targets[s].Current.Y; //invert sign of Y axis
						++cnt;
					}
				}

				if (cnt > 0)
				{
					res.X /= (float)cnt;
					res.Y /= (float)cnt;
				}
			}

			return res;
		}

		public void FindStar(int x, int y)
		{
			FindStar(x, y, true, true, -1);
		}

		/// <summary>
		/// With modeadd false the list is cleared, and because idxS is -1 the found star is still
		/// appended.
		/// </summary>
		public void FindStar(int x, int y, bool modeadd)
		{
			FindStar(x, y, modeadd, !modeadd, -1);
		}

		/// <summary>
		/// Errors in the zone search are swallowed, which leaves the table empty and takes the
		/// not-found path.
		/// </summary>
		public void FindStar(int x, int y, bool modeadd, bool clearlist, int idxS)
		{
			if (clearlist)
				Reset();

			AstrometryData alist = new AstrometryData();
			DataTable data = alist.FoundStars;
			astrom.CalcFWHM = true;
			astrom.DrawFWHM = false;
			int sizeW4Find = 50;
			int WRad = 50;
			try
			{
				Bitmap bm = null;

				if (this.bmpTacked != null)
					astrom.FindStarInZone(new Point(x, y), WRad, ref this.bmpTacked, ref data, sizeW4Find, ref bm);
			}
			catch
			{
			}

			if (alist.FoundStars.Rows.Count > 0)
			{
				// Only the first returned row is used.
				float xd = (float)Math.Round((double)alist.FoundStars.Rows[0]["LocalX"], 3);
				float yd = (float)Math.Round((double)alist.FoundStars.Rows[0]["LocalY"], 3);
				float fwhm = (float)((double)alist.FoundStars.Rows[0]["FWHM"]);
				float snr = (float)((double)alist.FoundStars.Rows[0]["SNR"]);
				float rd = (float)((double)alist.FoundStars.Rows[0]["Radious"]);
				// The radius is floored at 2 pixels.
				if (rd < 2)
					rd = 2;

				// A negative idxS always appends, even when modeadd is false.
				if ((modeadd) || (idxS < 0))
				{
					this.targets.Add(new TargetPos(new PointF(xd, yd),
						new PointF(xd, yd), fwhm, rd));
				}
				else
				{
					TargetPos t = this.targets[idxS];
					t.FWHM = fwhm;
					t.SNR = snr;
					t.Current.X = xd;
					t.Current.Y = yd;
					t.Rad = rd;
					t.Found = true;
				}
			}
			else if ((!modeadd) && (idxS >= 0) && (idxS < this.targets.Count))
			{
				this.targets[idxS].Found = false;
			}
		}

		/// <summary>
		/// A new list instance is created, and any list obtained earlier through Targets is emptied
		/// as well.
		/// </summary>
		public void Reset()
		{
			if (this.targets != null)
			{
				this.targets.Clear();
				this.targets = null;
			}
			this.targets = new List<TargetPos>();
		}

		public void Start()
		{
			for (int t = 0; t < this.targets.Count; ++t)
			{
				this.targets[t].Initial.X = this.targets[t].Current.X;
				this.targets[t].Initial.Y = this.targets[t].Current.Y;
			}
		}

		/// <summary>
		/// For each target, crops an FDim-square window around it from the old frame, clamped
		/// inside the image. Example with FDim 128 on 640x480: a target at (30,200) gives x = -34,
		/// clamped to 0, and y = 136; a target at x = 600 gives 536, which overruns, so x becomes
		/// 640-128-1 = 511.
		/// </summary>
		private void Compare()
		{
			int s = FDim / 2;
			int ws = FDim;

			for (int t = 0; t < this.targets.Count; ++t)
			{
				float xd = this.targets[t].Current.X;
				float yd = this.targets[t].Current.Y;

				float x = xd - s;
				float y = yd - s;
				if (x < 0) x = 0;
				if ((x + ws) > this.bmpOld.Width)
					x = this.bmpOld.Width - ws - 1;

				if (y < 0) y = 0;
				if ((y + ws) > this.bmpOld.Height)
					y = this.bmpOld.Height - ws - 1;

				try
				{
					if (useCorrelation)
					{
						// The crop is drawn at a negative offset, so the window's corner lands at
						// (0,0).
						Bitmap bmpTarget = new Bitmap(FDim, FDim, this.bmpOld.PixelFormat);
						bmpTarget.SetResolution(this.bmpOld.HorizontalResolution, this.bmpOld.VerticalResolution);
						Graphics drawing = Graphics.FromImage((Image)bmpTarget);
						drawing.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
						drawing.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
						drawing.DrawImage((Image)this.bmpOld, -x, -y);
						drawing.Dispose();

						//Process in found zone
						Corr(t, bmpTarget, ref this.bmpTacked, (int)x, (int)y);
						bmpTarget.Dispose();
					}

					//try to find more precisely (but only in this little area)
					FindStar((int)Math.Round(this.targets[t].Current.X, 0), (int)Math.Round(this.targets[t].Current.Y, 0), false, false, t);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Crops the same window from the new frame and correlates it with FI to find the peak.
		/// Peak indices of FDim/2 or more wrap around to negative shifts: with FDim 128, a peak at
		/// x = 126 means xf = -2, and Current.X then grows by 2.
		/// </summary>
		void Corr(int idx, Bitmap FI, ref Bitmap bimg, int xIni, int yIni)
		{
			//Find the shift in centroid
			int s = FDim / 2;
			float xf = 0;
			float yf = 0;

			Bitmap bm1 = new Bitmap(FDim, FDim, bimg.PixelFormat);
			bm1.SetResolution(bimg.HorizontalResolution, bimg.VerticalResolution);
			Graphics g1 = Graphics.FromImage((Image)bm1);
			g1.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
			g1.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			g1.DrawImage((Image)bimg, -xIni, -yIni);
			g1.Dispose();

			float x = 0, y = 0;
			AForge.Fourier.ComplexImage F1 = new AForge.Fourier.ComplexImage();
			Bitmap fiClone = (Bitmap)FI.Clone();
			F1 = F1.FromBitmap(fiClone);
			F1.Correlation(bm1, ref x, ref y);
			F1.Dispose();
			fiClone.Dispose();
			bm1.Dispose();
			if ((x >= s) && (y >= s))
			{
				xf = x - FDim;
				yf = y - FDim;
			}
			else if ((x >= s) && (y < s))
			{
				xf = x - FDim;
				yf = y;
			}
			else if ((x < s) && (y >= s))
			{
				xf = x;
				yf = y - FDim;
			}
			else if ((x < s) && (y < s))
			{
				xf = x;
				yf = y;
			}

			//Test for odd moves
			float xl = this.targets[idx].Current.X - (float)Math.Round(xf, 3);
			float yl = this.targets[idx].Current.Y - (float)Math.Round(yf, 3);

			// A shifted coordinate outside the image is rejected, and the old value is kept for
			// that axis only.
			if ((xl >= 0) && (xl <= bimg.Width))
				this.targets[idx].Current.X = xl;

			if ((yl >= 0) && (yl <= bimg.Height))
				this.targets[idx].Current.Y = yl;
		}

	}
}
