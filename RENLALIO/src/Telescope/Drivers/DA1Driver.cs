/*
 * Controls a DA1 goto controller over a 9600-baud 8N1 serial port through DA1GotoImp. Position is
 * kept in the driver: Sync stores it, GoTo gives the controller the stored position as source
 * together with the new target, and ReadCoordinates takes on that target once the controller stops
 * slewing. Manual moves send direction commands that run until ReleaseMove halts both axes. Guide
 * pulses run on a background thread that starts an axis, sleeps and halts it. Commands other than
 * Connect, Disconnect and Sync need a connected controller.
 */
using System;
using System.IO.Ports;
using System.Threading;
using eGo.DA1GOTOImp;
using RENLALIO.Telescope.Interfaces;

namespace RENLALIO.Telescope.Drivers
{
    /// <summary>
    /// A mount on a DA1 controller: the controller counts microsteps and knows no coordinates,
    /// so the driver keeps them from the last sync and the gotos made since.
    /// </summary>
    public class DA1Driver : TelescopeDriver
    {
        private readonly string portName;
        private SerialPort port;
        private DA1GotoImp da1;
        /// <summary>
        /// The position believed current: set by Sync, or by ReadCoordinates after a goto ends.
        /// </summary>
        private double ra, dec;
        private double targetRA, targetDec;
        /// <summary>
        /// True from a GoTo until ReadCoordinates takes on its target or a Sync replaces the
        /// position.
        /// </summary>
        private bool moved;

        public DA1Driver(string portName)
        {
            this.portName = portName;
        }

        /// <summary>The controller, for its timing settings.</summary>
        public DA1GotoImp Controller { get { return da1; } }
        public override eDriverType Driver { get { return eDriverType.da1; } }
        public override bool IsConnected { get { return port != null && port.IsOpen; } }

        /// <summary>Opens the port; connected when the controller tells its R.A. clock.</summary>
        public override void Connect()
        {
            try
            {
                port = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One);
                port.Open();
                da1 = new DA1GotoImp(ref port);
                // Speed starts at -1, and a negative value after the call closes the port, so
                // IsConnected reads false.
                int backlash = -1, gear = 0, speed = -1;
                da1.getControllerParams(true, ref backlash, ref gear, ref speed);
                if (speed < 0) Disconnect();
            }
            catch (Exception)
            {
                // Any exception while opening or querying closes the port and leaves the driver
                // disconnected.
                Disconnect();
            }
        }

        public override void Disconnect()
        {
            if (port != null && port.IsOpen) port.Close();
            port = null;
        }

        public override void GoTo(double AR, double DC)
        {
            // The source is the stored position, not a reading. For example, after Sync(5, 20) a
            // GoTo(6, 30) sends source (5, 20) and target (6, 30), and later reads return (6, 30)
            // once the slew ends.
            da1.setSource(ra, dec);
            da1.setTarget(AR, DC);
            targetRA = AR;
            targetDec = DC;
            moved = true;
            da1.gotoTarget();
        }

        public override void Sync(double AR, double DC)
        {
            ra = AR;
            dec = DC;
            // Clearing the flag stops a pending goto target from overwriting the position just
            // synced.
            moved = false;
        }

        public override void AbortSlew() { da1.halt = true; }

        /// <summary>
        /// No speed is set here, so the axes move at whatever speed SetGuideRates or Pulse set
        /// last.
        /// </summary>
        public override void Move(ePulseDir direction)
        {
            if ((direction & ePulseDir.North) != 0) da1.writeCommand((int)DIRECTION.N);
            if ((direction & ePulseDir.South) != 0) da1.writeCommand((int)DIRECTION.S);
            if ((direction & ePulseDir.East) != 0) da1.writeCommand((int)DIRECTION.E);
            if ((direction & ePulseDir.West) != 0) da1.writeCommand((int)DIRECTION.W);
        }

        public override void ReleaseMove()
        {
            da1.writeCommand((int)COMMAND.HALT_AR);
            da1.writeCommand((int)COMMAND.HALT_DEC);
        }

        /// <summary>Guide and sidereal rates are speed 1, centring and moving 2, slewing 3.</summary>
        public override void SetGuideRates(eMoveRate rate)
        {
            // For example, Move gives speed 2, Max gives 3, and Guide or Sidereal give 1.
            int speed = rate == eMoveRate.Center || rate == eMoveRate.Move ? 2 : rate == eMoveRate.Slew || rate == eMoveRate.Max ? 3 : 1;
            // The axis flag follows Pulse: true goes with the R.A. directions, false with Dec.
            da1.setSpeed(true, speed);
            da1.setSpeed(false, speed);
        }

        /// <summary>Moves each axis at speed 1 for the pulse, then stops it.</summary>
        protected override void Pulse(ePulseDir direction, int durationAR, int durationDC)
        {
            // The thread keeps the caller from blocking. The axes pulse one after another, so east
            // with north for 500 and 300 ms takes about 800 ms. East wins over west, and north
            // over south, when both are set.
            new Thread(() =>
            {
                if ((direction & (ePulseDir.East | ePulseDir.West)) != 0)
                {
                    da1.setSpeed(true, 1);
                    da1.writeCommand((int)((direction & ePulseDir.East) != 0 ? DIRECTION.E : DIRECTION.W));
                    Thread.Sleep(durationAR);
                    da1.writeCommand((int)COMMAND.HALT_AR);
                }
                if ((direction & (ePulseDir.North | ePulseDir.South)) != 0)
                {
                    da1.setSpeed(false, 1);
                    da1.writeCommand((int)((direction & ePulseDir.North) != 0 ? DIRECTION.N : DIRECTION.S));
                    Thread.Sleep(durationDC);
                    da1.writeCommand((int)COMMAND.HALT_DEC);
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>The target of the last goto once the slew is over, else where it started.</summary>
        protected override bool ReadCoordinates(ref double ra, ref double dec)
        {
            // Polled: the target replaces the stored position only on a read made after the
            // controller reports that it has stopped slewing.
            if (moved && !da1.isSlewing)
            {
                this.ra = targetRA;
                this.dec = targetDec;
                moved = false;
            }
            ra = this.ra;
            dec = this.dec;
            return true;
        }
    }
}
