using System;
using System.Collections.Generic;
using System.IO;
using RENLALIO.Imaging;

namespace EQAlign.Tests
{
    /// <summary>
    /// A patch of sky for the tests: random stars around a centre, written as a local UCAC2
    /// catalogue (index and zone files), and drawn into images by a gnomonic camera of a given
    /// scale and rotation.
    /// </summary>
    public class SyntheticSky
    {
        public readonly double CentreRA, CentreDec; // hours, degrees
        public readonly List<double[]> Stars = new List<double[]>(); // ra (deg), dec (deg), magnitude
        const double Rad = Math.PI / 180;

        public SyntheticSky(double centreRA, double centreDec, int count, double halfSize, int seed = 1)
        {
            CentreRA = centreRA; CentreDec = centreDec;
            var random = new Random(seed);
            for (int i = 0; i < count; i++)
                Stars.Add(new[] {
                    centreRA * 15 + (random.NextDouble() * 2 - 1) * halfSize / Math.Cos(centreDec * Rad),
                    centreDec + (random.NextDouble() * 2 - 1) * halfSize,
                    8 + random.NextDouble() * 3 });
        }

        /// <summary>Writes u2index.da and the zone files z&lt;n&gt; into a new folder.</summary>
        public string WriteUcac2()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            var zones = new SortedDictionary<int, List<double[]>>();
            foreach (var s in Stars)
            {
                int zone = (int)((s[1] + 90) / 0.5) + 1;
                if (!zones.ContainsKey(zone)) zones[zone] = new List<double[]>();
                zones[zone].Add(s);
            }
            int lastZone = 360;
            var index = new int[lastZone * 240];
            int running = 1;
            for (int z = 1; z <= lastZone; z++)
            {
                var list = zones.ContainsKey(z) ? zones[z] : new List<double[]>();
                list.Sort((a, b) => a[0].CompareTo(b[0]));
                for (int block = 0; block < 240; block++)
                {
                    running += list.FindAll(s => (int)(s[0] / 1.5) == block).Count;
                    index[(z - 1) * 240 + block] = running;
                }
                if (list.Count == 0) continue;
                using (var w = new BinaryWriter(File.Create(Path.Combine(dir, "z" + z))))
                    foreach (var s in list)
                    {
                        w.Write((int)Math.Round(s[0] * 3600000));
                        w.Write((int)Math.Round(s[1] * 3600000));
                        w.Write((short)Math.Round(s[2] * 100));
                        w.Write(new byte[34]); // the rest of the 44-byte record
                    }
            }
            using (var w = new BinaryWriter(File.Create(Path.Combine(dir, "u2index.da"))))
                foreach (int n in index) w.Write(n);
            return dir;
        }

        /// <summary>
        /// An image of the sky centred on (ra, dec) (hours, degrees) with the given scale
        /// (arcseconds a pixel) and rotation (degrees): north up, east left when the rotation is 0.
        /// </summary>
        public FloatImage Image(int width, int height, double ra, double dec, double scale, double rotation, double noise = 0.01, int seed = 2)
        {
            var img = new FloatImage(width, height, 1);
            var random = new Random(seed);
            for (int i = 0; i < img.Count; i++) img.Data[i] = (float)(0.1 + noise * (random.NextDouble() - 0.5));
            double s = scale / 3600 * Rad, c = Math.Cos(rotation * Rad), n = Math.Sin(rotation * Rad);
            foreach (var star in Stars)
            {
                double a = star[0] * Rad - ra * 15 * Rad, d = star[1] * Rad, d0 = dec * Rad;
                double div = Math.Sin(d) * Math.Sin(d0) + Math.Cos(d) * Math.Cos(d0) * Math.Cos(a);
                double xi = Math.Cos(d) * Math.Sin(a) / div;
                double eta = (Math.Sin(d) * Math.Cos(d0) - Math.Cos(d) * Math.Sin(d0) * Math.Cos(a)) / div;
                double x = width / 2 - (xi * c - eta * n) / s, y = height / 2 - (xi * n + eta * c) / s;
                DrawStar(img, x, y, 0.85 * Math.Pow(10, -0.4 * (star[2] - 8)));
            }
            return img;
        }

        public static void DrawStar(FloatImage img, double x, double y, double peak, double sigma = 1.5)
        {
            for (int py = (int)y - 8; py <= (int)y + 8; py++)
                for (int px = (int)x - 8; px <= (int)x + 8; px++)
                {
                    if (px < 0 || py < 0 || px >= img.Width || py >= img.Height) continue;
                    double r2 = (px + 0.5 - x) * (px + 0.5 - x) + (py + 0.5 - y) * (py + 0.5 - y);
                    img.Data[py * img.Stride + px] = (float)Math.Min(1, img.Data[py * img.Stride + px] + peak * Math.Exp(-r2 / (2 * sigma * sigma)));
                }
        }
    }
}
