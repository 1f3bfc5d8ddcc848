// Stand-in of the DirectShow interfaces of the DShowNET interop library (DirectShow is a Windows
// service, not on this machine): the COM interfaces 002 uses, with only the methods it calls.
// Nothing implements them here: the device list is empty, so no filter graph is built.
using System;

namespace DShowNET
{
    /// <summary>
    /// Plain interfaces with only some of each DirectShow interface's methods, and IBaseFilter and
    /// IMediaSample have no members at all. They lack the ComImport, Guid and InterfaceType
    /// attributes that the DShowNET declarations carry, so no COM object could be cast to them.
    /// </summary>
    public interface IBaseFilter { }

    public interface IMediaSample { }

    public interface IGraphBuilder
    {
        int AddFilter(IBaseFilter filter, string name);
        int RemoveFilter(IBaseFilter filter);
    }

    public interface ICaptureGraphBuilder2
    {
        int SetFiltergraph(IGraphBuilder graph);
        int RenderStream(ref Guid category, ref Guid type, object source, IBaseFilter compressor, IBaseFilter renderer);
        int FindInterface(ref Guid category, ref Guid type, IBaseFilter filter, ref Guid riid, out object ppint);
    }

    public interface ISampleGrabberCB
    {
        int SampleCB(double SampleTime, IMediaSample pSample);
        int BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen);
    }

    public interface ISampleGrabber
    {
        int SetOneShot(bool oneShot);
        int SetMediaType(AMMediaType pmt);
        int GetConnectedMediaType(AMMediaType pmt);
        int SetBufferSamples(bool bufferThem);
        int SetCallback(ISampleGrabberCB pCallback, int whichMethodToCallback);
    }

    public interface IMediaControl
    {
        int Run();
        int Stop();
    }

    public interface IMediaEventEx
    {
        int SetNotifyWindow(IntPtr hwnd, int lMsg, IntPtr lInstanceData);
    }

    public interface IVideoWindow
    {
        int put_Owner(IntPtr owner);
        int put_WindowStyle(int windowStyle);
        int put_Visible(int visible);
        int SetWindowPosition(int left, int top, int width, int height);
    }

    public interface IAMStreamConfig
    {
        int GetFormat(out IntPtr pmt);
        int SetFormat(AMMediaType pmt);
    }

    public interface IAMCameraControl
    {
        int GetRange(CameraControlProperty Property, out int pMin, out int pMax, out int pSteppingDelta, out int pDefault, out CameraControlFlags pCapsFlags);
        int Set(CameraControlProperty Property, int lValue, CameraControlFlags Flags);
        int Get(CameraControlProperty Property, out int lValue, out CameraControlFlags Flags);
    }

    public interface IAMVideoProcAmp
    {
        int GetRange(VideoProcAmpProperty Property, out int pMin, out int pMax, out int pSteppingDelta, out int pDefault, out VideoProcAmpFlags pCapsFlags);
        int Set(VideoProcAmpProperty Property, int lValue, VideoProcAmpFlags Flags);
        int Get(VideoProcAmpProperty Property, out int lValue, out VideoProcAmpFlags Flags);
    }
}
