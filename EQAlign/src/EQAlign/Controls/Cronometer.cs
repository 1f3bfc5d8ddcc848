/*
 * Shows elapsed hours, minutes and seconds since a start time as a digital clock built from glyphs
 * of an embedded strip bitmap. A one-second timer repaints the off-screen bitmap that the picture
 * box displays. Left-click pauses or resumes the timer and right-click restarts the count from
 * now.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace EQAlign.Controls
{
    public partial class Cronometer : UserControl
    {
        /// <summary>
        /// Start time; the display always shows the time since this instant.
        /// </summary>
        DateTime ti;
        Timer tmr;
        Bitmap bmpCrono;
        Bitmap bmpDigits;
        /// <summary>
        /// True while paused; stopping the timer only freezes the display, and ti keeps counting,
        /// so resuming shows the full time since ti.
        /// </summary>
        bool lapse;

        public Cronometer()
        {
            InitializeComponent();

            ti = DateTime.Now;
            tmr = new Timer();
            tmr.Interval = 1000;
            tmr.Tick += new EventHandler(Tick);
            bmpCrono = new Bitmap(412, 88, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Assembly a = Assembly.GetExecutingAssembly();
            // Glyph strip: ten 62 by 88 pixel digit cells, then a 20 pixel wide separator at x =
            // 620.
            bmpDigits = new Bitmap(a.GetManifestResourceStream("EQAlign.Resources.digits.bmp"));
            picCrono.Image = bmpCrono;
            tmr.Start();
        }

        void Tick(object sender, EventArgs e)
        {
            // Hidden controls skip drawing.
            if (!Visible) return;
            TimeSpan ts = DateTime.Now.Subtract(ti);
            int[] d = new int[6];
            d[0] = ts.Hours;
            // Each pair becomes tens and units, e.g. 47 minutes gives d[2] = 4, d[3] = 7.
            GetDigits(ref d[0], ref d[1]);
            d[2] = ts.Minutes;
            GetDigits(ref d[2], ref d[3]);
            d[4] = ts.Seconds;
            GetDigits(ref d[4], ref d[5]);

            using (Graphics g = Graphics.FromImage(bmpCrono))
            {
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                int dx = 0;
                for (int i = 0; i < 6; i++)
                {
                    if (i == 2 || i == 4)
                    {
                        g.DrawImage(bmpDigits,
                            new Rectangle(i * 62 + dx, 0, 20, 88),
                            new Rectangle(620, 0, 20, 88),
                            GraphicsUnit.Pixel);
                        // Later digits shift 18 pixels right, so the six digits and two separators
                        // span 6 * 62 + 36 = 408 of the 412 pixels.
                        dx += 18;
                    }

                    g.DrawImage(bmpDigits,
                        new Rectangle(i * 62 + dx, 0, 62, 88),
                        new Rectangle(d[i] * 62, 0, 62, 88),
                        GraphicsUnit.Pixel);
                }
            }
            picCrono.Refresh();
        }

        /// <summary>
        /// Splits d1 into tens (left in d1) and units (put in d2).
        /// </summary>
        void GetDigits(ref int d1, ref int d2)
        {
            int i = (d1 / 10);
            d2 = d1 - i * 10;
            d1 = i;
        }

        public void ResetCrono()
        {
            ti = DateTime.Now; 
        }

        private void picCrono_MouseDown(object sender, MouseEventArgs e)
        {
            if(e.Button== MouseButtons.Left)
            {
                lapse = !lapse;
                if (lapse) tmr.Stop();
                else tmr.Start();
            }
            else if(e.Button == MouseButtons.Right)
            {
                ResetCrono();
            }
        }
    }


}
