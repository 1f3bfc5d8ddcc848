// Stand-in of the ASCOM platform's filter wheel (the platform is Windows software, not in the
// repo): the one simulated wheel the chooser offers, with five named slots; moving takes a
// moment, during which Position reads -1 as an ASCOM wheel does.
using System;

namespace ASCOM.DriverAccess
{
    public class FilterWheel : IDisposable
    {
        public const string SimulatorId = "Simulator.FilterWheel";
        private short position;
        private DateTime arrival = DateTime.MinValue;

        public FilterWheel(string progId)
        {
            if (progId != SimulatorId) throw new ArgumentException("No ASCOM driver " + progId);
        }

        public bool Connected { get; set; }
        public string Description { get { return "ASCOM filter wheel simulator"; } }
        public string[] Names { get; } = { "Luminance", "Red", "Green", "Blue", "H-alpha" };

        public short Position
        {
            get { return DateTime.Now < arrival ? (short)-1 : position; }
            set
            {
                if (value < 0 || value >= Names.Length) throw new ArgumentOutOfRangeException("Position");
                position = value;
                arrival = DateTime.Now.AddMilliseconds(200);
            }
        }

        public void SetupDialog() { }

        public void Dispose()
        {
            Connected = false;
        }
    }
}
