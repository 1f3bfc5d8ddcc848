using System.IO;
using System.Threading;
using RENLALIO.Imaging;

namespace RENLALIO.Camera.Drivers
{
    /// <summary>
    /// The "From disk" camera: every exposure hands out the image file last opened.
    /// </summary>
    public class FromDisk : CameraDriver
    {
        private FloatImage loaded;

        public FromDisk() : base("From disk") { }

        /// <summary>Opens an image file (FITS, BMP, JPEG, PNG, TIFF); false when it can't be read.</summary>
        public bool Open(string path)
        {
            FloatImage image = File.Exists(path) ? ImageIO.Open(path) : null;
            if (image == null)
            {
                lastError = "Can't read " + path;
                return false;
            }
            loaded = image;
            return true;
        }

        protected override FloatImage Capture(double duration, bool light)
        {
            Thread.Sleep(10);
            return loaded == null ? null : Crop((FloatImage)loaded.Clone());
        }
    }
}
