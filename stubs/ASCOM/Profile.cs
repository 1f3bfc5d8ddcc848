// Stand-in of the ASCOM platform's profile store (Windows software, not in the repo): the
// default value of a driver is its display name.
using System;

namespace ASCOM.Utilities
{
    public class Profile : IDisposable
    {
        public Profile(bool ignoreExceptions) { }

        public string DeviceType { get; set; }

        public string GetValue(string driverId, string name)
        {
            if (name != "") return "";
            return driverId == ASCOM.DriverAccess.FilterWheel.SimulatorId ? "Filter wheel simulator"
                : driverId == ASCOM.DriverAccess.Telescope.SimulatorId ? "Telescope simulator" : "";
        }

        public void Dispose() { }
    }
}
