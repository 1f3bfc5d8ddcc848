/*
 * Drives a DirectShow capture device as a single-frame grabber. Connect binds the device, builds a
 * graph with a preview renderer inside a panel and an RGB24 sample grabber on the capture pin, and
 * starts it. StartExposure arms one capture. It may first set an exposure time or hold a
 * long-exposure shutter open through WebCamLX. It then registers BufferCB via the stored
 * synchronization context and polls the shared captured flag until that callback copies one frame
 * into VideoCaptureFrameEventArgs, raises ImgReadyEvent and unregisters itself. Failures are
 * recorded in Error, ErrorMessage and ErrorTrace instead of being thrown, and methods return
 * false.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Collections;
using System.Reflection;
using DShowNET;
using DShowNET.Device;

namespace DShSampler
{
    ///<summary>
    ///  Captura muestras desde una cámara Directshow
    ///</summary>
    public class SampleGrabber: ISampleGrabberCB
    {
        public delegate void OnImageReady(object sender, VideoCaptureFrameEventArgs e);

        /// <summary>
        /// Set by Connect from ImagingSource.IsTISCam; when true StartExposure sets the exposure on
        /// the filter instead of using the LX port, and ConfigDialog passes no CamControl.
        /// </summary>
        private bool isTISCam;
        /// <summary>
        /// True from a successful StartLXMode until LX mode is stopped, so consecutive long
        /// exposures reuse the open port instead of reinitialising it.
        /// </summary>
        private bool isInLXMode;
        private bool isConnected = false;
        /// <summary>
        /// Gate for the LX path: Connect and an OK from ConfigDialog set it, while opening
        /// ConfigDialog or a failed StartLXMode clears it, so a failing port is not retried on
        /// every exposure.
        /// </summary>
        private bool portok = false;
        private DateTime lastStartTime;
        private VideoProcAmpControl camProcAmp;
        private VideoCameraControl camControl;
        private LXOptions lxoptions;
        private WebCamLX LXControl;
        /// <summary>
        /// Last exposure applied; StartExposure compares against it so the filter is reprogrammed
        /// only on change, and adds it to the capture timeout.
        /// </summary>
        private double exposureTime;  // segundos
        private int failframes;
        /// <summary>
        /// When true, SetupGraph shows the capture pin dialog and SetUpStream keeps the size and
        /// rate chosen there.
        /// </summary>
        private bool initdialog;
        private string name;
        private Size size;
        private double frameRate;
        /// <summary>
        /// Window that receives WM_GRAPHNOTIFY; written by both the Handle and ParentHandle setters
        /// and read only when the graph is built.
        /// </summary>
        private IntPtr handle;

        private SendOrPostCallback exptimeDelegate;
        private SendOrPostCallback captureDelegate;
        private SendOrPostCallback invokeDelegate;
        private SendOrPostCallback resetDelegate;
        /// <summary>
        /// Captured at construction and used with Send for every grabber and filter call made from
        /// StartExposure and BufferCB, so the object must be created on a thread that has a
        /// context, such as a Windows Forms UI thread.
        /// </summary>
        private SynchronizationContext SynchCtx;

        private const int MAX_WAIME_TIME_SEC = 1;

        public Bitmap theBitmap;

        public event OnImageReady ImgReadyEvent;

        private Panel videoPanel, p;
        private DsDevice videoDevice;
        private IBaseFilter capFilter;
        private IGraphBuilder graphBuilder;
        private ICaptureGraphBuilder2 capGraph;
        private ISampleGrabber sampGrabber;
        private IMediaControl mediaCtrl;
        private IMediaEventEx mediaEvt;
        private IVideoWindow videoWin;
        private IBaseFilter baseGrabFlt;
        private VideoInfoHeader videoInfoHeader;
        private IAMStreamConfig videoStreamConfig = null;
        /// <summary>
        /// True means idle and BufferCB drops frames. StartExposure clears it to arm one capture
        /// and polls until BufferCB sets it again.
        /// </summary>
        private bool captured = true;
        /// <summary>
        /// Allocated once by the first StartExposure; BufferCB ignores frames while it is null.
        /// </summary>
        private byte[] savedArray;
        private ArrayList capDevices;

        private const int WS_CHILD = 0x40000000;	// attributes for video window
        private const int WS_CLIPCHILDREN = 0x02000000;
        private const int WS_CLIPSIBLINGS = 0x04000000;
        /// <summary>
        /// 0x8000 is WM_APP, so graph events arrive as WM_APP + 1 on the window in handle.
        /// </summary>
        private const int WM_GRAPHNOTIFY = 0x8000 + 1;   // message from graph


        internal enum PlayState: int
        {
            Init, Stopped, Paused, Running
        }

        /// <summary>
        /// The later assignment leaves 30 fps at 640x480; these values reach the driver only
        /// through SetUpStream on the next Connect.
        /// </summary>
        public SampleGrabber()
        {
            this.lxoptions = new LXOptions();
            this.LXControl = new WebCamLX();
            this.camControl = new VideoCameraControl();
            this.camProcAmp = new VideoProcAmpControl();
            this.frameRate = 5.0;
            this.exposureTime = 0;
            this.initdialog = false;
            ErrorMessage = "";
            Error = false;
            ErrorTrace = "";
            this.size = new Size(640, 480);
            this.frameRate = 30;

            SynchCtx = SynchronizationContext.Current;
            // Each callback wraps one grabber or filter operation so StartExposure and BufferCB
            // can run it on the context thread.
            captureDelegate = new SendOrPostCallback(ShootEvent);
            exptimeDelegate = new SendOrPostCallback(SetExpsureEvent);
            invokeDelegate = new SendOrPostCallback(FireEvent);
            resetDelegate = new SendOrPostCallback(Reset);
        }

        /// <summary>
        ///  The dispatcher of the buffers
        /// </summary>
        int ISampleGrabberCB.SampleCB(double SampleTime, IMediaSample pSample)
        {
            // ShootEvent registers with callback type 1, which selects BufferCB, so DirectShow
            // does not deliver frames here.
            return 0;
        }

        ///<summary>
        ///  Buffer event
        ///</summary>
        int ISampleGrabberCB.BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen)
        {
            // Called by DirectShow on its streaming thread for each frame while registered; frames
            // arriving while no capture is armed are dropped.
            if (captured || savedArray == null)
			{
				return 0;
			}
			else
            {
                // FireEvent unregisters the callback on the context thread first, so one frame is
                // taken per StartExposure; Send blocks until that is done. None of the four
                // callbacks reads the thread id argument.
                SynchCtx.Send(invokeDelegate, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
				// Setting this ends the polling loop in StartExposure, which may return before the
				// handlers below finish.
				captured = true;
				// Size comes from the format negotiated in SetupGraph, e.g. 640x480, not from
				// BufferLen.
				Size	bmp = new Size(videoInfoHeader.BmiHeader.Width, videoInfoHeader.BmiHeader.Height);
                if (ImgReadyEvent != null)
                    ImgReadyEvent.Invoke(this, new VideoCaptureFrameEventArgs(SampleTime, pBuffer, bmp, BufferLen));
												
                return 0;
			}
        }

        protected void FireEvent(Object args)
        {
            int hr = sampGrabber.SetCallback(null, 0);
        }
        protected void SetExpsureEvent(Object args)
        {
            ImagingSource.SetExposure(capFilter, exposureTime);
        }
        protected void ShootEvent(Object args)
        {
            // Type 1 makes DirectShow deliver each frame to BufferCB as a pointer and a length.
            int hr = sampGrabber.SetCallback((ISampleGrabberCB)this, 1);
        }
        protected void Reset(Object args)
        {
            // Rebuilds the whole graph for the current videoDevice and videoPanel; failure shows
            // only in Error.
            CloseInterfaces();
            StartupVideo();
        }

        /// <summary>
        /// We have to do this everytime we need to start the video.
        /// </summary>
        protected bool StartupVideo()
        {
            // Each step needs fields set by the one before: capture filter, graph interfaces,
            // connected graph, window. The first false stops with the graph not running, that step
            // having already recorded Error.
            try
            {
                //1. Create the capture device filter.
                if (!CreateCaptureDevice()) return false;

                // 2. Get DirectShow interfaces
                if (!GetInterfaces()) return false;

                // 3. Setup the graph
                if (!SetupGraph()) return false;

                // 4. Set up the video window
                if (!SetupVideoWindow()) return false;

                //6. Start the graph playback
                int hr;
                // Run may return a positive code while the graph is still starting; only negative
                // codes are failures.
                hr = mediaCtrl.Run();
                if (hr < 0) Marshal.ThrowExceptionForHR(hr);
                return true;
            }
            catch (Exception err)
            {
                this.ErrorTrace = err.StackTrace;
                this.ErrorMessage = err.Message;
                this.Error = true;
                return false;
            }
        }

        protected bool CreateCaptureDevice()
        {
            // Check that we can capture video
            if (videoDevice == null) return false;

            UCOMIMoniker	snrMoniker = videoDevice.Mon;
            object	capobj = null;

            try
            {
                // Bind Moniker to a filter object
                Guid gbf = typeof(IBaseFilter).GUID;
                snrMoniker.BindToObject(null, null, ref gbf, out capobj);
                capFilter = (IBaseFilter)capobj;
                // Cleared so the finally block does not release the object now held in capFilter;
                // it releases only when the cast failed.
                capobj = null;
                this.ErrorTrace = "";
                this.ErrorMessage = "";
                this.Error = false;
                return true;
            }
            catch (Exception err)
            {
                this.ErrorTrace = err.StackTrace;
                this.ErrorMessage = err.Message;
                this.Error = true;
                return false;
            }
            finally
            {
                if (capobj != null)
                {
                    Marshal.ReleaseComObject(capobj);
                    capobj = null;
                }
            }
        }

        protected bool GetInterfaces()
        {
            Type comType = null;
            object frameg = null;

            try
            {
                comType = Type.GetTypeFromCLSID(Clsid.FilterGraph);
                if (comType == null) throw new NotImplementedException(@"DirectShow FilterGraph not installed/registered!");
                frameg = Activator.CreateInstance(comType);
                graphBuilder = (IGraphBuilder)frameg;
                frameg = null;

                Guid clsid = Clsid.CaptureGraphBuilder2;
                Guid riid = typeof(ICaptureGraphBuilder2).GUID;
                frameg = DsBugWO.CreateDsInstance(ref clsid, ref riid);
                capGraph = (ICaptureGraphBuilder2)frameg;
                frameg = null;

                comType = Type.GetTypeFromCLSID(Clsid.SampleGrabber);
                if (comType == null) throw new NotImplementedException(@"DirectShow SampleGrabber not installed/registered!");

                frameg = Activator.CreateInstance(comType);
                sampGrabber = (ISampleGrabber)frameg;
                frameg = null;


                // These casts query the one filter graph object, so all four fields refer to the
                // same graph.
                mediaCtrl = (IMediaControl)graphBuilder;
                videoWin = (IVideoWindow)graphBuilder;
                mediaEvt = (IMediaEventEx)graphBuilder;
                // This IBaseFilter view of the grabber is what gets added to the graph and later
                // removed by CloseInterfaces.
                baseGrabFlt = (IBaseFilter)sampGrabber;
                return true;
            }
            catch (Exception er)
            {
                this.ErrorTrace = er.StackTrace;
                this.ErrorMessage = er.Message;
                this.Error = true;
                return false;
            }
            finally
            {
                if (frameg != null)
                {
                    Marshal.ReleaseComObject(frameg);
                    frameg = null;
                }
            }
        }

        protected bool SetupGraph()
        {
            int hr;
            try
            {
                // Set the graph
                hr = capGraph.SetFiltergraph(graphBuilder);
                // Negative HRESULTs become exceptions collected by the catch below, so SetupGraph
                // reports errors through Error and its return value.
                if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                // Add the device filter
                hr = graphBuilder.AddFilter(capFilter, "Ds.NET Video Capture Device");

                if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                if (initdialog)
                    DsUtils.ShowCapPinDialog(capGraph, capFilter, IntPtr.Zero);

                // Runs before any RenderStream call, so size and rate are set on the capture pin
                // before it is connected; with no IAMStreamConfig found it throws, which lands in
                // the catch below.
                SetUpStream();

                camControl.Initialize(capFilter);
                camProcAmp.Initialize(capFilter);

                // Add Sample Grabber filter and set the media type to RGB24
                AMMediaType media = new AMMediaType();
                media.majorType = DShowNET.MediaType.Video;
                // Only the subtype is fixed, so the graph may insert converters; frames reaching
                // BufferCB are 24-bit RGB, 3 bytes a pixel, as GetBitmap expects.
                media.subType = DShowNET.MediaSubType.RGB24;
                media.formatType = DShowNET.FormatType.VideoInfo;
                hr = sampGrabber.SetMediaType(media);
                if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                hr = graphBuilder.AddFilter(baseGrabFlt, "Ds.NET Grabber");
                if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                Guid cat = PinCategory.Preview;
                Guid med = DShowNET.MediaType.Video;
                // The preview pin goes to a default renderer, which becomes the video window that
                // SetupVideoWindow places in the panel.
                hr = capGraph.RenderStream(ref cat, ref med, capFilter, null, null);
                if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                cat = PinCategory.Capture;
                med = DShowNET.MediaType.Video;
                // The capture pin is connected with the grabber as sink, so captured frames pass
                // through it.
                hr = capGraph.RenderStream(ref cat, ref med, capFilter, null, baseGrabFlt);
                if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                media = new AMMediaType();

                // Reads the format actually agreed on connection, which can differ from the size
                // requested in SetUpStream.
                hr = sampGrabber.GetConnectedMediaType(media);
                if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                if ((media.formatType != FormatType.VideoInfo) || (media.formatPtr == IntPtr.Zero))
                    throw new NotSupportedException("Unknown Grabber Media Format");

                // Kept in videoInfoHeader, whose width, height and ImageSize BufferCB and
                // StartExposure use; the native block is then freed.
                videoInfoHeader = (VideoInfoHeader)Marshal.PtrToStructure(media.formatPtr, typeof(VideoInfoHeader));
                Marshal.FreeCoTaskMem(media.formatPtr);
                media.formatPtr = IntPtr.Zero;

                // No internal buffering, continuous mode and no callback: frames flow but are
                // dropped until ShootEvent registers BufferCB. Each call runs only if the previous
                // one returned 0, and only a negative code throws.
                hr = sampGrabber.SetBufferSamples(false);
                if (hr == 0) hr = sampGrabber.SetOneShot(false);
                if (hr == 0) hr = sampGrabber.SetCallback(null, 0);

                if (hr < 0) Marshal.ThrowExceptionForHR(hr);
                return true;
            }
            catch (Exception ex)
            {
                this.ErrorTrace = ex.StackTrace;
                this.ErrorMessage = ex.Message;
                this.Error = true;
                return false;
            }
        }

        protected bool SetUpStream()
        {
            object o;
            Guid cat = PinCategory.Capture;
            Guid type = DShowNET.MediaType.Interleaved;
            Guid iid = typeof(IAMStreamConfig).GUID;
            // Looks for IAMStreamConfig on the capture pin, first for an interleaved stream and
            // then for plain video; if both fail o is null.
            int hr = capGraph.FindInterface(ref cat, ref type, capFilter, ref iid, out o);
            if (hr != 0)
            {
                type = DShowNET.MediaType.Video;
                hr = capGraph.FindInterface(ref cat, ref type, capFilter, ref iid, out o);
                if (hr != 0)
                    o = null;
            }
            videoStreamConfig = o as IAMStreamConfig;
            if (! initdialog)
            {
                // If the getter fails it returns null and this unboxing throws
                // NullReferenceException, which SetupGraph catches.
                BitmapInfoHeader currentHeaderInfo = (BitmapInfoHeader)getStreamConfigSetting(videoStreamConfig, "BmiHeader");
                currentHeaderInfo.Width = size.Width;
                currentHeaderInfo.Height = size.Height;
                setStreamConfigSetting(videoStreamConfig, "BmiHeader", currentHeaderInfo);
                // AvgTimePerFrame is in 100 ns units: 30 fps gives 10,000,000 / 30 = 333333.
                long avgtimeperframe = (long) (10000000.0 / frameRate);
                setStreamConfigSetting(videoStreamConfig, "AvgTimePerFrame", avgtimeperframe);
            }
            return true;
        }

        /// <summary>
        /// Reads one field of the pin's current format block by name, picking WaveFormatEx,
        /// VideoInfoHeader or VideoInfoHeader2 from formatType; on any error it records Error and
        /// returns null.
        /// </summary>
        protected object getStreamConfigSetting(IAMStreamConfig streamConfig, string fieldName)
        {
            if (streamConfig == null) throw new NotSupportedException();
            object returnValue = null;

            IntPtr pmt = IntPtr.Zero;
            AMMediaType mediaType = new AMMediaType();

            try
            {
                int hr = streamConfig.GetFormat(out pmt);
                if(hr != 0)
                    Marshal.ThrowExceptionForHR(hr);

                // The native AM_MEDIA_TYPE is copied into mediaType, whose formatPtr still points
                // at the native format block read next.
                Marshal.PtrToStructure(pmt, mediaType);

                object formatStruct;
                if (mediaType.formatType == DShowNET.FormatType.WaveEx)
                    formatStruct = new WaveFormatEx();
                else if (mediaType.formatType == DShowNET.FormatType.VideoInfo)
                    formatStruct = new VideoInfoHeader();
                else if (mediaType.formatType == DShowNET.FormatType.VideoInfo2)
                    formatStruct = new VideoInfoHeader2();
                else
                    throw new NotSupportedException("This device does not support a recognized format block.");

                System.Runtime.InteropServices.Marshal.PtrToStructure(mediaType.formatPtr, formatStruct);

                System.Type structType = formatStruct.GetType();
                FieldInfo fieldInfo = structType.GetField(fieldName);
                if (fieldInfo == null)
                    throw new NotSupportedException("Unable to find the member '" + fieldName + "' in the format block.");

                returnValue = fieldInfo.GetValue(formatStruct);
            }
            catch (Exception err)
            {
                this.ErrorTrace = err.StackTrace;
                this.ErrorMessage = err.Message;
                this.Error = true;
            }
            finally
            {
                // Frees the format block, then the AM_MEDIA_TYPE that GetFormat allocated.
                DsUtils.FreeAMMediaType(mediaType);
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pmt);
            }

            return returnValue;
        }

        /// <summary>
        /// Same lookup as getStreamConfigSetting, then writes newValue into the field and sends the
        /// format back with SetFormat. It always returns null; failures show only in Error.
        /// </summary>
        protected object setStreamConfigSetting(IAMStreamConfig streamConfig, string fieldName, object newValue)
        {
            if (streamConfig == null) throw new NotSupportedException();
            object returnValue = null;
            IntPtr pmt = IntPtr.Zero;
            AMMediaType mediaType = new AMMediaType();

            try
            {
                int hr = streamConfig.GetFormat(out pmt);
                if (hr != 0)
                    Marshal.ThrowExceptionForHR(hr);

                Marshal.PtrToStructure(pmt, mediaType);

                object formatStruct;
                if (mediaType.formatType == FormatType.WaveEx)
                    formatStruct = new WaveFormatEx();
                else if (mediaType.formatType == FormatType.VideoInfo)
                    formatStruct = new VideoInfoHeader();
                else if (mediaType.formatType == FormatType.VideoInfo2)
                    formatStruct = new VideoInfoHeader2();
                else
                    throw new NotSupportedException("This device does not support a recognized format block.");

                Marshal.PtrToStructure(mediaType.formatPtr, formatStruct);

                System.Type structType = formatStruct.GetType();
                FieldInfo fieldInfo = structType.GetField(fieldName);
                if (fieldInfo == null)
                    throw new NotSupportedException("Unable to find the member '" + fieldName + "' in the format block.");

                // formatStruct is a boxed copy, so SetValue changes the box, and StructureToPtr
                // writes it over the native block before SetFormat.
                fieldInfo.SetValue(formatStruct, newValue);
                Marshal.StructureToPtr(formatStruct, mediaType.formatPtr, false);

                // Now that the format block has been updated with the desired change, save the format information in to the stream.
                hr = streamConfig.SetFormat(mediaType);
                if (hr != 0)
                    Marshal.ThrowExceptionForHR(hr);
            }
            catch (Exception err)
            {
                this.ErrorTrace = err.StackTrace;
                this.ErrorMessage = err.Message;
                this.Error = true;
            }
            finally
            {
                DsUtils.FreeAMMediaType(mediaType);
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pmt);
            }

            return returnValue;

        }

        /// <summary>
        /// Makes the renderer's window a child of videoPanel filling its client area, shows it,
        /// then routes graph events to handle.
        /// </summary>
        protected bool SetupVideoWindow()
        {
            try
            {
                int hr;

                // Set the video window to be a child of the main window
                hr = videoWin.put_Owner(videoPanel.Handle);
                if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                // Set video window style
                hr = videoWin.put_WindowStyle(WS_CHILD | WS_CLIPCHILDREN);
                if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                ResizeVideoWindow();
                // Make the video window visible, now that it is properly positioned
                hr = videoWin.put_Visible(DsHlp.OATRUE);
                if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                // handle comes from the Handle or ParentHandle setter, so it must be set before
                // Connect to take effect.
                IntPtr hWnd = handle;

                hr = mediaEvt.SetNotifyWindow(hWnd, WM_GRAPHNOTIFY, IntPtr.Zero);
                if (hr < 0) Marshal.ThrowExceptionForHR(hr);
                return true;
            }
            catch (Exception err)
            {
                this.ErrorTrace = err.StackTrace;
                this.ErrorMessage = err.Message;
                this.Error = true;
                return false;
            }
        }

        /// <summary>
        /// Teardown in dependency order: callbacks and graph stopped, window detached, filters
        /// removed and released, graph released last. Each field is nulled so a later StartupVideo
        /// starts fresh.
        /// </summary>
        protected void CloseInterfaces()
        {
            // Stop preview
            try
            {
                int hr = sampGrabber.SetCallback(null, 0);
                // Pumps pending window messages after the callback is cleared and before the graph
                // stops.
                Application.DoEvents();

                if (mediaCtrl != null)
                {
                    // Stop the graph
                    hr = mediaCtrl.Stop();
                    mediaCtrl = null;
                }

                if (mediaEvt != null)
                {
                    hr = mediaEvt.SetNotifyWindow(IntPtr.Zero, WM_GRAPHNOTIFY, IntPtr.Zero);
                    mediaEvt = null;
                }

                if (videoWin != null)
                {
                    // Relinquish ownership (IMPORTANT!)
                    hr = videoWin.put_Visible(DsHlp.OAFALSE);
                    // Ownership is cleared after hiding so the renderer window no longer belongs
                    // to the panel once the graph is released.
                    hr = videoWin.put_Owner(IntPtr.Zero);
                    videoWin = null;
                }

                if (baseGrabFlt != null)
                {
                    // RemoveFilter needs graphBuilder, which is released only after both filters
                    // are removed.
                    graphBuilder.RemoveFilter(baseGrabFlt);
                    Marshal.ReleaseComObject(baseGrabFlt);
                    baseGrabFlt = null;
                }

                if (sampGrabber != null)
                    Marshal.ReleaseComObject(sampGrabber);
                sampGrabber = null;

                if (capGraph != null)
                    Marshal.ReleaseComObject(capGraph);
                capGraph = null;

                if (capFilter != null)
                {
                    graphBuilder.RemoveFilter(capFilter);
                    Marshal.ReleaseComObject(capFilter);
                    capFilter = null;
                }

                if (graphBuilder != null)
                    Marshal.ReleaseComObject(graphBuilder);
                graphBuilder = null;

                if (capDevices != null)
                {
                    foreach (DsDevice dev in capDevices)
                    {
                        dev.Dispose();
                    }
                    capDevices = null;
                }
            }
            catch (Exception err)
            {
                this.ErrorTrace = err.StackTrace;
                this.ErrorMessage = err.Message;
                this.Error = true;
            }
        }

        protected void ResizeVideoWindow()
        {
            // Resize the video preview window to match owner window size
            if (videoWin != null)
            {
                // Uses the panel's current client area, so it must be called again after the panel
                // is resized.
                Rectangle rc = videoPanel.ClientRectangle;
                videoWin.SetWindowPosition(0, 0, rc.Right, rc.Bottom);
            }
        }

        public ArrayList Devices
        {
            get
            {
                return capDevices;
            }
        }

        public int FailFrames
        {
            get 
            {
                return failframes;
            }
        }

        /*** Interfaz pública ***/
        public bool IsConnected
        {
            get { return isConnected; }
        }

        public IntPtr Handle
        {
            // Same field as ParentHandle.
            set { handle = value; }
        }

        public double FrameRate
        {
            // Applied by SetUpStream on the next Connect; the running graph keeps its rate.
            set { frameRate = value; }
        }

        public bool ShowInitConfig
        {
            set { initdialog = value; }
        }

        public IntPtr ParentHandle {
            set { handle = value; }
        }

        public DateTime LastStartTime
        {
            get { return lastStartTime; }
        }

        public LXOptions LXOptions
        {
            get { return lxoptions; }
            set { lxoptions = value; }
        }

        public bool Error { get; set; }
        public string ErrorMessage { get; set; }
        public string ErrorTrace { get; set; }

        /// <summary>
        /// Builds and starts the graph for a device, replacing any current connection; a null
        /// device returns false without touching Error.
        /// </summary>
        public bool Connect(DsDevice videoDevice, Panel PreviewControl)
        {
            if (videoDevice == null)
                return false;

            try
            {
                if (isConnected)
                    Disconnect();

                // Sets up the preview window
                if (PreviewControl == null)
                {
                    // With no preview control a private panel is created once and reused across
                    // connects.
                    if (p == null)
                        p = new Panel();
                    this.videoPanel = p;
                }
                else
                    this.videoPanel = PreviewControl;

                this.videoDevice = videoDevice;

                // Start up the video graph
                if (!StartupVideo()) 
                    return false;
                // Controls are reset only after StartupVideo has bound them to the new capture
                // filter.
                camControl.Reset();
                camProcAmp.Reset();
                this.isTISCam = ImagingSource.IsTISCam(capFilter);
				// Allows StartExposure to try the LX port again after a reconnect.
				this.portok = true;
                this.name = videoDevice.Name;
                this.failframes = 0;
                this.lxoptions.SetFileName(this.name);
                this.isConnected = true;
            }
            catch (Exception err)
            {
                this.ErrorTrace = err.StackTrace;
                this.ErrorMessage = err.Message;
                this.Error = true;
                return false;
            }
            return true;
        }

        public void Disconnect()
        {
            // The flag is cleared first, and the LX port is shut before the graph is released.
            isConnected = false;
            // Disconnect inpout32
            StopLXMode();
            // Close interfaces
            CloseInterfaces();
        }

        // Exposure en segundos 
        public bool StartExposure(double exposureTime)
        {
            // Not connected returns false. Otherwise the caller is blocked through the exposure
            // and until a frame arrives or the timeout passes, and the result tells whether one
            // arrived.
            if (sampGrabber == null) return false;

            if (savedArray == null)
            {
                int size = videoInfoHeader.BmiHeader.ImageSize;
                // ImageSize must be 1000 to 16,000,000 bytes; 640x480 RGB24 gives 921600, so the
                // array holds 921600 + 64000 = 985600 bytes.
                if ((size < 1000) || (size > 16000000)) return false;
                savedArray = new byte[size + 64000];
            }

            // Arms BufferCB; frames still arrive only after ShootEvent registers the callback
            // below.
            captured = false;
            // Start time for LastStartTime; the LX path overwrites it just before opening the
            // shutter.
            this.lastStartTime = DateTime.Now;

            if (isTISCam)
            {
                // Si es una cámara de The Imaging Source ajustamos el 
                // tiempo de expo
                if (this.exposureTime != exposureTime)  // Only if changed, it is a high overload
                {
                    this.exposureTime = exposureTime;
                    SynchCtx.Send(exptimeDelegate, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                }
            }
            else
            {
                // LX is used only with SCModCam set: above 0.1 s the shutter is driven through the
                // port, while short exposures or a failed port leave LX mode.
                if (lxoptions.SCModCam)
                {
                    if (exposureTime > 0.1 && portok)
                    {
                        // The first long exposure opens the port; if that fails portok stays false
                        // and later exposures skip LX until Connect or an OK from ConfigDialog.
                        if (!isInLXMode)
                            portok = StartLXMode();

                        isInLXMode = portok;
                        if (portok)
                        {
                            LXControl.startLxExposure();
                            lastStartTime = DateTime.Now;
                            // The shutter is held open by sleeping the calling thread: 2.5 s gives
                            // 2500 ms, then LXPostLXTime ms after it closes.
                            System.Threading.Thread.Sleep((int) (exposureTime * 1000.0));
                            LXControl.stopLxExposure();
                            System.Threading.Thread.Sleep(lxoptions.LXPostLXTime);
                        }
                    }
                    if (exposureTime <= 0.1 || !portok)
                    {
                        if (isInLXMode)
                            StopLXMode();
                        isInLXMode = false;
                    }
                }
                // Stored for the timeout below even when the filter itself is not told.
                this.exposureTime = exposureTime;
            }

            // Registers BufferCB on the context thread; frames are delivered only from this point.
            SynchCtx.Send(captureDelegate, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            DateTime start = DateTime.Now;
            // timeout after 1 seconds + exp time
            while (!captured && DateTime.Now.Subtract(start).TotalSeconds < 1.0 + this.exposureTime)
            {
                // Polls every 5 ms for up to 1 s plus the exposure: 2.5 s gives a 3.5 s wait. On
                // the LX path the exposure has already passed before this wait begins.
                System.Threading.Thread.Sleep(5);
            }

            if (!captured)
            {
                // The callback stays registered and captured stays false, so a frame that arrives
                // late still raises ImgReadyEvent.
                failframes++;
            }

            return captured;
        }

        // config dialog

        [HandleProcessCorruptedStateExceptions]
        public System.Windows.Forms.DialogResult ConfigDialog()
        {
            // LX mode is ended and the port closed before the dialog edits lxoptions; with portok
            // false, a cancelled dialog leaves LX exposures off until the next Connect.
            System.Windows.Forms.DialogResult dlgRes = System.Windows.Forms.DialogResult.Cancel;

            if (isInLXMode)
                StopLXMode();
            isInLXMode = false;
            portok = false;

            try
            {
                dlgDXCam dlgCamProps = new dlgDXCam();
                dlgCamProps.Text = name + " configuration dialog";
                dlgCamProps.SCPageEnabled = !isTISCam;
                dlgCamProps.CamProcAmp = this.camProcAmp;
                if (!isTISCam)
                    dlgCamProps.CamControl = this.camControl;
                dlgCamProps.lxOptions = this.lxoptions;
                dlgCamProps.BuidPropos();
                System.Windows.Forms.DialogResult res = dlgCamProps.ShowDialog();
                if (res == System.Windows.Forms.DialogResult.OK)
                {
                    // The port has been modified
                    portok = true;
                    // An OK re-enables LX, and with isInLXMode false the next long exposure
                    // reopens the port, which may have changed.
                    isInLXMode = false;
                    dlgRes = System.Windows.Forms.DialogResult.OK;
                }
                dlgCamProps.Dispose();
            }
            catch (AccessViolationException err)
            {
                // HandleProcessCorruptedStateExceptions lets this catch receive access violations
                // from inside the dialog; they are recorded like other errors and give Cancel.
                this.ErrorTrace = err.StackTrace;
                this.ErrorMessage = err.Message;
                this.Error = true;
                dlgRes = System.Windows.Forms.DialogResult.Cancel;
            }
            catch (Exception err)
            {
                this.ErrorTrace = err.StackTrace;
                this.ErrorMessage = err.Message;
                this.Error = true;
                dlgRes = System.Windows.Forms.DialogResult.Cancel;
            }

            return dlgRes;

        }

        // LX Mode handling

        private bool StartLXMode()
        {
            // Opens the port, hands over the options, initialises LX mode and opens the shutter,
            // in that order; false means nothing after OpenPort ran.
            if (LXControl.OpenPort(lxoptions.LXLpSPort))
            {
                LXControl.lxOptions = lxoptions;
                LXControl.initLxMode();
                LXControl.startLxExposure();
                return true;
            }
            return false;
        }


        private void StopLXMode()
        {
            try
            {
                // Each step has its own empty catch so ClosePort still runs if endLxMode throws;
                // errors here are not recorded.
                LXControl.endLxMode();

            }
            catch { }

            try
            {
                LXControl.ClosePort();
            }
            catch { }

        }

        public void startLxExposure()
        {
            // For callers that time the exposure themselves; updates LastStartTime.
            LXControl.startLxExposure();
            lastStartTime = DateTime.Now;
        }

        public bool stopLxExposure()
        {
            // Always returns true, whatever LXControl.stopLxExposure returns; the sleep waits
            // LXPostLXTime ms after the shutter closes.
            bool outcome = true;
            bool b = LXControl.stopLxExposure();
            System.Threading.Thread.Sleep(lxoptions.LXPostLXTime);

            return outcome;
        }



    }


    ///<summary>
    ///  Action arguments when an image is captured by directshow
    ///</summary>
    public class VideoCaptureFrameEventArgs : EventArgs
	{
		private double SampleTimeRep;
		private byte []BytesRep;
		private Size ResolutionRep;

		public VideoCaptureFrameEventArgs(double SampleTime, IntPtr pBuffer, Size resolution, int BufferLen)
		{
			// The bytes are copied because pBuffer belongs to DirectShow, so the args stay valid
			// after BufferCB returns.
			BytesRep = new Byte[BufferLen];
			Marshal.Copy(pBuffer, BytesRep, 0, BufferLen);
			SampleTimeRep = SampleTime;
			ResolutionRep = resolution;
		}

		public byte[] get_Bytes()
		{
			return BytesRep;
		}
		public Size get_Resolution()
		{
			return ResolutionRep;
		}
		public double get_SampleTime()
		{
			return SampleTimeRep;
		}
        
        public Bitmap GetBitmap()
        {
            int npw = ResolutionRep.Width;
            int nph = ResolutionRep.Height;
            // Source rows are taken as width * 3 bytes with no padding: 640 pixels give 1920 bytes
            // a row.
            int npl = npw * 3;

            // RGB24 frames are stored bottom-up, so the last row of the frame is the first of the
            // bitmap. The rows are copied, so the bitmap owns its pixels (a bitmap laid over the
            // array would outlive its pinning, and Mono reads such 24-bit data 4 bytes a pixel).
            System.Drawing.Bitmap bmp = new Bitmap(npw, nph, PixelFormat.Format24bppRgb);
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, npw, nph), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            for (int y = 0; y < nph; y++)
                Marshal.Copy(BytesRep, (nph - 1 - y) * npl, data.Scan0 + y * data.Stride, npl);
            bmp.UnlockBits(data);
            return bmp;
        }
    }
}
