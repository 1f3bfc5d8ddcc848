using System;
using System.Threading;
using CommUSB;
using INovaSDK;
using RENLALIO.Telescope.Interfaces;

namespace RENLALIO.Telescope
{
    /// <summary>
    /// Guides through the ST-4 port of an iNova camera: each pulse writes the byte of its
    /// direction to the port and DIRECTION_NONE when its time is over.
    /// </summary>
    public class INovaST4Guider : GuiderInterface
    {
        private readonly PLX camera = new PLX();
        private bool connected;
        private volatile bool guiding;
        private ePulseDir current = ePulseDir.None;

        public string Description { get { return "iNova ST-4 port"; } }
        public bool IsConnected { get { return connected; } }
        public bool IsGuiding { get { return guiding; } }
        public ePulseDir CurrentPulse { get { return current; } }

        /// <summary>Opens the first unit and its ST-4 port; not connected when there is none.</summary>
        public void Connect()
        {
            camera.SelectedCamera = 0;
            connected = camera.InitCamera((byte)ENUM_RESOLUTION.RESOLUTION_FULL);
            if (connected) camera.InitST4();
        }

        public void Disconnect()
        {
            connected = false;
            camera.Dispose();
        }

        public void Dispose() { Disconnect(); }
        public void StartGuider() { }
        public void StopGuider() { }
        public void Move(ePulseDir direction) { }
        public void ReleaseMove() { }
        public void SetGuideRates(eMoveRate rate) { }

        public void PulseGuide(ePulseDir direction, int duration)
        {
            PulseGuide(direction, duration, duration);
        }

        /// <summary>
        /// Each direction clears its bit of the port byte, so a diagonal holds both until the
        /// shorter axis ends, then the longer one alone.
        /// </summary>
        public void PulseGuide(ePulseDir direction, int durationAR, int durationDC)
        {
            if (!connected) return;
            byte ra = (direction & ePulseDir.East) != 0 ? (byte)ENUM_DIRECTION.DIRECTION_EAST : (direction & ePulseDir.West) != 0 ? (byte)ENUM_DIRECTION.DIRECTION_WEST : (byte)ENUM_DIRECTION.DIRECTION_NONE;
            byte dec = (direction & ePulseDir.North) != 0 ? (byte)ENUM_DIRECTION.DIRECTION_NORTH : (direction & ePulseDir.South) != 0 ? (byte)ENUM_DIRECTION.DIRECTION_SOUTH : (byte)ENUM_DIRECTION.DIRECTION_NONE;
            bool both = ra != (byte)ENUM_DIRECTION.DIRECTION_NONE && dec != (byte)ENUM_DIRECTION.DIRECTION_NONE;
            guiding = true;
            current = direction;
            new Thread(() =>
            {
                camera.SendST4((byte)(ra & dec));
                Thread.Sleep(both ? Math.Min(durationAR, durationDC) : ra != (byte)ENUM_DIRECTION.DIRECTION_NONE ? durationAR : durationDC);
                if (both)
                {
                    camera.SendST4(durationAR > durationDC ? ra : dec);
                    Thread.Sleep(Math.Abs(durationAR - durationDC));
                }
                camera.SendST4((byte)ENUM_DIRECTION.DIRECTION_NONE);
                current = ePulseDir.None;
                guiding = false;
            }) { IsBackground = true }.Start();
        }
    }
}
