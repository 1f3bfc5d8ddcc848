/*
 * Drives telescope autoguiding through guider.PulseGuide. It first calibrates how far the star
 * moves per millisecond of pulse on each axis and direction, then turns each new position offset
 * into East/West and North/South pulses. InitCalibration prepares state, and Calibrate is then
 * called once per measurement as a state machine that alternates sending a pulse with measuring
 * its effect, fills the four infoGuide lists, can measure Dec backlash, and ends in SaveCalib. For
 * guiding, Reset must run first because it creates the wavelet filters; the public Autoguide is
 * then called once per measurement, waits until the previous pulse plus GuideReadLapse has
 * elapsed, and passes raw or filtered offsets through the private Autoguide and ComputePulse,
 * which read the calibration sums. UpdateStatistics compares each sent pulse with the movement
 * that followed and refines GuideARK and GuideDCK; guider must be assigned before either process
 * starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using RENLALIO.Discrete;
using RENLALIO.Telescope.Interfaces;

namespace RENLALIO.Guiding
{
    /// <summary>
    /// Holds both the calibration state and the guiding state. The four infoGuide lists filled by
    /// Calibrate are the same lists ComputePulse reads while guiding, so a new calibration replaces
    /// what guiding uses.
    /// </summary>
    public class Autoguiding : IDisposable
    {

        #region atributes

        #region Possible states of the calibration
        /// <summary>
        /// Calibrate gives its own branch only to calibInit, chargeBacklash and calibBacklash.
        /// Every other value, including calibMaxPulse and calibRegression, runs the shared default
        /// branch that sends and measures regression pulses.
        /// </summary>
        private enum eCalibState : int
        {
            calibInit = 0,             // Initial state
            calibMaxPulse = 1,         // Compute the max pulse on each axis
            calibRegression = 2,       // Make the calibration with the initial max pulse
            chargeBacklash = 3,        // Change the axis sense, in order to charge the backlash
            calibBacklash = 4,         // Slowly switch the motor until it responds
            checkBacklash = 5,         // Check the backlash value computed
            calibReadLapse = 6,        // A compute the minimum time to capture 2 correct Meades
            calibRA = 7,               // Make the calibration with atraction on R.A. axis
            calibDec = 8,              // Make the calibration with atraction on Dec axis on both senses
        }
        #endregion

        /// <summary>
        /// PID_AR computes the RA output when GuideFPID is set and no ResonatorController is
        /// attached. ComputePulse rescales its Kp, Ki and Kd from the RA calibration sums on every
        /// call.
        /// </summary>
        private PID PID_AR;
        private PID PID_DC;

        private eCalibState calibState;                 // State of the calibration

        /// <summary>
        /// When true, UpdateStatistics appends the pulse and movement of each guiding step to the
        /// calibration list the pulse was computed from, up to MAXREGUPDATE entries per list.
        /// </summary>
        private bool allowUpdate;                       // Allow calibration update during permanent guiding process
        /// <summary>
        /// Weight used to blend the long-term RA rate into the calibrated RA gain once more than
        /// ltsamples statistics have been gathered; 0.1 gives the new value one tenth of the
        /// weight.
        /// </summary>
        private double ltHystieresis;                   // Instability degree to update speed in each pulse
        private int ltsamples;                          // Long term samples

        /// <summary>
        /// Upper bound on the size of a calibration list; once a list holds this many samples,
        /// UpdateStatistics stops appending guiding results to it.
        /// </summary>
        private const int MAXREGUPDATE = 40;

        /// <summary>
        /// Index 0 is RA and index 1 is Dec. Calibrate waits the larger of the two values plus
        /// GuideReadLapse after the last pulse before it accepts a new measurement, so every pulse
        /// length stored here also sets the next wait.
        /// </summary>
        private double[] pls;                           // Pulses send to each axis to calibrate
        private bool[] axisEnd;                         // End of calibration in each axis
        /// <summary>
        /// Positions captured at each send step; the following measure step stores start minus the
        /// new position as the movement. In calibBacklash, start[0] instead holds the Dec position
        /// from the first backlash step.
        /// </summary>
        private double[] start;                         // Initial values of pixel calibration
        /// <summary>
        /// Flipped on every Calibrate call that gets past the wait: true means send a pulse on this
        /// call, false means measure the result of the previous one.
        /// </summary>
        private bool send;                              // A period for sending a pulse or for compute pixels moved
        /// <summary>
        /// Six multipliers per axis, all set to 1 by InitCalibration, so each direction receives
        /// six pulses of the base length before the direction changes.
        /// </summary>
        private double[][] factTAxis;                   // Multipliers for calibrating pulse in each axis
        private double[] loopCount;                     // Cycles in each movement in calibration
        private double[] pulseTAxis;                    // Pulse of the calibration for each axis
        /// <summary>
        /// Direction codes indexed by currentDir: 2 is East and 3 is West for RA, 0 is North and 1
        /// is South for Dec.
        /// </summary>
        private double[][] pulseAxisDir;                // Priority sense of pulses in each axis
        private double bk;                              // Backlash milliseconds to move dec axis
        private int[] currentLoop;                      // Pulse cycle for each axis
        private int[] currentDir;                       // Sense for calibration for each axis
        private int[] currentTMult;                     // Multiplier for the pulse
        private string[] debugString;                   // Text for depuration
        private string strDebug;

        /// <summary>
        /// History of DecSideAcum, with one entry added per Autoguide call; Reset clears it.
        /// </summary>
        public List<int> ResistDCAcum = new List<int>();
        private bool decSw;
        /// <summary>
        /// Step length in ms for backlash calibration. InitCalibration sets it to 500, and
        /// chargeBacklash sends twice this value on each pulse.
        /// </summary>
        private int mbk;

        #region flags
        private bool isDebuging;                        // Generate output for guiding algorithm
        /// <summary>
        /// While true, the public Autoguide sends a fixed 500 ms North pulse on every due cycle,
        /// together with a computed RA pulse, until the Dec reading dY exceeds 2 in magnitude.
        /// </summary>
        private bool isLoadingDec;                      // Cancel movement in dec axis
        private bool calibcomplete;                     // Control of the calibration state
        #endregion flags

        #region avering measures at the end of the process
        /// <summary>
        /// Running sums of the measured ms-per-offset ratio K and counts of how many samples
        /// produced them. UpdateStatistics compares the counts with ltsamples to decide when the
        /// least-squares fit may replace GuideARK or GuideDCK.
        /// </summary>
        private double longTermAR;
        private double longTermRASamples;
        private double longTermDec;
        private double longTermDecSamples;
        #endregion

        private const double RPhi = 0.618;
        private const double QPhi = 0.382;
        /// <summary>
        /// Samplers that collect (ms since Reset, K) pairs from UpdateStatistics; their linear fit
        /// provides GuideARK and GuideDCK.
        /// </summary>
        private Sampler last50RA;
        private Sampler last50DC;

        /// <summary>
        /// Wavelet filters that Reset recreates. Autoguide feeds them every measurement, and
        /// read-out mode 1 uses the first element of the filtered output.
        /// </summary>
        private ATrousHaar wavRA;
        private ATrousHaar wavDec;
        /// <summary>
        /// Per-scale weights passed to Filter. RA halves only the first entry, while Dec also
        /// scales the next two entries by 0.75.
        /// </summary>
        private double[] scaleWeighRA = new double[] { 0.5, 1, 1, 1, 1 };
        private double[] scaleWeighDec = new double[] { 0.5, 0.75, 0.75, 1, 1 };
        /// <summary>
        /// Sign of deltaY when the last Dec pulse was sent, or 0 after Reset. The private Autoguide
        /// uses it to hold back a Dec pulse that would reverse the sense of the previous one.
        /// </summary>
        private int decSide;
        /// <summary>
        /// Time of the last pulse, stored as a TimeSpan built from DateTime.Now ticks. Both
        /// processes compare it with the current time to know whether the mount has finished
        /// moving.
        /// </summary>
        private TimeSpan lastguide;
        /// <summary>
        /// Index into guidepulses of the last pulse sent. UpdateStatistics uses the same index into
        /// mediciones, which is valid because each Autoguide call adds exactly one entry to both
        /// lists after Reset has cleared them.
        /// </summary>
        private int lastGuideT;
        private int lastCycleT;
        private double lastARGain;
        private double lastAROffset;
        #endregion

        #region public objects

        public bool dataloaded;                         // A calibration was made before
        public GuiderInterface guider;                  // Autoguider object
        /// <summary>
        /// One entry per call: the RA pulse in ms (negative for West), the Dec pulse in ms
        /// (negative for South), and the time. Zero pulses are recorded as well, so the indices
        /// stay aligned with mediciones.
        /// </summary>
        public Measures guidepulses;                    // Array of pulses send
        /// <summary>
        /// Set to true whenever a guiding pulse is sent, and cleared by Reset.
        /// </summary>
        public bool process_pulse;                      // Compute pulses for the RA and Dec axis

        /// <summary>
        /// Selects controller-based RA output in ComputePulse, using the ResonatorController if one
        /// is set and PID_AR otherwise.
        /// </summary>
        public bool GuideFPID;                          // Inteligent algorithm
        public bool GuidePID;                           // PID algorithm
        ePulseDir lastPulseDir;
        private ResonatorController controller;

        public ResonatorController Controller
        {
            get
            {
                return controller;
            }
            set
            {
                controller = value;
            }
        }

        #region conf guiding

        /// <summary>
        /// Dec offsets above this value allow a North pulse. In read-out mode 1, offsets beyond
        /// twice this value bypass the wavelet filter; GuideDCLMinus plays the same role on the
        /// negative side.
        /// </summary>
        public double GuideDCLPlus;                     // limit instability to send pulse to Dec axis (North direction)
        public double GuideDCLMinus;                    // limit instability to send pulse to Dec axis (South direction)
        /// <summary>
        /// A Dec pulse that reverses the previous Dec sense is only allowed once DecSideAcum
        /// exceeds this value.
        /// </summary>
        public int GuideDecResist;                      // Omit dec pulse when the emplacement is stable

        public double GuideARL;                         // limit instability to send pulse to R.A. axis

        /// <summary>
        /// Minimum time in ms between guiding pulses; the actual wait is the longer of this and the
        /// last pulse plus GuideReadLapse.
        /// </summary>
        public double GuideFrequency;                   // Period of readings from the ST-4 device (in milliseconds)
        public double GuideReadLapse;                   // Margin of time to read new measures (in milliseconds)
        /// <summary>
        /// 0 uses the raw offsets, 1 uses wavelet-smoothed offsets unless the raw offset is large,
        /// and any other value also uses the raw offsets.
        /// </summary>
        public int GuideReadOutMode;                    // Guiding algorithm
        public double GuideARAggressivity;              // Step to correct instability in R.A. axis with the PID object
        public double GuideDCAggressivity;              // Step to correct instability in Dec axis with the PID object
        public bool RENLALIOBetatester;                      // Depurate fast intelligent algorithm

        public bool GuideARAxis;                        // Enable mov to R.A. axis
        public bool GuideDCMAxis;                       // Enable mov to Dec axis (South direction)
        public bool GuideDCPAxis;                       // Enable mov to Dec axis (North direction)
        public int GuideBacklashDCValue;                // Backlash in Dec axis

        public double GuideMinPulseDec;                 // Minimum pulse that can be sent to Dec axis
        public double GuideMaxPulseDec;                 // Maximum pulse that can be sent to Dec axis

        public double GuideMinPulseRA;                  // Minimim pulse that can be sent to R.A. axis
        public double GuideMaxPulseRA;                  // Maximum pulse that can be sent to R.A. axis

        public bool GuideInvertDCAxis;                  // Invert north/south direction
        public bool GuideInvertARAxis;                  // Invert west/east direction

        public bool GuideCalibBacklash;                 // Compute backlash in Dec axis
        public double GuideCalibPulseRA;                // Initial pulse for computing backlash in R.A. axis
        public double GuideCalibPulseDec;               // Initial pulse for computing backlash in Dec axis
        public int GuideRACalibCicles;                  // Cicles to make the calibration in R.A. axis
        public int GuideDecCalibCicles;                 // Cicles to make the calibration in Dec axis
        public bool GuideDualAxis;                      // Calibrate R.A. and Dec axis at the same time

        /// <summary>
        /// Both values are in ms of pulse per unit of offset, learned by UpdateStatistics as K =
        /// |pulse / movement|. ComputePulse reads GuideARK for the long-term RA blend.
        /// </summary>
        public double GuideDCK;                         // Computation of arc-second per millisecond in axis Dec
        public double GuideARK;                         // Computation of arc-second per millisecond in axis R.A.

        public double ControllerFGain;
        public double ControllerPGain;
        public double ControllerIGain;
        public double ControllerDGain;
        #endregion

        /// <summary>
        /// Calibrate passes the movement first and the signed pulse ms second (negative for West
        /// and South), and ComputePulse reads dT.Sum and dX.Sum of these lists as the calibrated
        /// rate for each direction.
        /// </summary>
        public DiscreteSamples infoGuideARP;            // List of pixels and milliseconds in North direction quoted by angles toeards R.A.
        public DiscreteSamples infoGuideARM;            // List of pixels and milliseconds in South direction quoted by angles toeards R.A.
        public DiscreteSamples infoGuideDecP;           // List of pixels and milliseconds in North direction quoted by angles toeards Dec
        public DiscreteSamples infoGuideDecM;           // List of pixels and milliseconds in South direction quoted by angles toeards Dec

        /// <summary>
        /// Number of consecutive measurements whose Dec offset kept the same sign; a sign change
        /// resets it to 0. It starts at 1000 in the constructor, which lets the first Dec reversal
        /// through, and Reset leaves it unchanged.
        /// </summary>
        public int DecSideAcum;

        /// <summary>
        /// In calibBacklash, infoBk holds (cumulative ms, step movement) and samplesBk holds
        /// (cumulative ms, movement since the first step); lstBk receives the last four samplesBk
        /// entries, and the backlash is taken from its Offset.
        /// </summary>
        public DiscreteSamples infoBk;
        public DiscreteSamples samplesBk;
        public DiscreteSamples lstBk;

        private ePulseDir lastARPulseDir;
        private ePulseDir lastDCPulseDir;

        /// <summary>
        /// Results of the last ComputePulse call made by the private Autoguide. Their durations set
        /// the wait before the next pulse, and UpdateStatistics reads their direction and the list
        /// each was computed from.
        /// </summary>
        private pulseInfo lastARPulse;
        private pulseInfo lastDCPulse;

        /// <summary>
        /// Raw offsets and time, with one entry per Autoguide call; Calibrate does not write to it.
        /// </summary>
        private Measures mediciones;

        /// <summary>
        /// Set by Reset; UpdateStatistics measures the elapsed ms from here as the time axis of the
        /// samplers.
        /// </summary>
        private DateTime autoguideT;
        #endregion

        #region guiding debug atributes

        private StreamWriter guideWr;
        /// <summary>
        /// Set when a guiding pulse is sent, so that UpdateStatistics runs once the mount has
        /// settled. It is cleared after that run, or when the next pulse is computed.
        /// </summary>
        private bool updateStatistics;
        private bool limitcomplete;
        private int limitsamples;
        #endregion

        /// <summary>
        /// Creates the measure lists, calibration lists and PID objects, but not the wavelet
        /// filters or the guider. Reset must run before the public Autoguide, which calls
        /// wavRA.AddSample.
        /// </summary>
        public Autoguiding()
        {
            lastguide = new TimeSpan(DateTime.Now.Ticks); 
            guidepulses = new Measures();
            mediciones = new Measures();
            limitcomplete = false;
            limitsamples = 20;
            lastARPulse = new pulseInfo();
            lastDCPulse = new pulseInfo();
            lastDCPulseDir = ePulseDir.None;
            infoGuideARP = new DiscreteSamples();
            infoGuideDecP = new DiscreteSamples();
            infoGuideARM = new DiscreteSamples();
            infoGuideDecM = new DiscreteSamples();
            GuideReadOutMode = 0;
            allowUpdate = false;
            ltsamples = 20;
            ltHystieresis = 0.1;
            dataloaded = false;
            // Starting high lets a Dec pulse in the opposite sense pass the GuideDecResist check
            // until a real sign history builds up.
            DecSideAcum = 1000;

            PID_AR = new PID();
            PID_DC = new PID();
            last50RA = new Sampler(1);
            last50DC = new Sampler(1);
        }

        /// <summary>
        /// The finalizer delegates to Dispose.
        /// </summary>
        ~Autoguiding()
        {
            Dispose();
        }

        /// <summary>
        /// Releases the two measure lists and the four calibration lists.
        /// </summary>
        public void Dispose()
        {
            guidepulses.Dispose();
            mediciones.Dispose();
            infoGuideARP.Dispose();
            infoGuideDecP.Dispose();
            infoGuideARM.Dispose();
            infoGuideDecM.Dispose();
        }

        /// <summary>
        /// Prepares a new guiding run. Calibration lists, GuideARK and GuideDCK are kept, while the
        /// measurement history, pulse records, wavelet filters, PIDs and samplers start again.
        /// </summary>
        public void Reset()
        {
            autoguideT = DateTime.Now;
            lastPulseDir = ePulseDir.None;
            guidepulses.Reset();
            mediciones.Reset();
            ResistDCAcum.Clear();
            limitcomplete = false;
            longTermDec = 0;
            longTermAR = 0;
            lastARGain = 0;
            lastAROffset = 0;
            longTermRASamples = 0;
            lastARPulse.Reset();
            lastDCPulse.Reset();
            // Each old filter is disposed before being replaced, so no history from the previous
            // run reaches the new one.
            if (wavRA != null) { wavRA.Dispose(); wavRA = null; }
            wavRA = new ATrousHaar(4, 1);
            wavRA.autodenoise = false;
            if (wavDec != null) { wavDec.Dispose(); wavDec = null; }
            wavDec = new ATrousHaar(4, 1);
            wavDec.autodenoise = false;
            // Timing starts from this call, so the first guiding pulse waits the usual read
            // interval from here.
            lastguide = new TimeSpan(DateTime.Now.Ticks);
            // Zero makes the public Autoguide skip the step that clears the previous RA pulse on
            // its first guiding cycle.
            lastCycleT = 0;
            updateStatistics = false;
            process_pulse = false;
            decSide = 0;
            // The controller's log is started here and stopped in EndGuiding.
            if (controller != null) 
            {
            controller.Reset();


            controller.StartLog();

            }
            PID_AR.Reset();
            PID_DC.Reset();
            last50RA.Reset();
            last50DC.Reset();
        }

        public void InitDebug(string appPath)
        {
            // Any earlier debug file is closed and replaced. Lines are written only while
            // RENLALIOBetatester is also set.
            if (guideWr != null) guideWr.Close();
            // The path is joined with a backslash, and any existing file is deleted first, so each
            // session starts with only the header.
            string nomFic = appPath + "\\guidedebug.txt";
            if (File.Exists(nomFic)) File.Delete(nomFic);
            guideWr = File.CreateText(nomFic);
            // The column order matches what Autoguide appends: time scaled by 60, raw RA and Dec
            // offsets, the offsets used for guiding, then the RA and Dec pulses taken from
            // guidepulses.
            string cadena = "dT;dAR;dDec;dARErr;dDecErr;pulseAR;pulseDec";
            guideWr.WriteLine(cadena);
            isDebuging = true;
        }
        
        /// <summary>
        /// Ends a guiding run: clears the last direction, closes the debug file if one was opened,
        /// and stops the controller log.
        /// </summary>
        public void EndGuiding()
        {
            lastPulseDir = ePulseDir.None;
            if (isDebuging) guideWr.Close();
            if (controller != null)
            {
                controller.StopLog();
            }
        }

        /// <summary>
        /// Primes the pulse records so that Dec looks as if it last moved North for 10 ms and RA
        /// did not move, and clears the Dec loading mode.
        /// </summary>
        public void InitDecDir()
        {
            isLoadingDec = false;
            lastDCPulse.direction = ePulseDir.North;
            lastDCPulse.duration = 10;
            lastDCPulseDir = ePulseDir.North;
            lastARPulse.duration = 0;
            lastARPulse.direction = ePulseDir.None;
        }

        /// <summary>
        /// Replaces any existing controller with a new one built from the given frequencies and log
        /// path; Reset then resets it and starts its log.
        /// </summary>
        public void SetResonator(List<Frequency> frequencies, string logPath)
        {
            if (controller != null) controller = null;
            controller = new ResonatorController(frequencies, logPath);
        }

        /// <summary>
        /// Does nothing when no controller has been set.
        /// </summary>
        public void AddResonatorFrequency(Frequency frequency)
        {
            if (controller != null) controller.AddFrequency(frequency);
        }
        #region autoguide process

        /// <summary>
        /// Called once per measurement with time dT, offsets dAR and dDC, and position dY, which
        /// only the Dec loading mode reads. It always records the measurement, but it sends a pulse
        /// only when the guider is idle and the read interval has passed. It returns lastPulseDir,
        /// which stays unchanged on calls that send nothing.
        /// </summary>
        public ePulseDir Autoguide(double dT, double dAR, double dDC, double dX, double dY)
        {
            string linea = (dT * 60).ToString("F2") + ";" + dAR.ToString("F2") + ";" + dDC.ToString("F2");

            // Samples are added on every call, not only when a pulse is due, so the filters see an
            // unbroken series.
            wavRA.AddSample(dT, new double[] { dAR });
            wavDec.AddSample(dT, new double[] { dDC });

            double[] filterRA = wavRA.Filter(scaleWeighRA);
            double[] residuoRA = wavRA.GetResidual();

            double[] filterDec = wavDec.Filter(scaleWeighDec);
            double[] residuoDec = wavDec.GetResidual();

            mediciones.Add(dAR, dDC, dT * 60);
            int cm = mediciones.Count;
            if (cm > 1)
            {
                // Compares the sign of this Dec offset with the previous measurement. For example,
                // dDC values of 0.3, 0.5 and -0.2 give DecSideAcum+1, then +2, then 0.
                if (Math.Sign(dDC) == Math.Sign(mediciones.dY[cm - 2])) DecSideAcum++; else DecSideAcum = 0; 
            }
            ResistDCAcum.Add(DecSideAcum);
            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks);
            // Milliseconds since the last pulse was sent.
            double mlagDT = ts.Subtract(lastguide).TotalMilliseconds;

            // Statistics
            if (updateStatistics && !guider.IsGuiding && mlagDT > Math.Max(lastARPulse.duration, lastDCPulse.duration) + GuideReadLapse) UpdateStatistics();

            string strDebugEx = "";

            double guideAR = 0;
            double guideDec = 0;
            // Example: with GuideFrequency 2000, an RA pulse of 300, a Dec pulse of 1500 and
            // GuideReadLapse 1000, rlap = max(2000, 1300, 2500) = 2500 ms.
            double rlap = Math.Max(GuideFrequency, lastARPulse.duration + GuideReadLapse);
            rlap = Math.Max(rlap, lastDCPulse.duration + GuideReadLapse);
            if (!guider.IsGuiding && mlagDT >= rlap)
            {
                // In Dec loading mode, once |dY| exceeds 2 the mode ends and a zero pulse is
                // recorded. Otherwise the RA pulse comes from ComputePulse, and Dec always
                // receives a fixed 500 ms North pulse.
                if (isLoadingDec)
                {
                    if (Math.Abs(dY) > 2)
                    {
                        guidepulses.Add(0, 0, dT * 60);
                        isLoadingDec = false;
                    }
                    else
                    {
                        pulseInfo arPulse = new pulseInfo();
                        pulseInfo dcPulse = new pulseInfo();
                        // Local records are used here, so lastARPulse and lastDCPulse and the wait
                        // they control are left unchanged.
                        ComputePulse(dT, true, dAR, true, dDC, ref arPulse, ref dcPulse);
                        guidepulses.Add(arPulse.duration, 500, dT * 60);
                        lastPulseDir = ePulseDir.North | arPulse.direction;
                        lastguide = new TimeSpan(DateTime.Now.Ticks); 
                        guider.PulseGuide(lastPulseDir, arPulse.duration, 500);
                    }
                }
                else
                {
                    // lastCycleT is zero on the first cycle after Reset, so this step is skipped
                    // then. On later cycles it clears the RA pulse left from the previous cycle
                    // before a new one is computed.
                    if (lastCycleT > 0)
                    {
                        if (lastARPulse.duration != 0)
                        {
                            double pulsos = lastARPulse.duration;   // Pulse executed previously
                            if (lastARPulse.direction == ePulseDir.West) pulsos = -pulsos;
                            double err1 = lastARPulse.error;        // Instability for the pulse
                            double err0 = pulsos;                   // Instability when the pulse wsa send
                            double err = dAR;                       // Instability after the pulse has been executed

                            guideAR += pulsos * lastARPulse.Gain + lastARPulse.Offset;
                            lastARPulse.duration = 0;
                            lastARPulse.direction = ePulseDir.None;
                        }
                    }
                    // Index of the current measurement.
                    lastCycleT = mediciones.Count - 1;
                    // Statistics for the previous pulse that have not run by now are dropped,
                    // since a new pulse is about to be computed.
                    updateStatistics = false; 
                    switch (GuideReadOutMode)
                    {
                        case 0:
                            guideAR = dAR;
                            guideDec = dDC;
                            break;
                        case 1:
                            // Example with GuideARL 0.5: dAR 1.2 exceeds 1.0 and is used raw,
                            // while dAR 0.7 becomes +|filterRA[0]|, keeping the raw sign with the
                            // filtered magnitude. Dec follows the same rule with separate plus and
                            // minus limits.
                            guideAR = Math.Abs(dAR) > GuideARL * 2 ? dAR : Math.Sign(dAR) * Math.Abs(filterRA[0]);
                            guideDec = dDC > GuideDCLPlus * 2 ||
                            dDC < -GuideDCLMinus * 2 ? dDC :
                                Math.Sign(dDC) * Math.Abs(filterDec[0]); 
                            break;
                        default:
                            guideAR = dAR;
                            guideDec = dDC;
                            break;
                    }
                    // Dec takes part only if the sense of the offset is enabled: South needs
                    // GuideDCMAxis and a negative offset, North needs GuideDCPAxis and a positive
                    // one.
                    lastPulseDir = Autoguide(dT, GuideARAxis, guideAR, (GuideDCMAxis && guideDec < 0) || (GuideDCPAxis && guideDec > 0), guideDec);
                    if (RENLALIOBetatester)
                    {
                        linea += ";" + guideAR.ToString("F2") + ";" + guideDec.ToString("F2");
                        // Reads the entry that the private Autoguide has just added.
                        linea += ";" + guidepulses.dX[guidepulses.Count - 1].ToString("F2");
                        linea += ";" + guidepulses.dY[guidepulses.Count - 1].ToString("F2");
                    }
                }
            }
            else
            {
                // Records a zero pulse so that guidepulses stays index-aligned with mediciones.
                guidepulses.Add(0, 0, dT * 60);
                // While no pulse is due, the controller or PID_AR still receives this measurement
                // and the scaled time, with gains rescaled from the calibration sums; no pulse is
                // sent from here.
                if (GuideFPID) // FPID hack for Resonator offset
                {
                    if (controller != null)
                    {
                        // Total |ms| over total |movement| of both RA lists. Example: ARP (3000
                        // ms, 12) and ARM (-3000 ms, -10) give 6000 / 22 ≈ 272.7 ms per unit.
                        double dGBase = (Math.Abs(infoGuideARP.dT.Sum) + Math.Abs(infoGuideARM.dT.Sum)) / 
                            (Math.Abs(infoGuideARM.dX.Sum) + Math.Abs(infoGuideARP.dX.Sum));
                        System.Console.WriteLine("Gain: " + dGBase.ToString("F2"));
                        controller.ResonatorOutGain = ControllerFGain * dGBase;
                        controller.PGain = ControllerPGain *  dGBase;
                        controller.IGain = ControllerIGain * dGBase;
                        controller.DGain = ControllerDGain *  dGBase;
                        double AngularOutputARFpid = (Math.Sign(infoGuideARP.dX.Sum) *
                                        controller.GetController(dAR, dT * 60) * GuideARAggressivity);
                    }
                    else PID_AR.getPID(dAR, dT * 60);
                }

                if (RENLALIOBetatester)
                {
                    linea += ";0;0;0;0";
                }

            }
            // A line is written only when debugging has been initialised and RENLALIOBetatester is
            // set.
            if (isDebuging && RENLALIOBetatester) { linea += strDebugEx; guideWr.WriteLine(linea); }
            return lastPulseDir;
        }

        /// <summary>
        /// Decides whether Dec may move, computes both pulses into lastARPulse and lastDCPulse,
        /// records them, and sends them as one combined PulseGuide call.
        /// </summary>
        private ePulseDir Autoguide(double dT, bool GuideARAxis, double deltaX, bool GuideDCAxis, double deltaY)
        {
            strDebug = "Guide: dT: " + (dT * 60).ToString("F1") + " dX: " + deltaX.ToString("F1") + " dY: " + deltaY.ToString("F1");
 
            // Dec moves when it is allowed and either no earlier Dec sense exists, the sense is
            // unchanged, or DecSideAcum exceeds GuideDecResist. Example: decSide +1, deltaY -0.8,
            // DecSideAcum 3, GuideDecResist 5 blocks the pulse; DecSideAcum 6 would allow it.
            bool mv = (GuideDCAxis && (!(decSide != 0 && Math.Sign(deltaY) != decSide) || DecSideAcum > GuideDecResist));
            ComputePulse(dT, GuideARAxis, deltaX, mv, deltaY, ref lastARPulse, ref lastDCPulse);
          
            // West and South durations are stored as negative values so that UpdateStatistics can
            // read the signed pulse.
            guidepulses.Add(lastARPulse.direction == ePulseDir.West ? -lastARPulse.duration : lastARPulse.duration,
                lastDCPulse.direction == ePulseDir.South ? -lastDCPulse.duration : lastDCPulse.duration,
                dT * 60);
            // The direction values are combined bitwise into one value that carries both axes.
            ePulseDir retVal = lastARPulse.direction | lastDCPulse.direction;
            if (retVal != ePulseDir.None)
            {
                if (lastDCPulse.direction != ePulseDir.None)
                {
                    // decSide changes only when a Dec pulse is actually sent.
                    decSide = Math.Sign(deltaY);
                    lastDCPulseDir = lastDCPulse.direction;
                }
                updateStatistics = true;
                // Recorded for UpdateStatistics, which later compares the position at this index
                // with the current one.
                lastGuideT = guidepulses.Count - 1;
                lastguide = new TimeSpan(DateTime.Now.Ticks);
                guider.PulseGuide(retVal, lastARPulse.duration, lastDCPulse.duration);
                process_pulse = true;
            }
            return retVal;
        }

        /// <summary>
        /// Fills both pulse records from the offsets, with no side effects beyond the records and
        /// the controllers. Dec uses the calibrated ratio ms/movement, while RA uses its inverse
        /// movement/ms and divides by it. Each result is negated if its axis is inverted, dropped
        /// if below the axis minimum, and clamped to the axis maximum before rounding.
        /// </summary>
        private void ComputePulse(double dT, bool GuideARAxis, double deltaX, bool GuideDCAxis, double deltaY, ref pulseInfo pulseRA, ref pulseInfo pulseDec)
        {
            double AngularOutput = 0;
            double Gain = 1.0;
            double GuideDCLMinus = this.GuideDCLMinus;
            double GuideDCLPlus = this.GuideDCLPlus;
            double GuideARL = this.GuideARL;

            double AngularOutputFast = 0;
            double AngularOutputFpid = 0;

            pulseDec.direction = ePulseDir.None;
            pulseDec.duration = 0;
            pulseDec.error = deltaY;

            pulseRA.direction = ePulseDir.None;
            pulseRA.duration = 0;
            pulseRA.error = deltaX;

            // Dec is considered only when allowed and the offset passes the limit on an enabled
            // side: North above GuideDCLPlus, South below -GuideDCLMinus.
            if (GuideDCAxis && ((GuideDCPAxis && deltaY > GuideDCLPlus) || (GuideDCMAxis && deltaY < -GuideDCLMinus)))
            {
                // The Dec list whose movement sum has the same sign as deltaY is used. If neither
                // list matches, Gain stays 1 and pulseDec.Gain keeps the value already in the
                // passed record.
                if (Math.Sign(deltaY) == Math.Sign(infoGuideDecP.dX.Sum))   // Up direction correction
                {
                    Gain = Math.Sign(deltaY * infoGuideDecP.dT.Sum / infoGuideDecP.dX.Sum);
                    pulseDec.Gain = infoGuideDecP.dT.Sum / infoGuideDecP.dX.Sum;
                    pulseDec.Offset = 0;
                    strDebug += "\r\npulse DecP: deltaY * " + pulseDec.Gain.ToString("F2") + " + " + pulseDec.Offset.ToString("F2");
                    pulseDec.regresionList = 1;
                }
                else if (Math.Sign(deltaY) == Math.Sign(infoGuideDecM.dX.Sum))
                {
                    Gain = Math.Sign(deltaY * infoGuideDecM.dT.Sum / infoGuideDecM.dX.Sum);
                    pulseDec.Gain = infoGuideDecM.dT.Sum / infoGuideDecM.dX.Sum;
                    pulseDec.Offset = 0;
                    pulseDec.regresionList = 3;
                    strDebug += "\r\npulse DecM: deltaY * " + pulseDec.Gain.ToString("F2") + " + " + pulseDec.Offset.ToString("F2");
                }

                // Example: DecP sums of 6000 ms and 20 give a ratio of 300; with deltaY 1.5 and
                // aggressivity 0.8 the output is 1 × |1.5 × 300 × 0.8| = 360, a 360 ms North pulse
                // before clamping. For DecM both sums are negative, so a negative deltaY yields
                // Gain -1 and a South pulse.
                AngularOutput = Gain * Math.Abs((deltaY * pulseDec.Gain + pulseDec.Offset) * GuideDCAggressivity);

                if (GuideInvertDCAxis) AngularOutput *= -1;

                if (Math.Abs(AngularOutput) < GuideMinPulseDec) AngularOutput = 0;

                if (AngularOutput != 0)
                {

                    pulseDec.direction = AngularOutput > 0 ? ePulseDir.North : ePulseDir.South;
                    AngularOutput = Math.Abs(AngularOutput);
                    double max = GuideMaxPulseDec;
                    pulseDec.duration = (int)Math.Round(Math.Min(max, Math.Abs(AngularOutput)));
                    strDebug += " : " + pulseDec.duration.ToString("F0") + (pulseDec.direction == ePulseDir.North ? "N" : "S");
                }
            }

            // The RA list is chosen by the sign of deltaX against the ARP movement sum; any other
            // case uses ARM. The gain here is movement per ms.
            if (Math.Sign(deltaX) == Math.Sign(infoGuideARP.dX.Sum)) // The pulse must be in East sense
            {
                pulseRA.Gain = infoGuideARP.dX.Sum / infoGuideARP.dT.Sum;
                Gain = Math.Sign(pulseRA.Gain);
                pulseRA.Offset = 0;
                pulseRA.regresionList = 5;
                strDebug += "\r\npulse ARP: deltaX * " + (1 / pulseRA.Gain).ToString("F2");
            }
            else
            {
                pulseRA.Gain = infoGuideARM.dX.Sum / infoGuideARM.dT.Sum;
                Gain = Math.Sign(pulseRA.Gain);
                pulseRA.Offset = 0;
                pulseRA.regresionList = 6;
                strDebug += "\r\npulse ARM: deltaX * " + (1 / pulseRA.Gain).ToString("F2");
            }
            // The controller output is computed even when |deltaX| stays under GuideARL, so the
            // controller sees every due measurement, but the output only becomes a pulse after the
            // threshold check below.
            if (GuideFPID) // FPID hack for Resonator offset 
            {
                if (controller != null)
                {
                    double dGBase = (Math.Abs(infoGuideARP.dT.Sum) + Math.Abs(infoGuideARM.dT.Sum)) / (Math.Abs(infoGuideARM.dX.Sum) + Math.Abs(infoGuideARP.dX.Sum));
                    System.Console.WriteLine("Gain: " + dGBase.ToString("F2"));
                    // The printed ratio covers both lists, but the controller gains are scaled by
                    // 1/|pulseRA.Gain|, the ms per unit of the chosen list. Example: a gain of
                    // 0.004 gives a factor of 250.
                    dGBase = 1 / Math.Abs(pulseRA.Gain);
                    controller.ResonatorOutGain = ControllerFGain * dGBase;
                    controller.PGain = ControllerPGain * dGBase;
                    controller.IGain = ControllerIGain * dGBase;
                    controller.DGain = ControllerDGain * dGBase;
                    AngularOutput = (Math.Sign(infoGuideARP.dX.Sum) *
                                    controller.GetController(
                                    deltaX,
                                    dT * 60) *   
                                    GuideARAggressivity);
                }
                else
                {
                    // Without a controller, PID_AR gains are scaled by the combined ratio of both
                    // RA lists, and the output takes its sign from the ARP movement sum.
                    double dGBase = (Math.Abs(infoGuideARP.dT.Sum) + Math.Abs(infoGuideARM.dT.Sum)) / (Math.Abs(infoGuideARM.dX.Sum) + Math.Abs(infoGuideARP.dX.Sum));
                    PID_AR.Kp = ControllerPGain * dGBase;
                    PID_AR.Ki = ControllerIGain * dGBase;
                    PID_AR.Kd = ControllerDGain * dGBase;
                    AngularOutput = (Math.Sign(infoGuideARP.dX.Sum) * PID_AR.getPID(
                      deltaX, dT * 60) * GuideARAggressivity);
                }
            }
            if (GuideARAxis && Math.Abs(deltaX) > GuideARL)
            {
                if (!GuideFPID)
                {
                    // Because pulseRA.Gain is reloaded from the list on every call, the blend does
                    // not build up across calls. Example: gain 0.004 and GuideARK 200 give 0.9 ×
                    // 0.004 + 0.1 × 0.005 = 0.0041.
                    if (longTermRASamples > ltsamples)
                    {
                        // Compute agressivity for intelligent algorithm
                       pulseRA.Gain = (1 - ltHystieresis) * pulseRA.Gain + ltHystieresis * Gain * Math.Abs(1 / GuideARK);
                    }
                    // Example: an ARP gain of 0.004 (12 units over 3000 ms), deltaX 0.8 and
                    // aggressivity 1 give 0.8 / 0.004 = 200, a 200 ms East pulse.
                    AngularOutput = Gain * Math.Sign(deltaX) * Math.Abs(deltaX / pulseRA.Gain * GuideARAggressivity);
                }

                if (GuideInvertARAxis) AngularOutput *= -1;

                if (Math.Abs(AngularOutput) < GuideMinPulseRA) AngularOutput = 0;

                if (GuideARAxis && AngularOutput != 0)
                {
                    pulseRA.direction = AngularOutput > 0 ? ePulseDir.East : ePulseDir.West;
                    AngularOutput = Math.Abs(AngularOutput);
                    // The duration is rounded to a whole number of ms, after the clamp to
                    // GuideMaxPulseRA.
                    pulseRA.duration = (int)Math.Round(Math.Min(GuideMaxPulseRA, AngularOutput));
                    strDebug += " : " + pulseRA.duration.ToString("F0") + (pulseRA.direction == ePulseDir.East ? "E" : "W");
                }

            }
        }

        /// <summary>
        /// Measures what the last pulse did: the movement between the pulse's measurement and now,
        /// and the ratio K = |pulse ms / movement|. Example: 200 ms with a movement of 0.8 gives K
        /// 250. Samples count only when the movement exceeds the axis limit, and after more than
        /// ltsamples of them the axis rate is replaced by the sampler fit.
        /// </summary>
        public void UpdateStatistics()
        {
            double Tlag = DateTime.Now.Subtract(autoguideT).TotalMilliseconds;

                string debMsg = "";
            int cmd = mediciones.Count - 1;

            double dif;
            double xP;
            double K;

            if (lastARPulse.direction != ePulseDir.None)
            {
                // The position at the pulse's index minus the current position, with the same sign
                // convention as the calibration lists.
                dif = mediciones.dX[lastGuideT] - mediciones.dX[cmd];
                xP = guidepulses.dX[lastGuideT];
                if (xP != 0 && Math.Abs(dif) > GuideARL)
                {
                    K = Math.Abs(xP / dif);
                    longTermAR += K;
                    longTermRASamples++;
                    last50RA.Add(DateTime.Now.Subtract(autoguideT).TotalMilliseconds, new double[] { K });
                    if (longTermRASamples > ltsamples)
                    {
                        // Tlag is the ms since Reset, taken at the start of this call.
                        GuideARK = last50RA.GetLeastSquareLinearFit(Tlag, 0);
                    }
                    if (allowUpdate)
                    {
                        if (lastARPulse.regresionList == 5 && infoGuideARP.Count < MAXREGUPDATE)
                        {
                            // A result is appended only for an East pulse from ARP whose movement
                            // has the list's sign and is smaller in magnitude than the list's
                            // largest movement; ARM uses the negative pulse and |Min| in the same
                            // way.
                            if (xP > 0 && Math.Abs(dif) < Math.Abs(infoGuideARP.dX.Max) && Math.Sign(dif) == Math.Sign(infoGuideARP.dX.Sum))
                            {
                                infoGuideARP.Add(dif, xP);
                                debMsg += "\tUpdate ARP(pls=" + xP.ToString("F0") + ", diff=" + dif.ToString("F1") + ")\r\n";
                            }
                        }
                        else if (lastARPulse.regresionList == 6 && infoGuideARM.Count < MAXREGUPDATE)
                        {
                            if (xP < 0 && Math.Abs(dif) < Math.Abs(infoGuideARM.dX.Min) && Math.Sign(dif) == Math.Sign(infoGuideARM.dX.Sum))
                            {
                                infoGuideARM.Add(dif, xP);
                                debMsg += "\tUpdate ARM(pls=" + xP.ToString("F0") + ", diff=" + dif.ToString("F1") + ")\r\n";
                            }
                        }
                    }
                }
            }

            if (lastDCPulse.direction != ePulseDir.None)
            {
                dif = mediciones.dY[lastGuideT] - mediciones.dY[cmd];
                xP = guidepulses.dY[lastGuideT];
                // For Dec, the movement must exceed the smaller of the two Dec limits.
                if (xP != 0 && Math.Abs(dif) > Math.Min(GuideDCLMinus, GuideDCLPlus))
                {
                    K = Math.Abs(xP / dif);
                    longTermDec += K;
                    longTermDecSamples++;
                    last50DC.Add(DateTime.Now.Subtract(autoguideT).TotalMilliseconds, new double[] { K });
                    if (longTermDecSamples > ltsamples)
                    {
                        GuideDCK = last50DC.GetLeastSquareLinearFit(Tlag, 0);
                    }
                    if (allowUpdate)
                    {
                        if (lastDCPulse.regresionList == 1 && infoGuideDecP.Count < MAXREGUPDATE)
                        {
                            if (xP > 0 && Math.Abs(dif) < Math.Abs(infoGuideDecP.dX.Max) && Math.Sign(dif) == Math.Sign(infoGuideDecP.dX.Sum))
                            {
                                infoGuideDecP.Add(dif, xP);
                                debMsg += "\tUpdate DecP(pls=" + xP.ToString("F0") + ", diff=" + dif.ToString("F1") + ")\r\n";
                            }
                        }
                        else if (lastDCPulse.regresionList == 3 && infoGuideDecM.Count < MAXREGUPDATE)
                        {
                            if (xP < 0 && Math.Abs(dif) < Math.Abs(infoGuideDecM.dX.Min) && Math.Sign(dif) == Math.Sign(infoGuideDecM.dX.Sum))
                            {
                                infoGuideDecM.Add(dif, xP);
                                debMsg += "\tUpdate DecM(pls=" + xP.ToString("F0") + ", diff=" + dif.ToString("F1") + ")\r\n";
                            }
                        }
                    }
                }
            }

            if (debMsg == "") debMsg += "\r\n";


            // Cleared so that the statistics run once per pulse.
            updateStatistics = false;
        }
        #endregion

        #region calibration process
        /// <summary>
        /// Must run before Calibrate, and guider must already be set. The guide rate is selected
        /// and every calibration list is emptied, so a new calibration always starts from nothing.
        /// </summary>
        public void InitCalibration()
        {
            calibcomplete = false;
            guider.SetGuideRates(eMoveRate.Guide);
            guidepulses.Reset();

            pls = new double[] { 100, 100 };
            pulseTAxis = new double[] { GuideCalibPulseRA, GuideCalibPulseDec };
            bk = GuideBacklashDCValue;
            loopCount = new double[] { GuideRACalibCicles, GuideDecCalibCicles };
            currentLoop = new int[] { 0, 0 };
            pulseAxisDir = new double[2][];
            pulseAxisDir[0] = new double[] { 2, 3 };    // Prioridad en el movimiento de la Asc. Recta    
            // 2: movimiento al este    3: movimiento al oeste
            pulseAxisDir[1] = new double[] { 0, 1 };    // Prioridad en el movimiento de la Dec.
            // 0: movimiento al norte    1: movimiento al sur
            currentDir = new int[] { 0, 0 };
            factTAxis = new double[2][];
            factTAxis[0] = new double[] { 1, 1, 1, 1, 1, 1 };
            factTAxis[1] = new double[] { 1, 1, 1, 1, 1, 1 };
            currentTMult = new int[] { 0, 0 };
            debugString = new string[] { "", "" };
            // pls ends as zeros, so the first Calibrate call waits only GuideReadLapse after the
            // last pulse.
            pls = new double[2];
            start = new double[2];
            // An axis with zero cycles counts as finished from the start.
            axisEnd = new bool[] { GuideRACalibCicles == 0, GuideDecCalibCicles == 0 };
            send = false;
            infoGuideARP.Reset();
            infoGuideARM.Reset();
            infoGuideDecP.Reset();
            infoGuideDecM.Reset();
            decSw = false;
            lstBk = new DiscreteSamples();
            mbk = 500;
            lastDCPulseDir = ePulseDir.South;
            calibState = eCalibState.calibInit;
        }

        /// <summary>
        /// Cleans a calibration list in two passes. The first removes samples whose movement has
        /// the opposite sign to the list's total movement; the second removes samples whose
        /// |movement| lies outside |Pattern()| ± 1.5 standard deviations. Example: Pattern 4.0 and
        /// deviation 0.5 keep values between 3.25 and 4.75. Items are removed from the end so the
        /// remaining indices stay valid, and ResetStatistics runs after each pass before the
        /// statistics are read again.
        /// </summary>
        private void PurgeList(DiscreteSamples list)
        {
            int cs = Math.Sign(list.dX.Sum);
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (Math.Sign(list.dX[i]) != cs)
                {
                    list.dX.RemoveAt(i);
                    list.dT.RemoveAt(i);
                }
            }
            list.ResetStatistics();
            double dev = 1.5 * list.StdDev();
            double xMedian = Math.Abs(list.Pattern());

            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (Math.Abs(list.dX[i]) > (xMedian + dev) || Math.Abs(list.dX[i]) < (xMedian - dev))
                {
                    list.dX.RemoveAt(i);
                    list.dT.RemoveAt(i);
                }
            }
            list.ResetStatistics();
        }
        /// <summary>
        /// Rewrites each Dec movement as g × ms + o, where g and o are the means of the Gain and
        /// Offset of both Dec lists, so both directions follow one shared line.
        /// </summary>
        private void NormalizeDecList()
        {
            double g = (infoGuideDecP.Gain + infoGuideDecM.Gain) / 2;
            double o = (infoGuideDecP.Offset + infoGuideDecM.Offset) / 2;
            for (int i = 0; i < infoGuideDecP.Count; i++)
            {
                infoGuideDecP.dX[i] = g * (double)infoGuideDecP.dT[i] + o;
            }
            infoGuideDecP.ResetStatistics();
            for (int i = 0; i < infoGuideDecM.Count; i++)
            {
                infoGuideDecM.dX[i] = g * (double)infoGuideDecM.dT[i] + o;
            }
            infoGuideDecM.ResetStatistics();
        }

        /// <summary>
        /// Purges all four lists, which also changes what guiding will use, and then overwrites
        /// calibdata.dat under the user's Personal folder. The file holds the settings, then one
        /// row per sample (list, ms, movement), then each list's ms-per-movement gain.
        /// </summary>
        private void SaveCalib()
        {
            PurgeList(infoGuideARM);
            PurgeList(infoGuideARP);
            PurgeList(infoGuideDecP);
            PurgeList(infoGuideDecM);
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\EQAlign\\calibdata.dat";
            using (StreamWriter wr = File.CreateText(path))
            {
                wr.WriteLine("Calibration RA cycles:" + GuideRACalibCicles.ToString("F0"));
                wr.WriteLine("Calibration RA pulse:" + GuideCalibPulseRA.ToString("F0"));
                wr.WriteLine("Calibration Dec cycles:" + GuideDecCalibCicles.ToString("F0"));
                wr.WriteLine("Calibration Dec pulse:" + GuideCalibPulseDec.ToString("F0"));
                wr.WriteLine("Calibration Bk:" + GuideBacklashDCValue.ToString("F0"));
                if (GuideDualAxis) wr.WriteLine("Dual axis calibration");
                else wr.WriteLine("Single axis calibration");

                for (int i = 0; i < infoGuideDecP.Count; i++)
                {
                    wr.WriteLine("DecP\t" + ((double)infoGuideDecP.dT[i]).ToString("F2") + "\t" + ((double)infoGuideDecP.dX[i]).ToString("F2"));
                }
                for (int i = 0; i < infoGuideDecM.Count; i++)
                {
                    wr.WriteLine("DecM\t" + ((double)infoGuideDecM.dT[i]).ToString("F2") + "\t" + ((double)infoGuideDecM.dX[i]).ToString("F2"));
                }
                for (int i = 0; i < infoGuideARM.Count; i++)
                {
                    wr.WriteLine("ARM\t" + ((double)infoGuideARM.dT[i]).ToString("F2") + "\t" + ((double)infoGuideARM.dX[i]).ToString("F2"));
                }
                for (int i = 0; i < infoGuideARP.Count; i++)
                {
                    wr.WriteLine("ARP\t" + ((double)infoGuideARP.dT[i]).ToString("F2") + "\t" + ((double)infoGuideARP.dX[i]).ToString("F2"));
                }
                wr.WriteLine(" * R.A.+:  Gain = " + (infoGuideARP.TSum / infoGuideARP.XSum).ToString("F2"));
                wr.WriteLine(" * R.A.-:  Gain = " + (infoGuideARM.TSum / infoGuideARM.XSum).ToString("F2"));
                wr.WriteLine(" * Dec+:   Gain = " + (infoGuideDecP.TSum / infoGuideDecP.XSum).ToString("F2"));
                wr.WriteLine(" * Dec-:   Gain = " + (infoGuideDecM.TSum / infoGuideDecM.XSum).ToString("F2"));
                wr.Close();
            }
        }

        /// <summary>
        /// Called once per measurement after InitCalibration. While the guider is busy or the last
        /// pulse plus GuideReadLapse has not elapsed, it records a zero pulse and returns None
        /// without advancing. Otherwise it flips send and runs the current state. endCalib is set
        /// once both axes finish, and resetRefPoint is set when backlash charging ends without
        /// backlash calibration.
        /// </summary>
        public ePulseDir Calibrate(double dT, double dAR, double dDC, double dX, double dY, ref bool endCalib, ref bool resetRefPoint)
        {
            ePulseDir retVal = ePulseDir.None;
            double pirv = 0;
            double pidec = 0;

            TimeSpan now = new TimeSpan(DateTime.Now.Ticks);
            if (guider.IsGuiding || now.Subtract(lastguide).TotalMilliseconds < Math.Max(this.pls[0], this.pls[1]) + this.GuideReadLapse)
            {
                this.guidepulses.Add(0, 0, dT);
                return ePulseDir.None;
            }
            else
            {
            send = !send;

            switch (calibState)
            {

                case eCalibState.calibInit:
                    // Flipping send back leaves it false, so the next accepted call sends the
                    // first pulse.
                    send = !send;
                    start[1] = dY;
                    // With Dec cycles configured, the Dec axis is loaded first; otherwise the
                    // default regression branch starts directly.
                    calibState = this.GuideDecCalibCicles > 0 ? eCalibState.chargeBacklash : eCalibState.calibMaxPulse;
                    lastDCPulseDir = GuideCalibBacklash ? ePulseDir.South : ePulseDir.North;
                    break;
                // Repeats pulses of 2 × mbk (1000 ms) in lastDCPulseDir until Dec has moved at
                // least 3 from start[1]. pls[1] accumulates, so after n pulses the wait is 1000n
                // ms plus GuideReadLapse.
                case eCalibState.chargeBacklash:
                    if (send)
                    {
                        lastguide = new TimeSpan(DateTime.Now.Ticks);
                        this.guider.PulseGuide(lastDCPulseDir, mbk * 2);
                        pls[1] += mbk * 2;
                        pidec = mbk * 2;
                        debugString[1] = "Charging Dec axis to south: pulse " + (mbk * 2).ToString();
                    }
                    else
                    {
                        if (Math.Abs(start[1] - dY) >= 3)
                        {
                            this.pls[1] = 0;
                            this.infoBk = new DiscreteSamples();
                            this.infoBk.Reset();
                            samplesBk = new DiscreteSamples();
                            samplesBk.Reset();
                            if (GuideCalibBacklash)
                            {
                                lastDCPulseDir = ePulseDir.North;

                                calibState = eCalibState.calibBacklash;
                            }
                            else
                            {
                                calibState = eCalibState.calibRegression;
                                axisEnd[0] = GuideRACalibCicles == 0;
                                axisEnd[1] = GuideDecCalibCicles == 0;
                                resetRefPoint = true;
                            }
                        }
                    }
                    break;
                // Steps North by mbk (500 ms) per pulse, and the accumulated ms in pls[1] also
                // lengthens each wait. start[1] is taken before each step; start[0] is taken only
                // before the first step, so samplesBk tracks the total movement.
                case eCalibState.calibBacklash:
                    if (send)
                    {
                        if (samplesBk.Count == 0) start[0] = dY;
                        start[1] = dY;
                        lastguide = new TimeSpan(DateTime.Now.Ticks);
                        this.guider.PulseGuide(ePulseDir.North, mbk);
                        this.pls[1] += mbk;
                        pidec = mbk;
                        debugString[1] = "Calibrating backlash: " + this.pls[1].ToString();
                    }
                    else
                    {
                        // samplesBk gains its entry before infoBk does, so at the check below
                        // samplesBk holds one more entry than infoBk.
                        samplesBk.Add(pls[1], start[0] - dY);


                        double dd = start[1] - dY;
                        if (infoBk.Count > 2)   // We must have a minimum of measures in order to stabilize th system
                        {
                            double sdd = 0;
                            int nr = 0;
                            for (int k = infoBk.Count - 3; k < infoBk.Count; k++)
                            {
                                // All of the last three steps must move in the sense of the
                                // current step, and the total movement must not shrink. Example:
                                // with infoBk.Count 3, k runs 0 to 2 and compares samplesBk
                                // entries 1 to 3.
                                if (Math.Sign(infoBk.dT[k]) == Math.Sign(dd) && Math.Abs(samplesBk.dT[k + 1]) >= Math.Abs(samplesBk.dT[k])) nr++;
                            }
                            if (nr == 3)
                            {
                                lstBk.Reset();
                                for (int k = samplesBk.Count - 4; k < samplesBk.Count; k++)
                                {
                                    lstBk.Add(samplesBk.dX[k], samplesBk.dT[k]);
                                }
                                // The backlash is |round(lstBk.Offset)| from the last four
                                // samples. Only a positive value ends this state; zero keeps
                                // stepping.
                                int ml = (int)Math.Abs(Math.Round(lstBk.Offset, 0));
                                if (ml > 0)
                                {
                                    GuideBacklashDCValue = ml;
                                    this.pls[0] = 0;
                                    this.pls[1] = 0;
                                    start[0] = dAR;
                                    start[1] = dDC;
                                    axisEnd[0] = GuideRACalibCicles == 0;
                                    axisEnd[1] = GuideDecCalibCicles == 0;
                                    // send is set false so that the next accepted call flips it to
                                    // true and sends the first regression pulse.
                                    send = false;
                                    calibState = eCalibState.calibRegression;
                                }
                            }
                        }
                        infoBk.Add(pls[1], dd);
                    }
                    break;
                default:
                    // Send step: each active axis receives base pulse × current multiplier in its
                    // current direction. Dec joins only once RA is finished, or at the same time
                    // when GuideDualAxis is set. Both pulses go out in one PulseGuide call.
                    if (send) // Send pulse and next measure
                    {
                        start[1] = dDC;
                        start[0] = dAR;
                        this.pls[0] = 0;
                        this.pls[1] = 0;
                        this.lastARPulseDir = ePulseDir.None;
                        lastDCPulseDir = ePulseDir.None;

                        if (!axisEnd[0])
                        {
                            pls[0] = this.pulseTAxis[0] * this.factTAxis[0][this.currentTMult[0]];
                            if (pulseAxisDir[0][currentDir[0]] == 2)
                            {
                                this.lastARPulseDir = ePulseDir.East;
                                debugString[0] = "pulse axis East : " + pls[0];
                            }
                            else
                            {
                                this.lastARPulseDir = ePulseDir.West;
                                debugString[0] = "pulse axis West : " + this.pls[0];
                            }
                        }
                        if (!axisEnd[1] && (axisEnd[0] || GuideDualAxis))
                        {
                            pls[1] = this.pulseTAxis[1] * this.factTAxis[1][this.currentTMult[1]];
                            if (this.pulseAxisDir[1][this.currentDir[1]] == 0)
                            {
                                lastDCPulseDir = ePulseDir.North;
                                debugString[1] = "pulse axis North : " + this.pls[1];
                            }
                            else
                            {
                                lastDCPulseDir = ePulseDir.South;
                                debugString[1] = "pulse axis South : -" + this.pls[1];
                            }
                        }
                        retVal = lastDCPulseDir | this.lastARPulseDir;
                        pirv = pls[0];
                        pidec = pls[1];
                        if (retVal != ePulseDir.None)
                        {
                            lastguide = new TimeSpan(DateTime.Now.Ticks);
                            guider.PulseGuide(retVal, (int) Math.Abs(pls[0]), (int)Math.Abs(pls[1]));
                        }
                    }
                    else //measure and compute
                    {
                        // Measure step: the movement since the send step goes to the list for the
                        // direction just pulsed. East and North pulses are stored as positive ms,
                        // West and South as negative ms.
                        if (!axisEnd[0])
                        {
                            if (lastARPulseDir == ePulseDir.East)
                            {
                                infoGuideARP.Add(start[0] - dAR, pls[0]);
                                debugString[0] = "  East pls: " + pls[0].ToString() + " dAR: " + (start[0] - dAR).ToString();
                            }
                            else
                            {
                                infoGuideARM.Add(start[0] - dAR, -pls[0]);
                                debugString[0] = "  West pls: -" + pls[0].ToString() + " dAR: " + (start[0] - dAR).ToString();
                            }
                        }

                        if (!axisEnd[1] && (axisEnd[0] || GuideDualAxis))
                        {
                            if (lastDCPulseDir == ePulseDir.North)
                            {
                                infoGuideDecP.Add(start[1] - dDC, pls[1]);
                                debugString[1] = "  North pls: " + pls[1].ToString() + " dDC: " + (start[1] - dDC).ToString();
                            }
                            else
                            {
                                infoGuideDecM.Add(start[1] - dDC, -pls[1]);
                                debugString[1] = "  South pls: -" + pls[1].ToString() + " dDC: " + (start[1] - dDC).ToString();
                            }
                        }

                        /*  Circular control for inc multiplier, dir multiplier and loop counter */
                        for (int i = 1; i >= 0; i--)
                        {
                            // The axes are advanced from Dec down to RA. In single-axis mode, Dec
                            // is then checked against axisEnd[0] before RA can finish on this
                            // call, so Dec does not advance on the step where only RA pulsed.
                            if (!axisEnd[i])
                            {
                                if ((i == 0) || (i == 1 && (GuideDualAxis || axisEnd[0])))  // I axis is R.A. || I is Dec and calib dual axis or tongo per a la ultima corr efectuada en RA
                                {
                                    if (++currentTMult[i] >= factTAxis[i].GetLength(0))         // Isend backlash control then charging backlash
                                    {
                                        currentTMult[i] = 0;
                                        // After six Dec pulses in one direction, a pulse of
                                        // GuideBacklashDCValue + 1000 ms is sent toward the next
                                        // direction to take up backlash. pls[1] is set so the next
                                        // call waits for it, while guidepulses records only the
                                        // signed GuideBacklashDCValue.
                                        if (i == 1 && !axisEnd[1])
                                        {
                                            pls[0] = 0;
                                            pls[1] = this.GuideBacklashDCValue + 1000;
                                            if (pulseAxisDir[1][currentDir[1]] == 0)
                                            {
                                                retVal = ePulseDir.South;
                                                debugString[1] = "  BACKLASH Pulse South: " + GuideBacklashDCValue.ToString();
                                                pidec = GuideBacklashDCValue;
                                            }
                                            else
                                            {
                                                retVal = ePulseDir.North;
                                                debugString[1] = "  BACKLASH Pulse North: " + GuideBacklashDCValue.ToString();
                                                pidec = -GuideBacklashDCValue;
                                            }
                                            lastDCPulseDir = retVal;
                                            pirv = 0;
                                            this.lastARPulseDir = ePulseDir.None;
                                            lastguide = new TimeSpan(DateTime.Now.Ticks);
                                        }

                                        if (++currentDir[i] > 1)
                                        {
                                            currentDir[i] = 0;
                                            // One loop covers both directions. Example: 2 RA
                                            // cycles give 2 × 2 × 6 = 24 RA pulses, each followed
                                            // by a measure step, which is 48 accepted calls.
                                            axisEnd[i] = ++currentLoop[i] >= this.loopCount[i];
                                        }
                                        // No backlash pulse is sent once the Dec axis has finished
                                        // its last loop.
                                        if (i == 1 && !axisEnd[i])              // Sending backlash
                                            this.guider.PulseGuide(retVal, 0, GuideBacklashDCValue + 1000);
                                    }
                                }
                            }
                        }

                        // When both axes are done, the flags are raised and SaveCalib purges and
                        // writes the lists.
                        if (axisEnd[0] && axisEnd[1])      // It's the end of calibration. Debug info and save latest pulses.
                        {

                            endCalib = true;
                            calibcomplete = true;
                            dataloaded = true;
                            SaveCalib();
                        }
                    }
                    break;
            }
            // Records the pulse ms of this step; unlike guiding, dT is stored here without the
            // factor of 60.
            guidepulses.Add(pirv, pidec, dT);
            return retVal;
            }
        }
        #endregion

    }
}
