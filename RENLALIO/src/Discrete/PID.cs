using System;

namespace RENLALIO.Discrete
{
	/// <summary>
	/// Provides a light weight software implementation of a PID controller.
	/// </summary>
	public class PID
	{
		#region Attributes
		// Previous value, computed so it can limit max and min values for integral
		// and for derivative
		private double pTerm, iTerm, dTerm, iSum;
		private double pK, iK, dK;
		private double iMin, iMax;
		private double lasterror;
		private double lastT;
		#endregion Attributes
		#region Constructors
		public PID() 
		{
			iSum = 0;
			lasterror = 0;
			lastT = 0;
			pK = 0;
			iK = 0;
			dK = 0;
			iMax = 10;
			iMin = -10;
		}
		public PID(double P, double I, double D, double Imax, 
		           double Imin) 
		{
			// Start values
			iSum = 0;
			lasterror = 0;
			lastT = 0;
			pK = P;
			iK = I;
			dK = D;
			iMax = Imax;
			iMin = Imin;
		}
		#endregion Constructors
		#region Properties
		public double Kp 
		{
			get     { return pK; }
			set     { pK = value; }
		}
		
		public double Ki 
		{
			get     { return iK; }
			set     { iK = value; }
		}
		
		public double Kd 
		{
			get     { return dK; }
			set     { dK = value; }
		}
		
		// Max and min I before multiply by the iK
		public double MinI 
		{
			get     { return iMin; }
			set     { iMin = value; }
		}
		
		public double MaxI 
		{
			get     { return iMax; }
			set     { iMax = value; }
		}
		
		public double LastError 
		{
			set    { lasterror = value; }
		}
		public double LastT 
		{
			set { lastT = value; }
		}
		#endregion Properties
		#region Methods
		/// <summary>
		/// Calculates the PID control
		/// </summary>
		/// <param name="error">Error, or actual minumun threshold</param>
		/// <returns></returns>
		public double getPID(double error)
	    {        
        	// p
	        pTerm = error*pK;

	        // i
	        iSum += error;        

	        // limit the i Yout        
	        iSum = Math.Min(iMax, Math.Max(iMin, iSum));
	        // iSum is clamped before the gain is applied, so MinI and MaxI limit the raw
	        // accumulated error and not the output.
	        iTerm = iSum*iK;

	        // d
	        // reagrding dt, now we asume dt is linear
	        dTerm = (error - lasterror) * dK;                                  
	        // Derivative assumes a constant step; the first call uses lasterror 0 unless LastError
	        // is set first.
	        lasterror = error;

	        return pTerm + iTerm + dTerm;
    	}
		/// <summary>
		/// Similar to the previsou version, but taking into account the 
		/// amount of time left from previous error computation to improve
		/// integral and derivative computing. Use LastT property to set the time the last
		/// error was computed.
		/// </summary>
		/// <param name="error"></param>
		/// <param name="T"></param>
		/// <returns></returns>
		public double getPID(double error, double T)
		{
			// p
	        pTerm = error*pK;
			// t
			double ts = T - lastT;
	        // i
	        iSum += error * ts;
	        // limit the i Yout        
	        iSum = Math.Min(iMax, Math.Max(iMin, iSum));
	        iTerm = iSum * iK;
	        // d
	        // scaled by the elapsed time
	        dTerm = ts != 0 ? ((error - lasterror) * dK) / ts : 0;
	        lasterror = error;
	        lastT = T;
	        return pTerm + iTerm + dTerm;
		}
		/// <summary>
		/// Resets the Proporcional integrative derivative controller to default values.
		/// </summary>
		public void Reset() 
		{
			iSum = 0;
			lasterror = 0;
			lastT = 0;
		}
		#endregion Methods
	}
}
