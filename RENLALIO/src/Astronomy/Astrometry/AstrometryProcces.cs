/*
 * Finds stars in a 24-bit bitmap around a given point and appends them to a FoundStars table.
 * FindStarInZone locks the bitmap and picks the brightest pixel in a square around the point. It
 * derives a threshold from that square, grows a region from the pixel with floodFill4 and takes
 * the region's bounding box. MassCenter, ComputeSNR and the seven-argument ComputeFWHM then
 * measure the region through the same locked BitmapData, reading the first byte of each pixel,
 * which in a 24bpp GDI+ bitmap is blue. A row is added only if its id is new, its SNR reaches 3
 * and no stored star lies within the search radius.
 */
using System;
using FreeImageAPI;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace RENLALIO.Astronomy.Astrometry
{
	/// <summary>
	/// Proceso de Astrometría
	/// </summary>
	public class AstrometryProcces
	{
		private const short RGBR = 2;
		private const short RGBG = 1;
		private const short RGBB = 0;
        private bool calcFWHM;
        private bool drawFWHM;
		
		public bool CalcFWHM
        {
            set { calcFWHM = value; }
        }
        public bool DrawFWHM
        {
            set { drawFWHM = value; }
        }

		public AstrometryProcces()
		{
            calcFWHM = true;
            drawFWHM = false;
		}

        /// <summary>
        /// Returns the id of the region found, or an empty string when the fill reaches
        /// MaxObjLenght. The id is returned even when the star is not stored because it is a
        /// duplicate, too faint or too close to another. The search square spans rad pixels each
        /// way, clamped to the image, and the loops below exclude its upper edges.
        /// </summary>
        public string FindStarInZone(Point p, int rad, ref Bitmap img, ref DataTable FoundStars, int MaxObjLenght, ref Bitmap imgFWHM)
        {

            string id = "";

            int br = 0;
            int minbr = 500;

            int x,y;
            double StarX = 0;
            double StarY = 0;

            int MinX = p.X - rad;
            int MaxX = p.X + rad;
            int MinY = p.Y - rad;
            int MaxY = p.Y + rad;
            if (p.X - rad < 0) MinX = 0;
            if (p.X + rad >= img.Width) MaxX = img.Width-1;
            if (p.Y - rad < 0) MinY = 0;
            if (p.Y + rad >= img.Height) MaxY = img.Height-1;

            int h = img.Height;
            int w = img.Width;

            Rectangle rect = new Rectangle(0, 0, w, h);
            // The whole image is locked, not just the square, because the fill and the
            // measurements can go beyond it; the lock is released just before returning.
            BitmapData imgPtr = img.LockBits(
                rect,
                ImageLockMode.ReadOnly,
                PixelFormat.Format24bppRgb);

            float CntRGB = 0;
            float CountP = 0;

            unsafe
            {
                byte* pRef = (byte*)imgPtr.Scan0.ToPointer();

                for (y = MinY; y < MaxY; y++)
                {
                    for (x = MinX; x < MaxX; x++)
                    {
                        double a = pRef[imgPtr.Stride * y + (x * 3)];

                        if (a < minbr) minbr = (int)a;

                        // Only new maxima enter CntRGB/CountP. Among equally bright pixels the
                        // first one met row by row stays the fill seed.
                        if (a > br)
                        {
                            br = (int)a;
                            CntRGB += (float)a;
                            CountP += 1;
                            StarX = (int)x;
                            StarY = (int)y;
                        }
                    }
                }

            }

            // A quarter of the way from the darkest to the brightest pixel; kept when the threshold
            // below would reach the brightest pixel.
            int MinColor = (((br - minbr) / 4) + minbr);

            // Fill threshold: darkest pixel plus 1.5 times the mean of the rising peaks. For
            // example, with minbr 20 and peaks 40, 80, 240 the mean is 120 and the threshold is 20
            // + 180 = 200; with peaks 40, 80, 120 it would be 140, above the star, so the quarter
            // threshold 45 is used.
            int fill = minbr + (int)(1.5f * (CntRGB / CountP));
            if (fill < br) MinColor = fill;

            // The visited map covers the whole image and is fresh for each call.
            bool[,] mat = new bool[img.Width, img.Height];

            // The corners start swapped, at the square's far and near ends, so the first filled
            // pixel sets both; p1 becomes the upper-left and p2 the bottom-right corner.
            Point p1 = new Point(MaxX, MaxY);
            Point p2 = new Point(MinX, MinY);

            // Find Star
            if (floodFill4(ref imgPtr, w, h, ref mat, (int)StarX, (int)StarY, MinColor, ref p1, ref p2, MaxObjLenght))
            {
                // Centre of the bounding box, with integer division: a box from 10 to 15 gives 12.
                StarX = p1.X + (p2.X - p1.X) / 2;
                StarY = p1.Y + (p2.Y - p1.Y) / 2;
                p.X = (int)StarX;
                p.Y = (int)StarY;

                // The id joins X and Y with a separator, so different points never share it; for
                // example (1,23) gives "1_23" and (12,3) gives "12_3".
                id = p.X.ToString() + "_" + p.Y.ToString();

                // Select with a filter expression looks for an earlier row with the same id.
                if(FoundStars.Select("xyID='" + id + "'").Length == 0)
                {
                    PointF pT = MassCenter(ref imgPtr, w, h, p1, p2);

                    // The SNR window reaches 20 pixels each way around the mass centre.
                    float SNR = ComputeSNR(pT, 20, ref imgPtr, w, h);
                    
                    if (SNR >= 3)
                    {
                        bool prior = false;
                        // A stored star closer than rad to this box centre marks this one as
                        // already found.
                        foreach (DataRow dr in FoundStars.Rows)
                        {
                            double d = Math.Sqrt((((double)dr["LocalX"] - StarX) * ((double)dr["LocalX"] - StarX)) + (((double)dr["LocalY"] - StarY) * ((double)dr["LocalY"] - StarY)));
                            if (d < rad)
                            {
                                prior = true;
                                break;
                            }
                        }

                        // The corner test rejects a fill that marked nothing, where the corners
                        // keep their swapped start values.
                        if ((!prior) && (p2.X >= p1.X) && (p2.Y >= p1.Y))
                        {
                            double FWHM = 0;
                            PointF szReal = new PointF(p2.X - p1.X,p2.Y-p1.Y);
                            // R is half the longer side: a box 6 by 4 gives 3, and a one-pixel
                            // region gives 0 and is not stored.
                            double R = Math.Max(szReal.X,szReal.Y)/2;

                            if (R > 0)
                            {
                                // The FWHM is measured at the box centre, not the mass centre.
                                ComputeFWHM(StarX, StarY, R, ref imgPtr, w, h, ref FWHM);

                                DataRow dt = FoundStars.NewRow();

                                dt["xyID"] = id;
                                // LocalX/LocalY store the sub-pixel mass centre, while the id
                                // comes from the box centre.
                                dt["LocalX"] = pT.X;
                                dt["LocalY"] = pT.Y;
                                dt["pULX"] = p1.X;
                                dt["pULY"] = p1.Y;
                                dt["pBRX"] = p2.X;
                                dt["pBRY"] = p2.Y;
                                dt["Assigned"] = false;
                                dt["AR"] = 0;
                                dt["DC"] = 0;
                                dt["Radious"] = R;
                                dt["SNR"] = SNR;
                                dt["FWHM"] = FWHM;

                                FoundStars.Rows.Add(dt);
                                // AcceptChanges marks the new row as unchanged in the table.
                                FoundStars.AcceptChanges();
                            }
                        }
                    }
                }
            }

            img.UnlockBits(imgPtr);

            return id;

        }

    	/// <summary>
    	/// Algoritmo recursivo de llenado de mapa de región en imágen
    	/// Se recursa mientras los pixeles sean mayores a br y se encuentren
    	/// dentro de los parámetros de tamaño del objeto buscado.	
    	/// </summary>
    	/// <param name="imgPtr">Puntero a los datos de la imágen</param>
    	/// <param name="w">ancho de la imágen</param>
    	/// <param name="h">alto de la imágen</param>
    	/// <param name="mat">matriz de pixeles existentes dentro de la región</param>
    	/// <param name="x">Coordenada x del la posición de comienzo</param>
    	/// <param name="y">Coordenada y del la posición de comienzo</param>
    	/// <param name="br">Luminancia del objeto buscado</param>
    	/// <param name="pUL">Coordenada de la esquina superior izquierda de la región</param>
    	/// <param name="pBR">Coordenada de la esquina inferior derecha de la región</param>
    	/// <param name="MaxObjLenght">Máximo tamaño del objeto buscado</param>
    	/// <returns>True o False, representa si los límites de la región se encuentran dentro de los límites exigidos para el objeto buscado</returns>
    	private unsafe bool floodFill4(ref BitmapData imgPtr, int w, int h, ref bool[,] mat, int x, int y, int br, ref Point pUL, ref Point pBR, int MaxObjLenght)
        {

            int BX;

            byte* pRef = (byte*)imgPtr.Scan0.ToPointer();

            BX = pRef[imgPtr.Stride * y + (x * 3)];

            // A pixel at or below the threshold ends that branch with true, so only an oversized
            // region makes the result false.
            if (BX > br)
            {
                // Marking the pixel before recursing keeps it from being entered twice.
                mat[x, y] = true;

                if (x > pBR.X)
                    pBR.X = x;

                if (x < pUL.X)
                    pUL.X = x;

                if (y > pBR.Y)
                    pBR.Y = y;

                if (y < pUL.Y)
                    pUL.Y = y;

                // Growth stops once the width or height span reaches MaxObjLenght: with a limit of
                // 10, a box from 5 to 15 returns false, and every caller up the chain skips its
                // remaining directions.
                bool Continue = ((pBR.X - pUL.X) < MaxObjLenght) && ((pBR.Y - pUL.Y) < MaxObjLenght);
                if (Continue)
                    if ((x + 1 < w))
                        if (!mat[x + 1, y])
                            Continue = floodFill4(ref imgPtr, w, h, ref mat, x + 1, y, br, ref pUL, ref pBR, MaxObjLenght);

                if (Continue)
                    if ((x > 0))
                    if (!mat[x - 1, y])
                            Continue = floodFill4(ref imgPtr, w, h, ref mat, x - 1, y, br, ref pUL, ref pBR, MaxObjLenght);
                
                if (Continue)
                    if ((y + 1 < h))
                        if (!mat[x, y + 1])
                            Continue = floodFill4(ref imgPtr, w, h, ref mat, x, y + 1, br, ref pUL, ref pBR, MaxObjLenght);
               
                if (Continue)
                    if (y > 0)
                        if (!mat[x, y-1])
                            Continue = floodFill4(ref imgPtr, w, h, ref mat, x , y - 1, br, ref pUL, ref pBR, MaxObjLenght);

                return Continue;
    
            }

            return true;

		}
			
    	/// <summary>
    	/// Calcular el centro de masa del objeto encontrado
    	/// </summary>
    	/// <param name="imgPtr">Puntero a los datos de la imágen</param>
    	/// <param name="w">ancho de la imágen</param>
    	/// <param name="h">alto de la imágen</param>
    	/// <param name="pUL">Coordenada de la esquina superior izquierda de la región</param>
    	/// <param name="pBR">Coordenada de la esquina inferior derecha de la región</param>
    	/// <returns>Punto con los datos de las coordenadas del centro de masa</returns>
    	private unsafe PointF MassCenter(ref BitmapData imgPtr, int w, int h, Point pUL, Point pBR)
        {

            // The fallback is half the box size measured from the box origin, not an image
            // coordinate. It is returned when the box sums to 0 or when a read throws.
            PointF center = new PointF((pBR.X - pUL.X + 1) / 2, (pBR.Y - pUL.Y + 1) / 2);

            double momX = 0;
            double momY = 0;
            double TotalRGB = 0;

            try
            {
              int x,y;
              int thisR;
            double AR,DC;

            byte* pRef = ((byte*)imgPtr.Scan0.ToPointer());

            // Nch is 3 for the 24bpp data that FindStarInZone locks.
            int Nch = ((imgPtr.PixelFormat == PixelFormat.Format8bppIndexed) ? 1 : 3);
            int PixelIncrement = imgPtr.Stride - (w * Nch);

            // Column sums weighted by x give the X moment: columns 10, 11 and 12 summing to 10, 30
            // and 10 give 550 / 50 = 11.
            for (x = pUL.X; x <= pBR.X; x++)
            {

                AR = 0;

                for (y = pUL.Y; y <= pBR.Y; y++)
                {
                    thisR = pRef[imgPtr.Stride * y + (x * Nch)];
                    AR = AR + thisR;

                }
                TotalRGB += AR;
                momX = momX + x * AR;
            }

            // Row sums weighted by y give the Y moment, divided by the total from the first pass.
            for (y = pUL.Y; y <= pBR.Y; y++)
            {
                DC = 0;

                for (x = pUL.X; x <= pBR.X; x++)
                {
                    DC = DC + pRef[imgPtr.Stride * y + (x * Nch)];
                }

                momY = momY + y * DC;
            }


                if (TotalRGB > 0)
                {
                    center = new PointF((float)momX / (float)TotalRGB, (float)momY / (float)TotalRGB);
                }
            }

            catch
            {
            }

            return center;

        }

        /// <summary>
        /// Returns peak minus minimum over the mean level above the minimum, in a window of R
        /// pixels each way around pC clamped to the image. For eight pixels at 10 and one at 100,
        /// the mean above the minimum is (180 - 90) / 9 = 10 and the SNR is 90 / 10 = 9. An
        /// all-zero window returns 0; a flat nonzero window gives 0/0, NaN, which fails the SNR
        /// &gt;= 3 test.
        /// </summary>
        private unsafe float ComputeSNR(PointF pC, int R, ref BitmapData imgPtr, int w, int h)
        {

            Point pUL = new Point((int)Math.Max(0, pC.X - R), (int)Math.Max(0, pC.Y - R));
            Point pBR = new Point((int)Math.Min(w - 1, pC.X + R), (int)Math.Min(h - 1, pC.Y + R));

            float MaxRGB = 0;
            float MinRGB = 256;

            float TotalRGB = 0;

            float SNR = 0;

            try
            {
                int x, y;
                int thisR;
                // t is the number of pixels in the clamped window.
                float t = (pBR.Y - pUL.Y + 1) * (pBR.X - pUL.X + 1);

                byte* pRef = ((byte*)imgPtr.Scan0.ToPointer());

                int Nch = (imgPtr.PixelFormat == PixelFormat.Format8bppIndexed) ? 1 : 3;
                int PixelIncrement = imgPtr.Stride - (w * Nch);

                for (x = pUL.X; x <= pBR.X; x++)
                {
                    for (y = pUL.Y; y <= pBR.Y; y++)
                    {
                        thisR = pRef[imgPtr.Stride * y + (x * Nch)];

                        if (thisR > MaxRGB)
                            MaxRGB = thisR;

                        if (thisR < MinRGB)
                            MinRGB = thisR;

                        TotalRGB += thisR;
                    }
                }

                if (TotalRGB > 0)
                {
                    TotalRGB = (TotalRGB - MinRGB * t) / t;
                    SNR = (MaxRGB - MinRGB) / TotalRGB;
                }

            }

            catch 
            {
            }

            return SNR;

        }
        
        /// <summary>
        /// Makes the same measurement as the seven-argument overload and also draws into a new
        /// imgFWHM bitmap. The horizontal profile goes in the left panel and the vertical one in
        /// the right, each as dots for the samples and a red curve for a Gaussian of the measured
        /// width.
        /// </summary>
        private unsafe void ComputeFWHM(double pX, double pY, double R, ref BitmapData imgPtr, int w, int h, ref double FWHM, ref Bitmap imgFWHM)
        {

            double dsum, sigma, FWHMx, FWHMPx, ysum, yavg, yvar, sigmay, FWHMy, FWHMPy, xsum, xavg, xvar, rgb, mint, maxt, Rad;

            int x, y, ix, iy, MinX, MaxX, MinY, MaxY;

            double px = Math.Round(pX);
            double py = Math.Round(pY);
            
            Rad = 2 * Math.Round(R);

            MinX = (int) Math.Max(0, px - Rad);
            MaxX = (int) Math.Min(w , px + Rad);
            MinY = (int) Math.Max(0, py - Rad);
            MaxY = (int) Math.Min(h , py + Rad);

            int Lft = 15;
            int Scl = 10;

            // Each panel is Rad*Scl*2 pixels wide, at 10 plot pixels per image pixel, and one plot
            // pixel high per intensity level, with Lft as the margin.
            imgFWHM = new Bitmap(((int) Rad * Scl * 4) + (Lft * 4), 256 + (Lft), PixelFormat.Format24bppRgb);
            Graphics g = Graphics.FromImage(imgFWHM);
            g.Clear(Color.White);
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.SmoothingMode = SmoothingMode.HighQuality;

            Pen pGrid = new Pen(Color.Black, 1);
            Pen pPlot = new Pen(Color.Red, 2);

            // Vertical grid lines every 2 image pixels in both panels.
            for (x = 0; x < (MaxX - MinX) + 2; x += 2)
            {
                g.DrawLine(pGrid, (x * Scl) + Lft, 5, (x * Scl) + Lft, 256 - Lft);
                g.DrawLine(pGrid, (x * Scl) + ((int)Rad * Scl * 2) + Lft * 3, 5, (x * Scl) + ((int)Rad * Scl * 2) + Lft * 3, 256 - Lft);
            }

            // Horizontal grid lines every 20 intensity levels, counted up from the baseline.
            for (y = 256 - Lft; y > 4; y -= Scl * 2)
            {
                g.DrawLine(pGrid, Lft, y, ((int)Rad * Scl * 2) + Lft, y);
                g.DrawLine(pGrid, ((int)Rad * Scl * 2) + Lft * 3, y, ((int)Rad * Scl * 4) + Lft * 3, y);
            }

            byte* pRef = ((byte*)imgPtr.Scan0.ToPointer());
            int PixelIncrement = imgPtr.Stride - ((imgPtr.PixelFormat == PixelFormat.Format8bppIndexed) ? w : w * 3);

            float CentroY = pRef[imgPtr.Stride * (int)py + ((int)px * 3)];

            dsum = 0;
            sigma = 0;
            xsum = 0;
            ysum = 0;
            maxt = 0;
            mint = 255;

            int pc = 0;

            double[] r = new double[(MaxX - MinX) + 1];
            double[] iy1gauss = new double[(MaxX - MinX) + 1];

            for (x = MinX; x <= MaxX; x++)
            {

                rgb = pRef[imgPtr.Stride * (int)py + (x * 3)];
                bool flag = true;

                if (mint > rgb) mint = rgb;
                if (maxt < rgb) maxt = rgb;

                r[pc] = rgb;
                iy1gauss[pc] = x;
                pc++;

            }


            // Subtracting the profile minimum keeps the background out of the moments; each sample
            // is plotted at the baseline minus its value.
            for (int i = 0; i < pc; i++)
            {
                r[i] -= mint;
                double t = r[i];
                g.DrawEllipse(pPlot, FindCircleRect((((int)iy1gauss[i] - MinX) * Scl) + Lft, 256 - Lft - (int) (t), 1));
                xsum = xsum + ((double)iy1gauss[i] * t);
                dsum = dsum + t;
            }

            xsum = (xsum / dsum);

            sigma = 0;
            for (int i = 0; i < pc; i++)
            {
                double t = r[i];
                double dx = (double)iy1gauss[i] - xsum;
                sigma = sigma + dx * dx * t;
            }

            sigma = sigma / dsum;
            sigma = Math.Sqrt(sigma);
            // 2.3548 is 2√(2 ln 2), the FWHM of a Gaussian in units of sigma: a sigma of 2 gives
            // 4.71 pixels.
            FWHMx = sigma * 2.3548;

            FWHMPx = FWHMx;

            int ox = Lft;
            // oy starts at 300, below any plotted point, so the first curve sample only sets where
            // the line begins.
            int oy = 300;

            double amplitude = maxt - mint;
            // The fitted curve is centred on pX, not on the weighted mean, and sampled every 0.2
            // pixels.
            for (double xt = MinX; xt <= MaxX; xt += 0.2)
            {

                double argument = (xt - pX) / sigma;
                double yfit = amplitude * Math.Exp(-(argument * argument) / 2.0);

                int npx = (int)(((xt - MinX) * Scl) + Lft);

                if (oy < 300)
                    g.DrawLine(pPlot, ox, oy, npx, 256 - Lft - (int)yfit);

                ox = npx;
                oy = 256 - Lft - (int)(yfit);

            }


            // Repeats the profile, moments and curve for the column through the centre in the
            // right panel.
            r = null;
            r = new double[(MaxY - MinY) + 1];
            iy1gauss = null;
            iy1gauss = new double[(MaxY - MinY) + 1];
            pc = 0;

            dsum = 0;
            xsum = 0;
            yavg = 0;
            mint = 255;
            maxt = 0;

            for (y = MinY; y <= MaxY; y++)
            {
                rgb = pRef[imgPtr.Stride * y + (int)px * 3];
                bool flag = true;

                if (mint > rgb) mint = rgb;
                if (maxt < rgb) maxt = rgb;

                r[pc] = rgb;
                iy1gauss[pc] = y;
                pc++;
            }

            for (int i = 0; i < pc; i++)
            {
                r[i] -= mint;
                double t = r[i];

                g.DrawEllipse(pPlot, FindCircleRect((((int)iy1gauss[i] - MinY) * Scl) + ((int)Rad * Scl * 2) + Lft * 3, 256 - Lft - (int) (t), 1));

                yavg = yavg + ((double)iy1gauss[i] * t);
                dsum = dsum + t;
            }

            yavg = (yavg / dsum);

            yvar = 0;
            for (int i = 0; i < pc; i++)
            {
                double x_t = r[i];
                double dy = (double)iy1gauss[i] - yavg;
                yvar = yvar + dy * dy * x_t;
            }

            yvar = yvar / dsum;
            yvar = Math.Sqrt(yvar);
            sigmay = yvar;
            FWHMy = sigmay * 2.3548;
            FWHMPy = FWHMy;

            ox = ((int)Rad * Scl * 2) + Lft * 3;
            oy = 300;

            amplitude = maxt - mint;
            for (double yt = MinY; yt <= MaxY; yt += 0.2)
            {
                double argument = (yt - pY) / sigmay;
                double yfit = amplitude * Math.Exp(-(argument * argument) / 2.0);

                int npy = (int)(((yt - MinY) * Scl) + ((int)Rad * Scl * 2) + Lft * 3);

                if (oy < 300)
                    g.DrawLine(pPlot, ox, oy, npy, 256 - Lft - (int)yfit);

                ox = npy;
                oy = 256 - Lft - (int)(yfit);

            }


            g.Dispose();

            // Averages the widths of both axes.
            FWHM = (FWHMPx + FWHMPy) / 2.0;

        }

        /// <summary>
        /// Estimates the star's FWHM from a single row and a single column through the rounded
        /// centre. Each profile has its minimum subtracted, and its intensity-weighted standard
        /// deviation is converted to a FWHM. The result is the mean of both axes, so 4 and 5 give
        /// 4.5.
        /// </summary>
        private unsafe void ComputeFWHM(double pX, double pY, double R, ref BitmapData imgPtr, int w, int h, ref double FWHM)
        {

            double dsum, sigma, FWHMx, FWHMPx, ysum, yavg, yvar, sigmay, FWHMy, FWHMPy, xsum, xavg, xvar, rgb, mint, maxt, Rad;

            int x, y, ix, iy, MinX, MaxX, MinY, MaxY;

            double px = Math.Round(pX);
            double py = Math.Round(pY);

            // The window reaches twice the rounded radius: R 3 gives Rad 6, so up to 13 samples
            // per axis, from px-6 to px+6, clamped to the image.
            Rad = 2 * Math.Round(R);

            MinX = (int)Math.Max(0, px - Rad);
            MaxX = (int)Math.Min(w - 1, px + Rad);
            MinY = (int)Math.Max(0, py - Rad);
            MaxY = (int)Math.Min(h - 1, py + Rad);

            dsum = 0;
            sigma = 0;
            xsum = 0;
            ysum = 0;
            FWHMx = 0;

            byte* pRef = ((byte*)imgPtr.Scan0.ToPointer());
            int PixelIncrement = imgPtr.Stride - ((imgPtr.PixelFormat == PixelFormat.Format8bppIndexed) ? w : w * 3);

            float CentroY = pRef[imgPtr.Stride * (int)py + ((int)px * 3)];


            maxt = 0;
            mint = 255;

            int pc = 0;

            double[] r = new double[(MaxX - MinX) + 1];
            double[] iy1gauss = new double[(MaxX - MinX) + 1];

            for (x = MinX; x <= MaxX; x++)
            {

                rgb = pRef[imgPtr.Stride * (int)py + (x * 3)];
                bool flag = true;

                if (mint > rgb) mint = rgb;
                if (maxt < rgb) maxt = rgb;

                r[pc] = rgb;
                iy1gauss[pc] = x;
                pc++;
            }

            for (int i = 0; i < pc; i++)
            {
                r[i] -= mint;
                double t = r[i];

                xsum = xsum + ((double)iy1gauss[i] * t);
                dsum = dsum + t;
            }

            xsum /= dsum;

            sigma = 0;
            for (int i = 0; i < pc; i++)
            {
                double t = r[i];
                double dx = (double)iy1gauss[i] - xsum;
                sigma = sigma + dx * dx * t;
            }

            // A flat row leaves dsum at 0, and the axis then contributes 0 instead of a division
            // by zero.
            if (dsum != 0)
            {
                sigma /= dsum;
                sigma = Math.Sqrt(sigma);
                FWHMx = sigma * 2.3548;
            }

            r = null;
            r = new double[(MaxY - MinY) + 1];
            iy1gauss = null;
            iy1gauss = new double[(MaxY - MinY) + 1];
            pc = 0;

            dsum = 0;
            xsum = 0;
            yavg = 0;
            FWHMy = 0;
            mint = 255;
            maxt = 0;

            for (y = MinY; y <= MaxY; y++)
            {
                rgb = pRef[imgPtr.Stride * y + (int)px * 3];
                bool flag = true;

                if (mint > rgb) mint = rgb;
                if (maxt < rgb) maxt = rgb;

                r[pc] = rgb;
                iy1gauss[pc] = y;
                pc++;
            }

            for (int i = 0; i < pc; i++)
            {
                r[i] -= mint;
                double t = r[i];

                yavg = yavg + ((double)iy1gauss[i] * t);
                dsum = dsum + t;
            }

            yavg /= dsum;

            yvar = 0;
            for (int i = 0; i < pc; i++)
            {
                double x_t = r[i];
                double dy = (double)iy1gauss[i] - yavg;
                yvar = yvar + dy * dy * x_t;
            }

            // The column is handled the same way: a flat profile leaves FWHMy at 0.
            if (dsum != 0)
            {
            
                yvar /= dsum;
                yvar = Math.Sqrt(yvar);
                sigmay = yvar;
                FWHMy = sigmay * 2.3548;
            }

            FWHM = (FWHMx + FWHMy) / 2.0;

        }

        /// <summary>
        /// Builds the square bounding a circle of radius Rad centred on (x, y), as DrawEllipse
        /// expects; a radius of 1 gives a 2-by-2 square.
        /// </summary>
        private RectangleF FindCircleRect(float x, float y, float Rad)
        {

            RectangleF r = new RectangleF(x - Rad, y - Rad, Rad * 2, Rad * 2);
            return r;
        }


	}
}
