// Stand-in of the native part of the iNova USB driver (the C++ CdtUsb unit object), which is a
// device driver and can't be had here: the state a unit keeps, in the memory PLX allocates for it.
namespace CommUSB
{
    public unsafe struct Cdtusb
    {
        /// <summary>The unit selected (dk) and whether it is open (dj).</summary>
        public byte Unit;
        public int Open;
        /// <summary>The byte last written to the ST-4 port (db) and its direction bits (dc).</summary>
        public byte ST4;
        public byte ST4Direction;
        /// <summary>The sensor registers written with dh.</summary>
        public fixed ushort Registers[256];
    }
}
