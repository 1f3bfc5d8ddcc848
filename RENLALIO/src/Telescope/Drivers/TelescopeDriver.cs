/*
 * Base for the mount drivers: each subclass supplies connecting, slewing, syncing, moving and the
 * raw pulse and coordinate read, and this class builds the shared commands on top of them. GoTo()
 * and Sync() send the Target only while connected. PulseGuide records the direction and an end
 * time before handing the pulse to the subclass, so IsGuiding and CurrentPulse come from the
 * clock, not from the mount. GetScopeInfo reads the mount's coordinates, then lets coord derive
 * the time, sidereal time, altitude and azimuth from them and from the location set through
 * Observatory.
 */
using System;
using RENLALIO.Astronomy;
using RENLALIO.Telescope.Interfaces;

namespace RENLALIO.Telescope.Drivers
{
    /// <summary>
    /// What the mount drivers share: the target, the slew and sync on it, and the sky position
    /// (time, sidereal time, altitude, azimuth) of the coordinates a mount reports.
    /// </summary>
    public abstract class TelescopeDriver : TelescopeInterface
    {
        protected CoordsTime coord = new CoordsTime();
        /// <summary>
        /// IsGuiding is true until this time; MinValue keeps it false until the first pulse.
        /// </summary>
        private DateTime guideEnd = DateTime.MinValue;
        private ePulseDir lastPulse = ePulseDir.None;

        public EquatorialCoords Target { get; set; } = new EquatorialCoords();
        public ObservatoryLocation Observatory { set { coord.Observatory = value; } }

        public abstract eDriverType Driver { get; }
        public abstract bool IsConnected { get; }
        public virtual string Description { get { return Driver.ToString(); } }
        public bool IsGuiding { get { return DateTime.Now < guideEnd; } }
        /// <summary>
        /// lastPulse keeps its old value after the pulse ends, so this test is what turns it back
        /// into None.
        /// </summary>
        public ePulseDir CurrentPulse { get { return IsGuiding ? lastPulse : ePulseDir.None; } }

        public abstract void Connect();
        public abstract void Disconnect();
        public abstract void GoTo(double AR, double DC);
        public abstract void Sync(double AR, double DC);
        public abstract void AbortSlew();
        public abstract void Move(ePulseDir direction);
        public abstract void ReleaseMove();
        public abstract void SetGuideRates(eMoveRate rate);
        /// <summary>Sends the pulse: East/West for durationAR, North/South for durationDC milliseconds.</summary>
        protected abstract void Pulse(ePulseDir direction, int durationAR, int durationDC);
        /// <summary>The coordinates of date the mount points at (hours, degrees).</summary>
        protected abstract bool ReadCoordinates(ref double ra, ref double dec);

        public void Connect(string args) { Connect(); }
        public virtual bool Configure() { return false; }
        public void Dispose() { Disconnect(); }
        public void StartGuider() { }
        public void StopGuider() { }

        public void PulseGuide(ePulseDir direction, int duration)
        {
            PulseGuide(direction, duration, duration);
        }

        public void PulseGuide(ePulseDir direction, int durationAR, int durationDC)
        {
            // A pulse while disconnected is dropped and leaves the guide state unchanged.
            if (!IsConnected) return;
            lastPulse = direction;
            // The longer axis sets the end: with 300 ms in R.A. and 500 ms in Dec, IsGuiding stays
            // true for 500 ms. It is set before Pulse is called.
            guideEnd = DateTime.Now.AddMilliseconds(Math.Max(durationAR, durationDC));
            Pulse(direction, durationAR, durationDC);
        }

        public bool GoTo()
        {
            // Returns false without sending anything, whereas Sync() just does nothing when
            // disconnected.
            if (!IsConnected) return false;
            GoTo(Target.RightAscension, Target.Declination);
            return true;
        }

        public void Sync()
        {
            if (IsConnected) Sync(Target.RightAscension, Target.Declination);
        }

        public bool GetScopeInfo(ref double AR, ref double Dec, ref DateTime UT, ref double ST, ref double Altitude, ref double Azimut)
        {
            // On false the time, sidereal time, altitude and azimuth outputs are left untouched.
            if (!IsConnected || !ReadCoordinates(ref AR, ref Dec)) return false;
            // The clock is read after the coordinates, and that same instant feeds the Julian day,
            // the sidereal time and the horizontal conversion.
            UT = DateTime.UtcNow;
            double jd = coord.JulianDay(UT);
            ST = coord.SideralTime(jd);
            coord.Equatorial2Horizontal(jd, AR, Dec, ref Azimut, ref Altitude);
            return true;
        }
    }
}
