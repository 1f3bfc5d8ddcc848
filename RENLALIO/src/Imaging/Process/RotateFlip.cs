/*
 * Turns the whole image by a right angle or mirrors it, as chosen by the "method" property, whose
 * default is a left-right mirror. Apply dispatches to one private method. Each method allocates a
 * destination FloatImage, with width and height swapped for the 90 and 270 turns. It then reads
 * image.Data in storage order through a running counter k, computes where each source pixel lands,
 * and copies all of its planes there. Finally it hands the destination to image.FromFloatImage, so
 * the result replaces the working image.
 */
using System.Drawing;

namespace RENLALIO.Imaging.Process
{
    /// <summary>
    /// Right-angle turns and mirror flips. Each writes a full-size copy and replaces the image,
    /// ignoring TargetRegion and TargetPlane.
    /// </summary>
    public class RotateFlip : IProcess, IGProcess
    {
        private PropertiesCollection properties;
        private Channel targetplane;
        private Rectangle targetRegion;
        private FloatImage image;
        private FloatImage mask;

        private bool applyMask;

        public PropertiesCollection Properties
        {
            get { return properties; }
            set { properties = value; }
        }
        public string Name
        {
            get { return "RotateFlip"; }
        }
        public Channel TargetPlane
        {
            set { targetplane = value; }
            get { return targetplane; }
        }
        public Rectangle TargetRegion
        {
            get { return targetRegion; }
            set { targetRegion = value; }
        }
        public bool ApplyMask
        {
            set { applyMask = value; }
        }
        public FloatImage Mask
        {
            set { mask = value; }
        }

        public RotateFlip()
        {
            properties = new PropertiesCollection();
            properties.Add("method", (eRotateFlip)eRotateFlip.RotateNoneFlipX);

            targetplane = Channel.all;
            applyMask = false;
        }

        public RotateFlip(FloatImage image)
        {
            properties = new PropertiesCollection();
            properties.Add("method", (eRotateFlip)eRotateFlip.RotateNoneFlipX);

            this.image = image;

            targetplane = Channel.all;
            targetRegion = new Rectangle(0, 0, image.Width, image.Height);
            applyMask = false;
        }

        public void SetImage(FloatImage image)
        {
            this.image = image;
            targetRegion = new Rectangle(0, 0, image.Width, image.Height);
        }

        public void Apply()
        {
            if (image == null) return;

            // An enum value with no case here leaves the image unchanged.
            eRotateFlip method = (eRotateFlip)properties["method"];

            switch (method)
            {
                case eRotateFlip.RotateNoneFlipX:
                    RotateNoneFlipX();
                    break;
                case eRotateFlip.RotateNoneFlipY:
                    RotateNoneFlipY();
                    break;
                case eRotateFlip.Rotate90FlipNone:
                    Rotate90FlipNone();
                    break;
                case eRotateFlip.Rotate270FlipNone:
                    Rotate270FlipNone();
                    break;
                case eRotateFlip.Rotate180FlipNone:
                    Rotate180FlipNone();
                    break;
            }

        }

        /// <summary>
        /// Mirrors left to right. The source is read sequentially through k, and each pixel is
        /// written to the mirrored column of the same row.
        /// </summary>
        private void RotateNoneFlipX()
        {
            int w = image.Width;
            int h = image.Height;
            FloatImage dest = new FloatImage(w, h, image.ColorPlanes);
            // Source and destination have the same size here, so the source stride serves as the
            // destination row length.
            int stride = image.Stride;
            int index, temp;

            int colorplanes = image.ColorPlanes;

            for (int y = 0, k = 0; y < h; y++)
            {
                int x = w;
                index = y * stride;
                for (int i = 0; i < w; i++)
                {
                    // x is decremented before use, so it runs from w−1 down to 0. With w = 4,
                    // source column 0 lands in destination column 3.
                    x--;
                    temp = index + x * colorplanes;
                    for (int j = 0; j < colorplanes; j++, k++)
                    {
                        dest.Data[temp + j] = image.Data[k];
                    }
                }
            }
            image.FromFloatImage(dest);
        }

        /// <summary>
        /// Mirrors top to bottom: source row i goes to row h-1-i.
        /// </summary>
        private void RotateNoneFlipY()
        {
            int w = image.Width;
            int h = image.Height;
            FloatImage dest = new FloatImage(w, h, image.ColorPlanes);
            int stride = image.Stride;
            int index, temp;

            // y starts at h and is decremented before use. With h = 3, source row 0 lands in row
            // 2.
            int y = h;
            int colorplanes = image.ColorPlanes;

            for (int i = 0, k = 0; i < h; i++)
            {
                y--;
                index = y * stride;
                for (int x = 0; x < w; x++)
                {
                    temp = index + x * colorplanes;
                    for (int j = 0; j < colorplanes; j++, k++)
                    {
                        dest.Data[temp + j] = image.Data[k];
                    }
                }
            }
            image.FromFloatImage(dest);
        }

        /// <summary>
        /// The destination is h wide and w high. Source pixel (x,y) goes to destination row w-1-x,
        /// column y, and stride is the destination's.
        /// </summary>
        private void Rotate270FlipNone()
        {
            int w = image.Width;
            int h = image.Height;
            FloatImage dest = new FloatImage(h, w, image.ColorPlanes);
            // Rows here are the destination's, which hold h pixels, so the source stride would be
            // wrong.
            int stride = dest.Stride;
            int index, temp;

            int colorplanes = image.ColorPlanes;

            for (int y = 0, k = 0; y < h; y++)
            {
                // Source row y becomes destination column y, so it contributes a column offset and
                // not a row offset.
                index = y * colorplanes;
                int x = w;
                for (int i = 0; i < w; i++)
                {
                    x--;
                    // With w = 3 and h = 2, source (0,0) lands at destination row 2, column 0, and
                    // source (2,1) lands at row 0, column 1.
                    temp = x * stride + index;
                    for (int j = 0; j < colorplanes; j++, k++)
                    {
                        dest.Data[temp + j] = image.Data[k];
                    }
                }
            }
            image.FromFloatImage(dest);
        }

        /// <summary>
        /// The destination is h wide and w high. Source pixel (x,y) goes to destination row x,
        /// column h-1-y.
        /// </summary>
        private void Rotate90FlipNone()
        {
            int w = image.Width;
            int h = image.Height;
            FloatImage dest = new FloatImage(h, w, image.ColorPlanes);
            int stride = dest.Stride;
            int index, temp;

            // Decrementing before use makes source row 0 become destination column h−1.
            int y = h;
            int colorplanes = image.ColorPlanes;

            for (int i = 0, k = 0; i < h; i++)
            {
                y--;
                index = y * colorplanes;
                for (int x = 0; x < w; x++)
                {
                    // With w = 3 and h = 2, source (0,0) lands at destination row 0, column 1, and
                    // source (2,1) lands at row 2, column 0.
                    temp = x * stride + index;
                    for (int j = 0; j < colorplanes; j++, k++)
                    {
                        dest.Data[temp + j] = image.Data[k];
                    }
                }
            }
            image.FromFloatImage(dest);
        }

        /// <summary>
        /// Source pixel (x,y) goes to (w-1-x, h-1-y).
        /// </summary>
        private void Rotate180FlipNone()
        {
            int w = image.Width;
            int h = image.Height;
            FloatImage dest = new FloatImage(w, h, image.ColorPlanes);
            int stride = image.Stride;
            int index, temp;

            int y = h;
            int colorplanes = image.ColorPlanes;

            for (int i = 0, k = 0; i < h; i++)
            {
                // x is reset on every row while y counts down. With w = 2 and h = 2, the first
                // source pixel is written to the last destination pixel.
                int x = w;
                y--;
                index = y * stride;
                for (int j = 0; j < w; j++)
                {
                    x--;
                    temp = index + x * colorplanes;
                    for (int m = 0; m < colorplanes; m++, k++)
                    {
                        dest.Data[temp + m] = image.Data[k];
                    }
                }
            }
            image.FromFloatImage(dest);
        }

    }
}
