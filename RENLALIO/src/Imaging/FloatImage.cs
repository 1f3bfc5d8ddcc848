/*
 * Holds an interleaved float image with one or more planes and converts it to and from 24-bit GDI+
 * bitmaps. FromBitmap and ToBitmap move rows through a byte buffer. ToGray and ReRange rewrite the
 * pixel array in place, and StdDevHist hands the image to a separate process object. Per-plane
 * Min, Max, Mean and StdDev are filled only by GetInfo. Any call that changes the plane count goes
 * through SetPlanes, which resets those statistics to zero.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using RENLALIO.Imaging.Process;

namespace RENLALIO.Imaging
{
    /// <summary>
    /// Image of float values, nominally 0..1. Planes are interleaved in blue, green, red order
    /// (the Channel order), so a value is at y * Stride + x * ColorPlanes + plane.
    /// </summary>
    public class FloatImage : ICloneable, IDisposable
    {
        private int width;
        private int height;
        private int colorPlanes;
        private float[] data;
        /// <summary>
        /// One entry per plane. These arrays are replaced, not resized, whenever the plane count
        /// changes.
        /// </summary>
        private float[] min, max, mean, stdDev;

        public FloatImage() : this(0, 0, 1) { }

        public FloatImage(int width, int height, int colorPlanes)
        {
            this.width = width;
            this.height = height;
            this.colorPlanes = colorPlanes;
            // No bounds check: a product that overflows int or goes negative makes the allocation
            // throw.
            data = new float[width * height * colorPlanes];
            min = new float[colorPlanes]; max = new float[colorPlanes];
            mean = new float[colorPlanes]; stdDev = new float[colorPlanes];
        }

        public int Width { get { return width; } }
        public int Height { get { return height; } }
        public int ColorPlanes { get { return colorPlanes; } }
        public int Stride { get { return width * colorPlanes; } }
        public int Count { get { return data.Length; } }
        public float[] Data { get { return data; } }
        /// <summary>Statistics per plane, as of the last GetInfo.</summary>
        public float[] Min { get { return min; } }
        public float[] Max { get { return max; } }
        public float[] Mean { get { return mean; } }
        public float[] StdDev { get { return stdDev; } }

        public object Clone()
        {
            FloatImage res = new FloatImage(width, height, colorPlanes);
            // The new image is allocated at full size first, but FromFloatImage then replaces its
            // data with a copy of the source array.
            res.FromFloatImage(this);
            return res;
        }

        /// <summary>Copy of a region, clipped to the image.</summary>
        public object Clone(Rectangle region)
        {
            // A region with no overlap makes Intersect return an empty rectangle, which gives a 0
            // by 0 image and no copied rows.
            region.Intersect(new Rectangle(0, 0, width, height));
            FloatImage res = new FloatImage(region.Width, region.Height, colorPlanes);
            // Each row copies res.Stride floats, which is region.Width pixels of every plane.
            // These start at the region's left edge in the matching source row.
            for (int y = 0; y < region.Height; y++)
                Array.Copy(data, (y + region.Y) * Stride + region.X * colorPlanes, res.data, y * res.Stride, res.Stride);
            return res;
        }

        /// <summary>Takes the size, planes and pixels of another image.</summary>
        public void FromFloatImage(FloatImage src)
        {
            width = src.width; height = src.height;
            // SetPlanes must run before the CopyTo calls. It sizes the statistics arrays to the
            // source's plane count, and copying into arrays of another length would throw.
            data = (float[])src.data.Clone();
            SetPlanes(src.colorPlanes);
            src.min.CopyTo(min, 0); src.max.CopyTo(max, 0);
            src.mean.CopyTo(mean, 0); src.stdDev.CopyTo(stdDev, 0);
        }

        private void SetPlanes(int planes)
        {
            colorPlanes = planes;
            min = new float[planes]; max = new float[planes];
            mean = new float[planes]; stdDev = new float[planes];
        }

        /// <summary>Computes Min, Max, Mean and StdDev of every plane.</summary>
        public void GetInfo()
        {
            for (int p = 0; p < colorPlanes; p++)
            {
                double sum = 0, sum2 = 0;
                float mn = float.MaxValue, mx = float.MinValue;
                int n = 0;
                // Steps through one plane by jumping colorPlanes values at a time. n ends at width
                // * height.
                for (int i = p; i < data.Length; i += colorPlanes, n++)
                {
                    float v = data[i];
                    if (v < mn) mn = v;
                    if (v > mx) mx = v;
                    sum += v;
                    sum2 += (double)v * v;
                }
                if (n == 0) { min[p] = max[p] = mean[p] = stdDev[p] = 0; continue; }
                double m = sum / n;
                min[p] = mn; max[p] = mx; mean[p] = (float)m;
                // Population variance, E[v²] - mean². For 0.2 and 0.4: 0.1 - 0.09 = 0.01, so
                // StdDev is 0.1. Max(0, ...) keeps float rounding from giving a negative value
                // under the square root.
                stdDev[p] = (float)Math.Sqrt(Math.Max(0, sum2 / n - m * m));
            }
        }

        /// <summary>Stretches every plane from mean - stdDevMin sigma to mean + stdDevMax sigma.</summary>
        public void StdDevHist(float stdDevMin, float stdDevMax)
        {
            StdDevHist process = new StdDevHist(this);
            // Both values are stored as boxed floats, and the process reads them back with a cast.
            process.Properties["StdDevMin"] = stdDevMin;
            process.Properties["StdDevMax"] = stdDevMax;
            process.Apply();
        }

        /// <summary>Brings every value back into 0..1.</summary>
        public void ReRange()
        {
            for (int i = 0; i < data.Length; i++) data[i] = Math.Max(0f, Math.Min(1f, data[i]));
        }

        /// <summary>One plane, the mean of the colour planes.</summary>
        public void ToGray()
        {
            if (colorPlanes == 1) return;
            float[] gray = new float[width * height];
            // j walks the interleaved data, so each pixel consumes colorPlanes values. A pixel of
            // 0.3, 0.6, 0.9 becomes 0.6.
            for (int i = 0, j = 0; i < gray.Length; i++)
            {
                float s = 0;
                for (int p = 0; p < colorPlanes; p++) s += data[j++];
                gray[i] = s / colorPlanes;
            }
            data = gray;
            SetPlanes(1);
        }

        /// <summary>One plane, the given channel (all: the mean of the planes).</summary>
        public void ToGray(Channel channel)
        {
            if (colorPlanes == 1) return;
            if (channel == Channel.all) { ToGray(); return; }
            float[] gray = new float[width * height];
            // The enum's integer value is used directly as the plane offset within each pixel.
            for (int i = 0; i < gray.Length; i++) gray[i] = data[i * colorPlanes + (int)channel];
            data = gray;
            SetPlanes(1);
        }

        /// <summary>Reads a bitmap as three planes, 0..1.</summary>
        public void FromBitmap(Bitmap bmp)
        {
            width = bmp.Width; height = bmp.Height;
            data = new float[width * height * 3];
            SetPlanes(3);
            // Requesting Format24bppRgb converts any source format to three bytes per pixel, in
            // blue, green, red memory order.
            BitmapData bd = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            byte[] row = new byte[width * 3];
            for (int y = 0; y < height; y++)
            {
                // bd.Stride can include row padding, so only width * 3 bytes are taken from each
                // row.
                Marshal.Copy(bd.Scan0 + y * bd.Stride, row, 0, row.Length);
                for (int i = 0; i < row.Length; i++) data[y * Stride + i] = row[i] / 255f;
            }
            bmp.UnlockBits(bd);
        }

        /// <summary>A 24-bit bitmap of the image; a single plane is drawn grey.</summary>
        public Bitmap ToBitmap()
        {
            // An empty image still yields a 1 by 1 bitmap. The loops then write nothing, so that
            // pixel keeps its default bytes.
            Bitmap bmp = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format24bppRgb);
            // Mono leaves a new bitmap at 0 dpi, which SetResolution of a copy refuses.
            bmp.SetResolution(96, 96);
            BitmapData bd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            byte[] row = new byte[width * 3];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                    for (int c = 0; c < 3; c++)
                    {
                        // With one plane, offset 0 is read for all three bytes, which draws the
                        // pixel grey.
                        float v = data[y * Stride + x * colorPlanes + (colorPlanes == 1 ? 0 : c)];
                        // Adding 0.5 before the truncating cast rounds to nearest: 0.5 gives 127.5
                        // + 0.5 = 128. Values outside 0..1 clamp to 0 or 255.
                        row[x * 3 + c] = (byte)Math.Max(0, Math.Min(255, v * 255f + 0.5f));
                    }
                Marshal.Copy(row, 0, bd.Scan0 + y * bd.Stride, row.Length);
            }
            bmp.UnlockBits(bd);
            return bmp;
        }

        public void Dispose()
        {
            // Only the pixel array and the size are cleared. colorPlanes and the statistics arrays
            // keep their values.
            data = new float[0];
            width = height = 0;
        }
    }
}
