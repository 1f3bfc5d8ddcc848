/*
 * Replaces outlier pixels with the median of their square window. Apply first copies the whole
 * image into a snapshot. For each pixel and target channel in the clipped region, it fills a
 * (2r+1)^2 window from that snapshot and takes the window's mean and population deviation. If the
 * centre value lies more than "factor" deviations from the mean, the pixel is overwritten with the
 * median. Because all reads come from the snapshot, pixels already replaced never feed later
 * windows. When a mask applies, only pixels whose mask value is above 0 can change.
 */
using System;
using RENLALIO.Imaging;
using System.Drawing;

namespace RENLALIO.Imaging.Process
{
  /// <summary>
  /// Outlier replacement: a pixel far from its window mean, in units of the window deviation, is
  /// replaced by the window median.
  /// </summary>
  public class FilterPoisson : IProcess, IGProcess
    {
        /// <summary>
        /// Apply reads these on every call: "factor" is the threshold in deviations (default 1.5),
        /// and "radious" is the window half-width (0 to 5).
        /// </summary>
        PropertiesCollection properties;
        Channel targetplane;
        Rectangle targetRegion;
        FloatImage image = null;
        FloatImage mask = null;
        bool applyMask = false;

        public PropertiesCollection Properties
        {
            get { return properties; }
            set { properties = value; }
        }

        public string Name
        {
            get { return "Poisson"; }
        }

        public Channel TargetPlane
        {
            get { return targetplane; }
            set { targetplane = value; }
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

        /// <summary>
        /// With this constructor the image is null, so Apply returns at once until SetImage is
        /// called.
        /// </summary>
        public FilterPoisson()
        {
            properties = new PropertiesCollection();
            properties.Add("factor", 0f, 20f, 1.5f);
            properties.Add("amount", 0f, 1f, 1f);
            properties.Add("radious", 0,5, 1);
            targetplane = Channel.all;
            applyMask = false;
        }

        public FilterPoisson(FloatImage image)
        {
            properties = new PropertiesCollection();
            properties.Add("factor", 0f, 20f, 1.5f);
            properties.Add("amount", 0f, 1f, 1f);
            properties.Add("radious", 0, 5, 1);
            this.image = image;
            targetplane = Channel.all;
            targetRegion = new Rectangle(0, 0, image.Width, image.Height);
            applyMask = false;
        }

        /// <summary>
        /// Resets the region to the full frame, so a TargetRegion set before this call is lost and
        /// must be set again afterwards.
        /// </summary>
        public void SetImage(FloatImage image)
        {
            this.image = image;
            targetRegion = new Rectangle(0, 0, image.Width, image.Height);
        }

        public void Apply()
        {
            if (image == null) return;

            float amount = (float)properties["amount"];
			float factor = (float)properties["factor"];
			// Radius 0 gives a one-value window whose mean equals its value and whose sigma is 0,
			// so no pixel is ever replaced.
			int radious = (int)properties["radious"];
            // Window side is always odd, e.g. radius 1 gives 3x3 with centre index 4.
            int rs = radious * 2 + 1; // radious * 2 + 1; rs * rs should be odd
            // The window is filled row by row, so this index is both the centre pixel in values
            // and the median in sorted; e.g. radius 2 gives 25 values and index 12.
            int rsc = (rs * rs) / 2; // center of sorting array
            float[] values = new float[rs * rs];
            float[] sorted = new float[rs * rs];

            // The region is clipped to the image; a region wholly outside leaves the loops empty.
            int x0 = Math.Max(0, targetRegion.X);
            int y0 = Math.Max(0, targetRegion.Y);
            int x1 = Math.Min(image.Width, targetRegion.X + targetRegion.Width);
            int y1 = Math.Min(image.Height, targetRegion.Y + targetRegion.Height);

            // The mask is used only when its element count matches the image, so it can share idx.
            bool doThisMask = (applyMask && mask != null && mask.Count == image.Count);

            // Neighbours are read from this unmodified copy, so pixels already replaced in this
            // pass do not affect later ones.
            float[] inicializacion = new float[image.Width * image.Height * image.ColorPlanes];

            // The snapshot must be complete before any write.
            for (int i = 0; i < image.Count; i++)
                inicializacion[i] = image.Data[i];


            // Poisson
            for (int row = y0; row < y1; row++)
			    for (int idx = row * image.Stride + x0 * image.ColorPlanes, col = x0;
           col < x1;
           col++)
				    for (int j = 0; j < image.ColorPlanes; j++, idx++)
					    if ((this.targetplane == Channel.all || (int)this.targetplane == j) || this.image.ColorPlanes == 1)
					    {
                            // Reset for each pixel so the window always starts at slot 0.
                            int num_values = 0;
                            for (int us = row - radious; us <= row + radious; us++)
                            {
                                // Window index walks the flat buffer; it advances by one pixel
                                // per step, so the horizontal neighbours stay in the same channel.
                                int us2 = us * image.Stride + (col - radious) * image.ColorPlanes + j;
                                for (int ds = col - radious; ds <= col + radious; ds++)
                                {
                                    // Positions outside the buffer count as zero, which pulls mean
                                    // and median down near edges.
                                    if (us2 > 0 && us2 < image.Count)
                                        values[num_values] = inicializacion[us2];
                                    else
                                        values[num_values] = 0.0f;

                                    // Stepping by ColorPlanes moves one pixel right while staying
                                    // in channel j.
                                    us2 += image.ColorPlanes;
                                    num_values++;
                                }
                            }

                            //sort
                            for(int cont = 0; cont < values.Length; cont++)
                            
                              sorted[cont] =  values[cont];


                            // The median comes from a separate sorted copy, so values keeps window
                            // order and values[rsc] is still the centre pixel.
                            sort_array(sorted); //sort


                            // threshold
                            float moy = 0;
                            float sigma = 0;
                            for (int i = 0; i < values.Length; i++)
                            {
                                moy = moy + values[i];
                            }
                            moy = moy / values.Length;
                            // The test keeps the centre within moy ± factor*sigma; e.g. mean 0.4,
                            // sigma 0.1, factor 1.5 gives bounds 0.25 and 0.55, so a centre of 0.7
                            // is replaced by the median.
                            sigma = stdev_calc(values);

                            // set median
                            if (((values[rsc] > moy + factor * sigma) || (values[rsc] < moy - factor * sigma)) && (!doThisMask || mask.Data[idx] > 0))
                                image.Data[idx] = sorted[rsc];
					    }

        }

        /// <summary>
        /// Ascending in-place exchange sort, O(n^2), with at most 121 values at radius 5.
        /// </summary>
        private void sort_array(float[] array)
        {
            float tampon, valeur;
            int cont_a = 0;
            for (; cont_a <= array.Length - 2; )
            {
              for (int cont_b = cont_a + 1; cont_b <= array.Length - 1; )
                {
                    if (array[cont_a] >= array[cont_b])
                    {
                        tampon = array[cont_a];
                        valeur = array[cont_b];
                        array[cont_b] = tampon;
                        array[cont_a] = valeur;
                    }
                    cont_b++;
                }
                cont_a++;
            }
        }

        /// <summary>
        /// Population standard deviation, dividing by n. The window always holds at least one
        /// value, so the division is never by zero.
        /// </summary>
        private float stdev_calc(float[] tab)
        {
            float moyenne = 0;
            float variance = 0;
            float stdev = 0;
            for (int i = 0; i < tab.Length; i++)
            {
                moyenne = moyenne + tab[i];
            }
            moyenne /=  tab.Length;
            for (int i = 0; i < tab.Length; i++)
            {
                variance = variance + ((tab[i] - moyenne) * (tab[i] - moyenne));
            }
            variance /=  tab.Length;
            stdev =(float) Math.Sqrt((double)variance);
            return stdev;
        }

    }


}
