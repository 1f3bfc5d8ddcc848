/*
 * Drives an LX200-protocol mount over a serial port. Every exchange goes through Command, which
 * holds a lock so that a command and its reply are not interleaved with another thread's exchange.
 * Coordinates go out as sexagesimal text built by Sexagesimal and come back as decimal numbers
 * through Parse. Connect counts as a success only if a coordinate read works, and that read also
 * fails on a reply that does not arrive within the read timeout.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using System.Text;
using System.Threading;
using RENLALIO.Telescope.Interfaces;

namespace RENLALIO.Telescope.Drivers
{
    /// <summary>
    /// A mount that speaks the LX200 serial protocol: commands ":xx#", replies ending in '#'
    /// (some a single character).
    /// </summary>
    public class LX200Driver : TelescopeDriver
    {
        private readonly string portName;
        private readonly int baudRate;
        private SerialPort port;
        private readonly object talk = new object();

        public LX200Driver(string portName, int baudRate = 9600)
        {
            this.portName = portName;
            this.baudRate = baudRate;
        }

        public override eDriverType Driver { get { return eDriverType.lx200; } }
        public override bool IsConnected { get { return port != null && port.IsOpen; } }

        /// <summary>Opens the port; connected when the mount answers its right ascension.</summary>
        public override void Connect()
        {
            try
            {
                port = new SerialPort(portName, baudRate, Parity.None, 8, StopBits.One);
                // A reply that takes more than 2000 ms makes ReadChar throw a TimeoutException;
                // during Connect, ReadCoordinates turns that into false, and the port is closed.
                port.ReadTimeout = 2000;
                port.Open();
                double ra = 0, dec = 0;
                if (!ReadCoordinates(ref ra, ref dec)) Disconnect();
            }
            catch (Exception)
            {
                Disconnect();
            }
        }

        public override void Disconnect()
        {
            if (port != null && port.IsOpen) port.Close();
            port = null;
        }

        /// <summary>Sends a command and reads its reply: up to '#', or one character.</summary>
        protected string Command(string command, bool reply = true, bool oneChar = false)
        {
            lock (talk)
            {
                // Stale bytes are dropped first so the reply read belongs to this command.
                port.DiscardInBuffer();
                port.Write(command);
                if (!reply) return "";
                // For commands answered by one character with no terminator, such as the target
                // setters.
                if (oneChar) return ((char)port.ReadChar()).ToString();
                StringBuilder s = new StringBuilder();
                // The '#' terminator is consumed but not included in the result.
                for (char c = (char)port.ReadChar(); c != '#'; c = (char)port.ReadChar()) s.Append(c);
                return s.ToString();
            }
        }

        private static string Sexagesimal(double value, bool sign)
        {
            double a = Math.Abs(value);
            // Seconds are rounded and the carries are applied after it: 12.9999 gives d=12, m=59,
            // s=round(59.64)=60, then s=0 and m=60, then m=0 and d=13, giving "13:00:00".
            int d = (int)a, m = (int)((a - d) * 60), s = (int)Math.Round(((a - d) * 60 - m) * 60);
            if (s == 60) { s = 0; m++; }
            if (m == 60) { m = 0; d++; }
            // Signed form for declination: -23.5 becomes "-23*30:00".
            return sign ? string.Format("{0}{1:00}*{2:00}:{3:00}", value < 0 ? "-" : "+", d, m, s)
                        : string.Format("{0:00}:{1:00}:{2:00}", d, m, s);
        }

        // "HH:MM:SS", "HH:MM.T" or "sDD*MM:SS", "sDD*MM".
        private static double Parse(string text)
        {
            // Each listed separator becomes ':' so one split handles them all; a field like "30.5"
            // in "12:30.5" adds 30.5/60, giving 12.508333.
            string[] parts = text.Trim().Replace('*', ':').Replace('\'', ':').Replace((char)223, ':').Split(':');
            // The sign comes from the text because "-00" parses to 0 and would lose it: "-00:30"
            // gives -0.5.
            double sign = parts[0].StartsWith("-") ? -1 : 1;
            // Invariant culture with no TryParse: malformed text throws, and ReadCoordinates
            // catches it and returns false.
            double value = Math.Abs(double.Parse(parts[0], CultureInfo.InvariantCulture));
            if (parts.Length > 1) value += double.Parse(parts[1], CultureInfo.InvariantCulture) / 60;
            if (parts.Length > 2) value += double.Parse(parts[2], CultureInfo.InvariantCulture) / 3600;
            return sign * value;
        }

        protected override bool ReadCoordinates(ref double ra, ref double dec)
        {
            try
            {
                // RA comes back in hours and Dec in degrees, both as decimals; a failed Dec read
                // can still leave ra already assigned.
                ra = Parse(Command(":GR#"));
                dec = Parse(Command(":GD#"));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // Sets the target of the mount; true when it takes both coordinates.
        private bool SetTarget(double AR, double DC)
        {
            // The && stops after a refused RA, so Dec is not sent. Both replies must be exactly
            // "1"; for example, the RA goes out as ":Sr 05:30:00#".
            return Command(":Sr " + Sexagesimal(AR, false) + "#", true, true) == "1"
                && Command(":Sd " + Sexagesimal(DC, true) + "#", true, true) == "1";
        }

        public override void GoTo(double AR, double DC)
        {
            // The one-character reply to the slew command is read but not checked.
            if (SetTarget(AR, DC)) Command(":MS#", true, true);
        }

        public override void Sync(double AR, double DC)
        {
            // The sync reply is read up to '#' and then ignored.
            if (SetTarget(AR, DC)) Command(":CM#");
        }

        public override void AbortSlew() { Command(":Q#", false); }

        private static string Letter(ePulseDir direction)
        {
            // North comes first, then south, then east; anything else gives "w". Callers mask the
            // flags to one axis first.
            return (direction & ePulseDir.North) != 0 ? "n" : (direction & ePulseDir.South) != 0 ? "s"
                : (direction & ePulseDir.East) != 0 ? "e" : "w";
        }

        public override void Move(ePulseDir direction)
        {
            // Each axis starts moving until ReleaseMove sends the stop command.
            if ((direction & (ePulseDir.North | ePulseDir.South)) != 0) Command(":M" + Letter(direction & (ePulseDir.North | ePulseDir.South)) + "#", false);
            if ((direction & (ePulseDir.East | ePulseDir.West)) != 0) Command(":M" + Letter(direction & (ePulseDir.East | ePulseDir.West)) + "#", false);
        }

        public override void ReleaseMove() { Command(":Q#", false); }

        public override void SetGuideRates(eMoveRate rate)
        {
            // Guide, Sidereal and any rate not listed use "G".
            string r = rate == eMoveRate.Center ? "C" : rate == eMoveRate.Move ? "M" : rate == eMoveRate.Slew || rate == eMoveRate.Max ? "S" : "G";
            Command(":R" + r + "#", false);
        }

        protected override void Pulse(ePulseDir direction, int durationAR, int durationDC)
        {
            if ((direction & (ePulseDir.North | ePulseDir.South)) != 0)
                Command(string.Format(":Mg{0}{1:0000}#", Letter(direction & (ePulseDir.North | ePulseDir.South)), durationDC), false);
            if ((direction & (ePulseDir.East | ePulseDir.West)) != 0)
                Command(string.Format(":Mg{0}{1:0000}#", Letter(direction & (ePulseDir.East | ePulseDir.West)), durationAR), false);
        }
    }
}
