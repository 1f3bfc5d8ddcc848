using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace RENLALIO.Astronomy.Astrometry
{
    /// <summary>
    /// Finds the light sources of a bitmap: groups of touching pixels brighter than a threshold.
    /// </summary>
    public static class Centroid
    {
        /// <summary>
        /// Returns the sources, brightest first, with their brightness-weighted centre.
        /// </summary>
        /// <param name="img">The bitmap; with mark set, a cross is drawn on each source.</param>
        /// <param name="threshold">Grey level (0..255) a pixel must pass to belong to a source.</param>
        /// <param name="maxRadius">Sources of a larger radius, in pixels, are not stars.</param>
        /// <param name="maxSources">Most sources returned.</param>
        /// <param name="maxPixels">Sources of more pixels are dropped.</param>
        /// <param name="minPixels">Sources of fewer pixels are dropped as noise.</param>
        /// <param name="step">Distance in pixels between the scanned seed pixels.</param>
        /// <param name="mark">Draw a cross on each source found.</param>
        public static List<Star> FindLightsSources(ref Bitmap img, int threshold, int maxRadius, int maxSources, int maxPixels, int minPixels, int step, bool mark)
        {
            int w = img.Width, h = img.Height;
            byte[] gray = new byte[w * h];
            BitmapData bd = img.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            byte[] row = new byte[w * 3];
            for (int y = 0; y < h; y++)
            {
                Marshal.Copy(bd.Scan0 + y * bd.Stride, row, 0, row.Length);
                for (int x = 0; x < w; x++) gray[y * w + x] = (byte)((row[3 * x] + row[3 * x + 1] + row[3 * x + 2]) / 3);
            }
            img.UnlockBits(bd);

            List<Star> stars = new List<Star>();
            bool[] seen = new bool[w * h];
            Stack<int> todo = new Stack<int>();
            step = Math.Max(1, step);
            for (int y = 0; y < h; y += step)
                for (int x = 0; x < w; x += step)
                {
                    int seed = y * w + x;
                    if (seen[seed] || gray[seed] < threshold) continue;
                    double sx = 0, sy = 0, sv = 0, peak = 0;
                    int count = 0;
                    seen[seed] = true;
                    todo.Push(seed);
                    while (todo.Count > 0)
                    {
                        int p = todo.Pop();
                        int px = p % w, py = p / w;
                        double v = gray[p] - threshold + 1;
                        sx += (px + 0.5) * v; sy += (py + 0.5) * v; sv += v;
                        peak = Math.Max(peak, gray[p]);
                        count++;
                        foreach (int q in new[] { px > 0 ? p - 1 : -1, px < w - 1 ? p + 1 : -1, py > 0 ? p - w : -1, py < h - 1 ? p + w : -1 })
                            if (q >= 0 && !seen[q] && gray[q] >= threshold) { seen[q] = true; todo.Push(q); }
                    }
                    double radious = Math.Sqrt(count / Math.PI);
                    if (count < minPixels || count > maxPixels || radious > maxRadius) continue;
                    stars.Add(new Star { x = sx / sv, y = sy / sv, radious = radious, peak = peak, flux = sv });
                }
            stars.Sort((a, b) => b.flux.CompareTo(a.flux));
            if (stars.Count > maxSources) stars.RemoveRange(maxSources, stars.Count - maxSources);

            if (mark)
                using (Graphics g = Graphics.FromImage(img))
                    foreach (Star s in stars)
                    {
                        g.DrawLine(Pens.Red, (float)s.x - 3, (float)s.y, (float)s.x + 3, (float)s.y);
                        g.DrawLine(Pens.Red, (float)s.x, (float)s.y - 3, (float)s.x, (float)s.y + 3);
                    }
            return stars;
        }
    }
}
