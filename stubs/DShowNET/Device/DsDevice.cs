// Stand-in of the DirectShow device list of the DShowNET interop library. DirectShow is a
// Windows service: this machine has no DirectShow video input devices, so the list is empty.
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace DShowNET.Device
{
    public class DsDevice : IDisposable
    {
        /// <summary>The video input devices DirectShow reports (none here).</summary>
        public static ArrayList VideoInputDevices
        {
            get { return new ArrayList(); }
        }

        public string Name { get; private set; }
        public UCOMIMoniker Mon { get; private set; }

        public void Dispose()
        {
            if (Mon != null) Marshal.ReleaseComObject(Mon);
            Mon = null;
        }
    }
}
