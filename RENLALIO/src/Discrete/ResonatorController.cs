using System;
using System.Collections.Generic;
using System.IO;

namespace RENLALIO.Discrete
{
    /// <summary>
    /// Resonator extentsion of the Controller
    /// </summary>
    public class ResonatorController
    {
        /// <summary>
        /// Caps how many frequencies ResetFrequencies keeps. Because its loop tests Count &lt;=
        /// MAXFREQ before adding, up to MAXFREQ + 1 entries can be kept.
        /// </summary>
        const int MAXFREQ = 10;

        private List<Frequency> frequencies;
        /// <summary>
        /// Limits how many entries of frequencies GetController evaluates. The constructor sets it
        /// to 15.
        /// </summary>
        private int maxF;
        
        /// <summary>
        /// Per-frequency state lists, indexed in step with frequencies. ResetFrequencies,
        /// AddFrequency and ResetResonator keep them the same length.
        /// </summary>
        private List<double> lasfTerm;
        private List<double> lastSi1;
        private List<double> lastCo1;
        private List<double> lastS2;
        private List<double> lastC2;
        private List<double> lastV;
        private List<double> var_err1;

        //gains
        private double outGain;
        private double fGain;
        private double pGain;
        private double iGain;
        private double dGain;

        //internal vars        
        //-> forcast
        private List<double> fTerm;
        private double fSTerm;
        /// <summary>
        /// Fraction of the unscaled resonator sum that is subtracted from the filtered error before
        /// it reaches the PID terms. The constructor's value of 0 disables this.
        /// </summary>
        private double fResidualFactor;
        //-> feedbackl
        private double pTerm;
        private double iTerm;
        private double dTerm;
        
        //central values
        private double Output;
        /// <summary>
        /// Running integral of the filtered error times the time step. It is zeroed by Reset and
        /// whenever the raw error changes sign relative to it.
        /// </summary>
        private double iSum;
        private double iMin;
        private double iMax;
        private double limGrad;

        /// <summary>
        /// Holds the filtered error after the residual correction from the previous GetController
        /// call. It drives both the hysteresis blend and the error change.
        /// </summary>
        private double lastError;
        private double lastFilteredError;
        private double lastRawError;
        private double lastT;
        private double ltHystieresis;
        private FilteringType filtertype;
        /// <summary>
        /// Holds the last three raw errors in a fixed-size window, oldest first. Reset assumes it
        /// has exactly three slots.
        /// </summary>
        private List<double> median;

        private const double _2PI = Math.PI * 2;
        
        private StreamWriter log;
        private bool logging;
        private string logPath;

        /// <summary>
        /// Set while ResetFrequencies rebuilds the lists, so GetController skips the resonator loop
        /// instead of indexing half-built state.
        /// </summary>
        private bool busy;

        public int MaxNumFrequencies
        {
            get { return maxF; }
            set { maxF = value; }
        }
        public FilteringType Filtertype
        {
            get { return filtertype; }
            set { filtertype = value; }
        }
        public double Hystieresis
        {
            get { return ltHystieresis; }
            set { ltHystieresis = value; }
        }

        public double PGain
        {
            get { return pGain; }
            set { pGain = value; }
        }
        public double IGain
        {
            get { return iGain; }
            set { iGain = value; }
        }
        public double DGain
        {
            get { return dGain; }
            set { dGain = value; }
        }
        public double ResonatorOutGain
        {
            get { return outGain; }
            set { outGain = value; }
        }
        public double ResonatorFGain
        {
            get { return fGain; }
            set { fGain = value; }
        }
        public double ResonatorResidualFactor
        {
            get { return fResidualFactor; }
            set { fResidualFactor = value; }
        }
        
        public List<Frequency> Frequencies
        {
            get { return frequencies; }
            // Assigning does not store the given list. ResetFrequencies sorts it in place and
            // keeps filtered copies, so the getter returns a different list.
            set { ResetFrequencies(value); }
        }
        public double LimGrad
        {
            get { return limGrad; }
            set { limGrad = value; }
        }
        public double MinI
        {
            get { return iMin; }
            set { iMin = value; }
        }
        public double MaxI
        {
            get { return iMax; }
            set { iMax = value; }
        }
        public double ControllerOutput
        {
            get { return Output; }
        }
        public double ControllerFTerm
        {
            get { return fSTerm; }
        }
        public List<double> ControllerFTerms
        {
            get { return fTerm; }
        }
        public double ControllerPTerm
        {
            get { return pTerm; }
        }
        public double ControllerITerm
        {
            get { return iTerm; }
        }
        public double ControllerDTerm
        {
            get { return dTerm; }
        }
        public double LastT
        {
            get { return lastT; }
        }
        public double LastError
        {
            get { return lastError; }
        }
        public double LastRawError
        {
            get { return lastRawError; }
        }
        public double LastFilteredError
        {
            get { return lastFilteredError; }
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="frequencies">list of frequencies</param>
        /// <param name="logPath">log path</param>
        public ResonatorController(List<Frequency> frequencies, string logPath)
        {
            // The local variable maxF inside ResetFrequencies shadows the field, so the field set
            // just below is unaffected by this call.
            ResetFrequencies(frequencies);
            
            maxF = 15;
            
            fGain = 0.8;
            outGain = 10;
            fResidualFactor = 0;

            pGain = 10;
            dGain = 0;
            iGain = 0;
            
            iMax = 10;
            iMin = -10;
            limGrad = 10;

            this.logPath = logPath;

            filtertype = FilteringType.hystieresis;
            ltHystieresis = 0.25;
            // The three-entry median buffer must exist before Reset runs, because Reset writes to
            // its indices 0 to 2.
            median = new List<double>();
            median.Add(0);
            median.Add(0);
            median.Add(0);

            Reset();
        }
        /// <summary>
        /// Applies new freq-list
        /// </summary>
        /// <param name="freq">new freqs</param>
        public void ResetFrequencies(List<Frequency> freq)
        {
            busy = true;
            // Finds the largest magnitude and turns it into a scale factor so that this magnitude
            // maps to 100.
            double maxF = 0;
            foreach (Frequency f in freq) if (f.Magnitude > maxF) maxF = f.Magnitude;
            maxF = 100 / maxF;

            // Clears the previous list only when it is a different object, so a caller passing the
            // current list back in does not lose its entries.
            if (frequencies != null && frequencies != freq) frequencies.Clear();
            // Sorts the caller's list in place by descending magnitude, with nulls last, so the
            // strongest frequencies are considered first.
            freq.Sort(MagnitudeComparer);
            frequencies = new List<Frequency>();

            // Keeps only frequencies whose scaled magnitude is at least 10, meaning at least a
            // tenth of the strongest. For example, with a largest magnitude of 50 the scale is 2,
            // so a magnitude of 4 scores 8 and is dropped.
            for (int i = 0; i < freq.Count && frequencies.Count <= MAXFREQ; i++)
                if (freq[i].Magnitude * maxF >= 10)
                {
                    frequencies.Add(new Frequency(freq[i]));
                }

            // All per-frequency state is recreated zeroed, so any resonator history from earlier
            // frequencies is discarded.
            lasfTerm = new List<double>();
            lastSi1 = new List<double>();
            lastCo1 = new List<double>();
            lastS2 = new List<double>();
            lastC2 = new List<double>();
            var_err1 = new List<double>();
            lastV = new List<double>();
            

            fTerm = new List<double>();
            for (int i = 0; i < frequencies.Count; i++) {
                fTerm.Add(0);
                lasfTerm.Add(0);
                lastSi1.Add(0);
                lastCo1.Add(0);
                lastS2.Add(0);
                lastC2.Add(0);
                var_err1.Add(0);
                lastV.Add(0);
            }

            busy = false;
        }
        /// <summary>
        /// Adds a new Frequency
        /// </summary>
        /// <param name="frequency"></param>
        public void AddFrequency(Frequency frequency)
        {
            // Appends zeroed state to every parallel list so the new index lines up. The frequency
            // is stored as given, without a copy, magnitude filtering, sorting, or the MAXFREQ
            // cap.
            lastSi1.Add(0);
            lasfTerm.Add(0);
            lastCo1.Add(0);
            lastS2.Add(0);
            lastC2.Add(0);
            var_err1.Add(0);
            lastV.Add(0);
            fTerm.Add(0);

            frequencies.Add(frequency);
        }

        /// <summary>
        /// Computes the next Controllervalue
        /// </summary>
        /// <param name="error">current error</param>
        /// <param name="T">unix-Timecode in s</param>
        /// <returns></returns>
        public double GetController(double error, double T)
        {
            // The median window is updated on every call whatever the filter type, so switching to
            // median filtering later starts from recent values.
            median.RemoveAt(0);
            median.Add(error);
            double err1 = error;
            switch (filtertype)
            {
                case FilteringType.hystieresis:
                    // Blends the new raw error with the previous filtered value. For example, with
                    // a hysteresis of 0.25, an error of 4 and a lastError of 0, the result is 0.75
                    // × 4 + 0.25 × 0 = 3.
                    err1 = (1 - ltHystieresis) * error + ltHystieresis * lastError;
                    break;
                case FilteringType.median:
                    List<double> m = new List<double>();
                    m.AddRange(median.ToArray());
                    m.Sort();
                    // Takes the middle of the three sorted samples. For the errors 5, −1 and 2,
                    // this gives 2.
                    err1 = m[m.Count / 2];
                    break;
            }
            
            lastFilteredError = err1;
            // The change in filtered error is taken before the residual correction, and only the D
            // term uses it.
            double varErr = err1 - lastError;
            // On the first call after Reset, lastT is 0, so the step is taken as zero. A repeated
            // T also makes varT 0, which the D term skips.
            double varT = lastT != 0 ? T - lastT : 0;

            Output = 0;
            fSTerm = 0;

            // Starts the log row with time and raw error. Each resonator appends its term below.
            string output = T.ToString("F2")+";"+error.ToString("F2")+";";

            //= F ================================================
            if (!busy)
            {
                for (int i = 0; i < frequencies.Count && i < maxF; i++)
                {
                    // The weight is the square root of the frequency in cycles per second, so a
                    // period of 4 s gives f = 0.25 and w = 0.5.
                    double f = 1.0 / frequencies[i].Period;
                    double w = Math.Sqrt(f);
                    // The resonator is driven by the change in filtered error since the last call,
                    // not by the error itself.
                    double h = err1 - lastError;
                    double si = Math.Sin(_2PI * f * T);
                    double co = Math.Cos(_2PI * f * T);
                    double term = fGain * w * h * si;
                    double term2 = fGain * w * h * co;
                    // Trapezoidal integration of the sine and cosine products over varT. On the
                    // first call after Reset, varT is 0, so the integrals stay at 0 and only the
                    // current products are stored.
                    double var_s2 = lastS2[i] + (term + lastSi1[i]) * varT * 0.5;
                    double var_c2 = lastC2[i] + (term2 + lastCo1[i]) * varT * 0.5;
                    // Re-modulates the two integrated components at the same frequency and time,
                    // which gives this frequency's contribution.
                    fTerm[i] = var_s2 * si + var_c2 * co;

                    fSTerm += fTerm[i];
                    output += fTerm[i].ToString("F2") + ";";

                    var_err1[i] = h;
                    lasfTerm[i] = fTerm[i];
                    lastSi1[i] = term;
                    lastCo1[i] = term2;
                    lastS2[i] = var_s2;
                    lastC2[i] = var_c2;
                }
            }
            // The residual uses the resonator sum before outGain is applied, because the scaling
            // happens on the next line.
            err1 -= fSTerm * fResidualFactor;
            
            fSTerm *= outGain;
            
            //= PID ===============================================            
            pTerm = pGain * err1;

            // Math.Sign returns 0 for zero, so a zero raw error with a non-zero integral also
            // clears the integral.
            if (Math.Sign(error) != Math.Sign(iSum)) iSum = 0;
            // Only each increment is clamped to [iMin, iMax], not the accumulated sum. For
            // example, with iMax 10, err1 = 5 and varT = 5, the step adds 10 instead of 25.
            iSum += Math.Min(iMax, Math.Max(iMin, err1 * varT));
            iTerm = iGain * iSum;

            // The derivative uses the filtered error change and is 0 when the time step is zero.
            dTerm = varT != 0 ? dGain * varErr / varT : 0;

                       
            Output = fSTerm + pTerm + iTerm + dTerm;

            //log
            //time;error;fterm_1;...;fterm_n;f_sum;p;i;d;res
            if (logging && log != null)
                log.WriteLine(
                    output +
                    fSTerm.ToString("F2") + ";" +
                    pTerm.ToString("F2") + ";" +
                    iTerm.ToString("F2") + ";" +
                    dTerm.ToString("F2") + ";" +
                    Output.ToString("F2")
                );

            // Stores the residual-corrected error, so the next hysteresis blend and error change
            // are based on it and not on the raw value.
            lastError = err1;
            lastRawError = error;
            lastT = T;

            return Output;
        }

        /// <summary>
        /// Resets all values for the next scan
        /// </summary>
        public void Reset()
        {
            // Clears the integral, the error and time history, and the median window. fTerm and
            // the last reported terms keep their values until the next GetController call.
            iSum = 0;
            lastError = 0;
            lastT = 0;
            median[0] = 0;
            median[1] = 0;
            median[2] = 0;
            ResetResonator();
        }

        /// <summary>
        /// resets Resonator
        /// </summary>
        public void ResetResonator()
        {
            // Relies on every state list having the same length as frequencies, which
            // ResetFrequencies and AddFrequency keep true.
            for (int i = 0; i < frequencies.Count; i++)
            {
                lasfTerm[i] = 0;
                lastV[i] = 0;
                var_err1[i] = 0;

                lastSi1[i] = 0;
                lastCo1[i] = 0;
                lastS2[i] = 0;
                lastC2[i] = 0;
            }
        }

        /// <summary>
        /// starts log writing
        /// </summary>
        public void StartLog()
        {
            // Logging stays false unless the whole header is written without an exception, and any
            // failure is swallowed.
            logging = false;
            if(!String.IsNullOrEmpty(logPath))
            try
            {
                    if (log != null) log.Close();

                    // Builds the file name from logPath's directory and file name without
                    // extension, followed by a local timestamp and ".txt", so each call starts a
                    // new file.
                    string output = Path.GetDirectoryName(logPath) + "\\" + Path.GetFileNameWithoutExtension(logPath) + DateTime.Now.ToString("yyyyMMdd HHmmss") + ".txt";
                    log = File.CreateText(output);
                    for (int i = 0; i < frequencies.Count; i++) log.WriteLine("P " + i.ToString() + ": " + frequencies[i].Period.ToString("F1"));
                    log.WriteLine("-------------------------------");
                    log.WriteLine("Kf: " + outGain.ToString("F2"));
                    log.WriteLine("Kp: " + pGain.ToString("F2"));
                    log.WriteLine("Ki: " + iGain.ToString("F2"));
                    log.WriteLine("Kd: " + dGain.ToString("F2"));
                    log.WriteLine("fGain (nervous): " + fGain.ToString("F2"));
                    log.WriteLine("residual F error into PID: " + fResidualFactor.ToString("F2"));
                    log.WriteLine("-------------------------------");
                    output = "T;error;";
                    // The column order matches the rows GetController writes: time, error, one
                    // column per frequency, then the sum, P, I, D and output.
                    for (int i = 0; i < frequencies.Count; i++) output += "f" + i.ToString() + ";";
                    output += "fSumTerm;pTerm;iTerm;dTerm;Output";

                    log.WriteLine(output + "OutErr");
                    logging = true;
                }
                catch { }
        }
        /// <summary>
        /// stops writing in the logfile
        /// </summary>
        public void StopLog()
        {
            // The gain footer is written before the log is closed, and the fields are reset even
            // if writing throws.
            if (logging || log != null)
            {
                try
                {
                    log.WriteLine("-------------------------------");
                    log.WriteLine("Kf: " + outGain.ToString("F2"));
                    log.WriteLine("Kp: " + pGain.ToString("F2"));
                    log.WriteLine("Ki: " + iGain.ToString("F2"));
                    log.WriteLine("Kd: " + dGain.ToString("F2"));
                    log.WriteLine("fGain (nervous): " + fGain.ToString("F2"));
                    log.WriteLine("residual F error into PID: " + fResidualFactor.ToString("F2"));                 

                    log.Close();
                }
                catch { }
                log = null;            
                logging = false;
            }
        }

        /// <summary>
        /// Compares 2 Frequencies
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        static int MagnitudeComparer(Frequency a, Frequency b)
        {
            // Sorts in descending order of magnitude with nulls placed last: a null a returns 1 so
            // it goes after, and a null b returns −1.
            if (b == null) return a == null ? 0 : -1;
            else return a == null ? 1 : a.Magnitude > b.Magnitude ? -1 : a.Magnitude < b.Magnitude ? 1 : 0;
        }
    }

    /// <summary>
    /// Frequency Object
    /// </summary>
    public class Frequency
    {
        public float Period;
        public float Phase;
        public float Magnitude;
        public float LogFrequency;

        public Frequency() { }
        public Frequency(float period, float phase, float mag, float log)
        {
            Period = period;
            Phase = phase;
            Magnitude = mag;
            LogFrequency = log;
        }
        public Frequency(Frequency frequency)
        {
            Period = frequency.Period;
            Phase = frequency.Phase;
            Magnitude = frequency.Magnitude;
            LogFrequency = frequency.LogFrequency;
        }

        /// <summary>
        /// Parses a String in this Object
        /// </summary>
        /// <param name="line">the line to be parsed</param>
        /// <param name="separator">the single character binding following values</param>
        /// <returns>boolean: true == sucessfull</returns>
        public bool Parse(string line, char separator)
        {
            bool ret = false;
            // Parsing uses the en-US number format, so a period is always the decimal separator
            // whatever the current culture.
            System.Globalization.NumberFormatInfo nfi = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
            string[] split = line.Split(separator);
            
            try
            {
                // Fields are read in the order Period, Magnitude, Phase, LogFrequency. If a later
                // field fails or is missing, the method returns false but the fields parsed before
                // it keep their new values.
                Period = float.Parse(split[0], nfi);
                Magnitude = float.Parse(split[1], nfi);
                Phase = float.Parse(split[2], nfi);
                LogFrequency = float.Parse(split[3], nfi);
                ret = true;
            }
            catch { }

            return ret;

        }

        public string ToString(char separator)
        {
            System.Globalization.NumberFormatInfo nfi = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
            // Writes the fields in the same order and format that Parse reads, so a line produced
            // here with the same separator parses back.
            return Period.ToString(nfi) + separator + Magnitude.ToString(nfi) + separator + Phase.ToString(nfi) + separator + LogFrequency.ToString(nfi);
        }
    }

}
