// Stand-in of the ASCOM platform's telescope (the platform and its drivers are Windows software,
// not in the repo): the chooser picks its one simulated mount, an in-memory mount that slews to,
// syncs on and pulse-guides its coordinates; tracking keeps them fixed on the sky.
using System;
using System.Threading;
using ASCOM.DeviceInterface;

namespace ASCOM.DriverAccess
{
    public class Telescope : IDisposable
    {
        public const string SimulatorId = "Simulator.Telescope";
        private const double slewDegreesPerSecond = 20;
        private readonly object sync = new object();
        private double ra, dec;              // hours, degrees
        private volatile bool slewing, abort;
        private DateTime guideEnd = DateTime.MinValue;

        /// <summary>The id of the simulated mount: the stand-in has no chooser window.</summary>
        public static string Choose(string progId)
        {
            return SimulatorId;
        }

        public Telescope(string progId)
        {
            if (progId != SimulatorId) throw new ArgumentException("No ASCOM driver " + progId);
        }

        public bool Connected { get; set; }
        public string Description { get { return "ASCOM telescope simulator"; } }
        /// <summary>Guide rates in degrees a second (half the sidereal rate to start with).</summary>
        public double GuideRateRightAscension { get; set; } = 15.041 / 3600 / 2;
        public double GuideRateDeclination { get; set; } = 15.041 / 3600 / 2;
        public double RightAscension { get { lock (sync) return ra; } }
        public double Declination { get { lock (sync) return dec; } }
        public bool Slewing { get { return slewing; } }
        public bool IsPulseGuiding { get { return DateTime.Now < guideEnd; } }

        public void SyncToCoordinates(double rightAscension, double declination)
        {
            lock (sync) { ra = rightAscension; dec = declination; }
        }

        /// <summary>Moves towards the target at a slewing speed on a thread of its own.</summary>
        public void SlewToCoordinatesAsync(double rightAscension, double declination)
        {
            abort = false;
            slewing = true;
            new Thread(() =>
            {
                while (!abort)
                {
                    lock (sync)
                    {
                        double step = slewDegreesPerSecond * 0.05;
                        double dra = Math.IEEERemainder(rightAscension - ra, 24) * 15, ddec = declination - dec;
                        if (Math.Abs(dra) <= step && Math.Abs(ddec) <= step)
                        {
                            ra = rightAscension; dec = declination;
                            break;
                        }
                        ra = (ra + Math.Sign(dra) * Math.Min(step, Math.Abs(dra)) / 15 + 24) % 24;
                        dec += Math.Sign(ddec) * Math.Min(step, Math.Abs(ddec));
                    }
                    Thread.Sleep(50);
                }
                slewing = false;
            }) { IsBackground = true }.Start();
        }

        public void AbortSlew()
        {
            abort = true;
        }

        /// <summary>Moves the coordinates by the guide rate for the duration in milliseconds.</summary>
        public void PulseGuide(GuideDirections direction, int duration)
        {
            double seconds = duration / 1000.0;
            lock (sync)
            {
                switch (direction)
                {
                    case GuideDirections.guideNorth: dec += GuideRateDeclination * seconds; break;
                    case GuideDirections.guideSouth: dec -= GuideRateDeclination * seconds; break;
                    case GuideDirections.guideEast: ra += GuideRateRightAscension * seconds / 15; break;
                    case GuideDirections.guideWest: ra -= GuideRateRightAscension * seconds / 15; break;
                }
            }
            guideEnd = DateTime.Now.AddMilliseconds(duration);
        }

        public void Dispose()
        {
            abort = true;
            Connected = false;
        }
    }
}
