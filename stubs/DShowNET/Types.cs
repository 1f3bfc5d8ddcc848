// Stand-in of the DirectShow types of the DShowNET interop library (DirectShow is a Windows
// service, not on this machine): the media type and format blocks, the DirectShow identifiers
// (the public values of the Windows SDK) and the property enumerations 002 uses.
using System;
using System.Runtime.InteropServices;

namespace DShowNET
{
    /// <summary>
    /// AMMediaType keeps four of the nine fields of the DirectShow media type, so its sequential
    /// layout does not match the native structure that the DShowNET class mirrors. BitmapInfoHeader
    /// and VideoInfoHeader likewise hold only some native fields, so none can be marshalled to or
    /// from a real DirectShow block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class AMMediaType
    {
        public Guid majorType;
        public Guid subType;
        public Guid formatType;
        public IntPtr formatPtr;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct BitmapInfoHeader
    {
        public int Width;
        public int Height;
        public int ImageSize;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class VideoInfoHeader
    {
        public long AvgTimePerFrame;
        public BitmapInfoHeader BmiHeader;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class VideoInfoHeader2 { }

    [StructLayout(LayoutKind.Sequential)]
    public class WaveFormatEx { }

    public static class Clsid
    {
        public static readonly Guid FilterGraph = new Guid("e436ebb3-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid CaptureGraphBuilder2 = new Guid("bf87b6e1-8c27-11d0-b3f0-00aa003761c5");
        public static readonly Guid SampleGrabber = new Guid("c1f400a0-3f08-11d3-9f0b-006008039e37");
    }

    public static class MediaType
    {
        public static readonly Guid Video = new Guid("73646976-0000-0010-8000-00aa00389b71");
        public static readonly Guid Interleaved = new Guid("73766169-0000-0010-8000-00aa00389b71");
    }

    public static class MediaSubType
    {
        public static readonly Guid RGB24 = new Guid("e436eb7d-524f-11ce-9f53-0020af0ba770");
    }

    public static class FormatType
    {
        public static readonly Guid VideoInfo = new Guid("05589f80-c356-11ce-bf01-00aa0055595a");
        public static readonly Guid VideoInfo2 = new Guid("f72a76a0-eb0a-11d0-ace4-0000c0cc16ba");
        public static readonly Guid WaveEx = new Guid("05589f81-c356-11ce-bf01-00aa0055595a");
    }

    public static class PinCategory
    {
        public static readonly Guid Capture = new Guid("fb6c4281-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid Preview = new Guid("fb6c4282-0353-11d1-905f-0000c0cc16ba");
    }

    public enum CameraControlProperty { Pan, Tilt, Roll, Zoom, Exposure, Iris, Focus }

    [Flags]
    public enum CameraControlFlags { None = 0, Auto = 1, Manual = 2 }

    public enum VideoProcAmpProperty { Brightness, Contrast, Hue, Saturation, Sharpness, Gamma, ColorEnable, WhiteBalance, BackLight_Compensation, Gain }

    [Flags]
    public enum VideoProcAmpFlags { None = 0, Auto = 1, Manual = 2 }
}
