using System;
using System.Threading;
using RENLALIO.Imaging;
using RENLALIO.Telescope.Interfaces;

namespace RENLALIO.Camera.Drivers
{
    /// <summary>
    /// The simulator camera: a field of stars with noise that drifts slowly across the sensor as
    /// an imperfect mount would let it, and that pulse guiding moves back at the guide rate. It
    /// is also the guider of its own field.
    /// </summary>
    public class SimCam : CameraDriver
    {
        public const int SensorWidth = 640, SensorHeight = 480;
        private readonly double[][] stars;
        private readonly Random noise = new Random(7);
        private readonly DateTime start = DateTime.Now;
        private readonly object sync = new object();
        private double offsetX, offsetY;   // pixels moved by pulses
        private double rate = 1;           // multiple of the guide rate

        /// <summary>Drift of the field in pixels a second (R.A. along x, Dec along y).</summary>
        public double DriftX = 0.05, DriftY = 0.02;
        /// <summary>Pixels a millisecond of pulse at the guide rate (R.A., Dec).</summary>
        public double GuideRateX = 0.01, GuideRateY = 0.008;

        public SimCam() : base("SimCam")
        {
            Description = "EQAlign simulator camera";
            Random random = new Random(3);
            stars = new double[25][];
            for (int i = 0; i < stars.Length; i++)
                stars[i] = new double[] { 40 + random.NextDouble() * (SensorWidth - 80), 40 + random.NextDouble() * (SensorHeight - 80), 0.15 + 0.8 * random.NextDouble() };
        }

        public override int Width { get { return SensorWidth; } }
        public override int Height { get { return SensorHeight; } }
        public override bool CanPulseGuide { get { return true; } }

        /// <summary>Where the field stands now, in pixels from where it started.</summary>
        public void FieldOffset(out double x, out double y)
        {
            double t = (DateTime.Now - start).TotalSeconds;
            lock (sync)
            {
                x = DriftX * t + offsetX;
                y = DriftY * t + offsetY;
            }
        }

        protected override FloatImage Capture(double duration, bool light)
        {
            Thread.Sleep((int)Math.Min(duration, 2000));
            double fx, fy;
            FieldOffset(out fx, out fy);
            FloatImage image = new FloatImage(SensorWidth, SensorHeight, 1);
            float[] data = image.Data;
            lock (noise)
                for (int i = 0; i < data.Length; i++)
                    data[i] = (float)(0.08 + 0.01 * noise.NextDouble());
            if (light)
            {
                double gain = Math.Min(1, Math.Max(0.2, duration / 1000.0));
                foreach (double[] s in stars)
                    Star(image, s[0] + fx, s[1] + fy, s[2] * gain);
            }
            return Crop(image);
        }

        private static void Star(FloatImage image, double x, double y, double peak)
        {
            for (int py = (int)y - 6; py <= (int)y + 6; py++)
                for (int px = (int)x - 6; px <= (int)x + 6; px++)
                {
                    if (px < 0 || py < 0 || px >= image.Width || py >= image.Height) continue;
                    double r2 = (px + 0.5 - x) * (px + 0.5 - x) + (py + 0.5 - y) * (py + 0.5 - y);
                    int at = py * image.Stride + px;
                    image.Data[at] = (float)Math.Min(1, image.Data[at] + peak * Math.Exp(-r2 / 4.5));
                }
        }

        /// <summary>East and West move the field along x, North and South along y.</summary>
        public override void PulseGuide(ePulseDir direction, int durationRA, int durationDC)
        {
            lock (sync)
            {
                if ((direction & ePulseDir.East) != 0) offsetX -= GuideRateX * rate * durationRA;
                if ((direction & ePulseDir.West) != 0) offsetX += GuideRateX * rate * durationRA;
                if ((direction & ePulseDir.North) != 0) offsetY -= GuideRateY * rate * durationDC;
                if ((direction & ePulseDir.South) != 0) offsetY += GuideRateY * rate * durationDC;
            }
        }

        public override void PulseGuide(ePulseDir direction, int duration)
        {
            PulseGuide(direction, duration, duration);
        }

        /// <summary>The guide rate is 1, centring 2, moving 8 and slewing 32 times it.</summary>
        public override void SetGuideRates(eMoveRate rate)
        {
            switch (rate)
            {
                case eMoveRate.Center: this.rate = 2; break;
                case eMoveRate.Move: this.rate = 8; break;
                case eMoveRate.Slew: this.rate = 32; break;
                default: this.rate = 1; break;
            }
        }
    }
}
