/*
 * Drives a mount through an ASCOM telescope object created on Connect from the stored driver id.
 * Every command forwards to that object, so each one other than Connect, Disconnect and the
 * properties needs a successful Connect first; otherwise scope is null and the call throws.
 */
using System;
using ASCOM.DeviceInterface;
using RENLALIO.Telescope.Interfaces;

namespace RENLALIO.Telescope.Drivers
{
    /// <summary>A mount through its ASCOM driver, named by the driver id.</summary>
    public class AscomDriver : TelescopeDriver
    {
        private readonly string progId;
        private ASCOM.DriverAccess.Telescope scope;

        public AscomDriver(string progId)
        {
            this.progId = progId;
        }

        public override eDriverType Driver { get { return eDriverType.ascom; } }
        public override bool IsConnected { get { return scope != null && scope.Connected; } }
        /// <summary>
        /// Before a connection, or after a failed one, the driver id stands in for the description.
        /// </summary>
        public override string Description { get { return scope == null ? progId : scope.Description; } }

        public override void Connect()
        {
            try
            {
                scope = new ASCOM.DriverAccess.Telescope(progId);
                // If creating the object or connecting throws, the error is dropped and scope
                // stays null, so IsConnected reads false.
                scope.Connected = true;
            }
            catch (Exception)
            {
                scope = null;
            }
        }

        public override void Disconnect()
        {
            if (scope != null) scope.Dispose();
            scope = null;
        }

        /// <summary>
        /// Returns as soon as the slew starts; ASCOM takes right ascension in hours and declination
        /// in degrees.
        /// </summary>
        public override void GoTo(double AR, double DC) { scope.SlewToCoordinatesAsync(AR, DC); }
        public override void Sync(double AR, double DC) { scope.SyncToCoordinates(AR, DC); }
        public override void AbortSlew() { scope.AbortSlew(); }
        /// <summary>Manual moves are guide pulses of a second while the pad key is held.</summary>
        public override void Move(ePulseDir direction) { Pulse(direction, 1000, 1000); }
        /// <summary>
        /// Nothing to stop, because each Move pulse ends on its own after 1000 ms.
        /// </summary>
        public override void ReleaseMove() { }

        /// <summary>Guide rates as multiples of the sidereal rate (15.041 arcseconds a second).</summary>
        public override void SetGuideRates(eMoveRate rate)
        {
            // ASCOM guide rates are in degrees per second: 15.041 / 3600 ≈ 0.0041781.
            double sidereal = 15.041 / 3600;
            // Any rate not listed, such as guiding, gets half the sidereal rate; for example, Move
            // gives 8 × 0.0041781 ≈ 0.0334 degrees a second.
            double factor = rate == eMoveRate.Sidereal ? 1 : rate == eMoveRate.Center ? 2 : rate == eMoveRate.Move ? 8
                : rate == eMoveRate.Slew || rate == eMoveRate.Max ? 32 : 0.5;
            scope.GuideRateRightAscension = scope.GuideRateDeclination = sidereal * factor;
        }

        protected override void Pulse(ePulseDir direction, int durationAR, int durationDC)
        {
            // Each set flag sends its own pulse, so east with north pulses both axes, the R.A.
            // pulse with durationAR and the Dec pulse with durationDC.
            if ((direction & ePulseDir.East) != 0) scope.PulseGuide(GuideDirections.guideEast, durationAR);
            if ((direction & ePulseDir.West) != 0) scope.PulseGuide(GuideDirections.guideWest, durationAR);
            if ((direction & ePulseDir.North) != 0) scope.PulseGuide(GuideDirections.guideNorth, durationDC);
            if ((direction & ePulseDir.South) != 0) scope.PulseGuide(GuideDirections.guideSouth, durationDC);
        }

        protected override bool ReadCoordinates(ref double ra, ref double dec)
        {
            ra = scope.RightAscension;
            dec = scope.Declination;
            return true;
        }
    }
}
