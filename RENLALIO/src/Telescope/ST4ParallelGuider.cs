using System;
using System.Globalization;
using System.Threading;
using RENLALIO.Telescope.Interfaces;

namespace RENLALIO.Telescope
{
    /// <summary>
    /// Guides through an ST-4 cable on the parallel port: each direction is a data pin (2 to 9)
    /// held high for the length of the pulse, written through inpout32.
    /// </summary>
    public class ST4ParallelGuider : GuiderInterface
    {
        private readonly int address;
        private readonly int pinRAP, pinRAM, pinDecP, pinDecM;
        private bool connected;
        private volatile bool guiding;
        private ePulseDir current = ePulseDir.None;

        /// <summary>The port address in hexadecimal (0x378 when empty) and the pin of each direction.</summary>
        public ST4ParallelGuider(string port, int pinRAP, int pinRAM, int pinDecP, int pinDecM)
        {
            address = string.IsNullOrEmpty(port) ? 0x378 : int.Parse(port.Replace("0x", ""), NumberStyles.HexNumber);
            this.pinRAP = pinRAP; this.pinRAM = pinRAM; this.pinDecP = pinDecP; this.pinDecM = pinDecM;
        }

        public string Description { get { return "ST-4 parallel port"; } }
        public bool IsConnected { get { return connected; } }
        public bool IsGuiding { get { return guiding; } }
        public ePulseDir CurrentPulse { get { return current; } }

        /// <summary>Sets all pins low; not connected when the port can't be written.</summary>
        public void Connect()
        {
            try
            {
                parallelPort.pOutput(address, 0);
                connected = true;
            }
            catch (Exception)
            {
                connected = false;
            }
        }

        public void Disconnect() { connected = false; }
        public void Dispose() { Disconnect(); }
        public void StartGuider() { }
        public void StopGuider() { }
        public void Move(ePulseDir direction) { }
        public void ReleaseMove() { }
        public void SetGuideRates(eMoveRate rate) { }

        private int Bit(int pin) { return 1 << (pin - 2); }

        public void PulseGuide(ePulseDir direction, int duration)
        {
            PulseGuide(direction, duration, duration);
        }

        /// <summary>East is R.A.+, West R.A.-, North Dec+ and South Dec-.</summary>
        public void PulseGuide(ePulseDir direction, int durationAR, int durationDC)
        {
            if (!connected) return;
            int ra = (direction & ePulseDir.East) != 0 ? Bit(pinRAP) : (direction & ePulseDir.West) != 0 ? Bit(pinRAM) : 0;
            int dec = (direction & ePulseDir.North) != 0 ? Bit(pinDecP) : (direction & ePulseDir.South) != 0 ? Bit(pinDecM) : 0;
            guiding = true;
            current = direction;
            new Thread(() =>
            {
                parallelPort.pOutput(address, ra | dec);
                int first = Math.Min(durationAR, durationDC);
                Thread.Sleep(ra != 0 && dec != 0 ? first : Math.Max(durationAR, durationDC));
                if (ra != 0 && dec != 0)
                {
                    parallelPort.pOutput(address, durationAR > durationDC ? ra : dec);
                    Thread.Sleep(Math.Abs(durationAR - durationDC));
                }
                parallelPort.pOutput(address, 0);
                current = ePulseDir.None;
                guiding = false;
            }) { IsBackground = true }.Start();
        }
    }
}
