using System;
using System.Collections;

namespace RENLALIO.Discrete
{
	/// <summary>
	/// List of double samples with the statistics the guiding series read.
	/// </summary>
	public class ArrayListEx : ArrayList
	{
		public new double this[int index]
		{
			get { return (double)base[index]; }
			set { base[index] = value; }
		}

		public void Append(double value)
		{
			Add(value);
		}

		/// <summary>
		/// Appends a value; when the list already holds maxCount values, the first is dropped.
		/// </summary>
		public void FIFO(double value, int maxCount)
		{
			if (Count >= maxCount && Count > 0)
				RemoveAt(0);
			Add(value);
		}

		public void Reset()
		{
			Clear();
		}

		public double Sum
		{
			get
			{
				double s = 0;
				for (int i = 0; i < Count; i++)
					s += this[i];
				return s;
			}
		}

		public double Max
		{
			get
			{
				double m = double.MinValue;
				for (int i = 0; i < Count; i++)
					m = Math.Max(m, this[i]);
				return m;
			}
		}

		public double Min
		{
			get
			{
				double m = double.MaxValue;
				for (int i = 0; i < Count; i++)
					m = Math.Min(m, this[i]);
				return m;
			}
		}

		/// <summary>
		/// Mean of all the values; 0 when empty.
		/// </summary>
		public double Mean()
		{
			return Count == 0 ? 0 : Sum / Count;
		}

		/// <summary>
		/// Mean of the first n values (all when fewer).
		/// </summary>
		public double MeanFirst(int n)
		{
			return MeanOf(0, Math.Min(n, Count));
		}

		/// <summary>
		/// Mean of the last n values (all when fewer).
		/// </summary>
		public double MeanLast(int n)
		{
			int count = Math.Min(n, Count);
			return MeanOf(Count - count, count);
		}

		private double MeanOf(int start, int count)
		{
			if (count <= 0)
				return 0;
			double s = 0;
			for (int i = start; i < start + count; i++)
				s += this[i];
			return s / count;
		}
	}
}
