using System;
using System.IO;
using System.Collections.Generic;
using RENLALIO.Matrix;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace RENLALIO.Astronomy
{
    /// <summary>
	/// TelescopePointingModel is used to align the telescope correcting coordinates using the sincronization points.
	/// Class inspired by TPOINT.
	/// </summary>
    public class TelescopePointingModel : IDisposable
    {
        private const double rads = Math.PI / 180;  //degree to radians
        private const double deg = 180 / Math.PI;	//radians to degree
        private const double pi2 = 2 * Math.PI;
        private CoordsTime ct;
        private LinearMultivariant fitHa;
        private LinearMultivariant fitDec;
        private ObservatoryLocation observatory;
        private double coslat;
        private double sinlat;
        /// <summary>
        /// Points availables to create the model. Use Method Sync to add a new refencence point.
        /// </summary>
        public int Count;
        /// <summary>
        /// Reference points used to generate the counter table model.
        /// </summary>
        public List<syncPoint> points;
        /// <summary>
        /// Pointing model coeficients.
        /// </summary>
        public double[] coefs;
        /// <summary>
        /// Pointing model coeficients history.
        /// </summary>
        public List<double[]> HistFit;
        /// <summary>
        /// Indicates if the type of mount correction is applied
        /// </summary>
        public bool ForkMount;
        /// <summary>
        /// Gets the RMS error in R.A. coordinates, equals to total error if you don't have a good polar alignment.
        /// </summary>
        public double RMSRa;
        /// <summary>
        /// Gets the RMS error in Declination.
        /// </summary>
        public double RMSDC;
        /// <summary>
        /// Gets the average error.
        /// </summary>
        public double Average;
        /// <summary>
        /// Gets the maximum error.
        /// </summary>
        public double MaxError;
        /// <summary>
        /// Gets or sets a background color in the creation of graphs.
        /// </summary>
        public System.Drawing.Color BackgroundColor { get; set; }
        /// <summary>
        /// Gets or sets a foreground color in the creation of graphs.
        /// </summary>
        public System.Drawing.Color ForeColor { get; set; }
        /// <summary>
        /// Automatic elimination of points with high residue just over a certain threshold.
        /// </summary>
        public bool autoReject;
        /// <summary>
        /// Threshold of ejection of a set of points based on the average.
        /// In arc seconds squared.
        /// </summary>
        public double rejectAverageThreshold;
        /// <summary>
        /// Threshold of ejection of a point.
        /// In arc seconds squared.
        /// </summary>
        public double rejectPointThreshold;
        /// <summary>
        /// Sets the observatory site location.
        /// </summary>
        public ObservatoryLocation Observatory { set { observatory = value; ct.Observatory = observatory; coslat = Math.Cos(observatory.ObsLatitude * rads); sinlat = Math.Sin(observatory.ObsLatitude * rads); } }

	    /// <summary>
		/// Initializes a new instance
		/// </summary>
        public TelescopePointingModel() { Init(); }

	    /// <summary>
		/// Initializes a new instance and load a complete pointing model from a pointing file.
		/// </summary>
        /// <param name="path">Full path to the pointing model text file.</param>	    
        public TelescopePointingModel(string path)
        {
            Init();
            LoadPointigModel(path);
        }

		/// <summary>
        /// Finalizer.
		/// </summary>
        ~TelescopePointingModel() { Dispose(); }

        /// <summary>
        /// Dispose objects used to create the pointing model.
        /// </summary>
        public void Dispose()
        {
            // Called both directly and from the finalizer. Every step is null-checked, so repeated
            // calls do not throw, but the object has no points list afterwards.
            coefs = null;
            if (HistFit != null) HistFit.Clear();
            HistFit = null;
            if (fitHa != null) fitHa.Dispose();
            fitHa = null;
            if (fitDec != null) fitDec.Dispose();
            fitDec = null;
            if (points != null) points.Clear();
            points = null;
        }

        private void Init()
        {
            // ct must exist before Observatory is set, because the setter writes ct.Observatory.
            ct = new CoordsTime();
            // The setter also caches cos and sin of the latitude used by Solve, CorrectCoordinates
            // and the alt-az graph, so the site must change through it.
            Observatory = new ObservatoryLocation();
            ForkMount = false;
            rejectAverageThreshold = 900; //30 arc seconds squared
            rejectPointThreshold = 400; //20 arc seconds squared
            autoReject = false;
            BackgroundColor = System.Drawing.Color.White;
            ForeColor = System.Drawing.Color.Black;
            ResetModel();
        }

        /// <summary>
        /// Saves the current pending model  to the specified file.
        /// </summary>
        /// <param name="file">Full path to the pending model text file to save.</param>
        public void SavePointigModel(string file)
        {
            // en-US culture writes a point as the decimal separator regardless of the current
            // culture, matching the parse in LoadPointigModel.
            NumberFormatInfo nfi = new System.Globalization.CultureInfo("en-US", false).NumberFormat; //point as decimal separator
            string linha;
            using (StreamWriter output = File.CreateText(file))
            {
                output.WriteLine("Refpoints;");
                output.WriteLine("scope coord RA;scope coord Dec;solved coord RA;solved coord Dec;Date(yyyy/mm/dd h:m:s)");
                foreach (syncPoint p in this.points)
                {
                    linha = "refpoint;";
                    linha += p.telescopeCoord.RightAscension.ToString(nfi) + ";";
                    linha += p.telescopeCoord.Declination.ToString(nfi) + ";";
                    linha += p.plateCoord.RightAscension.ToString(nfi) + ";";
                    linha += p.plateCoord.Declination.ToString(nfi) + ";";
                    // Fields are not zero-padded and seconds are whole, so sub-second time is not
                    // kept. The loader splits on '/', ' ' and ':'.
                    linha += p.t.Year.ToString() + "/" + p.t.Month.ToString() + "/" + p.t.Day.ToString() + " ";
                    linha += p.t.Hour.ToString() + ":" + p.t.Minute.ToString() + ":" + p.t.Second.ToString();
                    output.WriteLine(linha);
                }
                //save coefs
                output.WriteLine();
                output.WriteLine("Coefficients;");
                // Exactly nine coefficients, in the order of coefs.
                for (int i = 0; i < 9; i++)
                {
                    output.WriteLine("   Coeff[" + i.ToString() + "] = " + coefs[i].ToString(nfi));
                }
                output.WriteLine();
                output.WriteLine("Hour angle axis fit:");
                output.WriteLine("   Mean absolute error: " + fitHa.MAE.ToString(nfi));
                output.WriteLine("   R-Square: " + (fitHa.RRSQ).ToString(nfi));
                output.WriteLine("   F statistic: " + (fitHa.FR).ToString(nfi));
                output.WriteLine("   Durbin-Watson statistic: " + (fitHa.DW).ToString(nfi));
                output.WriteLine();
                output.WriteLine("Declination axis fit:");
                output.WriteLine("   Mean absolute error: " + fitDec.MAE.ToString(nfi));
                output.WriteLine("   R-Square: " + (fitDec.RRSQ).ToString(nfi));
                output.WriteLine("   F statistic: " + (fitDec.FR).ToString(nfi));
                output.WriteLine("   Durbin-Watson statistic: " + (fitDec.DW).ToString(nfi));
            }
        }

        /// <summary>
        /// Load a pending model and adds points to the current model.
        /// </summary>
        /// <param name="file">Full path to the pending model text file to be uploaded.</param>
        /// <returns>Returns true if any sync point has added.</returns>
        public bool LoadPointigModel(string file)
        {
            // Loading replaces any existing points, since ResetModel clears them.
            ResetModel();
            if (File.Exists(file))
            {
                string linha;
                int ano, mess, dia;
                int hh, mm, ss;
                string[] t1, t2;
                NumberFormatInfo nfi = new System.Globalization.CultureInfo("en-US", false).NumberFormat; //point as decimal separator
                // These two objects are reused for every line. Sync stores refPoint.Clone() and
                // solvedPoint.Clone() rather than these instances.
                EquatorialCoords telescopePosition = new EquatorialCoords(); telescopePosition.Observatory = observatory;
                EquatorialCoords platePosition = new EquatorialCoords(); platePosition.Observatory = observatory;
                using (StreamReader input = File.OpenText(file))
                {
                    try
                    {
                        // Any parse error ends reading through the empty catch. Points added
                        // before it remain, and the method returns false.
                        while ((linha = input.ReadLine()) != null)
                        {
                            t1 = linha.Split(';');
                            // Only "refpoint" lines are read, case-insensitively. Coefficient and
                            // statistics lines are skipped because the coefficients are rebuilt by
                            // Sync.
                            switch (t1[0].ToLower())
                            {
                                case "refpoint":
                                    telescopePosition.RightAscension = double.Parse(t1[1], nfi);
                                    telescopePosition.Declination = double.Parse(t1[2], nfi);
                                    telescopePosition.Observatory = observatory;
                                    platePosition.RightAscension = double.Parse(t1[3], nfi);
                                    platePosition.Declination = double.Parse(t1[4], nfi);
                                    platePosition.Observatory = observatory;
                                    t2 = t1[5].Split('/');
                                    // The date field holds "y/m/d h:m:s"; the third part is split
                                    // at its first space into day and time.
                                    ano = int.Parse(t2[0]); mess = int.Parse(t2[1]); dia = int.Parse(t2[2].Substring(0, t2[2].IndexOf(" ")).Trim());
                                    t2 = t2[2].Substring(t2[2].IndexOf(" ") + 1).Trim().Split(':');
                                    hh = int.Parse(t2[0]); mm = int.Parse(t2[1]); ss = int.Parse(t2[2]);
                                    DateTime t = new DateTime(ano, mess, dia, hh, mm, ss);
                                    Sync(telescopePosition, platePosition, t);
                                    break;
                            }
                        }
                        // True only with at least two points; a single loaded point still stays in
                        // the model.
                        return points.Count > 1;
                    }
                    catch { };
                }
            }
            return false;
        }

        /// <summary>
        /// Reset the current pointing model.
        /// </summary>
        public void ResetModel()
        {
            // The array is reused, not replaced. Layout: 0 C, 1 N, 2 A, 3 B, 4 ECH (declination
            // terms, arcseconds); 5 IH, 6 IA, 7 ID, 8 IHH (hour-angle terms).
            if(coefs == null) coefs = new double[9];
            for (int i = 0; i < 9; i++) coefs[i] = 0;
            if (HistFit == null) HistFit = new List<double[]>(); else HistFit.Clear();
            // Both fits are created once here and resized by Reset in every Solve.
            if (fitHa == null) fitHa = new LinearMultivariant(6);
            if (fitDec == null) fitDec = new LinearMultivariant(3);
            if(points == null)  points= new List<syncPoint>(); else points.Clear(); 
            Count = 0;
        }

        /// <summary>
        /// Add a new sincronization point in order to create the pointing model. 
        /// </summary>
        /// <param name="refPoint">Sky coordinates where the instrument was pointing.</param>
        /// <param name="solvedPoint">Coordinates purged by plate solve algorithm.</param>
        /// <param name="t">Current time when point reference is captured.</param>
        /// <returns>If the point is accepted by the reject algorithm.</returns>
        public bool Sync(EquatorialCoords refPoint, EquatorialCoords solvedPoint, DateTime t)
        {
            // The site is written onto the caller's objects as well as being carried into the
            // stored point.
            refPoint.Observatory = observatory;
            solvedPoint.Observatory = observatory;
            points.Add(new syncPoint(refPoint.Clone(), solvedPoint.Clone(), t));
            // Solve runs with the new point included, so the reject test judges its residual under
            // a fit that already contains it.
            Solve();
            // Only the newest point is tested here; earlier points keep their Use flag. The
            // average threshold can reject the new point because of the whole set.
            // The thresholds are stored squared, so the errors are squared before the comparison.
            if (this.autoReject && (Average * Average > rejectAverageThreshold || points[points.Count - 1].errorDC * points[points.Count - 1].errorDC > rejectPointThreshold || points[points.Count - 1].errorRA * points[points.Count - 1].errorRA > rejectPointThreshold))
            {
                // The rejected point stays in points with Use false. It is still saved to file and
                // still gets errorRA/errorDC in Stats. The second Solve drops it from coefs, and
                // no history row is added.
                points[points.Count - 1].Use = false;
                Solve();
                return false;
            }
            else
            {
                // A copy is taken because coefs is overwritten in place by the next Solve.
                double[] tmpc = new double[9];
                coefs.CopyTo(tmpc, 0);
                HistFit.Add(tmpc);
                return true;
            }
        }

        /// <summary>
        /// Correct coordinates applying the current pointing model
        /// </summary>
        /// <param name="skyPoint">Coordinates of the sky position.</param>
        /// <param name="t">Time of the observation.</param>
        public void CorrectCoordinates(EquatorialCoords skyPoint, DateTime t)
        {
            skyPoint.Observatory = observatory;
            // Hours times 15 give degrees: 2 h becomes 30°.
            double ha = skyPoint.GetHourAngle(t) * 15;
            double dec = skyPoint.Declination;
            double H = ha * rads;  //hour angle  in radians
            double d = dec * rads; //declination in radians
            double C = coefs[0];
            double N = coefs[1];
            double A = coefs[2];
            double B = coefs[3];
            double ECH = coefs[4];
            double sh = Math.Cos(H);
            double ch = Math.Sin(H);
            double DEC = C + N * sh + A * ch;
            // Terms are chosen by Count, the number of used points at the last Solve, so this must
            // not be called with coefficients from a different Count.
            if (Count > 3)
            {
                double K = coslat * Math.Cos(H) * Math.Sin(d) - sinlat * Math.Cos(d);
                DEC += B * K;
                if (ForkMount && Count > 4)
                {
                    double ECHt = Math.Cos(H);
                    DEC += ECH * ECHt;
                }
            }
            //compute DeltaHA in seconds of time
            double IH = coefs[5];
            double IA = coefs[6];
            double ID = coefs[7];
            double IHH = coefs[8];



            double Hfix;
            // With fewer than 4 points, IA and ID multiply sin H·tan d and −cos H·tan d, as in the
            // Solve fit for that case. From 4 points on, the same slots multiply sec d and tan d;
            // at d = 60° these are 2 and about 1.732.
            if (Count < 4)
            {
                double HA = Math.Sin(H) * Math.Tan(d);
                double HD = -Math.Cos(H) * Math.Tan(d);
                Hfix = IH + IA * HA + ID * HD;
            }
            else
            {
                // Removes the hour-angle effect of the Dec terms N, A and B. This matches the
                // "effect" term in Solve.
                double tf1 = N * Math.Sin(H) * Math.Tan(d) - A * Math.Cos(H) * Math.Tan(d) + B * coslat * Math.Sin(H) / Math.Cos(d);
                double tf2 = 1 / Math.Cos(d);   //tansec
                double tf3 = Math.Tan(d);       //tantan
                double tf4 = 0;  //tferan1
                if (Count > 5)
                {
                    tf4 = -(coslat * Math.Cos(H) + sinlat * Math.Tan(d));  //tfixt1
                }
                Hfix = IH + tf1 + IA * tf2 + ID * tf3 + IHH * tf4;
            }
            //correct coordinates
            skyPoint.RightAscension = skyPoint.RightAscension + (Hfix / 54000); //apply fix to hour angle, converting seconds of arc to hours
            skyPoint.Declination = skyPoint.Declination - (DEC / 3600);  //apply faxt to declination, converting sec to degres
        }

        /// <summary>
        /// Solve the current pending model from a set of current sincronization points.
        /// </summary>
        public void Solve()
        {
            #region DEC axis
            // Count is rebuilt from the Use flags on every Solve, and CorrectCoordinates branches
            // on it.
            Count = 0;
            foreach (syncPoint p in points) if (p.Use) Count++;
            // The number passed to Reset equals the length of each Bb row below: 2 terms below 4
            // used points, 4 on a fork mount, otherwise 3.
            if (Count < 4) fitDec.Reset(2);
            else if (ForkMount) fitDec.Reset(4);
            else fitDec.Reset(3);
            foreach (syncPoint item in points)
            {
                if (!item.Use) continue;
                double ha = item.telescopeCoord.GetHourAngle(item.t) * 15; //hour angle in degrees
                double dec = item.telescopeCoord.Declination;
                double refha = item.plateCoord.GetHourAngle(item.t) * 15; //hour angle in degrees
                double refdec = item.plateCoord.Declination;
                //pending for errors declination
                double H = refha * rads; //hour angle in radian
                double D = refdec * rads;//plate declination in radian
                // The residual is plate minus telescope declination in arcseconds; 0.01° gives 36.
                double Aa = (refdec - dec) * 3600; //erro in declination, degree*3600 -> seconds of arc
                double sH = Math.Cos(H);
                double cH = Math.Sin(H);
                double[] Bb;
                if (Count < 4)
                {
                    Bb = new double[] { sH, cH };
                }
                else
                {
                    double sinZP = coslat * Math.Cos(H) * Math.Sin(D) - sinlat * Math.Cos(D);
                    if (ForkMount)
                    {
                        //second essay, mount fork
                        double cosHt = Math.Cos(H);
                        Bb = new double[] { sH, cH, sinZP, cosHt };
                    }
                    else Bb = new double[] { sH, cH, sinZP };
                }
                fitDec.Add(Aa, Bb);
            }
            fitDec.Solve();
            // Coefficients[0] is read as the constant term and the following entries follow the
            // order of Bb. With a 2-term fit, Coefficients[2] is the sin(H) factor A.
            coefs[0] = fitDec.Coefficients[0];
            coefs[1] = fitDec.Coefficients[1];
            coefs[2] = fitDec.Coefficients[2];
            // B and ECH are zeroed first, so a fit with fewer terms never keeps values from an
            // earlier, larger fit.
            coefs[3] = 0;
            coefs[4] = 0;
            if (Count > 3)
            {
                coefs[3] = fitDec.Coefficients[3];
                if (ForkMount) coefs[4] = fitDec.Coefficients[4];
            }
            #endregion
            #region HA axis
            // The hour-angle fit uses 2 terms below 6 used points and 3 from 6 on.
            // CorrectCoordinates picks tf4 with the same Count > 5 test.
            if (Count < 6)  fitHa.Reset(2);
            else fitHa.Reset(3);
            foreach (syncPoint item in points)
            {
                if (!item.Use) continue;
                double ha = item.telescopeCoord.GetHourAngle(item.t) * 15; //hour angle in degrees
                double dec = item.telescopeCoord.Declination;
                double refha = item.plateCoord.GetHourAngle(item.t) * 15; //hour angle in degrees
                double refdec = item.plateCoord.Declination;
                // In this region D holds the plate hour angle and H the plate declination, the
                // reverse of the Dec region above.
                double D = refha * rads; //hour angle in radian
                double H = refdec * rads;//plate declination in radian
                double Aa;
                double[] Bb;
                //compute the error in hour angle in seconds of time
                if (Count < 4)
                {
                    Aa = (refha - ha) * 3600; //converting degree to seconds of arc
                    double HA = Math.Sin(D) * Math.Tan(H);
                    double HD = -Math.Cos(D) * Math.Tan(H);
                    Bb = new double[] { HA, HD };
                }
                else
                {
                    //compute DEC fix
                    double effect = coefs[1] * Math.Sin(D) * Math.Tan(H) - coefs[2] * Math.Cos(D) * Math.Tan(H) + coefs[3] * coslat * Math.Sin(D) / Math.Cos(H);
                    //recompute combined hour angle error
                    Aa = (refha - ha) * 3600 - effect;  //converting degree to seconds of arc

                    double tf2 = 1 / Math.Cos(H);  //tansec
                    double tf3 = Math.Tan(H);      //tantan
                    if (Count < 6)
                    {
                        Bb = new double[] { tf2, tf3 };
                    }
                    else
                    {
                        double tf4 = -(coslat * Math.Cos(D) + sinlat * Math.Tan(H));
                        Bb = new double[] { tf2, tf3, tf4 };
                    }
                }
                fitHa.Add(Aa, Bb);
            }
            fitHa.Solve();
            coefs[5] = fitHa.Coefficients[0];
            if (Count < 6)
            {
                coefs[6] = fitHa.Coefficients[1];
                coefs[7] = fitHa.Coefficients[2];
                coefs[8] = 0;
            }
            else
            {
                coefs[6] = fitHa.Coefficients[1];
                coefs[7] = fitHa.Coefficients[2];
                coefs[8] = fitHa.Coefficients[3];
            }
            #endregion
            // Stats applies the new coefs and Count through CorrectCoordinates, so it must run
            // after both fits.
            Stats();
        }

        /// <summary>
        /// Creates a graph of the points that was used to create the pointing model.
        /// </summary>
        /// <param name="width">Width in pixels of the desired image.</param>
        /// <param name="height">Height in pixels of the desired image.</param>
        /// <returns>A graph with the residue plot of all points used in the pointing model.</returns>
        public Bitmap GetPointGraph(int width, int height)
        {
            Bitmap ret = new Bitmap(width, height);
            double zoom = 1e10;
            int Xc = width / 2;
            int Yc = height / 2;
            int maxsize = Math.Min(Xc, Yc) - 15;
            // One pixel per arcsecond while MaxError fits inside maxsize; otherwise scaled down.
            // At 400×300, maxsize is 135, so a MaxError of 270 gives zoom 0.5.
            if (MaxError < maxsize) zoom = 1;
            else zoom = maxsize / MaxError;

            // Rounds MaxError down to whole arcminutes: 150 becomes 120.
            int r1 = 60 * ((int)(MaxError / 60.0));
            int r1d = (int)(r1 * zoom);

            Brush b_star_used = new SolidBrush(System.Drawing.Color.Orange);
            Brush b_text = new SolidBrush(ForeColor);
            Pen pen_rms = new Pen(System.Drawing.Color.Red);
            Pen pen_circle = new Pen(ForeColor);
            Font fnt = new System.Drawing.Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Pixel);
            StringFormat strAlign = new StringFormat();
            strAlign.Alignment = StringAlignment.Center;
            strAlign.LineAlignment = StringAlignment.Near;
            using (Graphics g = Graphics.FromImage(ret))
            {
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.Clear(this.BackgroundColor);
                //draw coordinate points
                foreach (syncPoint p in points)
                {
                    if (!p.Use) continue;
                    float x = Xc + ((float)(p.errorRA * zoom));
                    // Subtracted because image y grows downward, so a positive Dec error plots
                    // upward.
                    float y = Yc - ((float)(p.errorDC * zoom));
                    g.FillRectangle(b_star_used, x - 1, y - 1, 3, 3);
                    g.DrawRectangle(pen_circle, x - 1, y - 1, 3, 3);
                }
                g.DrawEllipse(pen_circle, FindCircleRect(Xc, Yc, (float)(MaxError * zoom)));
                g.DrawEllipse(pen_circle, FindCircleRect(Xc, Yc, (float)(Math.Max(RMSDC, RMSRa) * zoom)));
                // Arcseconds divided by 60 give arcminutes.
                g.DrawString("RMS: R.A.: " + (RMSRa / 60).ToString("F2") + "' Dec: " + (RMSDC / 60).ToString("F2") + "'", fnt, b_text, Xc, 2, strAlign);
                g.DrawString("Average: " + (Average / 60).ToString("F2") + "'", fnt, b_text, Xc, height - 10, strAlign);
            }
            return ret;
        }

        /// <summary>
        /// Creates a graph to follow the curve fit. Coefficient variation after Sync method.
        /// </summary>
        /// <param name="width">Width in pixels of the desired image.</param>
        /// <param name="height">Height in pixels of the desired image.</param>
        /// <param name="zoom">Increases the height of the curve.</param>
        /// <returns>A graph with the history of the coefficients.</returns>
        public Bitmap GetFitGraph(int width, int height, float zoom)
        {

            if (points.Count == 0) return null;
            // History is rebuilt by replaying only the used points into a fresh model with
            // autoReject off, giving one row per used point, independent of this model's HistFit.
            TelescopePointingModel tpm = new TelescopePointingModel();
            tpm.Observatory = observatory;
            tpm.autoReject = false;
            foreach (syncPoint p in points)
            {
                if (p.Use) tpm.Sync(p.telescopeCoord, p.plateCoord, p.t);
            }
            if (tpm.HistFit.Count == 0) return null;
            double valMIN = 100000000000;
            double valMAX = -100000000000;
            for (int i = 0; i < tpm.HistFit.Count; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    if (tpm.HistFit[i][j] > valMAX) valMAX = tpm.HistFit[i][j];
                    if (tpm.HistFit[i][j] < valMIN) valMIN = tpm.HistFit[i][j];
                }
            }
            // The span |min|+|max| is mapped onto the height, with the zero line |max| × scale
            // from the top. For min −20, max 60 and height 400, the scale is 5 px per unit and the
            // origin is at 300.
            float _fLen = (float)height / (float)(Math.Abs(valMIN) + Math.Abs(valMAX));
            int _nOrg = (int)(Math.Abs(valMAX) * _fLen);
            // Integer division happens before the float conversion: 500 / 3 gives 166.
            float _nAmp = width / tpm.HistFit.Count;
            Pen[] par = new Pen[] { new Pen(Color.Black), new Pen(Color.Maroon), new Pen(Color.DeepSkyBlue), new Pen(Color.SeaGreen), new Pen(Color.DarkGreen), new Pen(Color.DimGray), new Pen(Color.SteelBlue), new Pen(Color.Olive), new Pen(Color.DarkOliveGreen) };
            int r1 = 60 * ((int)(MaxError / 60.0));
            Pen pen_rms = new Pen(Color.Red);
            Brush b_text = new SolidBrush(ForeColor);
            Font fnt = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Pixel);
            StringFormat strAlignr = new StringFormat();
            strAlignr.Alignment = StringAlignment.Far;
            strAlignr.LineAlignment = StringAlignment.Near;
            StringFormat strAlignl = new StringFormat();
            strAlignl.Alignment = StringAlignment.Center;
            strAlignl.LineAlignment = StringAlignment.Near;

            // Every series starts at the zero line one step left of the image, so the first
            // segment rises from there to the first value.
            float[] lppt = new float[] { _nOrg, _nOrg, _nOrg, _nOrg, _nOrg, _nOrg, _nOrg, _nOrg, _nOrg };
            Bitmap ret = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(ret))
            {
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.Clear(this.BackgroundColor);
                //draw "0" line
                g.DrawLine(pen_rms, 0, _nOrg, width, _nOrg);
                for (int i = 0; i < tpm.HistFit.Count; i++)
                {
                    //draw anothers lines of the graph
                    g.DrawLine(pen_rms, (float)(i * _nAmp), (float)(_nOrg - 1), (float)(i * _nAmp), (float)(_nOrg + 1));
                    for (int j = 0; j < 9; ++j)
                    {
                        // The ECH slot is drawn only for a fork mount.
                        if (j == 4 && !ForkMount) continue;
                        float _nVal = _nOrg - (float)tpm.HistFit[i][j] * _fLen * zoom;
                        g.DrawLine(par[j], (i - 1) * _nAmp, lppt[j], i * _nAmp, _nVal);
                        lppt[j] = _nVal;
                    }
                }
                g.DrawString("R.A. Fir coefficients mean absolute error " + (fitHa.MAE / 60).ToString("F2") + "m, R2: " + fitHa.RRSQ.ToString("F2"), fnt, b_text, new PointF(width, height - 30), strAlignr);
                g.DrawString("Dec Fit coefficients mean absolute error " + (fitDec.MAE / 60).ToString("F2") + "', R2: " + fitDec.RRSQ.ToString("F2"), fnt, b_text, new PointF(width, height - 15), strAlignr);
                g.DrawString("Fit coefficients history", fnt, b_text, new PointF(width / 2, 0), strAlignl);
            }
            tpm.Dispose();
            return ret;
        }

        /// <summary>
        /// Creates a graph of the points that was used to create the pointing model.
        /// </summary>
        /// <param name="width">Width in pixels of the desired image.</param>
        /// <param name="height">Height in pixels of the desired image.</param>
        /// <returns>A graph with the residue plot of all points used in the pointing model.</returns>
        public Bitmap GetAltAzmtGraph(int width, int height)
        {
            Bitmap ret = new Bitmap(width, height);
            float Xc = width / 2.0f;
            float Yc = height / 2.0f;
            // Pixels per degree of zenith distance: the zenith lands at the centre and the horizon
            // on the outer circle. At 400×300, this is (150 − 15) / 90 = 1.5.
            float maxsize = (Math.Min(Xc, Yc) - 15.0f) / 90;
            double zoom = Math.Min(width,height) / (2.5 * MaxError);
            Brush b_star_used = new SolidBrush(System.Drawing.Color.Orange);
            Brush b_text_title = new SolidBrush(System.Drawing.Color.Maroon);
            Pen pen_circle = new Pen(ForeColor);
            Brush b_text = new SolidBrush(ForeColor);
            Font fnt = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Pixel);
            StringFormat strAlign = new StringFormat();
            strAlign.Alignment = StringAlignment.Center;
            strAlign.LineAlignment = StringAlignment.Near;
            using (Graphics g = Graphics.FromImage(ret))
            {
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.Clear(System.Drawing.Color.White);
                double tmpAz = 0;
                double tmpAl = 0;
                float x, y;
                // A negative latitude mirrors the plot through the centre.
                float sg = Math.Sign(observatory.ObsLatitude);
                foreach (syncPoint p in points)
                {
                    if (p.Use)
                    {
                        ct.Equatorial2Horizontal(ct.JulianDay(p.t), p.plateCoord.RightAscension, p.plateCoord.Declination, ref tmpAz, ref tmpAl);
                        tmpAl = maxsize * (90 - tmpAl);
                        // Adding 90° puts azimuth 0 at the top. Azimuth 0 becomes 90°, so cos is 0
                        // and sin is 1, and y is Yc minus the radius when sg is 1.
                        tmpAz = rmod(tmpAz + 90, 360) * Math.PI / 180;
                        x = Xc + sg * (float)(tmpAl * Math.Cos(tmpAz));
                        y = Yc - sg * (float)(tmpAl * Math.Sin(tmpAz));
                        g.FillRectangle(b_star_used, x - 1, y - 1, 3, 3);
                        g.DrawRectangle(pen_circle, x - 1, y - 1, 3, 3);
                    }
                }
                g.DrawEllipse(pen_circle, FindCircleRect(Xc, Yc, maxsize * 90)); //darwing large circle, maximum limit
                g.DrawString("N", fnt, b_text_title, Xc, 2, strAlign);
                g.DrawString("S", fnt, b_text_title, Xc, height - 10, strAlign);
                strAlign.Alignment = StringAlignment.Near;
                strAlign.LineAlignment = StringAlignment.Center;
                g.DrawString("E", fnt, b_text_title, 0, Yc, strAlign);
                g.DrawString("W", fnt, b_text_title, width - 13, Yc, strAlign);
            }
            return ret;
        }

        /// <summary>
        /// Calculates the residue after application of the model for all coordinate points.
        /// </summary>
        public void Stats()
        {
            //calculates RMS
            //Average of error
            double avgRa = 0;
            double avgDc = 0;
            RMSRa = 0;
            RMSDC = 0;
            Average = 0;
            EquatorialCoords p = new EquatorialCoords();
            double total = 0;
            MaxError = -1;
            foreach (syncPoint item in points)
            {
                p.RightAscension = item.plateCoord.RightAscension;
                p.Declination = item.plateCoord.Declination;
                CorrectCoordinates(p, item.t); //correct coordinate from camera using model.
                // Residuals are computed for every point, used or not, so graphs and the reject
                // test have values. Only used points feed the sums below. 0.001 h of R.A. gives 54
                // arcseconds.
                item.errorRA = (p.RightAscension - item.telescopeCoord.RightAscension) * 15 * 3600;
                item.errorDC = (p.Declination - item.telescopeCoord.Declination) * 3600;
                if (!item.Use) continue;
                avgRa += item.errorRA;
                avgDc += item.errorDC;
                Average += Math.Sqrt(item.errorRA * item.errorRA + item.errorDC * item.errorDC);
                MaxError = Math.Max(MaxError, Math.Max(Math.Abs(item.errorRA), Math.Abs(item.errorDC)));
                total++;
            }
            // With no used points, total is 0, so these divisions give NaN (0/0 in double
            // arithmetic), and MaxError stays −1.
            avgRa = avgRa / total;
            avgDc = avgDc / total;
            Average = Average / total;
            //find RMS in R.A and DEC
            foreach (syncPoint item in points)
            {
                if (!item.Use) continue;
                // RMS is taken about the mean residual, not about zero.
                RMSRa += (avgRa - item.errorRA) * (avgRa - item.errorRA);
                RMSDC += (avgDc - item.errorDC) * (avgDc - item.errorDC);
            }
            RMSRa = Math.Sqrt(RMSRa / total);
            RMSDC = Math.Sqrt(RMSDC / total);
        }

        /// <summary>
        /// Thresholds are given in arcseconds and stored squared; 30 and 20 give the defaults of
        /// 900 and 400. When reject is false, only the values are stored and the Use flags are left
        /// alone. Solve is not called here, so coefs and the statistics keep their last values.
        /// </summary>
        public void SetReject(bool reject, double mainThreshold, double fixThreshold)
        {
            autoReject = reject;
            rejectAverageThreshold = mainThreshold * mainThreshold;
            rejectPointThreshold = fixThreshold * fixThreshold;
            if (autoReject)
            {
                TelescopePointingModel tmp = new TelescopePointingModel();
                // The replay runs at this model's site and mount type, since Sync writes the
                // site onto the stored points.
                tmp.Observatory = observatory;
                tmp.ForkMount = ForkMount;
                tmp.rejectAverageThreshold = rejectAverageThreshold;
                tmp.rejectPointThreshold = rejectPointThreshold;
                tmp.autoReject = autoReject;
                for (int i = 0; i < points.Count; i++)
                {
                    // Replays every point in the original order, so each acceptance depends on the
                    // points before it.
                    tmp.Sync(points[i].telescopeCoord, points[i].plateCoord, points[i].t);
                }
                Count = 0;
                for (int i = 0; i < points.Count; i++)
                {
                    // Indices line up because Sync always appends, even for a rejected point.
                    points[i].Use = tmp.points[i].Use;
                    if (points[i].Use) Count++;
                }
                tmp.Dispose();
            }
        }

        /// <summary>
        /// Remainder in [0, y) for positive y: rmod(−30, 360) is 330 and rmod(450, 360) is 90.
        /// </summary>
        private double rmod(double x, double y)
        {
            x = x - (int)(x / y) * y;
            if (x < 0) x = x + y;
            return x;
        }

        /// <summary>
        /// GDI+ draws an ellipse inside a bounding rectangle, so the centre and radius become a
        /// square.
        /// </summary>
        private RectangleF FindCircleRect(float x, float y, float Rad)
        {
            return new RectangleF(x - Rad, y - Rad, Rad * 2, Rad * 2);
        }
    }
}
