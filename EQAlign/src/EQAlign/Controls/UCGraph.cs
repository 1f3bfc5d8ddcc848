/*
 * A WinForms control that draws the RA and Dec tracking errors held in a Measures object, and
 * optionally guide pulses, as a bitmap shown in a scrolling picture box. DrawGraph is the single
 * entry point: it reads the two zoom track bars, turns their positions into pixel-per-unit scales
 * and picks a renderer for the current graph type. The realtime view is drawn by DrawHist on this
 * control; the other views build or reuse a Measures set and pass it to Graph, which asks
 * Measures.DrawHist for the plot and frames it with axis labels. Camera pixel size and focal
 * length feed CalcPixelXYFactor, whose results size Graph's bitmap, while the mouse tooltip turns
 * cursor positions back into values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EQAlign.Controls {

    /// <summary>
    /// Measure must be assigned before DrawGraph runs, because every branch reads mediciones
    /// without a null check; Pulses may stay null.
    /// </summary>
    public class UCGraph : UserControl {
        private RENLALIO.Discrete.Measures guidepulses;
        private RENLALIO.Discrete.Measures mediciones;
        private bool forcegraph;
        private graphType curvetype;
        private double cameraPixelSizeX;
        private double cameraPixelSizeY;
        private int scopeFocalLenght;
        private bool drawDCTrend;
        private bool drawARTrend;
        private bool adjustARTrend;
        private bool adjustDCTrend;
        private bool smoothARCurve;
        /// <summary>
        /// Last scales used by DrawGraph, kept so the mouse tooltip can turn pixel positions back
        /// into data values.
        /// </summary>
        private float xfactor;
        private float yfactor;
        /// <summary>
        /// Degree-to-radian and radian-to-degree factors.
        /// </summary>
        private const double rads = 0.017453292519943295;
        private const double degs = 57.29577951308232;
        private double PixelXPerArcMin;
        private double PixelYPerArcMin;
        private double ArcSecPerPixelX;
        private double ArcSecPerPixelY;
        private bool showMouse;
        /// <summary>
        /// Multiplied by the pixel-size over focal-length angle in CalcPixelXYFactor and used in
        /// the tooltip's pixel conversion.
        /// </summary>
        private const double fact = 206.26480624709637;
        private TrackBar YFactor;
        private TrackBar XFactor;
        private Panel mainPanel;
        private Panel pnLeft;
        private Panel pnGraph;
        private Panel pnHZoom;
        private Panel pnVZoom;
        private Panel panel2;
        private Panel panel1;
        private PictureBox picDeltaGrapfh;
        private ToolTip toolTip1;
        /// <summary>
        /// Left margin that Graph leaves for the Y labels; the tooltip subtracts it to find the
        /// time under the cursor.
        /// </summary>
        private int imgOffset = 20;
        private IContainer components = null;
        /// <summary>
        /// Selects which renderer DrawGraph calls; FFT, curve, statediff and infercurve all end in
        /// Graph.
        /// </summary>
        public enum graphType {
            realtime = 0,
            curve = 1,
            FFT = 2,
            statediff = 3,
            infercurve = 4
        }
        public UCGraph() {
            InitializeComponent();
            curvetype = graphType.realtime;
            forcegraph = false;
            showMouse = true;
        }

        /// <summary>
        /// GetGraph returns the picture box's own bitmap, which DrawGraph disposes at the next
        /// successful redraw.
        /// </summary>
        public bool HasGraph { get { return picDeltaGrapfh.Image != null; } }
        public Bitmap GetGraph { get { return (Bitmap)picDeltaGrapfh.Image; } }
        public RENLALIO.Discrete.Measures Pulses { get { return guidepulses; } set { guidepulses = value; } }
        public RENLALIO.Discrete.Measures Measure { get { return mediciones; } set { mediciones = value; } }
        public bool ForceGraph { set {  forcegraph = value; } }
        public graphType Curvetype { set { curvetype = value; } }
        /// <summary>
        /// Each of the three optics setters recomputes both axes, so the derived scales are only
        /// meaningful once pixel sizes and focal length have all been set.
        /// </summary>
        public double CameraPixelSizeX
        {
            set
            {
                cameraPixelSizeX = value;
                CalcPixelXYFactor();
            }
        }

        public double CameraPixelSizeY {
            set {
                cameraPixelSizeY = value;
                CalcPixelXYFactor();
            }
        }
        public int ScopeFocalLenght {
            set {
                scopeFocalLenght = value;
                CalcPixelXYFactor();
            }
        }
        public bool DrawDCTrend { set { drawDCTrend = value; } }
        public bool DrawARTrend { set { drawARTrend = value; } }
        public bool AdjustARTrend { set { adjustARTrend = value; } }
        public bool AdjustDCTrend { set { adjustDCTrend = value; } }
        public bool SmoothARCurve { set { smoothARCurve = value; } }
        public bool ShowMouse { get { return showMouse; } set { showMouse = value; } }
        /// <summary>
        /// The old image is disposed and replaced only when the renderer returns a bitmap, so a
        /// null result (no data, or no matching pulses) leaves the previous graph on screen.
        /// </summary>
        public void DrawGraph() {
            Bitmap gr = null;
            switch (curvetype) {
                case graphType.realtime:
                    // Maps bar positions to scales: position 1 gives 1/(2-1+1) = 0.5, 2 gives 1, 3
                    // gives 2 and 5 gives 4, so the low end zooms out below one pixel per unit.
                    xfactor = XFactor.Value;
                    if (xfactor < 3) xfactor = 1 / (2 - xfactor + 1);
                    else xfactor--;

                    // Position 1 gives 1/3, 3 gives 1, 4 (the default) gives 2 and 50 gives 48.
                    yfactor = YFactor.Value;
                    if (yfactor < 4) yfactor = 1 / (4 - yfactor);
                    else yfactor -= 2;
                    // The realtime view resets the Measures flags every time, overriding whatever
                    // the curve settings left on the shared object.
                    mediciones.RemoveXTrend = false;
                    mediciones.RemoveYTrend = false;
                    mediciones.SmoothXCurve = false;
                    mediciones.SmoothYCurve = false;
                    mediciones.DrawXTrend = false;
                    mediciones.DrawYTrend = true;
                    gr = DrawHist(pnGraph.Width, pnGraph.Height, xfactor, yfactor, forcegraph);
                    break;
                case graphType.curve:
                    // Position 1 gives half scale, any higher position p gives p - 1.
                    xfactor = XFactor.Value == 1 ? 0.5f : XFactor.Value - 1;
                    yfactor = YFactor.Value;
                    gr = Graph(mediciones, ref xfactor, ref yfactor, false, true);
                    break;
                case graphType.FFT:
                    // The FFT branch pins the horizontal scale at 1 and ignores the X bar.
                    xfactor = 1f;
                    yfactor = YFactor.Value;
                    gr = Graph(mediciones, ref xfactor, ref yfactor, true, true);
                    break;
                case graphType.statediff:
                    xfactor = XFactor.Value == 1 ? 0.5f : XFactor.Value - 1;
                    yfactor = YFactor.Value;
                    gr = GetStateDiffGraph(ref xfactor, ref yfactor);
                    break;
                case graphType.infercurve:
                    xfactor = XFactor.Value == 1 ? 0.5f : XFactor.Value - 1;
                    yfactor = YFactor.Value;
                    gr = GetInferCurveGraph(ref xfactor, ref yfactor);
                    break;
            }
            if(gr != null) {
                if (picDeltaGrapfh.Image != null) picDeltaGrapfh.Image.Dispose();
                picDeltaGrapfh.Image = gr;
            }
        }
        public void SetTrackBackColor(Color color) {
            XFactor.BackColor =  color;
            YFactor.BackColor = color;
            panel1.BackColor = color;
        }
        private void picDeltaGrapfh_MouseMove(object sender, MouseEventArgs e) {
            if (showMouse && picDeltaGrapfh.Image != null) {
                // Inverts the plotting: x subtracts the label margin and divides by the X scale, y
                // measures up from the image's vertical centre and divides by the Y scale. The
                // realtime image has no left margin, so only y is reported there.
                double x = (e.X - imgOffset) / xfactor, y = (picDeltaGrapfh.Image.Height / 2 - e.Y) / yfactor;
                // The small-angle form of CalcPixelXYFactor: for small ratios 2·atan(s/2f) is
                // close to s/f, so this is y divided by arcseconds per X pixel.
                double pix = y * (double)scopeFocalLenght / (fact * cameraPixelSizeX);
                if(curvetype == graphType.realtime)
                    toolTip1.SetToolTip(picDeltaGrapfh, y.ToString("F") + " seg.arco (" + pix.ToString("F") + " pix)");
                else
                    toolTip1.SetToolTip(picDeltaGrapfh, "(" + x.ToString("F") + " seg., " + y.ToString("F") + " seg.arco = " + pix.ToString("F") + " pix)");
            }
        }

        /// <summary>
        /// Only MouseUp is wired to the bars, so the graph is redrawn when the mouse is released,
        /// not while dragging or on keyboard changes.
        /// </summary>
        private void YFactor_MouseUp(object sender, MouseEventArgs e) {

            DrawGraph();
        }

        private void XFactor_MouseUp(object sender, MouseEventArgs e) {
            DrawGraph();
        }

        /// <summary>
        /// Example: pixel size 5 and focal length 1000 give atan(5/2000) ≈ 0.0025, doubled ≈ 0.005,
        /// times fact ≈ 1.031 per pixel, so PixelXPerArcMin ≈ 60 / 1.031 ≈ 58.2.
        /// </summary>
        private void CalcPixelXYFactor() {
            double factor = fact;
            ArcSecPerPixelX = factor * 2.0 * Math.Atan(cameraPixelSizeX / (2.0 * (double)scopeFocalLenght));
            ArcSecPerPixelY = factor * 2.0 * Math.Atan(cameraPixelSizeY / (2.0 * (double)scopeFocalLenght));
            PixelXPerArcMin = 60.0 / ArcSecPerPixelX;
            PixelYPerArcMin = 60.0 / ArcSecPerPixelY;
        }

        /// <summary>
        /// Replaces both comma and period with the current culture's decimal separator, so "1,5"
        /// and "1.5" both read as the same number.
        /// </summary>
        private void DecimalSep(ref string str) {
            str = str.Replace(",", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator).Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
        }

        /// <summary>
        /// Draws both error curves around a horizontal midline, with time scaled by Xfactor and
        /// error by Yfactor. Unless forcesize is set, the width follows the data length and the
        /// result is cropped vertically to fit the largest excursion.
        /// </summary>
        public Bitmap DrawHist(int width, int height, float Xfactor, float Yfactor, bool forcesize) {
            // Returns null for an empty series or a non-positive size, and DrawGraph then keeps
            // its old image.
            if (mediciones.dT.Count == 0 || width <= 0 || height <= 0) return null;
            // Rounded last time plus one, so a series ending at t = 99.6 gives 101 columns at
            // Xfactor 1.
            int seconds = (int)Math.Round(mediciones.T(mediciones.dT.Count - 1)) + 1;
            if (!forcesize) width = (int)(seconds * Xfactor);
            // Height is capped at 800 pixels whatever the panel size.
            height = Math.Min(height, 800);
            // 32 bits a pixel: Mono draws nothing of a 24-bit bitmap that covers its whole picture box.
            Bitmap bm = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            Graphics gr = Graphics.FromImage(bm);
            gr.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            Pen Draw_XPen = new Pen(Color.DeepSkyBlue, 2f);
            Pen Draw_GuideRAPen = new Pen(Color.FromArgb(100, 150, 200), 1f);
            Pen Draw_YPen = new Pen(Color.Orange, 2f);
            Pen Draw_GuideDecPen = new Pen(Color.FromArgb(200, 150, 100), 1f);
            Pen XFitPen = new Pen(Color.DeepSkyBlue);
            Pen YFitPen = new Pen(Color.Red);
            Pen YTextPen = new Pen(Color.Snow);
            Pen ZZYTextPen = new Pen(Color.White, 2f);
            bool toggle = false;
            int heightmid = height / 2;
            YTextPen.DashOffset = 4F;
            int by = 1;
            while (by * Yfactor < 10) by = by == 1 ? 5 : by + 5;
            // Lines are drawn in pairs above and below the midline, alternating solid and
            // dash-dot; the centre line uses the thicker white pen.
            for (int y = 0; y < height / Yfactor; y += by) {
                if (toggle == true)
                    YTextPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                else
                    YTextPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                toggle = !toggle;
                Pen pp = YTextPen;
                if(y == 0) pp = ZZYTextPen;
                gr.DrawLine(pp, 0, heightmid + y * Yfactor, width - 1, heightmid + y * Yfactor);
                gr.DrawLine(pp, 0, heightmid - y * Yfactor, width - 1, heightmid - y * Yfactor);
                // At scale 1 the counter advances twice per pass, so every other grid line is
                // skipped.
                if (Yfactor == 1) y += by;   
            }
            int ndati = mediciones.dX.Count;
            // The first assignment is replaced: layout is measured in rounded time units, not
            // sample count.
            ndati = (int)Math.Round(mediciones.T(mediciones.dT.Count - 1));
            // x1 is the empty left margin when the data is narrower than the bitmap, x2 how far it
            // overflows. Width 300, Xfactor 1: a 200-unit series gives x1 = 99, x2 = 0; a 400-unit
            // series gives x1 = 0, x2 = 99.
            int x1 = Math.Max(0, width - 1 - (int)(ndati * Xfactor)), x2 = Math.Max(0, (int)(ndati * Xfactor) - width - 1);
            toggle = false;
            float oldxy = heightmid;
            float oldyy = heightmid;
            double maxVal = -1;
            {
                double A = 0, B = 0, a = 1, b = 0, sx = 0;
                double x = x1 - x2;
                // Trend removal needs more than 50 samples. A is minus the angle of the fitted
                // slope, and B = intercept/slope, so X = T + B puts the fitted line through the
                // origin and rotating by A flattens it.
                if (mediciones.RemoveXTrend && mediciones.dT.Count > 50) {
                    A = mediciones.GetLeastSquareLinearFitX(0);
                    A = -Math.Atan(mediciones.SlopeX);
                    B = -(mediciones.InterceptX / Math.Sin(A)) * Math.Cos(A);
                    a = Math.Cos(A);
                    b = Math.Sin(A);
                }
                double E = 0, F = 0, e = 1, h = 0, sy = 0;
                double u = x1 - x2;
                if (mediciones.RemoveYTrend && mediciones.dT.Count > 50) {
                    E = mediciones.GetLeastSquareLinearFitY(0);
                    E = -Math.Atan(mediciones.SlopeY);
                    F = -(mediciones.InterceptY / Math.Sin(E)) * Math.Cos(E);
                    e = Math.Cos(E);
                    h = Math.Sin(E);
                }

                {
                    // Cerca valori di Y
                    int start = (int)Math.Round(mediciones.T(mediciones.dT.Count - 1));
                    int step = 0;
                    // With a fixed width and data that fills it, drawing starts at the first
                    // sample inside the last width/Xfactor time units, and the previous-point
                    // values are seeded from that sample so the first segment does not start at
                    // the midline.
                    if (x1 == 0 & forcesize) {
                        int starttime = (int)start - (int)((double)width / (double)Xfactor);
                        step = 0;
                        while (step < mediciones.dT.Count && (int)Math.Round(mediciones.T(step)) < starttime) {
                            step++;
                        }
                        oldxy = heightmid - (float)mediciones.X(step) * Yfactor;
                        oldyy = heightmid - (float)mediciones.Y(step) * Yfactor;
                    }

                    int t = 0;
                    // Pulse bars are scaled so a value of 1000 spans half the height: height 400
                    // gives 0.2, so a pulse of 500 draws a 100-pixel bar.
                    float quarter = (float)heightmid / 1000;

                    try {
                        // Vertical grid lines every 30 time units.
                        for (t = 0; t < (int)mediciones.T(mediciones.dX.Count - 1); t = t + 30) {
                            gr.DrawLine(YTextPen, t * Xfactor - x2 + x1, 0, t * Xfactor - x2 + x1, height);
                        }
                        // t counts drawn samples from x1 and is the position reported by the catch
                        // below.
                        for (t = x1, start = step; start < mediciones.dX.Count; t++, start++) {
                            int xival = (int)(Math.Round(mediciones.T(start)) * Xfactor - x2 + x1);

                            float xy = (float)mediciones.X(start);
                            if (mediciones.SmoothXCurve) {
                                double val = 0;
                                int count = 0;
                                // Moving average over up to 11 samples centred on this one,
                                // clipped at the ends: at index 2 it averages indices 0 to 7, 8
                                // values.
                                for (int i = Math.Max(0, start - 5); i < Math.Min(mediciones.dX.Count, start + 5 + 1); i++) {
                                    val += mediciones.X(i);
                                    count++;
                                }
                                val /= count;
                                xy = (float)val;
                            }

                            if (mediciones.RemoveXTrend && mediciones.dX.Count > 50) {
                                double X = mediciones.T(start) + B;
                                double Y = X * a - xy * b - B - sx;
                                // The rotated time of the first drawn sample is stored in sx and
                                // subtracted from the rest, so the rotated curve starts at x = 0.
                                if (start == step) {
                                    sx = Y;
                                    Y = 0;
                                }
                                Y = Y * Xfactor;
                                double Yy = heightmid - (X * b + xy * a) * Yfactor;
                                xy = (float)Yy;
                                gr.DrawLine(Draw_XPen, (float)x, oldxy, (float)Y, xy);
                                x = Y;
                            } else {
                                xy = heightmid - xy * Yfactor;
                                gr.DrawLine(Draw_XPen, (float)x, oldxy, xival, xy);
                                x = xival;
                            }
                            oldxy = xy;
                            // maxVal tracks the largest pixel distance from the midline over both
                            // curves and drives the crop below.
                            maxVal = Math.Max(maxVal, Math.Abs(heightmid - xy));

                            xy = (float)mediciones.Y(start);
                            if (mediciones.SmoothYCurve) {
                                double val = 0;
                                int count = 0;
                                for (int i = Math.Max(0, start - 5); i < Math.Min(mediciones.dY.Count, start + 5 + 1); i++) {
                                    val += mediciones.Y(i);
                                    count++;
                                }
                                val /= count;
                                xy = (float)val;
                            }

                            if (mediciones.RemoveYTrend && mediciones.dT.Count > 50) {
                                double X = mediciones.T(start) + F;
                                double Y = X * e - xy * h - F - sy;
                                if (start == step) {
                                    sy = Y;
                                    Y = 0;
                                }
                                Y = Y * Xfactor;
                                double Yy = heightmid - (X * h + xy * e ) * Yfactor;
                                xy = (float)Yy;
                                gr.DrawLine(Draw_YPen, (float)u, oldyy, (float)Y, xy);
                                u = Y;
                            } else {
                                xy = heightmid - xy * Yfactor;
                                gr.DrawLine(Draw_YPen, (float)u, oldyy, xival, xy);
                                u = xival;
                            }
                            oldyy = xy;
                            maxVal = Math.Max(maxVal, Math.Abs(heightmid - xy));

                            // Bars are 4 pixels wide at the sample's column; positive pulses hang
                            // below the midline and negative ones rise above it, since screen y
                            // grows downward.
                            if (guidepulses != null && guidepulses.Count > start) {
                                float yy = (float)guidepulses.Y(start);
                                if (yy > 0) {
                                    yy *= quarter;
                                    gr.DrawRectangle(Draw_GuideDecPen, xival, heightmid, 4, yy);
                                } else if (yy < 0) {
                                    yy = -yy * quarter;
                                    gr.DrawRectangle(Draw_GuideDecPen, xival, heightmid - yy, 4, yy);
                                }
                            }
                            if (guidepulses != null && guidepulses.Count > start) {
                                float xx = (float)guidepulses.X(start);
                                if (xx > 0) {
                                    xx *= quarter;
                                    gr.DrawRectangle(Draw_GuideRAPen, xival, heightmid, 4, xx);
                                } else if (xx < 0) {
                                    xx = -xx * quarter;
                                    gr.DrawRectangle(Draw_GuideRAPen, xival, heightmid - xx, 4, xx);
                                }
                            }
                        }
                    } catch(Exception ex) {
                        // An exception stops the remaining samples, but the partly drawn bitmap,
                        // trend lines included, is still returned.
                        System.Console.Write("Error en el módulo DrawHist paso {0} Error: {1}", t, ex.Message);
                    }

                    // Disegna la trend di A.R.
                    if (drawARTrend && mediciones.dT.Count > 50) {
                        double x1t = mediciones.T(step);
                        double x2t = mediciones.T(mediciones.dT.Count - 1);
                        int y1t = heightmid - (int)(mediciones.GetLeastSquareLinearFitX(x1t) * Yfactor);
                        int y2t = heightmid - (int)(mediciones.GetLeastSquareLinearFitX(x2t) * Yfactor);
                        gr.DrawLine(XFitPen, x1, y1t, width, y2t);
                    }

                    // Disegna la trend di DEC.
                    if (drawDCTrend && mediciones.dT.Count > 50) {
                        double x1t = mediciones.T(step);
                        double x2t = mediciones.T(mediciones.dT.Count - 1);
                        int y1t = heightmid - (int)(mediciones.GetLeastSquareLinearFitY(x1t) * Yfactor);
                        int y2t = heightmid - (int)(mediciones.GetLeastSquareLinearFitY(x2t) * Yfactor);
                        gr.DrawLine(YFitPen, x1, y1t, width, y2t);
                    }
                }
            }
            gr.Dispose();
            // Crops when the curves use less than a third of the height. Height 800 with maxVal
            // 100 gives 260 rows; drawing at y = -(800-260)/2 = -270 puts the old midline at 400 -
            // 270 = 130, the centre of the new image.
            if (maxVal * 3 < height && !forcesize) {
                height = (int)Math.Min(2.5 * maxVal + 10, 800);
                Bitmap bm2 = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                gr = Graphics.FromImage(bm2);
                gr.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                gr.DrawImage(bm, 0, -(bm.Height - height) / 2);
                gr.Dispose();
                bm.Dispose();
                bm = null;
                bm = bm2;
            }
            return bm;
        }

        /// <summary>
        /// Copies the control's trend and smoothing options onto med, lets Measures.DrawHist render
        /// it and frames the result in a white bitmap 20 pixels larger each way, drawn 20 pixels in
        /// from the left and 10 from the top. Because xfactor and yfactor are ref, any change made
        /// when forcefactor is false reaches DrawGraph and the tooltip.
        /// </summary>
        private Bitmap Graph(RENLALIO.Discrete.Measures med, ref float xfactor, ref float yfactor, bool PECurve, bool forcefactor) {
            double XSigma;
            Bitmap bm = null;
            XSigma = med.GetSigmaLinearFitY();
            XSigma = Math.Sqrt(XSigma);
            med.RemoveXTrend = adjustARTrend;
            med.RemoveYTrend = adjustDCTrend;
            med.DrawXTrend = drawARTrend;
            med.DrawYTrend = drawDCTrend;
            med.SmoothXCurve = smoothARCurve;
            double[] vals = med.Max();
            double[] mins = med.Min();
            // Largest absolute value among the first two entries of Max and Min.
            double max = Math.Max(Math.Abs(vals[0]), Math.Max(Math.Abs(vals[1]), Math.Max(Math.Abs(mins[0]), Math.Abs(mins[1]))));
            if (!forcefactor) {
                yfactor = 4; xfactor = 1;
            }
            // Height is 2.5 times that peak in pixels plus a 10-pixel margin; it depends on
            // ArcSecPerPixelY, so the optics setters must run first.
            int hei = (int)(2.5 * max * yfactor * (float)ArcSecPerPixelY) + 10;
            Bitmap bm2;
            // Width comes from the last time of mediciones, not of med; the derived sets built
            // below reuse its times, so the two agree.
            double val = mediciones.T(mediciones.Count - 1);
            bm2 = med.DrawHist((int)val + 1, hei, xfactor, yfactor, false);
            if (bm2 == null) return null;
            bm = new Bitmap(bm2.Width + 20, bm2.Height + 20, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            Graphics gr = Graphics.FromImage(bm);
            gr.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            gr.Clear(Color.White);
            gr.DrawImage(bm2, imgOffset, 10, bm2.Width, bm2.Height);
            Font f = new Font(new FontFamily("Arial"), 10, FontStyle.Regular, GraphicsUnit.Pixel);
            SolidBrush b = new SolidBrush(Color.Black);
            int linehei = (int)gr.MeasureString("O", f).Height;
            hei = bm2.Height;
            // A label every 10 units of error: at yfactor 4 a label every 40 pixels reading 0, 10,
            // 20… above the centre and their negatives below. (hei + imgOffset)/2 is that centre
            // because the plot was drawn 10 pixels down.
            for (int y = 0; y < hei; y += (int)(10 * yfactor)) {
                int t = (int)(y / yfactor);
                int l = (int)gr.MeasureString(t.ToString(), f).Width;
                gr.DrawString(t.ToString(), f, b, 0, (float)((hei + imgOffset) / 2 - y - linehei / 2));
                if (y > 0)
                    gr.DrawString((-t).ToString(), f, b, 0, (float)((hei + imgOffset) / 2 + y - linehei / 2));
            }
            int inc = 30;
            // Time labels every 30 units, or every 60 at half scale so they do not overlap; each
            // is centred on its position by subtracting half its width.
            if (xfactor == 0.5)inc = 60;
            for (int x = 0; x < (int)med.T(med.Count-1); x += inc) {
                int l = (int)gr.MeasureString(x.ToString(), f).Width;
                gr.DrawString(x.ToString(), f, b, x * xfactor + imgOffset - l / 2, (float)(hei + imgOffset - linehei));
            }
            gr.Dispose();
            bm2.Dispose();
            return bm;
        }

        /// <summary>
        /// Plots the change between consecutive samples; the first sample is kept as is. X values
        /// 3, 5, 4 become 3, 2, -1. Each value is cast to float before subtracting, and the
        /// temporary set is disposed once Graph has drawn into its own bitmap.
        /// </summary>
        public Bitmap GetStateDiffGraph(ref float xfactor, ref float yfactor) {
            RENLALIO.Discrete.Measures med = new RENLALIO.Discrete.Measures();
            for (int i = 0; i < mediciones.Count; i++) {
                double x = (float)mediciones.X(i);
                if (i > 0) x -= (float)mediciones.X(i - 1);
                double y = (float)mediciones.Y(i);
                if (i > 0) y -= (float)mediciones.Y(i - 1);
                med.Add(x, y, mediciones.T(i));
            }
            Bitmap bm = Graph(med, ref xfactor, ref yfactor, false, true);
            med.Dispose();
            med = null;
            return bm;
        }

        /// <summary>
        /// Needs one pulse per measurement and returns null otherwise. Each step's change is
        /// divided by its pulse to update a running mean response per pulse unit, and the change
        /// minus pulse times that mean is accumulated. A change of 4 with pulse 2 sets the mean to
        /// 2 and adds 0; a later change of 1 with no pulse adds 1.
        /// </summary>
        public Bitmap GetInferCurveGraph(ref float xfactor, ref float yfactor) {
            if (guidepulses == null) return null;
            if (mediciones.Count != guidepulses.Count) return null;
            RENLALIO.Discrete.Measures med = new RENLALIO.Discrete.Measures();
            double xpulse = 0, swa = 0, sum = 0, avg = 0;
            double ypulse = 0, swa2 = 0, sum2 = 0, avg2 = 0;
            for (int i = 0; i < mediciones.Count; i++) {
                double x = (float)mediciones.X(i);
                if (i > 0) x -= (float)mediciones.X(i - 1);
                double y = (float)mediciones.Y(i);
                if (i > 0) y -= (float)mediciones.Y(i - 1);
                double sx = 0, sy = 0;
                double pulse = (float)guidepulses.X(i);
                if (pulse != 0) {
                    sx = x / pulse;
                    sum++;
                    swa += sx;
                    avg = swa / sum;
                }
                xpulse = xpulse + x - pulse * avg;
                pulse = (float)guidepulses.Y(i);
                if (pulse != 0) {
                    sy = y / pulse;
                    sum2++;
                    swa2 += sy;
                    avg2 = swa2 / sum2;
                }
                ypulse = ypulse + y - pulse * avg2;

                med.Add(xpulse, ypulse, mediciones.T(i));
            }
            Bitmap bm = Graph(med, ref xfactor, ref yfactor, false, true);
            med.Dispose();
            med = null;
            return bm;
        }

        /// <summary>
        /// Disposes the designer container, which owns the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the X bar along the bottom (minimum 1, default 1, default TrackBar
        /// maximum of 10), the vertical Y bar on the right (1 to 50, default 4), and an auto-sizing
        /// picture box inside a scrolling panel so bitmaps wider than the control can be scrolled.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            YFactor = new TrackBar();
            XFactor = new TrackBar();
            mainPanel = new Panel();
            pnLeft = new Panel();
            pnGraph = new Panel();
            picDeltaGrapfh = new PictureBox();
            pnHZoom = new Panel();
            pnVZoom = new Panel();
            panel2 = new Panel();
            panel1 = new Panel();
            toolTip1 = new ToolTip(components);
            ((ISupportInitialize)YFactor).BeginInit();
            ((ISupportInitialize)XFactor).BeginInit();
            mainPanel.SuspendLayout();
            pnLeft.SuspendLayout();
            pnGraph.SuspendLayout();
            ((ISupportInitialize)picDeltaGrapfh).BeginInit();
            pnHZoom.SuspendLayout();
            pnVZoom.SuspendLayout();
            panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // YFactor
            // 
            YFactor.AutoSize = false;
            YFactor.BackColor = SystemColors.Control;
            YFactor.Dock = DockStyle.Right;
            YFactor.LargeChange = 1;
            YFactor.Location = new Point(3, 0);
            YFactor.Maximum = 50;
            YFactor.Minimum = 1;
            YFactor.Name = "YFactor";
            YFactor.Orientation = Orientation.Vertical;
            YFactor.RightToLeft = RightToLeft.No;
            YFactor.Size = new Size(15, 162);
            YFactor.TabIndex = 57;
            YFactor.Value = 4;
            YFactor.MouseUp += new MouseEventHandler(YFactor_MouseUp);
            // 
            // XFactor
            // 
            XFactor.AutoSize = false;
            XFactor.BackColor = SystemColors.Control;
            XFactor.Dock = DockStyle.Bottom;
            XFactor.LargeChange = 1;
            XFactor.Location = new Point(0, 3);
            XFactor.Minimum = 1;
            XFactor.Name = "XFactor";
            XFactor.Size = new Size(337, 15);
            XFactor.TabIndex = 58;
            XFactor.Value = 1;
            XFactor.MouseUp += new MouseEventHandler(XFactor_MouseUp);
            // 
            // mainPanel
            // 
            mainPanel.Controls.Add(pnLeft);
            mainPanel.Controls.Add(pnVZoom);
            mainPanel.Dock = DockStyle.Fill;
            mainPanel.Location = new Point(0, 0);
            mainPanel.Name = "mainPanel";
            mainPanel.Size = new Size(355, 180);
            mainPanel.TabIndex = 60;
            // 
            // pnLeft
            // 
            pnLeft.Controls.Add(pnGraph);
            pnLeft.Controls.Add(pnHZoom);
            pnLeft.Dock = DockStyle.Fill;
            pnLeft.Location = new Point(0, 0);
            pnLeft.Name = "pnLeft";
            pnLeft.Size = new Size(337, 180);
            pnLeft.TabIndex = 1;
            // 
            // pnGraph
            // 
            pnGraph.AutoScroll = true;
            pnGraph.Controls.Add(picDeltaGrapfh);
            pnGraph.Dock = DockStyle.Fill;
            pnGraph.Location = new Point(0, 0);
            pnGraph.Name = "pnGraph";
            pnGraph.Size = new Size(337, 162);
            pnGraph.TabIndex = 1;
            // 
            // picDeltaGrapfh
            // 
            picDeltaGrapfh.BackColor = Color.Black;
            picDeltaGrapfh.Cursor = Cursors.Cross;
            picDeltaGrapfh.Dock = DockStyle.Fill;
            picDeltaGrapfh.Location = new Point(0, 0);
            picDeltaGrapfh.Margin = new Padding(0);
            picDeltaGrapfh.Name = "picDeltaGrapfh";
            picDeltaGrapfh.Size = new Size(337, 162);
            picDeltaGrapfh.SizeMode = PictureBoxSizeMode.AutoSize;
            picDeltaGrapfh.TabIndex = 0;
            picDeltaGrapfh.TabStop = false;
            picDeltaGrapfh.MouseMove += new MouseEventHandler(picDeltaGrapfh_MouseMove);
            // 
            // pnHZoom
            // 
            pnHZoom.Controls.Add(XFactor);
            pnHZoom.Dock = DockStyle.Bottom;
            pnHZoom.Location = new Point(0, 162);
            pnHZoom.Name = "pnHZoom";
            pnHZoom.Size = new Size(337, 18);
            pnHZoom.TabIndex = 0;
            // 
            // pnVZoom
            // 
            pnVZoom.Controls.Add(panel2);
            pnVZoom.Controls.Add(panel1);
            pnVZoom.Dock = DockStyle.Right;
            pnVZoom.Location = new Point(337, 0);
            pnVZoom.Name = "pnVZoom";
            pnVZoom.Size = new Size(18, 180);
            pnVZoom.TabIndex = 0;
            // 
            // panel2
            // 
            panel2.Controls.Add(YFactor);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(18, 162);
            panel2.TabIndex = 59;
            // 
            // panel1
            // 
            panel1.BackColor = SystemColors.Control;
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 162);
            panel1.Name = "panel1";
            panel1.Size = new Size(18, 18);
            panel1.TabIndex = 58;
            // 
            // UCGraph
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(mainPanel);
            this.Name = "UCGraph";
            this.Size = new Size(355, 180);
            ((ISupportInitialize)YFactor).EndInit();
            ((ISupportInitialize)XFactor).EndInit();
            mainPanel.ResumeLayout(false);
            pnLeft.ResumeLayout(false);
            pnGraph.ResumeLayout(false);
            pnGraph.PerformLayout();
            ((ISupportInitialize)picDeltaGrapfh).EndInit();
            pnHZoom.ResumeLayout(false);
            pnVZoom.ResumeLayout(false);
            panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
