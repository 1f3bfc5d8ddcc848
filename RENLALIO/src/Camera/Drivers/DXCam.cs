using System.Drawing;
using System.Threading;
using DShowNET.Device;
using DShSampler;
using RENLALIO.Imaging;

namespace RENLALIO.Camera.Drivers
{
    /// <summary>
    /// A DirectShow camera (webcam or video camera): every exposure is the next frame the
    /// sampler grabs, held for the exposure time when the long-exposure mod drives the camera.
    /// </summary>
    public class DXCam : CameraDriver
    {
        private readonly DsDevice device;
        private readonly SampleGrabber grabber = new SampleGrabber();
        private readonly ManualResetEventSlim frameReady = new ManualResetEventSlim();
        private FloatImage frame;

        public DXCam(DsDevice device) : base(device.Name)
        {
            this.device = device;
            grabber.ImgReadyEvent += (sender, e) =>
            {
                FloatImage image = new FloatImage();
                using (Bitmap bmp = e.GetBitmap()) image.FromBitmap(bmp);
                frame = image;
                frameReady.Set();
            };
        }

        public override void Connect()
        {
            if (grabber.Connect(device, null)) base.Connect();
            else lastError = grabber.ErrorMessage;
        }

        public override void Disconnect()
        {
            base.Disconnect();
            if (grabber.IsConnected) grabber.Disconnect();
        }

        /// <summary>The settings of the camera and of its long-exposure mod.</summary>
        public override bool SetupDialog()
        {
            return grabber.ConfigDialog() == System.Windows.Forms.DialogResult.OK;
        }

        protected override FloatImage Capture(double duration, bool light)
        {
            frameReady.Reset();
            if (!grabber.StartExposure(duration / 1000.0) || !frameReady.Wait(1000))
            {
                lastError = grabber.ErrorMessage;
                return null;
            }
            return Crop(frame);
        }
    }
}
