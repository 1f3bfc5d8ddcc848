/*
 * Finds groups of connected pixels above a threshold in a FloatImage and keeps those bright and
 * large enough. operate scans the image in order, and each pixel still above the threshold seeds
 * an iterative flood fill. The fill collects 4-connected pixels and overwrites them in the image
 * just below the threshold, so the scan does not find them again. The image data is altered by
 * this, and AdjoiningPixelList stays null until operate has run.
 */
using System;
using System.Collections.Generic;
using RENLALIO.Imaging;

namespace RENLALIO.Astronomy.Astrometry
{
	internal class AdjoiningPixelDetector
	{
		protected FloatImage image;
        protected double threshold;
        protected List<AdjoiningPixel> list = null;
        protected double minimum_peak;
        private int minimum_size;

        public AdjoiningPixelDetector(FloatImage image)
        {
            this.image = image;
            // Compared with the square root of the pixel count, so the default 2 keeps groups of 5
            // pixels or more.
            this.minimum_size = 2;
            this.threshold = 0;
            this.minimum_peak = 0;
        }

        public double Threshold
        {
            set
            {
                this.threshold = value;
            }
        }

        public double MinimumPeakValue
        {
            set
            {
                this.minimum_peak = value;
            }
        }

        public int MinimmumSize
        {
            set
            {
                this.minimum_size = value;
            }
        }
        
        public List<AdjoiningPixel> AdjoiningPixelList
        {
            get
            {
                return this.list;
            }
        }
        
        /// <summary>
        /// Each call builds a new list. A group is kept only if its peak exceeds the minimum peak
        /// and sqrt(Count) exceeds the minimum size: 9 pixels give 3, which passes a size of 2.
        /// </summary>
        public void operate()
        {
            this.list = new List<AdjoiningPixel>();
            for (int y = 0, i = 0; y < this.image.Height; y++)
            {
                for (int x = 0; x < this.image.Width; x++, i++)
                {
                    if (this.image.Data[i] > this.threshold)
                    {
                        AdjoiningPixel ap = this.detectAdjoiningPixel(x, y);
                        if (ap.PeakValue > this.minimum_peak && Math.Sqrt(ap.Count) > this.minimum_size)
                        {
                            this.list.Add(ap);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Neighbours are pushed without testing their value and are tested when popped. A pixel
        /// pushed from several sides is added only once, since the first pop lowers its image value
        /// below the threshold. Bounds are checked against Width and Height before each push.
        /// </summary>
        private AdjoiningPixel detectAdjoiningPixel(int x, int y)
        {
            AdjoiningPixel ap = new AdjoiningPixel();
            System.Collections.Stack stack = new System.Collections.Stack();
            unchecked
            {
                int index = y * this.image.Stride + x;
                stack.Push(new Pixel(x, y, this.image.Data[index]));
                while (stack.Count > 0)
                {
                    Pixel p = (Pixel)stack.Pop();
                    x = p.X;
                    y = p.Y;
                    index = y * this.image.Stride + x;
                    if (this.image.Data[index] > this.threshold)
                    {
                        ap.Add(p);
                        // Lowering the value marks the pixel as taken, both for this fill and for
                        // the outer scan.
                        this.image.Data[index] = (float)(this.threshold - 0.00001);

                        if (     0 <= (x)   && (x)   < this.image.Width && 0 <= (y-1) && (y-1) < this.image.Height)
                            stack.Push(new Pixel(x,   y-1, this.image.Data[(y-1) * this.image.Stride + x]));
                        if (     0 <= (x-1) && (x-1) < this.image.Width && 0 <= (y)   && (y)   < this.image.Height)
                            stack.Push(new Pixel(x-1, y,   this.image.Data[ y    * this.image.Stride + (x-1)]));
                        if (     0 <= (x+1) && (x+1) < this.image.Width && 0 <= (y)   && (y)   < this.image.Height)
                            stack.Push(new Pixel(x+1, y,   this.image.Data[ y    * this.image.Stride + (x+1)]));
                        if (     0 <= (x)   && (x)   < this.image.Width && 0 <= (y+1) && (y+1) < this.image.Height)
                            stack.Push(new Pixel(x,   y+1, this.image.Data[(y+1) * this.image.Stride + x]));
                    }
                }
            }
            return ap;
        }
    }
}
