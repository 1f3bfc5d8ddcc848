/*
 * Tests the guiding maths against a simulated mount, plus the measurement and curve-fitting
 * helpers. SimulatedGuider turns each pulse into a star shift of rate times duration, so
 * Calibrated can run the calibration loop, feeding the shifted position back each cycle until the
 * loop reports its end. The guiding tests then compare the measured rates with the simulator's own
 * and check that guiding holds an injected drift near the origin. The Measures and least-squares
 * tests use inputs whose answers are known exactly.
 */
using System;
using System.Threading;
using RENLALIO.Discrete;
using RENLALIO.Fitting;
using RENLALIO.Guiding;
using RENLALIO.Telescope.Interfaces;
using Xunit;

namespace EQAlign.Tests
{
    /// <summary>A mount whose pulses move the guide star by rate x pulse length.</summary>
    class SimulatedGuider : GuiderInterface
    {
        /// <summary>
        /// Current star position in pixels; pulses change it and the tests pass it back as the
        /// measured position.
        /// </summary>
        public double X, Y;
        public double RateAR = 0.01, RateDC = 0.008; // pixels a millisecond

        public string Description => "test guider";
        public bool IsConnected => true;
        public bool IsGuiding => false;
        public ePulseDir CurrentPulse => ePulseDir.None;
        public void Dispose() { }
        public void Connect() { }
        public void Disconnect() { }
        public void StartGuider() { }
        public void StopGuider() { }
        /// <summary>
        /// The single-duration overload uses the same length on both axes.
        /// </summary>
        public void PulseGuide(ePulseDir direction, int duration) { PulseGuide(direction, duration, duration); }
        public void PulseGuide(ePulseDir direction, int durationAR, int durationDC)
        {
            // The direction is a flag set, so a combined pulse moves both axes; West for 500 ms
            // adds 0.01 × 500 = 5 pixels to X.
            if ((direction & ePulseDir.East) != 0) X -= RateAR * durationAR;
            if ((direction & ePulseDir.West) != 0) X += RateAR * durationAR;
            // North lowers Y: a 100 ms pulse moves it by 0.8 pixels.
            if ((direction & ePulseDir.North) != 0) Y -= RateDC * durationDC;
            if ((direction & ePulseDir.South) != 0) Y += RateDC * durationDC;
        }
        public void Move(ePulseDir direction) { }
        public void ReleaseMove() { }
        public void SetGuideRates(eMoveRate rate) { }
    }

    public class GuidingTests
    {
        static Autoguiding Calibrated(SimulatedGuider mount)
        {
            TestHome.EQAlignFolder();
            // One cycle per axis, 100 ms pulses and no read delay keep the calibration short.
            var guide = new Autoguiding
            {
                guider = mount,
                GuideRACalibCicles = 1, GuideDecCalibCicles = 1,
                GuideCalibPulseRA = 100, GuideCalibPulseDec = 100,
                GuideReadLapse = 0
            };
            guide.InitCalibration();
            bool end = false, reset = false;
            var start = DateTime.Now;
            // Capped at 60 seconds of wall time, so a calibration that never ends fails the assert
            // below instead of hanging.
            while (!end && (DateTime.Now - start).TotalSeconds < 60)
            {
                // Time goes in as minutes since the start.
                double t = (DateTime.Now - start).TotalMinutes;
                // The single simulated star's position is given in both coordinate pairs.
                guide.Calibrate(t, mount.X, mount.Y, mount.X, mount.Y, ref end, ref reset);
                // The short sleep lets the clock advance between readings.
                Thread.Sleep(5);
            }
            Assert.True(end, "calibration did not end");
            return guide;
        }

        [Fact]
        public void CalibrationMeasuresThePulseRates()
        {
            var mount = new SimulatedGuider();
            var guide = Calibrated(mount);
            // East pulses move the star by -rate: the measured displacement (start - now) is +rate.
            Assert.Equal(mount.RateAR, guide.infoGuideARP.XSum / guide.infoGuideARP.TSum, 4);
            // XSum over TSum is the mean displacement per millisecond of pulse: a 100 ms pulse
            // moves the star 1 pixel in RA, which reads as 0.01.
            Assert.Equal(mount.RateAR, guide.infoGuideARM.XSum / guide.infoGuideARM.TSum, 4);
            Assert.Equal(mount.RateDC, guide.infoGuideDecP.XSum / guide.infoGuideDecP.TSum, 4);
            Assert.Equal(mount.RateDC, guide.infoGuideDecM.XSum / guide.infoGuideDecM.TSum, 4);
        }

        [Fact]
        public void GuidingCancelsADrift()
        {
            var mount = new SimulatedGuider();
            var guide = Calibrated(mount);
            guide.GuideARAxis = guide.GuideDCMAxis = guide.GuideDCPAxis = true;
            guide.GuideARL = guide.GuideDCLPlus = guide.GuideDCLMinus = 0.05;
            guide.GuideMinPulseRA = guide.GuideMinPulseDec = 1;
            guide.GuideMaxPulseRA = guide.GuideMaxPulseDec = 1000;
            guide.GuideARAggressivity = guide.GuideDCAggressivity = 0.8;
            // Reset follows the settings, and the star is put back at the origin so the drift is
            // measured from zero.
            guide.Reset();
            mount.X = mount.Y = 0;
            double sum2 = 0;
            var start = DateTime.Now;
            int cycles = 100;
            for (int i = 0; i < cycles; i++)
            {
                // Injected drift per cycle is 0.2 px in x and −0.15 px in y, 0.25 px in all, which
                // over the 100 cycles would add up to 25 pixels.
                mount.X += 0.2;
                mount.Y -= 0.15;
                guide.Autoguide((DateTime.Now - start).TotalMinutes, mount.X, mount.Y, mount.X, mount.Y);
                // The squared distance from the origin after each correction is summed for the
                // RMS.
                sum2 += mount.X * mount.X + mount.Y * mount.Y;
                Thread.Sleep(25);
            }
            double rms = Math.Sqrt(sum2 / cycles);
            // Unguided, the star would have drifted 25 pixels by the end.
            Assert.True(rms < 1, "guided RMS " + rms);
        }

        [Fact]
        public void MeasuresTrendAndRms()
        {
            var m = new Measures();
            // X = 2t + 1 is an exact line of slope 2; Y alternates +3 and −3, so its RMS is
            // exactly 3.
            for (int t = 0; t < 60; t++) m.Add(2 * t + 1, (t % 2 == 0) ? 3 : -3, t);
            // The fit at t = 10 gives 2 × 10 + 1 = 21.
            Assert.Equal(2 * 10 + 1, m.GetLeastSquareLinearFitX(10), 6);
            Assert.Equal(2.0, m.SlopeX, 6);
            Assert.Equal(3.0, m.RMSY(), 6);
            // A new sample at t = 60 pushes out the oldest, so the count stays 60 and the first
            // time becomes 1.
            m.FIFO(0, 0, 60, 60);
            Assert.Equal(60, m.Count);
            Assert.Equal(1.0, m.T(0));

            // A straight drift in Dec is all trend: detrended about its own crossing it is flat.
            var drift = new Measures();
            for (int t = 0; t < 60; t++) drift.Add(1 + 0.3 * t, 5 + 0.1 * t, t);
            Assert.Equal(0, drift.NormalizedRMSY(), 6);
            // With the trend removed from both axes every value is zero, so the RMS, maxima and
            // minima all are too.
            drift.NormalizeX();
            drift.NormalizeY();
            foreach (double v in new[] { drift.RMSX(), drift.Max()[0], drift.Min()[0], drift.Max()[1], drift.Min()[1] })
                Assert.Equal(0, v, 6);

            // Whatever smoothing changes, RMSX must remain the root mean square of the stored X
            // values.
            m.SmoothCurves();
            double sum = 0;
            for (int i = 0; i < m.Count; i++) sum += m.X(i) * m.X(i);
            Assert.Equal(Math.Sqrt(sum / m.Count), m.RMSX(), 6);

            // A periodic error of 2 pixels and 40 s on a slow drift.
            var pe = new Measures();
            // A drift of 0.05 px a second plus a 2 px sine of period 40 s; amplitude and period
            // must each come back within 10%.
            for (int t = 0; t < 240; t++) pe.Add(0.05 * t + 2 * Math.Sin(2 * Math.PI * t / 40), 0, t);
            pe.GetFrequencies(40);
            Assert.InRange(pe.PEMax, 1.8, 2.2);
            Assert.InRange(pe.PEPeriodeA, 36, 44);
        }

        [Fact]
        public void LeastSquaresFitsAnExactPolynomial()
        {
            var s = new Sampler(1);
            // Eleven exact samples of 3t² − 2t + 7, so the quadratic fit must reproduce it: 48 − 8
            // + 7 = 47 at t = 4.
            for (int t = -5; t <= 5; t++) s.Add(t, new double[] { 3 * t * t - 2 * t + 7 });
            var fit = new LeastSquaresQuadratic(s);
            Assert.Equal(3 * 16 - 2 * 4 + 7, fit.Fit(4), 6);
            Assert.Equal(7, fit.Fit(0), 6);

            // A fit recomputed after a new sample matches a fresh one.
            var grows = new Sampler(1);
            // t² plus 1 on odd t gives 2, 4, 10, 16, 26.
            for (int t = 1; t <= 5; t++) grows.Add(t, new double[] { t * t + t % 2 });
            var exponential = new LeastSquaresExponential(grows);
            var power = new LeastSquaresPower(grows);
            // Each fit runs once before the new sample is added, so the later call has to take the
            // added point into account.
            exponential.Fit(3);
            power.Fit(3);
            grows.Add(6, new double[] { 40 });
            Assert.Equal(new LeastSquaresExponential(grows).Fit(3), exponential.Fit(3), 6);
            Assert.Equal(new LeastSquaresPower(grows).Fit(3), power.Fit(3), 6);
            // A series that only rises is at the top of the strength index.
            Assert.Equal(100, grows.RSI(0));
        }
    }
}
