// Stand-in of the ASCOM platform's chooser (Windows software, not in the repo): it has no window
// and picks the simulated device of the type asked.
namespace ASCOM.Utilities
{
    public class Chooser
    {
        public string DeviceType { get; set; }

        public string Choose(string progId)
        {
            return DeviceType == "FilterWheel" ? ASCOM.DriverAccess.FilterWheel.SimulatorId : ASCOM.DriverAccess.Telescope.SimulatorId;
        }
    }
}
