/*
 * Finds stars in a FloatImage and measures their brightness. Setting Image, or using the
 * constructor that takes one, runs ProcessBackground, which builds a smooth background model,
 * subtracts it into processed_image and stores the noise level as backgroundStdDev. operate then
 * thresholds a copy of processed_image with AdjoiningPixelDetector, estimates a mean star radius
 * for each block of roughly 200 pixels and deblends each detection. It then measures brightness
 * according to Mode, filters by radius and brightness and rescales the results into StarList.
 * operate needs an image set first; without one, StarList comes out empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using RENLALIO.Imaging;
using RENLALIO.Imaging.Process;
using RENLALIO.Imaging.MathProcess;

namespace RENLALIO.Astronomy.Astrometry
{
    public class StarDetector 
    {
        FloatImage image;			// 画像
        public FloatImage processed_image;	// 背景を消去した画像
        List<Star> list;			// 星リスト
        double threshold_coefficient;		// バックグラウンドの標準偏差に対するしきい値の係数
        /// <summary>
        /// Set by ProcessBackground; both detection thresholds in operate scale with it.
        /// </summary>
        double backgroundStdDev;		// バックグラウンドの標準偏差 
        eDetectionMode mode;			// 明るさの検出方法のタイプ
        int inner_aperture_size;		// 明るさの検出に使用するアパーチャの直径
        protected int outer_aperture_size;	// 明るさの検出に使用するバックグラウンドアパーチャの直径
        /// <summary>
        /// DefaultValues sets max_star_radious to 15 pixels, the limit the engine's callers use.
        /// </summary>
        protected int max_star_radious;		// 星の半径の上限


        // パラメータ
        public List<Star> StarList
        {
            get { return list; }
        }

        /// <summary>
        /// Write-only; the value multiplies backgroundStdDev in both thresholds.
        /// </summary>
        public double ThresholdCoefficient
        {
            set { threshold_coefficient = value;}
        }

        public eDetectionMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public int ApertureInnerSize
        {
            get { return inner_aperture_size; }
            set { inner_aperture_size = value; }
        }

        public int ApertureOuterSize
        {
            get { return outer_aperture_size; }
            set { outer_aperture_size = value; }
        }

        public int MaxStarRadious
        {
            get { return max_star_radious; }
            set { max_star_radious = value; }
        }

        public FloatImage Image
        {
            get { return image; }
            set 
            {
                // Disposes the previous image, stores a clone of the new one and recomputes the
                // background at once; processed_image and backgroundStdDev are valid only after
                // this setter or the image constructor has run.
                if (image != null) image.Dispose();
                image = (FloatImage)value.Clone();
                ProcessBackground();
            }
        }

        // コンストラクタ
        public StarDetector(FloatImage image)
        {
            // The passed image is stored without copying, so ToGray and the other in-place steps
            // in ProcessBackground act on the caller's object. Defaults are set afterwards, which
            // is fine because ProcessBackground does not read them.
            this.image = image;
            ProcessBackground();
            DefaultValues();
        }

        public StarDetector()
        {
            // With no image, operate leaves StarList empty until Image is set.
            DefaultValues();
        }

        void DefaultValues()
        {
            threshold_coefficient = 2;
            mode = eDetectionMode.MODE_PIXEL_AMOUNT_OVER_THRESHOLD;
            inner_aperture_size = 3;
            outer_aperture_size = 5;
            max_star_radious = 15;
        }

        // バックグラウンドを消去して、そのバックグラウンドの標準偏差を求める
        void ProcessBackground()
        {
            if (image != null)
            {
                // Three-plane images become gray first, so the later steps treat the image as a
                // single plane.
                if (image.ColorPlanes == 3) image.ToGray();
                image.GetInfo();
                image.StdDevHist(0.15f, 10);
                image.ReRange();

                FloatImage background_tmp = new FloatImage();

                using (Bitmap bmp0 = image.ToBitmap())
                {
                    // Background model: shrink to 1/8 size so that stars cover few pixels, remove
                    // them with a median, enlarge back to full size and blur with radius 16. For
                    // example, an 800×600 image goes through a 100×75 thumbnail.
                    Bitmap bmp = (Bitmap)bmp0.GetThumbnailImage(image.Width / 8, image.Height / 8, null, IntPtr.Zero);
                    background_tmp.FromBitmap(bmp);
                    background_tmp.ToGray();
                    // Median3x3 expects one plane, which the ToGray call just before provides.
                    Median3x3(background_tmp);

					
                    bmp.Dispose();
                    bmp = background_tmp.ToBitmap();
                    using (Bitmap bmp0_background = (Bitmap)bmp.GetThumbnailImage(image.Width, image.Height, null, IntPtr.Zero))
                    {

                        background_tmp.FromBitmap(bmp0_background);
                        background_tmp.ToGray();

                        GaussianBlur gb = new GaussianBlur(background_tmp);
                        gb.Properties["radious"] = 16f;
                        gb.Apply();
                    }
                }
                background_tmp.GetInfo();

                // processed_image becomes the original minus the smooth background and replaces
                // any earlier one.
                if (processed_image != null) processed_image.Dispose();
                    processed_image = (FloatImage)image.Clone();
                Substract substract = new Substract(processed_image);
                substract.OpImage = background_tmp;
                substract.Apply();

                background_tmp.Dispose();
                background_tmp = null;

                FloatImage p1 = new FloatImage();
                using (Bitmap bmp0 = processed_image.ToBitmap())
                {
                    // The noise level is the standard deviation of the first plane of a 1/20 size
                    // copy of the background-subtracted image.
                    Bitmap bmp = (Bitmap)bmp0.GetThumbnailImage(image.Width / 20, image.Height / 20, null, IntPtr.Zero);
                    p1.FromBitmap(bmp);
                }
                p1.GetInfo();
                backgroundStdDev = p1.StdDev[0];
                p1.Dispose();
                p1 = null;
            }
        }

        /// <summary>
        /// This is an in-place 3x3 median. Pixels are indexed as offset + x + k, so neighbouring
        /// planes overlap unless ColorPlanes is 1, which holds after ToGray. data_dst starts as a
        /// copy, so the border rows and columns keep their values.
        /// </summary>
        void Median3x3(FloatImage image)
        {
            List<float> ar = new List<float>();
            float[] data_dst = (float[])image.Data.Clone();
            for (int y = 1; y < image.Height - 1; y++)
            {
                int offset1 = (y - 1) * image.Stride;
                int offset = y * image.Stride;
                int offset2 = (y + 1) * image.Stride;
                for (int x = 1; x < image.Width - 1; x++)
                {
                    for (int k = 0; k < image.ColorPlanes; k++)
                    {
                        ar.Clear();
                        ar.Add(image.Data[offset1 + (x - 1) + k]);
                        ar.Add(image.Data[offset1 + x + k]);
                        ar.Add(image.Data[offset1 + (x + 1) + k]);
                        ar.Add(image.Data[offset + (x - 1) + k]);
                        ar.Add(image.Data[offset + x + k]);
                        ar.Add(image.Data[offset + (x + 1) + k]);
                        ar.Add(image.Data[offset2 + (x - 1) + k]);
                        ar.Add(image.Data[offset2 + x + k]);
                        ar.Add(image.Data[offset2 + (x + 1) + k]);
                        ar.Sort();
                        // Index 4 is the middle of the nine sorted values.
                        data_dst[offset + x + k] = (float)ar[4];
                    }
                }
            }
            // Results are copied back only after the whole pass, so every median is taken over
            // unfiltered neighbours.
            for (int i = 0; i < image.Count; i++)
            {
                image.Data[i] = data_dst[i];
            }
            data_dst = null;
            ar.Clear();
            ar = null;
        }

        public void operate()
        {
            // Clearing the old list also empties any StarList reference a caller still holds from
            // an earlier run.
            if (list != null)
            {
                list.Clear();
                list = null;
            }
            list = new List<Star>();

            // Tracks the largest measured brightness, which the rescaling at the end needs.
            double maxMag = -1000.0;

            if (image != null)
            {
                // Detection works on a copy, so processed_image stays as ProcessBackground left it
                // whatever the detector does to its input.
                FloatImage x = (FloatImage)processed_image.Clone();

                // Example: backgroundStdDev = 10 and coefficient 2 give a pixel threshold of 50
                // and a minimum peak of 40.
                double threshold = backgroundStdDev * threshold_coefficient * 2.5;
                double threshold_peak = backgroundStdDev * threshold_coefficient * 2;

                AdjoiningPixelDetector detector = new AdjoiningPixelDetector(x);

                detector.Threshold = threshold;
                detector.MinimumPeakValue = threshold_peak;
                detector.MinimmumSize = inner_aperture_size;

                detector.operate();

                List<AdjoiningPixel> list0 = detector.AdjoiningPixelList;

                // 星の半径のおおよその平均値を、 スターフィールドブロック毎に求める
                int nblocks_x = (image.Width + 100) / 200;
                // Block counts round each image dimension to the nearest multiple of 200 pixels: a
                // width of 1000 gives 5 blocks, 1099 also gives 5 and 1100 gives 6.
                int nblocks_y = (image.Height + 100) / 200;

                // Adding 1 to the block size keeps every peak's block index below the block count.
                // For example, width 1000 with 5 blocks gives 201-pixel blocks, so x = 999 falls
                // in block 4.
                int star_block_x = image.Width / nblocks_x + 1;
                int star_block_y = image.Height / nblocks_y + 1;

                MeanStarImageRadius[,] meanStarImageRadius = new MeanStarImageRadius[nblocks_x, nblocks_y];

                List<AdjoiningPixel>[,] blocks = new List<AdjoiningPixel>[nblocks_x, nblocks_y];

                for (int j = 0; j < nblocks_y; j++)
                {
                    for (int i = 0; i < nblocks_x; i++)
                    {
                        blocks[i, j] = new List<AdjoiningPixel>();
                    }
                }

                for (int i = 0; i < list0.Count; i++)
                {
                    AdjoiningPixel p = list0[i];
                    // Only peaks above three times the threshold feed the radius estimates, so
                    // each block's mean radius comes from its brighter detections.
                    if (p.PeakValue > threshold * 3)
                    {
                        int block_x = p.Peak.X / star_block_x;
                        int block_y = p.Peak.Y / star_block_y;
                        blocks[block_x, block_y].Add(p);
                    }
                }

                for (int j = 0; j < nblocks_y; j++)
                {
                    for (int i = 0; i < nblocks_x; i++)
                    {
                        // A block with no bright detections still gets a MeanStarImageRadius built
                        // from an empty list.
                        meanStarImageRadius[i, j] = new MeanStarImageRadius(blocks[i, j]);
                    }
                }

                for (int i = 0; i < list0.Count; i++)
                {
                    AdjoiningPixel p = list0[i];
                    int block_x = p.Peak.X / star_block_x;
                    int block_y = p.Peak.Y / star_block_y;

                    // Each detection is split using the mean radius of the block holding its peak,
                    // so one blob may yield several stars.
                    List<AdjoiningPixel> ls = p.deblend(threshold, meanStarImageRadius[block_x, block_y]);

                    for (int n = 0; n < ls.Count; n++)
                    {
                        AdjoiningPixel p0 = ls[n];
                        Star St = p0.CreateStar();

                        bool flag = true;

                        // Peak mode uses the peak value as the brightness; in the pixel-amount
                        // mode the brightness stays as CreateStar set it.
                        if (mode == eDetectionMode.MODE_PEAK) St.RMagnitude = St.peak;
                        // Aperture photometry sums an inner square of inner_aperture_size pixels
                        // and an outer square two pixels wider. The mean of the ring between the
                        // two squares serves as the local background.
                        if (mode == eDetectionMode.MODE_APERTURE)
                        {
                            double sum = 0.0;
                            int count = 0;
                            int offsetx = (int)(St.x - inner_aperture_size / 2.0 + 0.5);
                            int offsety = (int)(St.y - inner_aperture_size / 2.0 + 0.5);
                            for (int j = 0; j < inner_aperture_size; j++)
                            {
                                for (int k = 0; k < inner_aperture_size; k++)
                                {
                                    // Offsets outside the Data array throw and are skipped, so
                                    // count holds only the pixels actually read.
                                    try
                                    {
                                        int offset = (offsety + j) * x.Stride + offsetx + k;
                                        sum += x.Data[offset];
                                        count++;
                                    }
                                    catch { }
                                }
                            }

                            double sum_outer = 0.0;
                            int count_outer = 0;
                            // The outer square starts one pixel earlier and is outer_aperture_size
                            // + 2 wide; with sizes 3 and 5, the 9 inner and 49 outer pixels leave
                            // a 40-pixel ring.
                            offsetx = (int)(St.x - outer_aperture_size / 2.0 + 0.5) - 1;
                            offsety = (int)(St.y - outer_aperture_size / 2.0 + 0.5) - 1;
                            for (int j = 0; j < outer_aperture_size + 2; j++)
                            {
                                for (int k = 0; k < outer_aperture_size + 2; k++)
                                {
                                    try
                                    {
                                        int offset = (offsety + j) * x.Stride + offsetx + k;
                                        sum_outer += x.Data[offset];
                                        count_outer++;
                                    }
                                    catch { }
                                }
                            }

                            // With no ring pixels there is no background estimate, so the star is
                            // dropped.
                            if (count_outer - count <= 0)
                            {
                                flag = false;
                            }
                            else
                            {
                                double mean = (sum_outer - sum) / (count_outer - count);

                                // Removes the ring's mean from every inner pixel; a result below
                                // three times the threshold then rejects the star.
                                sum -= mean * count;

                                St.RMagnitude = sum;

                                if (sum < threshold * 3) flag = false;
                            }
                        }



                        if (flag)
                        {
                            // A star is accepted only if its radius is within max_star_radious and
                            // its brightness is above 0.9.
                            if (St.radious <= max_star_radious && St.RMagnitude > 0.9)
                            {
                                if (St.RMagnitude > maxMag) maxMag = St.RMagnitude;
                                list.Add(St);
                            }
                        }

                    }
                }

                x.Dispose();
                x = null;
                
                // Converts brightness to a magnitude-like scale where larger values mean fainter
                // stars. Example: a brightest value of 1234.4 gives maxMag 1236, so that star
                // becomes 1.6 and a star measuring 1000 becomes 236. With an empty list this step
                // changes nothing.
                maxMag = Math.Round(maxMag) + 2;
                foreach (Star s in list) s.RMagnitude = maxMag - s.RMagnitude;
            }
        }



        /// <summary>
        /// Selects how operate measures brightness: as CreateStar set it, from the peak value, or
        /// by aperture sum minus ring background.
        /// </summary>
        public enum eDetectionMode { MODE_PIXEL_AMOUNT_OVER_THRESHOLD, MODE_PEAK, MODE_APERTURE };
    }
}
