/*
 * Defines interop data: a struct of sensor and camera properties whose two strings marshal as
 * inline 40-character buffers, plus a processing flags enum.
 */
using System;
using System.Runtime.InteropServices;

namespace ArtemisDLL.NET {
    public struct ArtemisPropertiesWrapper {
        public Int32 Protocol;
        public Int32 NPixelsX;
        public Int32 NPixelsY;
        public System.Single PixelMicronsX;
        public System.Single PixelMicronsY;
        public Int32 CCDFlags;
        public Int32 Cameraflags;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=40)]
        public string Description;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string Manufacturer;
    }

    [Flags()]
    public enum ArtemisProcessing
    {
        /// <summary>
        /// Error is -1, which has all bits set, so bitwise tests find every other flag inside it.
        /// </summary>
        Error = -1,
        None = 0,
        Linearise = 1,
        VBE = 2
    }
}
