/*
 * Holds one connected group of image pixels and turns it into measurements: extents, the brightest
 * pixel, an intensity-weighted centre, and a Star with flux, radius and a centroid taken from its
 * brightest pixels. deblend splits a group that may hold several stars by repeatedly cutting out
 * the region above a threshold around the current brightest pixel. This consumes the group's own
 * pixel list as it goes. extract and the two current_ fields carry each cut between calls. element
 * pairs a list index with a value, so pixels can be ranked without reordering the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace RENLALIO.Astronomy.Astrometry {
    public class AdjoiningPixel : List<Pixel>
    {
        /// <summary>
        /// Number of brightest pixels that CreateStar always uses for the centroid; 0 or a value
        /// above Count means all pixels.
        /// </summary>
        protected int pixels_for_astrometry;
        /// <summary>
        /// Region being grown by extract during one deblend pass; deblend must set it and
        /// current_threshold before calling extract.
        /// </summary>
        private AdjoiningPixel current_ap;
        private double current_threshold;

        public AdjoiningPixel() : base()
        {
            this.pixels_for_astrometry = 0;
        }

        /// <summary>
        /// Each of the four extent properties scans every pixel; an empty group returns 0 instead
        /// of a real extent.
        /// </summary>
        public int XMin
        {
            get
            {
                int v = 0;
                for (int i = 0; i < this.Count; i++)
                {
                    Pixel p = this[i];
                    if (i == 0 || v > p.X)
                        v = p.X;
                }
                return v;
            }
        }

        public int XMax
        {
            get
            {
                int v = 0;
                for (int i = 0; i < this.Count; i++)
                {
                    Pixel p = this[i];
                    if (i == 0 || v < p.X)
                        v = p.X;
                }
                return v;
            }
        }

        public int YMin
        {
            get
            {
                int v = 0;
                for (int i = 0; i < this.Count; i++)
                {
                    Pixel p = this[i];
                    if (i == 0 || v > p.Y)
                        v = p.Y;
                }
                return v;
            }
        }

        public int YMax
        {
            get
            {
                int v = 0;
                for (int i = 0; i < this.Count; i++)
                {
                    Pixel p = this[i];
                    if (i == 0 || v < p.Y)
                        v = p.Y;
                }
                return v;
            }
        }

        /// <summary>
        /// Throws on an empty group, since Peak is then null.
        /// </summary>
        public double PeakValue
        {
            get
            {
                return this.Peak.Value;
            }
        }

        public int MinimumPixelCountForAstrometry
        {
            set
            {
                this.pixels_for_astrometry = value;
            }
        }

        /// <summary>
        /// The first pixel with the largest Value wins ties; the result is null when the group is
        /// empty.
        /// </summary>
        public Pixel Peak
        {
            get
            {
                Pixel ret = null;
                double v = 0;
                for (int i = 0; i < this.Count; i++)
                {
                    Pixel p = this[i];
                    if (i == 0 || v < p.Value)
                    {
                        ret = p;
                        v = p.Value;
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Weights each pixel's integer coordinates by Value, while CreateStar uses pixel centres
        /// (+0.5), so the two results differ by half a pixel. An empty group or a zero total gives
        /// NaN.
        /// </summary>
        public PointF GravityCenter
        {
            get
            {
                double sX = 0, sY = 0;
                double sV = 0;
                {
                    for (int i = 0; i < this.Count; i++)
                    {
                        Pixel p = this[i];
                        sX += p.Value * (double)p.X;
                        sY += p.Value * (double)p.Y;
                        sV += p.Value;
                    }
                }
                return new PointF((float)(sX / sV), (float)(sY / sV));
            }
        }

        /// <summary>
        /// Flux is the plain sum of Values, and RMagnitude is set to that same sum, so it grows
        /// with brightness.
        /// </summary>
        public Star CreateStar()
        {
            Star star = new Star();
            // -1 marks the star as not yet matched to any catalog star.
            star.id_match = -1;

            star.peak = this.Peak.Value;
            double sV = 0;
            {
                for (int i = 0; i < this.Count; i++)
                    sV += this[i].Value;
            }
            star.flux = sV;
            star.radious = Math.Sqrt(this.Count / Math.PI);
            MeanStarImageRadius mean_radius = new MeanStarImageRadius(this);
            // The single-group MeanStarImageRadius has zero gradient, so for a positive peak this
            // gives the same equivalent-circle radius as the line above: 12 pixels give sqrt(12/π)
            // ≈ 1.95.
            star.radious = mean_radius.getRadius(star.peak);
            star.RMagnitude = sV;

            List<element> list = new List<element>();
            for (int i = 0; i < this.Count; i++)
            {
                list.Add(new element(i, this[i].Value));
            }
            // The sort is ascending by value, so reading from the end of list visits pixels
            // brightest first.
            list.Sort(comparer);
            double sX = 0, sY = 0;
            double sW = 0;
            // With 5 set and 20 pixels, the 5 brightest always count. The following pixels are
            // added only while they stay above 80% of the peak, and the first fainter one ends the
            // scan because the order is descending.
            int n = this.pixels_for_astrometry;
            if (n <= 0 || n > this.Count)
                n = this.Count;
            {
                for (int i = 0; i < n; i++)
                {
                    Pixel p = this[list[list.Count - i - 1].index];
                    sX += (p.X + 0.5) * p.Value;
                    sY += (p.Y + 0.5) * p.Value;
                    sW += p.Value;
                }

                for (int i = n; i < this.Count; i++)
                {
                    Pixel p = this[list[list.Count - i - 1].index];
                    if (p.Value > star.peak * 0.8)
                    {
                        sX += (p.X + 0.5) * p.Value;
                        sY += (p.Y + 0.5) * p.Value;
                        sW += p.Value;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // Centroid in pixel-centre coordinates, weighted by Value.
            star.x = sX / sW; ;
            star.y = sY / sW;

            return star;
        }

        /// <summary>
        /// Uses a default MeanStarImageRadius.
        /// </summary>
        public List<AdjoiningPixel> deblend(double base_step)
        {
            return deblend(base_step, new MeanStarImageRadius());
        }

        /// <summary>
        /// Empties this group: each pass removes the region above a threshold around the current
        /// peak, and the loop ends when no pixels remain. A group of 10000 or more pixels is
        /// returned unchanged as the only element.
        /// </summary>
        public List<AdjoiningPixel> deblend(double base_step, MeanStarImageRadius mean_radius)
        {
            const double STEP_COEFFICIENT = 1.0;

            List<AdjoiningPixel> deblended = new List<AdjoiningPixel>();
            if (this.Count >= 10000)
            {
                deblended.Add(this);
                return deblended;
            }

            while (this.Count > 0)
            {
                Pixel peak_p = this.Peak;

                // The threshold sits step·sqrt(peak/step + 1) below the peak. Peak 100 with step 4
                // gives 100 − 4·sqrt(26) ≈ 79.6, so the cut widens slowly as peaks get brighter.
                this.current_threshold = peak_p.Value - base_step * Math.Sqrt(peak_p.Value / base_step + 1);
                this.current_ap = new AdjoiningPixel();
                // The peak pixel is taken first whenever it lies above the threshold, so each such
                // pass shrinks this list.
                this.extract(peak_p.X, peak_p.Y);

                PointF cog1 = this.current_ap.GravityCenter;

                // A part counts as a neighbour if any of its pixels touches the new region
                // (4-neighbour or same position), or if its centre of gravity lies within
                // STEP_COEFFICIENT pixels of the region's centre. n counts these parts and
                // adjacent_ap keeps the last one.
                AdjoiningPixel adjacent_ap = null;
                int n = 0;
                for (int i = 0; i < deblended.Count; i++)
                {
                    AdjoiningPixel ap = deblended[i];
                    if (this.current_ap.isAdjoining(ap))
                    {
                        adjacent_ap = ap;
                        n++;
                    }
                    else
                    {
                        PointF cog2 = ap.GravityCenter;
                        double distance = Math.Sqrt((float)((cog1.X - cog2.X) * (cog1.X - cog2.X) + (cog1.Y - cog2.Y) * (cog1.Y - cog2.Y)));
                        if (distance < STEP_COEFFICIENT)
                        {
                            adjacent_ap = ap;
                            n++;
                        }
                    }
                }

                // With no neighbour the region becomes a new part, and with one it is merged into
                // that part. With two or more it is added nowhere, so its pixels drop out of the
                // result.
                if (n == 0)
                {
                    deblended.Add(this.current_ap);
                }
                else if (n == 1)
                {
                    for (int i = 0; i < this.current_ap.Count; i++)
                    {
                        Pixel p = this.current_ap[i];
                        adjacent_ap.Add(p);
                    }
                }
                else
                {
                    // can not to merge
                }
            }
            return deblended;
        }

        /// <summary>
        /// Compares every pixel pair, so the cost is Count × ap.Count. Returns true when two pixels
        /// differ by one step horizontally or vertically, or share a position.
        /// </summary>
        private bool isAdjoining(AdjoiningPixel ap)
        {
            for (int i = 0; i < this.Count; i++)
            {
                Pixel p = this[i];
                for (int j = 0; j < ap.Count; j++)
                {
                    Pixel ap_p = ap[j];
                    if (Math.Abs(p.X - ap_p.X) + Math.Abs(p.Y - ap_p.Y) <= 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Recursive 4-connected fill from (x, y). It takes the pixel at those coordinates if its
        /// Value exceeds current_threshold, moves it from this list into current_ap, and recurses
        /// on its four neighbours. Removal stops a pixel from being taken twice, which ends the
        /// recursion. Depth can reach the size of the region, and each call searches the list
        /// linearly.
        /// </summary>
        private void extract(int x, int y)
        {
            for (int i = 0; i < this.Count; i++)
            {
                Pixel p = this[i];
                if (p.X == x && p.Y == y && p.Value > this.current_threshold)
                {
                    this.current_ap.Add(p);
                    this.RemoveAt(i);
                    this.extract(x, y - 1);
                    this.extract(x - 1, y);
                    this.extract(x + 1, y);
                    this.extract(x, y + 1);
                    return;
                }
            }
        }

        /// <summary>
        /// Orders ascending by value, with null placed before any element.
        /// </summary>
        private static int comparer(element a, element b)
        {
            if (a == null)
            {
                if (b == null)
                    return 0;
                return -1;
            }
            if (b == null)
            {
                return 1;
            }

            return a.value < b.value ? -1 : a.value > b.value ? 1 : 0;
        }
    }

    /// <summary>
    /// One image sample: integer coordinates and an intensity.
    /// </summary>
    public class Pixel
    {
        public int X;
        public int Y;
        public float Value;

        public Pixel(int x, int y, float value)
        {
            this.X = x;
            this.Y = y;
            this.Value = value;
        }
    }

    /// <summary>
    /// Position of a pixel in its AdjoiningPixel list plus that pixel's value, ranked by comparer.
    /// </summary>
    public class element
    {
        public int index;
        public float value;

        public element(int index, float value)
        {
            this.index = index;
            this.value = value;
        }
    }
}
