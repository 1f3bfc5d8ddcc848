/*
 * Holds one tracked star: its reference position Initial, its latest position Current, and the
 * FWHM, SNR, radius and Found state that a star search fills in.
 */
using System.Drawing;

namespace RENLALIO.Astronomy.Astrometry
{
	public class TargetPos
	{
		public PointF Initial;
		public PointF Current;
		public float FWHM;
		public float SNR;
		public float Rad;
		public bool Found;

		public TargetPos()
		{
			this.Initial = new PointF();
			this.Current = new PointF();
			this.FWHM = 0;
			this.Rad = 0;
			this.Found = false;
		}

		/// <summary>
		/// Marks the target Found; SNR stays 0.
		/// </summary>
		public TargetPos(PointF initial, PointF current, float fwhm, float rad)
		{
			this.Initial = new PointF(initial.X, initial.Y);
			this.Current = new PointF(current.X, current.Y);
			this.FWHM = fwhm;
			this.Rad = rad;
			this.Found = true;
		}

		/// <summary>
		/// Example: Initial (50,50) and Current (52,47) give (2,3).
		/// </summary>
		public PointF Delta()
		{
			return new PointF((this.Current.X - this.Initial.X), (this.Initial.Y - this.Current.Y)); //invert Y
		}
	}
}
