/*
 * Marks point light sources in the image with soft discs that have a red centre. Apply derives a
 * 0–255 detection threshold from the first-plane standard deviation and the bkground percentage,
 * then converts the image to a Bitmap. Centroid.FindLightsSources lists the stars, a bell-shaped
 * radial gradient is filled over each star's circle, and the drawn bitmap is loaded back into the
 * image.
 */
using System.Collections.Generic;
using System.Drawing;

namespace RENLALIO.Imaging.Process
{
    public class StarModel : IProcess, IGProcess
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
            get { return "StarModel"; }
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

        /// <summary>
        /// extend (0 to 10) is added to each star's drawn radius, amount (0 to 1) scales that
        /// radius, and bkground (0 to 100) is a percentage used in the threshold.
        /// </summary>
        public StarModel()
        {
            properties = new PropertiesCollection();
            properties.Add("extend", (float)0, (float)10, (float)1);
            properties.Add("amount", (float)0, (float)1, (float)1);
            properties.Add("bkground", (float)0, (float)100, (float)75);

            targetplane = Channel.all;
            applyMask = false;
        }

        public StarModel(FloatImage image)
        {
            properties = new PropertiesCollection();
            properties.Add("extend", (float)0, (float)10, (float)1);
            properties.Add("amount", (float)0, (float)1, (float)1);
            properties.Add("bkground", (float)0, (float)100, (float)75);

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

            float amount = (float)properties["amount"];
            float extend = (float)properties["extend"];
            float bkground = (float)properties["bkground"];

            image.GetInfo();
            image.StdDevHist(0.01f, 10f);
            image.GetInfo();
            float thr = image.StdDev[0] * 2;
            // thr is twice the first-plane standard deviation, and the threshold is bkground
            // percent of 255 − 255·thr. For example, StdDev 0.05 and bkground 75 give 0.75 ×
            // 229.5, truncated to 172.
            int thre = (int)((bkground * (255.0 - thr * 255.0)) / 100.0);

            // img is passed by ref, so the drawing and the conversion back use whatever bitmap it
            // holds after the search.
            Bitmap img = image.ToBitmap();
            List<RENLALIO.Astronomy.Astrometry.Star> st =
                RENLALIO.Astronomy.Astrometry.Centroid.FindLightsSources(ref img, thre, 15,img.Width/2, 1000, 5, 1, false);

            Graphics g = Graphics.FromImage(img);
            foreach (RENLALIO.Astronomy.Astrometry.Star star in st)
            {
                // Drawn radius = detected radius × amount + extend; radius 3 with amount 1 and
                // extend 1 gives an 8×8 box.
                RectangleF r = FindCircleRect((float)star.x, (float)star.y, (float)star.radious * amount + extend);
                System.Drawing.Drawing2D.GraphicsPath p = new System.Drawing.Drawing2D.GraphicsPath();
                p.AddEllipse(r);
                System.Drawing.Drawing2D.PathGradientBrush pgb = new System.Drawing.Drawing2D.PathGradientBrush(p);
                pgb.CenterColor = Color.Red;
                // The colour falls from red at the centre toward the path's surround colour along
                // a bell-shaped curve.
                pgb.SetSigmaBellShape(1.0f, 1.0f);
                g.FillEllipse(pgb, r);
                pgb.Dispose();
            }


            // The painted discs reach the image only through FromBitmap; the bitmap is disposed
            // afterwards.
            image.FromBitmap(img);
            img.Dispose();
            st.Clear();
            
        }

        /// <summary>
        /// Bounding box of the circle centred at (x, y); (10, 20) with radius 4 gives an 8×8 box at
        /// (6, 16).
        /// </summary>
        private static RectangleF FindCircleRect(float x, float y, float Rad)
        {
            RectangleF r = new RectangleF(x - Rad, y - Rad, Rad * 2, Rad * 2);
            return r;
        }
    }
}
