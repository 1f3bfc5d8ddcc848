/*
 * Keeps one replaceable driver behind the mount interface and forwards each call to it, checking
 * for null so that every member works while no driver is set. Reads with no driver give neutral
 * values: none, an empty description, not connected, not guiding, no pulse. The target is held
 * here rather than in the driver. GoTo() and Sync() pass it to the driver's coordinate overloads,
 * so a target set on the driver itself is not used by them. Replacing the driver, or disposing
 * this object, disposes the driver held until then.
 */
using System;
using RENLALIO.Astronomy;
using RENLALIO.Telescope.Interfaces;

namespace RENLALIO.Telescope
{
    /// <summary>
    /// The mount the program drives: it keeps the target and hands every command to the driver
    /// chosen, so it exists before any mount is chosen, with Driver none and not connected.
    /// </summary>
    public class MountDevice : TelescopeInterface
    {
        private TelescopeInterface driver;
        private EquatorialCoords target = new EquatorialCoords();

        /// <summary>Uses a driver from now on, freeing the previous one; null leaves none.</summary>
        public void SetDriver(TelescopeInterface newDriver)
        {
            // Passing the driver already held disposes it and then keeps it.
            if (driver != null) driver.Dispose();
            driver = newDriver;
        }

        public eDriverType Driver { get { return driver == null ? eDriverType.none : driver.Driver; } }
        public EquatorialCoords Target { get { return target; } set { target = value; } }
        public string Description { get { return driver == null ? "" : driver.Description; } }
        public bool IsConnected { get { return driver != null && driver.IsConnected; } }
        public bool IsGuiding { get { return driver != null && driver.IsGuiding; } }
        public ePulseDir CurrentPulse { get { return driver == null ? ePulseDir.None : driver.CurrentPulse; } }

        public void Connect() { if (driver != null) driver.Connect(); }
        public void Connect(string args) { if (driver != null) driver.Connect(args); }
        public void Disconnect() { if (driver != null) driver.Disconnect(); }
        public bool Configure() { return driver != null && driver.Configure(); }
        public void Dispose() { SetDriver(null); }
        public void StartGuider() { if (driver != null) driver.StartGuider(); }
        public void StopGuider() { if (driver != null) driver.StopGuider(); }
        public void SetGuideRates(eMoveRate rate) { if (driver != null) driver.SetGuideRates(rate); }
        /// <summary>
        /// Guide, move and slew commands are forwarded whether or not the driver is connected; a
        /// TelescopeDriver ignores a pulse while disconnected.
        /// </summary>
        public void PulseGuide(ePulseDir direction, int duration) { if (driver != null) driver.PulseGuide(direction, duration); }
        public void PulseGuide(ePulseDir direction, int durationAR, int durationDC) { if (driver != null) driver.PulseGuide(direction, durationAR, durationDC); }
        public void Move(ePulseDir direction) { if (driver != null) driver.Move(direction); }
        public void ReleaseMove() { if (driver != null) driver.ReleaseMove(); }
        public void Sync(double AR, double DC) { if (driver != null) driver.Sync(AR, DC); }
        public void GoTo(double AR, double DC) { if (driver != null) driver.GoTo(AR, DC); }
        public void AbortSlew() { if (driver != null) driver.AbortSlew(); }

        public bool GoTo()
        {
            // IsConnected is false when there is no driver, so the driver is only dereferenced
            // below when one is set.
            if (!IsConnected) return false;
            driver.GoTo(target.RightAscension, target.Declination);
            return true;
        }

        public void Sync()
        {
            if (IsConnected) driver.Sync(target.RightAscension, target.Declination);
        }

        public bool GetScopeInfo(ref double AR, ref double Dec, ref DateTime UT, ref double ST, ref double Altitude, ref double Azimut)
        {
            // Short-circuits: with no driver, or one that is disconnected, it returns false and
            // leaves every ref argument as it was.
            return IsConnected && driver.GetScopeInfo(ref AR, ref Dec, ref UT, ref ST, ref Altitude, ref Azimut);
        }
    }
}
