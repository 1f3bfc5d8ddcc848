// Stand-in of the DirectShow helpers of the DShowNET interop library (DirectShow is a Windows
// service, not on this machine). DirectShow objects can't be made here, so CreateDsInstance
// fails as a missing COM class does.
using System;
using System.Runtime.InteropServices;

namespace DShowNET
{
    public static class DsHlp
    {
        public const int OATRUE = -1;
        public const int OAFALSE = 0;
    }

    public static class DsUtils
    {
        /// <summary>Frees the format block of a media type.</summary>
        public static void FreeAMMediaType(AMMediaType mediaType)
        {
            if (mediaType.formatPtr != IntPtr.Zero) Marshal.FreeCoTaskMem(mediaType.formatPtr);
            mediaType.formatPtr = IntPtr.Zero;
        }

        /// <summary>The capture pin's property page; there is none here.</summary>
        public static bool ShowCapPinDialog(ICaptureGraphBuilder2 bld, IBaseFilter flt, IntPtr hwnd)
        {
            return false;
        }
    }

    public static class DsBugWO
    {
        public static object CreateDsInstance(ref Guid clsid, ref Guid riid)
        {
            throw new COMException("DirectShow is not on this machine", unchecked((int)0x80040154));
        }
    }
}
