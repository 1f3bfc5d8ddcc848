/*
 * Draws two-series samples as a scatter plot around the control's centre, series 0 on x and series
 * 1 on y, inside an outer circle scaled to the largest absolute value and with a circle at the RMS
 * radius. The plot is kept in a bitmap that OnPaint copies to the screen. DrawLast chooses between
 * a full Redraw, when the extremes or RMS have changed, and adding only the newest point. Reset
 * discards the bitmap and sets sentinel values so the next DrawLast finds a change.
 */
using RENLALIO.Discrete;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EQAlign.Controls
{
    public partial class DispersionChart : UserControl
    {

        public SolidBrush pencilBrush;
        public SolidBrush pencilInfo;
        public Pen pencilOutCircle;
        public Pen pencilRMS;
        public Sampler sampler;

        private Font fntInfo;
        /// <summary>
        /// Cached image, disposed and replaced on each Redraw and on Reset.
        /// </summary>
        private Bitmap plot;

        /// <summary>
        /// Extremes and RMS the current scale was built from; DrawLast compares the sampler against
        /// them.
        /// </summary>
        private double max;
        private double min;
        private double rms;

        public DispersionChart()
        {
            InitializeComponent();

            pencilBrush = new SolidBrush(Color.DarkBlue);
            pencilInfo = new SolidBrush(Color.DarkRed);
            pencilOutCircle = new Pen(Color.Black);
            pencilRMS = new Pen(Color.DarkGreen);
            fntInfo = new Font("SansSherif", 8f);
            Reset();
        }

        public void Reset()
        {
            if (plot != null)
                plot.Dispose();
            plot = null;
            max = Double.MinValue;
            min = Double.MaxValue;
            rms = Double.MaxValue;
        }

        /// <summary>
        /// Reads series 0 and 1 only. A new maximum, a new minimum or a different RMS leads to a
        /// full Redraw; otherwise only the last sample is plotted.
        /// </summary>
        public void DrawLast()
        {
            bool newScale = false;
            if (this.sampler != null)
            {
                if (sampler.Max[0] > max || sampler.Max[1] > max
                    || sampler.Min[0] < min || sampler.Min[1] < min
                    || rms != Math.Max(sampler.RMS(0), sampler.RMS(1)))
                {
                    max = Math.Max(sampler.Max[0], sampler.Max[1]);
                    min = Math.Max(sampler.Min[0], sampler.Min[1]);
                    rms = Math.Max(sampler.RMS(0), sampler.RMS(1));
                    newScale = true;
                }
                if (newScale)
                    Redraw();
                else DrawLastPoint();
            }
        }

        /// <summary>
        /// Rebuilds the bitmap at the control's client size: outer circle, RMS circle with its
        /// label, then every sample.
        /// </summary>
        public void Redraw()
        {
            max = Math.Max(sampler.Max[0], sampler.Max[1]);
            min = Math.Min(sampler.Min[0], sampler.Min[1]);
            int width = ClientRectangle.Width, height = ClientRectangle.Height;

            int centerX = width / 2;
            int centerY = height / 2;
            int mvalue = Math.Min(width, height);
            // The outer circle spans minus to plus the rounded-up largest absolute value. Example:
            // extremes 3.4 and -2.6 give 8 units, so 180 px gives 22.5 px per unit.
            double raMaxValue = 2.0 * Math.Ceiling(Math.Max(Math.Abs(max), Math.Abs(min)));
            double pixelWeight = mvalue / raMaxValue;
            if (plot != null)
                plot.Dispose();
            plot = new Bitmap(width, height);

            using (Graphics g = Graphics.FromImage(plot))
            {
                g.DrawEllipse(pencilOutCircle, centerX - mvalue / 2, centerY - mvalue / 2, mvalue, mvalue);
                // RMS radius in pixels; the label is then lifted above the circle by its text
                // height plus 2.
                int rmsPixel = (int)(pixelWeight * rms);
                g.DrawEllipse(pencilRMS, centerX - rmsPixel, centerY - rmsPixel, (rmsPixel) * 2, (rmsPixel) * 2);
                // Draw the rms info
                StringFormat fmt = new StringFormat(StringFormatFlags.DirectionRightToLeft);
                fmt.Alignment = StringAlignment.Center;
                String txt = rms.ToString("F1") + "\'\'";
                rmsPixel += (int)g.MeasureString(txt, fntInfo).Height + 2;
                g.DrawString(txt, fntInfo, pencilBrush, new PointF(centerX, centerY - rmsPixel), fmt);
                // Each sample becomes a 3-pixel dot, with y inverted so positive values go up.
                for (int i = 0; i < sampler.Count; i++)
                {
                    int cx = centerX + (int)(Math.Round(sampler.dV[i][0] * pixelWeight));
                    int cy = centerY - (int)(Math.Round(sampler.dV[i][1] * pixelWeight));
                    g.FillEllipse(pencilBrush, new Rectangle(cx - 1, cy - 1, 3, 3));
                }
            }           
            this.Refresh();
        }

        /// <summary>
        /// Uses the same scale formula as Redraw on the stored extremes, so the new dot lines up
        /// with the existing ones; a missing bitmap is built first by Redraw.
        /// </summary>
        private void DrawLastPoint()
        {
            if (plot == null)
                Redraw();
            int width = plot.Width, height = plot.Height;

            int centerX = width / 2;
            int centerY = height / 2;
            double raMaxValue = Math.Min(width, height) / (2.0 * Math.Ceiling(Math.Max(Math.Abs(max), Math.Abs(min))));
            using (Graphics g = Graphics.FromImage(plot))
            {
                int cx = centerX + (int)(Math.Round(sampler.dV[sampler.Count - 1][0] * raMaxValue));
                int cy = centerY - (int)(Math.Round(sampler.dV[sampler.Count - 1][1] * raMaxValue));
                g.FillEllipse(pencilBrush, new Rectangle(cx - 1, cy - 1, 3, 3));
            }
            this.Refresh();
        }

        /// <summary>
        /// Copies the cached bitmap at the origin before the base painting.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (plot != null)
            {
                e.Graphics.DrawImage(plot, 0, 0);
            }
            base.OnPaint(e);
        }
    }
}
