/*
 * Plots a Sampler's time series as scrolling line charts in a PictureBox, with a crosshair readout
 * under the mouse. Samples arrive through Add, which updates the horizontal scroll range, and Draw
 * renders the visible window into a new bitmap through DrawHist. DrawHist also records xoffset
 * and, when auto Y scaling is on, zoomY and yoffset. graph_MouseMove reuses those values to map
 * the pointer back to time and value, drawing over a clone of that bitmap. The per-series flag
 * arrays that DrawHist reads are created by Reset, which Initialize and SetSampler call.
 */
using RENLALIO.Discrete;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace EQAlign.Controls
{
    public partial class DataChart : UserControl
    {
        public Color colorBkGrnd;
        public Color colorLineZero;
        public Color colorLines;
        public Color colorCross;
        public Pen[] pencilData;
        public Pen[] pencilFilter;
        public Pen[] pencilTendence;
        /// <summary>
        /// Holds the times (dT), values (dV), optional dates and extremes that the drawing and
        /// readout steps read; assigning it directly skips the flag setup done by Reset.
        /// </summary>
        public Sampler sampler;

        /// <summary>
        /// Sum of the day gaps between consecutive dated samples, added to by the dated Add
        /// overload and cleared by Initialize.
        /// </summary>
        private double sampleLapse;

        /// <summary>
        /// Per-series flags sized by Reset to sampler.series; DrawHist indexes them by series, so
        /// they must be rebuilt when the series count changes.
        /// </summary>
        private bool[] drawtrend;
        private bool[] drawwavelet;
        private bool[] normalize;
        /// <summary>
        /// Pixels per unit of time (zoomX) and per unit of value (zoomY).
        /// </summary>
        private float zoomX;
        private float zoomY;
        /// <summary>
        /// Value drawn on the baseline row, set by DrawHist and reused by the mouse readout.
        /// </summary>
        private double yoffset;
        /// <summary>
        /// Left margin in pixels that right-aligns a series narrower than the panel.
        /// </summary>
        private int xoffset;
        /// <summary>
        /// Last rendered chart; mouse overlays are drawn on clones of it, so it stays unmarked for
        /// the next pointer move.
        /// </summary>
        private Bitmap bmpchart;
        private Bitmap bmpstat;
        private bool autoYscale;

        /// <summary>
        /// When true, zero sits at mid height and the fixed-scale bitmap is twice as tall, so
        /// values of both signs fit.
        /// </summary>
        public bool negativeValues;
        public bool drawInfo;

        /// <summary>
        /// Turning auto scaling off restores both zooms from the track bars and recomputes the
        /// scroll range; turning it on takes effect at the next DrawHist, which fits zoomY to the
        /// visible data.
        /// </summary>
        public bool AxisYAutoscale
        {
            set
            {
                autoYscale = value;
                if (!autoYscale)
                {
                    // Track bar value v from 1 to 15 maps to a zoom: below 5 it gives 1/(6-v), so
                    // 1 gives 0.2 and 4 gives 0.5; from 5 up it gives v-4, so 5 gives 1 and 15
                    // gives 11.
                    zoomY = (YFactor.Value < 5) ? 1 / (float)(6 - YFactor.Value) : (float)YFactor.Value - 4;
                    zoomX = (XFactor.Value < 5) ? 1 / (float)(6 - XFactor.Value) : (float)XFactor.Value - 4;
                    ScrollMargins();
                }
            }
        }

        public DataChart()
        {
            InitializeComponent();

            // Pens are indexed by series number, and these arrays define four colours each.
            this.pencilData = new Pen[] { new Pen(Color.DeepSkyBlue), new Pen(Color.Orange), new Pen(Color.White), new Pen(Color.Yellow) };
            this.pencilFilter = new Pen[] { new Pen(Color.White), new Pen(Color.Red), new Pen(Color.Yellow), new Pen(Color.DeepSkyBlue) };
            this.pencilTendence = new Pen[] { new Pen(Color.Red), new Pen(Color.Gray), new Pen(Color.White), new Pen(Color.White) };

            colorBkGrnd = Color.Black;
            colorLines = Color.DarkGray;
            colorLineZero = Color.White;
            colorCross = Color.DimGray;

            zoomX = 1.0f;
            zoomY = 4.0f;

            negativeValues = true;
            autoYscale = false;
            drawInfo = true;
        }

        /// <summary>
        /// Replaces the sampler with an empty one of the given series count, clears the date lapse
        /// and rebuilds the per-series flags.
        /// </summary>
        public void Initialize(int scales, int series)
        {
            this.sampleLapse = 0;

            if (sampler != null)
            {
                sampler = null;
            }
            this.sampler = new Sampler(series);
            Reset();
        }

        public void Reset(int scales)
        {
            sampler.Reset();
        }

        public void ResetWavelet(int scales)
        {
        }

        /// <summary>
        /// Adopts an existing sampler, rebuilds the flags for its series count and moves the scroll
        /// bar to show its newest samples.
        /// </summary>
        public void SetSampler(Sampler sampler)
        {
            this.sampler = sampler;
            Reset();
            ScrollMargins();
        }

        /// <summary>
        /// Each add re-runs ScrollMargins, which parks the scroll bar at the right end so the
        /// newest samples stay in view; nothing is redrawn here.
        /// </summary>
        public void Add(double T, double[] sample)
        {
            sampler.Add(T, sample);
            ScrollMargins();
        }

        public void Add(double T, DateTime date, double[] sample)
        {
            sampler.Add(T, date, sample);
            // A gap needs two dates; samples twelve hours apart add 0.5 to sampleLapse.
            if (sampler.Count > 1)
                this.sampleLapse += sampler.lstDate[sampler.Count - 1].Subtract(sampler.lstDate[sampler.Count - 2]).TotalDays;

            ScrollMargins();
        }

        public void Add(double T, double[] sample, bool draw)
        {
            Add(T, sample);
            if (draw) Draw();
        }

        public void WaveletDenoise(bool autodenoise, double sigmaFactor)
        {
            if (sampler != null)
            {
            }
        }

        public void Draw()
        {
            // A missing sampler or time list leaves the current image as it is. With auto Y
            // scaling the bitmap is sized to the panel, so panel scrolling and the Y track bar are
            // turned off.
            if (sampler == null || sampler.dT == null) return;
            pnGraph.AutoScroll = !autoYscale;
            YFactor.Visible = !autoYscale;

            // DrawHist returns null for an empty sampler or a zero height, which clears the
            // picture box.
            this.bmpchart = DrawHist();
            graph.Image = bmpchart;
        }


        #region Event handlers
        /// <summary>
        /// Redraws from the new scroll.Value, which DrawHist converts into the first visible
        /// sample.
        /// </summary>
        private void scroll_Scroll(object sender, ScrollEventArgs e)
        {
            Draw();
        }

        private void XFactor_MouseUp(object sender, MouseEventArgs e)
        {
            // X zoom changes the pixel width of the whole series, so the scroll range is
            // recomputed before drawing.
            zoomX = (XFactor.Value < 5) ? 1 / (float)(6 - XFactor.Value) : (float)XFactor.Value - 4;
            ScrollMargins();
            Draw();
        }

        private void YFactor_MouseUp(object sender, MouseEventArgs e)
        {
            // Y zoom does not change the horizontal extent, so only a redraw follows; with auto Y
            // scaling DrawHist replaces this value.
            zoomY = (YFactor.Value < 5) ? 1 / (float)(6 - YFactor.Value) : (float)YFactor.Value - 4;
            Draw();
        }

        private void graph_MouseMove(object sender, MouseEventArgs e)
        {
            // Needs samples and a rendered chart; bmpchart is cloned below, so it must hold the
            // image from the last Draw.
            if (drawInfo && sampler != null && sampler.Count > 0 && graph.Image != null)
            {
                // Inverts the x mapping of DrawHist, pixel = t*zoomX + xoffset - scroll.Value.
                // Example: scroll 90, pointer at 130, xoffset 0 and zoomX 2 give t = 110.
                float xf = (scroll.Value + e.X - xoffset) / zoomX;
                int indx = 0;
                // Finds the first sample at or after that time, clamped to the last one; index 0
                // has no earlier sample to interpolate from, so nothing is drawn.
                for (; indx < sampler.Count; indx++) if (sampler.dT[indx] >= xf) break;
                if (!(indx < sampler.Count)) indx = sampler.Count - 1;
                if (indx == 0) return;
                // xf becomes the time past the previous sample and stp the gap to the next one,
                // used to interpolate each marker.
                xf -= (float)sampler.dT[indx - 1];
                float stp = (float)(sampler.dT[indx] - sampler.dT[indx - 1]);

                Bitmap plot = (Bitmap)bmpchart.Clone();
                Graphics g = Graphics.FromImage(plot);
                g.CompositingQuality = CompositingQuality.HighQuality;

                g.DrawLine(new Pen(colorCross), e.X, 0, e.X, plot.Height);
                g.DrawLine(new Pen(colorCross), 0, e.Y, plot.Width, e.Y);

                int alto = plot.Height;
                // Same baseline as midY in DrawHist: mid height when negative values are shown,
                // otherwise the bottom row.
                int baseY = negativeValues ? alto / 2 : alto;
                Font fnt = new Font(new FontFamily("Tahoma"), 10f, FontStyle.Bold, GraphicsUnit.Pixel);

                String str, txt;
                if (sampler.lstDate != null && sampler.lstDate.Count == sampler.Count)
                {
                    // Series whose first and last dates share a day of month show elapsed seconds,
                    // dates in year 1 show only the clock time, others the full date; without a
                    // date per sample the raw time is shown.
                    if (sampler.lstDate[0].Day == sampler.lstDate[sampler.Count - 1].Day)
                        txt = "T: " + sampler.dT[indx - 1].ToString("F1") + "s";
                    else if (sampler.lstDate[indx - 1].Year == 1)
                        txt = "Date: " + sampler.lstDate[indx - 1].ToString("HH:mm:ss");
                    else txt = "Date: " + sampler.lstDate[indx - 1].ToString("dd/MM/yyyy HH:mm:ss");
                }
                else txt = "T: " + sampler.dT[indx - 1].ToString("F2");

                int txtWidth = (int)g.MeasureString(txt, fnt).Width;
                str = txt + "\r\n";

                float newY;
                for (int j = 0; j < sampler.series; j++)
                {
                    // Puts the marker on the straight segment between samples indx-1 and indx at
                    // the pointer's time; example: ysrc 100, ytgt 80, gap 10 and xf 4 give row 92.
                    // The text reports the value of sample indx-1.
                    float ytgt = baseY - (float)(sampler.dV[indx][j] - yoffset) * zoomY;
                    if (!(indx - 1 < 0))
                    {
                        float ysrc = baseY - (float)(sampler.dV[indx - 1][j] - yoffset) * zoomY;
                        float sl = (ytgt - ysrc) / stp;
                        float ydif = sl * xf;
                        ytgt = ysrc + ydif;
                    }
                    // Series beyond the filter pens get a text line but no marker.
                    if (j < pencilFilter.Length)
                        g.DrawEllipse(pencilFilter[j], new Rectangle(e.X - 2, (int)ytgt - 2, 5, 5));

                    txt = "V(" + j.ToString() + "): " + sampler.dV[indx - 1][j].ToString("F2");
                    if (txtWidth < g.MeasureString(txt, fnt).Width)
                        txtWidth = (int)g.MeasureString(txt, fnt).Width;
                    str += txt + "\r\n";
                }

                // Inverts y = baseY - (v - yoffset)*zoomY to report the value under the pointer
                // row.
                newY = (float)yoffset + (baseY - (float)e.Y) / zoomY;
                txt = "Cursor: " + newY.ToString("F2");
                if (txtWidth < g.MeasureString(txt, fnt).Width)
                    txtWidth = (int)g.MeasureString(txt, fnt).Width;
                str = str + txt + "\r\n";

                SolidBrush solidBrush = new SolidBrush(Color.LightGray);

                int bx, by;
                // The text goes right of and below the pointer, moving left when the pointer is in
                // the right quarter and above when it is in the bottom quarter; its height is
                // estimated as one line per series.
                if (e.X < bmpchart.Width * 3 / 4)
                {
                    if (e.Y < bmpchart.Height * 3 / 4)
                    {
                        bx = e.X + 10;
                        by = e.Y + 10;
                    }
                    else
                    {
                        bx = e.X + 10;
                        by = e.Y - (int)(g.MeasureString("H", fnt).Height * sampler.series) - 10;
                    }
                }
                else
                {
                    if (e.Y < bmpchart.Height * 3 / 4)
                    {
                        bx = e.X - txtWidth - 10;
                        by = e.Y + 10;
                    }
                    else
                    {
                        bx = e.X - txtWidth - 10;
                        by = e.Y - (int)(g.MeasureString("H", fnt).Height * sampler.series) - 10;
                    }
                }

                g.DrawString(str, fnt, solidBrush, bx, by);
                g.Dispose();

                // Shows the overlay and disposes the previous overlay, but not bmpchart, which the
                // next move clones again.
                Image oldImage = graph.Image;
                graph.Image = plot;
                if (oldImage != null && oldImage != bmpchart) oldImage.Dispose();
            }
        }
        #endregion Event handles

        #region Drawing methods
        /// <summary>
        /// Renders the window starting at scroll.Value into a new bitmap one pixel wider than the
        /// panel: it sets xoffset, finds the first visible sample, picks the bitmap height and,
        /// with auto scaling, zoomY and yoffset, then draws the grid and one polyline per series.
        /// </summary>
        private Bitmap DrawHist()
        {
            int cnt = sampler.Count;
            int ancho = pnGraph.Width + 1;
            if (cnt == 0 || ancho <= 0) return null;

            int i = 0;
            int j;
            int k;
            double smad = -1;
            float ppx;

            int alto = cnt;

            alto = (int)Math.Round(sampler.dT[cnt - 1]);
            // Right-aligns a series narrower than the panel: last time 300, zoomX 1 and ancho 521
            // give xoffset 220, so the curve ends at the right edge.
            xoffset = Math.Max(0, ancho - 1 - (int)(alto * zoomX));
            int hpos = Math.Max(0, (int)(alto * zoomX) - ancho - 1);
            hpos = scroll.Value;

            float ypt;

            double[] angl = new double[sampler.series];
            double[] _dx = new double[sampler.series];
            double[] _sa = new double[sampler.series];
            double[] _ca = new double[sampler.series];
            double[] _sna = new double[sampler.series];
            double[] nerr = new double[sampler.series];
            float[] lp_p = new float[sampler.series];
            float[] ly_p = new float[sampler.series];

            for (int m = 0; m < sampler.series; m++)
            {
                angl[m] = 0;
                _dx[m] = 0;
                _ca[m] = 1;
                _sa[m] = 0;
                _sna[m] = 0;
                nerr[m] = 0;
                lp_p[m] = xoffset - hpos;

                // With more than 50 samples each series gets a least-squares line; the cosine and
                // sine of its angle rotate the points in the normalize branch so the trend lies
                // flat.
                if (cnt > 50)
                {
                    this.sampler.GetLeastSquareLinearFit(0, m);
                    angl[m] = -Math.Atan(this.sampler.slope[m]);
                    _ca[m] = Math.Cos(angl[m]);
                    _sa[m] = Math.Sin(angl[m]);
                    _dx[m] = -(this.sampler.intercept[m] / _sa[m]) * _ca[m];
                }
            }

            // Comenzamos a trazar la grafica

            double needed = Math.Round(sampler.dT[cnt - 1]);

            int start = 0;
            int currentadjust = (int)needed - (int)(scroll.Value / zoomX);
            // First visible time in data units; start becomes the first sample whose rounded time
            // reaches it. Example: scroll 200 at zoomX 2 gives time 100.
            currentadjust = (int)((float)scroll.Value / zoomX);
            start = 0;
            while (start < cnt && (int)Math.Round(sampler.dT[start]) < currentadjust) start++;

            // Fixed-scale height: the largest absolute extreme times zoomY, doubled below when
            // negative values share the image.
            int ptrl = (int)(Math.Max(Math.Abs(this.sampler.GMax), Math.Abs(this.sampler.GMin)) * zoomY);

            this.yoffset = 0;
            if (autoYscale)
            {
                double MaxSmad = -1e10;
                double MinSmad = 1e10;
                ppx = 0;
                i = start;
                k = scroll.Value - scroll.Value / 10 * 10;
                // Scans only the samples that fit in the panel width, over all series, so auto
                // scaling fits the visible window.
                for (; i < cnt && ppx <= ancho; i++)
                {
                    ppx = (int)((Math.Round(sampler.dT[i]) * zoomX) + xoffset - scroll.Value);
                    for (int n = 0; n < sampler.series; n++)
                    {
                        double val = sampler.dV[i][n];
                        if (val > MaxSmad)
                            MaxSmad = val;
                        if (val < MinSmad)
                            MinSmad = val;
                    }
                }
                // Range, doubled when values are centred at mid height, plus a 10% margin, into the panel height
                // less 20 px. Example: range 10 gives 22, and (342-20)/22 is about 14.6. A zero
                // range uses zoom 1.
                float valReq = (float)Math.Abs(MaxSmad - MinSmad);
                if (negativeValues)
                    valReq *= 2;
                valReq *= 1.1f;
                if (valReq == 0)
                    zoomY = 1;
                else zoomY = (pnGraph.Height - 20) / valReq;
                // Centres the visible range on mid height when negatives are shown, otherwise puts
                // the minimum on the bottom row.
                this.yoffset = negativeValues ? (MaxSmad + MinSmad) / 2 : MinSmad;

                ptrl = pnGraph.Height;
            }
            else if (negativeValues) ptrl *= 2;

            // A zero height gives no image, and heights are capped at 1024 pixels.
            if (ptrl <= 0) return null;
            if (ptrl > 1024) ptrl = 1024;
            Bitmap plot = new Bitmap(ancho, ptrl, PixelFormat.Format24bppRgb);

            using (Graphics g = Graphics.FromImage(plot))
            {
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.Clear(this.colorBkGrnd);

                ////////////////////////
                // RUDIMENTARY GRID 
                /////////////////////
                Pen zeroPen = new Pen(colorLineZero);
                Pen linePn = new Pen(colorLines);
                Pen dashPn = new Pen(colorLines);
                dashPn.DashStyle = DashStyle.Dash;
                dashPn.DashPattern = new float[] { 3, 2 };
                dashPn.Width = 1;

                Pen vLinePen;
                int midY = negativeValues ? ptrl / 2 : ptrl;

                // Grid spacing starts at 10 units and grows by 5 until lines are at least 10
                // pixels apart; zoomY 0.2 needs a step of 50.
                int step = 5;
                do { step += 5; }
                while (step * zoomY < 10);

                // Zero line, at the row where value 0 lands after the yoffset shift.
                g.DrawLine(zeroPen, 0, midY + (float)yoffset * zoomY, ancho - 1, midY + (float)yoffset * zoomY);
                bool IsDashLine = true;
                // Lines at multiples of step above and below zero alternate dashed and solid; at
                // zoom 1 every other multiple is skipped.
                for (int t = step; t < midY; t += step)
                {
                    if (IsDashLine) vLinePen = dashPn; else vLinePen = linePn;
                    IsDashLine = !IsDashLine;
                    g.DrawLine(vLinePen, 0.0f, midY - (t - (float)yoffset) * zoomY, ancho - 1, midY - (t - (float)yoffset) * zoomY);
                    g.DrawLine(vLinePen, 0.0f, midY - (-t - (float)yoffset) * zoomY, ancho - 1, midY - (-t - (float)yoffset) * zoomY);
                    if (zoomY == 1.0f) t += step;
                }

                // Adds lines at each unit from 1 to 9 on both sides, continuing the dash
                // alternation.
                for (int t = 1; t < 10; t++)
                {
                    if (IsDashLine) vLinePen = dashPn; else vLinePen = linePn;
                    IsDashLine = !IsDashLine;
                    g.DrawLine(vLinePen, 0.0f, midY - (t - (float)yoffset) * zoomY, ancho - 1, midY - (t - (float)yoffset) * zoomY);
                    g.DrawLine(vLinePen, 0.0f, midY + (t + (float)yoffset) * zoomY, ancho - 1, midY + (t + (float)yoffset) * zoomY);
                }


                //////////////////////////
                // PINTAMOS LAS CURVAS 
                //////////////////////////


                //Primer punto inicializamos
                for (int t = 0; t < sampler.series; t++)
                {
                    // Seeds each series' previous point with the first visible sample, so the
                    // first segment has zero length.
                    ly_p[t] = (float)midY - ((float)sampler.dV[start][t] - (float)yoffset) * zoomY;
                    lp_p[t] = (float)(sampler.dT[start] * zoomX + xoffset - hpos);
                }

                try
                {
                    double tA = sampleLapse / sampler.Count;

                    //Vertical grid lines
                    int stp = 30;
                    // Vertical lines every 30 time units from time 0 until they pass the right
                    // edge.
                    for (i = 0; i < (int)sampler.dT[cnt - 1] && i * zoomX + xoffset - hpos < ancho; i += stp)
                    {
                        if (IsDashLine) vLinePen = dashPn; else vLinePen = linePn;
                        IsDashLine = !IsDashLine;
                        g.DrawLine(vLinePen, i * zoomX + xoffset - hpos, 0.0f, i * zoomX + xoffset - hpos, ptrl);
                    }


                    ppx = 0;
                    i = xoffset;
                    j = start;
                    k = scroll.Value - scroll.Value / 10 * 10;
                    // Draws one segment per series from its previous point to the current sample,
                    // stopping after the first sample past the right edge so lines reach the
                    // border.
                    for (; j < cnt && ppx <= ancho; i++, j++, k++)
                    {
                        ppx = (float)(sampler.dT[j] * zoomX + xoffset - hpos);

                        for (int m = 0; m < sampler.series; m++)
                        {
                            float nxtpx = ppx;
                            ypt = (float)(sampler.dV[j][m] - yoffset);
                            if (cnt > 50 && normalize[m])
                            {
                                // Rotates (time, value) by the trend angle; the x of the first
                                // visible point is kept in nerr and subtracted from later points
                                // so the rotated curve starts at the left edge.
                                double at_pos = sampler.dT[j] + _dx[m];
                                double z = at_pos * _ca[m] - (float)ypt * _sa[m] - _dx[m] - nerr[m];
                                if (j == start)
                                {
                                    nerr[m] = z;
                                    z = 0;
                                }
                                z = z * zoomX;
                                double zy = midY - (at_pos * _sa[m] + (float)ypt * _ca[m]) * zoomY;
                                ypt = (float)zy;
                                nxtpx = (float)z;
                                g.DrawLine(pencilData[m], (float)lp_p[m], ly_p[m], nxtpx, ypt);
                            }
                            else
                            {
                                ypt = (float)(midY - ypt * zoomY);
                                g.DrawLine(pencilData[m], (float)lp_p[m], ly_p[m], ppx, ypt);
                                nxtpx = ppx;
                            }
                            lp_p[m] = nxtpx;
                            ly_p[m] = ypt;
                            smad = Math.Max(smad, (float)Math.Abs(midY - ypt));
                        }
                    }

                }
                catch (Exception er)
                {
                    // An exception while plotting, such as an index out of range, is written to
                    // the console and the partly drawn bitmap is still returned.
                    Console.Write("Error en el módulo DrawHist paso {0} Error: {1}", i, er.Message);
                }

                for (int t = 0; t < sampler.series; t++)
                {
                    if (drawtrend[t] && cnt > 50)
                    {
                        double xtmin = sampler.dT[start];
                        double xtmax = sampler.dT[cnt - 1];
                        int ytmin = midY - (int)(sampler.GetLeastSquareLinearFit(xtmin, t) * zoomY);
                        int ytmax = midY - (int)(sampler.GetLeastSquareLinearFit(xtmax, t) * zoomY);
                    }
                }
            }
            return plot;
        }

        #endregion

        /// <summary>
        /// The range covers the last time plus 10 units, in pixels, and the value is placed to show
        /// the last page. Example: last time 600, zoomX 1 and a 520-pixel panel give maximum 610,
        /// large change 520 and value 90.
        /// </summary>
        private void ScrollMargins()
        {
            if (sampler != null && sampler.Count > 0)
            {
                scroll.Value = 0;
                scroll.Maximum = (int)Math.Max(0, (Math.Round(sampler.dT[sampler.Count - 1] + 10) * zoomX));
                scroll.LargeChange = Math.Min(scroll.Maximum, pnGraph.Width);
                scroll.Value = Math.Max(0, scroll.Maximum - pnGraph.Width);
            }
        }

        /// <summary>
        /// Creates the per-series flags with trend and wavelet on and normalization off for each
        /// series.
        /// </summary>
        private void Reset()
        {
            drawtrend = new bool[sampler.series];
            drawwavelet = new bool[sampler.series];
            normalize = new bool[sampler.series];

            for (int i = 0; i < sampler.series; i++)
            {
                drawtrend[i] = true;
                drawwavelet[i] = true;
                normalize[i] = false;
            }
        }

        /// <summary>
        /// The options button only triggers a redraw.
        /// </summary>
        private void cmdOptions_Click(object sender, EventArgs e)
        {
            Draw();
        }
    }
}
