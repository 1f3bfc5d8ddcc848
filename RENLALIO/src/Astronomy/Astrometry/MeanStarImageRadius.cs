/*
 * Models star image radius as base_radius + gradient·log10(peak), where the radius is that of a
 * circle with the same area as a pixel group. With ten or more groups both terms are fitted by
 * least squares; with fewer, the mean radius is used with no slope. The other constructors give a
 * zero model or one group's own radius.
 */
using System;
using System.Collections.Generic;
using RENLALIO.Matrix;

namespace RENLALIO.Astronomy.Astrometry {
    public class MeanStarImageRadius
    {
        protected double base_radius = 0;
        protected double gradient = 0;

        public MeanStarImageRadius()
        {
        }

        public MeanStarImageRadius(List<AdjoiningPixel> ap_list)
        {
            // The rows are the normal equations n·b + Σl·g = Σr and Σl·b + Σl²·g = Σl·r, with l =
            // log10(peak). The right-hand sums are entered negated in the third column.
            if (ap_list.Count >= 10)
            {
                SimultaneousEquation se = new SimultaneousEquation(2);
                unchecked
                {
                    for (int i = 0; i < ap_list.Count; i++)
                    {
                        AdjoiningPixel ap = ap_list[i];
                        double peak = ap.PeakValue;
                        // Equivalent-circle radius: 28 pixels give sqrt(28/π) ≈ 2.99.
                        double radius = Math.Sqrt(ap.Count / Math.PI);
                        se.coef[0, 0] += 1;
                        se.coef[0, 1] += Math.Log(peak) / Math.Log(10);
                        se.coef[0, 2] -= radius;
                        se.coef[1, 0] += Math.Log(peak) / Math.Log(10);
                        se.coef[1, 1] += Math.Log(peak) / Math.Log(10) * Math.Log(peak) / Math.Log(10);
                        se.coef[1, 2] -= Math.Log(peak) / Math.Log(10) * radius;
                    }
                }
                se.solve();
                this.base_radius = se.getAnswer(0);
                this.gradient = se.getAnswer(1);
            }
            else
            {
                this.base_radius = 0;
                this.gradient = 0;
                unchecked
                {
                    for (int i = 0; i < ap_list.Count; i++)
                    {
                        AdjoiningPixel ap = ap_list[i];
                        double r = Math.Sqrt(ap.Count / Math.PI);
                        base_radius += r;
                    }
                    // An empty list gives 0/0 here, so base_radius becomes NaN.
                    base_radius /= (double)ap_list.Count;
                }
            }
        }
        
        public MeanStarImageRadius(AdjoiningPixel ap)
        {
        	this.base_radius = Math.Sqrt(ap.Count / Math.PI);
            this.gradient = 0;
        }


        /// <summary>
        /// Base 1.5, gradient 0.8 and peak 1000 give 1.5 + 0.8·3 = 3.9.
        /// </summary>
        public double getRadius(double peak)
        {
            return base_radius + gradient * Math.Log(peak) / Math.Log(10);
        }

        public string getOutputString()
        {
            return this.paramString();
        }

        protected string paramString()
        {
            return "radius = " + base_radius + " + " + gradient + " log_10 ( peak )";
        }
    }
}
