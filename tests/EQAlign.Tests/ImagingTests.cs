/*
 * Tests the imaging layer: FITS and bitmap files written and read back, a DirectShow frame buffer
 * turned into an upright bitmap, and pixel processes applied in place to their images. Ramp builds
 * the shared input, and each test compares the results with values worked out from that input or
 * from a copy taken before processing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using RENLALIO.Imaging;
using RENLALIO.Imaging.MathProcess;
using RENLALIO.Imaging.Process;
using Xunit;

namespace EQAlign.Tests
{
    public class ImagingTests
    {
        static string TempFile(string ext) => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ext);

        static FloatImage Ramp(int w, int h, int planes)
        {
            var img = new FloatImage(w, h, planes);
            // i % 97 over 96 runs from 0 to exactly 1; 97 does not divide the widths used, so rows
            // are not copies of one another.
            for (int i = 0; i < img.Count; i++) img.Data[i] = (i % 97) / 96f;
            return img;
        }

        [Fact]
        public void FitsKeepsPixelsAndHeader()
        {
            string path = TempFile(".fits");
            var img = Ramp(40, 30, 1);
            ImageIO.Save(path, img);
            var back = ImageIO.Open(path);
            Assert.Equal(40, back.Width);
            Assert.Equal(30, back.Height);
            for (int i = 0; i < img.Count; i++) Assert.Equal(img.Data[i], back.Data[i], 1e-4);

            // The same path is overwritten through ImageFIT, whose header must keep exposure,
            // coordinates, pixel size and focal length.
            var fit = new ImageFIT { image = img, Exposure = 2.5, RightAscention = 5.5, Declination = -20.25, PixelSizeX = 5.6, PixelSizeY = 5.6, FocalLenght = 600 };
            Assert.True(fit.Save(path));
            var read = new ImageFIT();
            Assert.True(read.Open(path));
            Assert.Equal(2.5, read.Exposure);
            Assert.Equal(5.5, read.RightAscention, 3);
            Assert.Equal(-20.25, read.Declination, 3);
            Assert.Equal(5.6, read.PixelSizeX, 3);
            Assert.Equal(600, read.FocalLenght);

            // A 32-bit integer file (big-endian, as FITS stores all data) of 2 by 2 pixels of
            // 2^30, which is a quarter of the 32-bit range; saved again it stays a quarter.
            string header = "";
            // FITS header cards are 80 characters each and the header fills a 2880-byte block, so
            // the pixel data begin at byte 2880.
            foreach (string card in new[] { "SIMPLE  =                    T", "BITPIX  =                   32", "NAXIS   =                    2", "NAXIS1  =                    2", "NAXIS2  =                    2", "END" })
                header += card.PadRight(80);
            var bytes = new byte[2880 * 2];
            System.Text.Encoding.ASCII.GetBytes(header).CopyTo(bytes, 0);
            // Only the top byte of each big-endian value is set to 0x40, which makes 0x40000000 =
            // 2^30.
            for (int i = 0; i < 4; i++) bytes[2880 + i * 4] = 0x40;
            File.WriteAllBytes(path, bytes);
            var int32 = new ImageFIT();
            Assert.True(int32.Open(path));
            Assert.Equal(new[] { 0.25f, 0.25f, 0.25f, 0.25f }, int32.image.Data);
            // Saved and then reopened into a different object, the pixel must still read 0.25.
            Assert.True(int32.Save(path));
            Assert.True(read.Open(path));
            Assert.Equal(0.25f, read.image.Data[3], 4);
            File.Delete(path);
        }

        [Fact]
        public void BitmapFilesOpenAndSave()
        {
            // A 32-bit PNG (alpha channel) holds 4 bytes a pixel.
            string png = TempFile(".png");
            using (var bmp = new Bitmap(8, 4, PixelFormat.Format32bppArgb))
            {
                for (int x = 0; x < 8; x++)
                    for (int y = 0; y < 4; y++) bmp.SetPixel(x, y, Color.FromArgb(255, x * 30, y * 60, 200));
                bmp.Save(png, ImageFormat.Png);
            }
            var img = ImageIO.Open(png);
            // The alpha channel is dropped on loading, leaving three colour planes.
            Assert.Equal(3, img.ColorPlanes);
            // Blue, green, red planes; row 3, column 7.
            int at = 3 * img.Stride + 7 * 3;
            // Bytes come in scaled to 0–1, so blue 200 reads as 200/255.
            Assert.Equal(200 / 255f, img.Data[at], 3);
            Assert.Equal(180 / 255f, img.Data[at + 1], 3);
            Assert.Equal(210 / 255f, img.Data[at + 2], 3);

            string bmpFile = TempFile(".bmp");
            ImageIO.Save(bmpFile, img);
            var back = ImageIO.Open(bmpFile);
            // A 24-bit BMP keeps the three planes exactly.
            Assert.Equal(img.Data, back.Data);
            // A save into a folder that does not exist is not taken as written.
            Assert.ThrowsAny<Exception>(() => ImageIO.Save(Path.Combine(TempFile(""), "x.png"), img));
            File.Delete(png);
            File.Delete(bmpFile);
        }

        [Fact]
        public void DirectShowFrameBecomesAnUprightBitmap()
        {
            // An RGB24 frame of 4 x 2 pixels as DirectShow delivers it: bottom row first, blue,
            // green, red.
            byte[] buffer = new byte[4 * 2 * 3];
            // Byte i holds 10i: the bottom row is bytes 0–11 and the top row bytes 12–23.
            for (int i = 0; i < buffer.Length; i++) buffer[i] = (byte)(i * 10);
            var pinned = System.Runtime.InteropServices.GCHandle.Alloc(buffer, System.Runtime.InteropServices.GCHandleType.Pinned);
            var frame = new DShSampler.VideoCaptureFrameEventArgs(0.5, pinned.AddrOfPinnedObject(), new Size(4, 2), buffer.Length);
            pinned.Free();
            using (Bitmap bmp = frame.GetBitmap())
            {
                Assert.Equal(new Size(4, 2), bmp.Size);
                // Pixel (1,0) sits in the top row, so it comes from bytes 15–17 (150, 160, 170)
                // read as blue, green, red; pixel (0,1) comes from bytes 0–2 of the bottom row.
                Assert.Equal(Color.FromArgb(170, 160, 150).ToArgb(), bmp.GetPixel(1, 0).ToArgb());
                Assert.Equal(Color.FromArgb(20, 10, 0).ToArgb(), bmp.GetPixel(0, 1).ToArgb());
            }
        }

        [Fact]
        public void ProcessesChangeThePixels()
        {
            var a = Ramp(16, 8, 1);
            var b = new FloatImage(16, 8, 1);
            for (int i = 0; i < b.Count; i++) b.Data[i] = 0.25f;
            var expected = (float[])a.Data.Clone();

            // Each process changes the image given to its constructor in place, which the loops
            // check against the copy taken beforehand.
            var sub = new Substract(a) { OpImage = b };
            sub.Apply();
            for (int i = 0; i < a.Count; i++) Assert.Equal(expected[i] - 0.25f, a.Data[i], 4);

            var g = Ramp(16, 8, 1);
            var gamma = new Gamma(g);
            // Gamma 2 turns each value into its square root, as the expected values show.
            gamma.Properties["gamma"] = 2f;
            gamma.Apply();
            for (int i = 0; i < g.Count; i++) Assert.Equal(Math.Sqrt(expected[i]), g.Data[i], 1e-4);

            // A mask of 0 on the left half keeps that half as it was.
            var spikes = new FloatImage(16, 8, 1);
            var mask = new FloatImage(16, 8, 1);
            // Two single bright pixels in row 4, at columns 4 and 12.
            spikes.Data[4 * 16 + 4] = spikes.Data[4 * 16 + 12] = 1;
            for (int i = 0; i < mask.Count; i++) mask.Data[i] = i % 16 < 8 ? 0 : 1;
            var blur = new GaussianBlur(spikes) { Mask = mask, ApplyMask = true };
            blur.Properties["radious"] = 1f;
            blur.Apply();
            // Column 4 lies under the zero mask and keeps its 1; column 12 is blurred with radius
            // 1, which spreads it below half.
            Assert.Equal(1, spikes.Data[4 * 16 + 4]);
            Assert.True(spikes.Data[4 * 16 + 12] < 0.5f);

            var s = Ramp(16, 8, 1);
            s.GetInfo();
            float mean = s.Mean[0], sd = s.StdDev[0];
            // The stretch works from the statistics just gathered, so GetInfo runs before it and
            // again after it.
            s.StdDevHist(1, 1);
            s.GetInfo();
            // mean - 1 sigma maps to 0 and mean + 1 sigma to 1.
            Assert.Equal(0.5f, s.Mean[0], 3);
            Assert.Equal(0.5f, s.StdDev[0], 3);
        }
    }
}
