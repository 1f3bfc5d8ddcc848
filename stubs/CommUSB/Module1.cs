// Stand-in of the native part of the iNova USB driver (the global functions of the C++ CommUSB
// assembly), which is a device driver and can't be had here. It has one unit (number 0), keeps
// the sensor registers and the ST-4 port byte written to it, and reads no frames.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace CommUSB
{
    public static unsafe class Module1
    {
        public static void* @new(uint size)
        {
            return (void*)Marshal.AllocHGlobal((int)size);
        }

        public static void* malloc(uint size)
        {
            return @new(size);
        }

        public static void delete(void* p)
        {
            if (p != null) Marshal.FreeHGlobal((IntPtr)p);
        }

        public static void Sleep(uint ms)
        {
            Thread.Sleep((int)ms);
        }

        /// <summary>Builds a unit in the memory given: none selected, closed, registers cleared.</summary>
        public static Cdtusb* dl(Cdtusb* memory)
        {
            *memory = new Cdtusb();
            return memory;
        }

        /// <summary>Selects the unit the next dj opens.</summary>
        public static void dk(Cdtusb* usb, byte index)
        {
            usb->Unit = index;
        }

        /// <summary>1 opens the selected unit (1 when it is there), 0 closes it.</summary>
        public static int dj(Cdtusb* usb, int value)
        {
            usb->Open = value == 1 && usb->Unit == 0 ? 1 : 0;
            return usb->Open;
        }

        /// <summary>Writes a sensor register; 1 when the unit is open.</summary>
        public static int dh(Cdtusb* usb, byte reg, ushort value)
        {
            if (usb->Open == 0) return 0;
            usb->Registers[reg] = value;
            return 1;
        }

        /// <summary>Writes the ST-4 port.</summary>
        public static void db(Cdtusb* usb, byte value)
        {
            usb->ST4 = value;
        }

        /// <summary>Sets the ST-4 port's direction bits.</summary>
        public static void dc(Cdtusb* usb, byte value)
        {
            usb->ST4Direction = value;
        }

        // Sensor power, video stream, data width, frame size, speed and serial rate: nothing to
        // keep, as the stand-in reads no frames.
        public static void de(Cdtusb* usb, byte baud) { }
        public static void di(Cdtusb* usb, int value) { }
        public static void dm(Cdtusb* usb) { }
        public static void dn(Cdtusb* usb) { }
        public static void dp(Cdtusb* usb, int value) { }
        public static void dr(Cdtusb* usb, uint a, uint b) { }
        public static void ds(Cdtusb* usb, int dataWidth) { }
    }
}
