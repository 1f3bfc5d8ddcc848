/*
 * Converts a pixel position in an image into equatorial coordinates by fitting it to reference
 * stars. KnownStars pairs each reference star's catalogue right ascension (hours) and declination
 * (degrees) with the pixel position LocalX/LocalY where it sits in the image. FoundStars holds
 * detected blobs with their bounding boxes, SNR and FWHM. The six-argument CalcMat projects every
 * known star onto the tangent plane around the given centre and fits two linear maps from pixel to
 * tangent-plane offsets by least squares. It then applies them to the requested pixel and inverts
 * the projection, so KnownStarsData must hold at least three non-collinear rows with AR, DC,
 * LocalX and LocalY filled.
 */
using System;
using System.Data;
using FreeImageAPI;


namespace RENLALIO.Astronomy.Astrometry
{
	/// <summary>
	/// Both tables are created once in the constructor and exposed by reference through getter-only
	/// properties, so callers add and edit rows in place.
	/// </summary>
	public class AstrometryData
	{
		private const string MSG_NOTENOUGHTSTARS = "El algoritmo de astrometría necesita tres estrellas.";
		private const string MSG_CERODETERMINANT = "El deteminante de la matrz de cáculo es cero.";
		private DataTable _FoundStars;
		private DataTable _KnownStarsData;

		public DataTable FoundStars
		{
			get{ return _FoundStars;}
		}

		public DataTable KnownStarsData
		{
			get{ return _KnownStarsData;}
		}


		// Constructor, aquí se crean o asignan todos los datos
		public AstrometryData()
		{

			_KnownStarsData = new DataTable();
			_KnownStarsData.TableName = "KnownStars";

			_KnownStarsData.Columns.Add(new DataColumn("StarName",System.Type.GetType("System.String")));
			_KnownStarsData.Columns.Add(new DataColumn("Constallation",System.Type.GetType("System.String"))); 
			_KnownStarsData.Columns.Add(new DataColumn("KeyStar",System.Type.GetType("System.String")));
			// CalcMat reads AR in hours, multiplying by 15 to get degrees, and DC in degrees.
			_KnownStarsData.Columns.Add(new DataColumn("AR",System.Type.GetType("System.Double")));
			_KnownStarsData.Columns.Add(new DataColumn("DC",System.Type.GetType("System.Double")));
			_KnownStarsData.Columns.Add(new DataColumn("LocalX",System.Type.GetType("System.Double")));
			_KnownStarsData.Columns.Add(new DataColumn("LocalY",System.Type.GetType("System.Double")));

			_FoundStars = new DataTable();
			_FoundStars.TableName = "FoundStars";

			// pULX, pULY, pBRX and pBRY hold the corners of the detected region's bounding box in
			// pixels.
			_FoundStars.Columns.Add(new DataColumn("xyID",System.Type.GetType("System.String")));
			_FoundStars.Columns.Add(new DataColumn("LocalX",System.Type.GetType("System.Double"))); 
			_FoundStars.Columns.Add(new DataColumn("LocalY",System.Type.GetType("System.Double")));
			_FoundStars.Columns.Add(new DataColumn("pULX",System.Type.GetType("System.Int32")));
			_FoundStars.Columns.Add(new DataColumn("pULY",System.Type.GetType("System.Int32")));
			_FoundStars.Columns.Add(new DataColumn("pBRX",System.Type.GetType("System.Int32")));
			_FoundStars.Columns.Add(new DataColumn("pBRY",System.Type.GetType("System.Int32")));
			_FoundStars.Columns.Add(new DataColumn("Assigned",System.Type.GetType("System.Boolean")));
			_FoundStars.Columns.Add(new DataColumn("AR",System.Type.GetType("System.Double")));
			_FoundStars.Columns.Add(new DataColumn("DC",System.Type.GetType("System.Double")));
			_FoundStars.Columns.Add(new DataColumn("Radious",System.Type.GetType("System.Double")));			
			_FoundStars.Columns.Add(new DataColumn("SNR",System.Type.GetType("System.Double")));			
			_FoundStars.Columns.Add(new DataColumn("FWHM",System.Type.GetType("System.Double")));			
		}


		public void CalcMat(double x, double y, ref double AR, ref double DC)
		{
			
		}


		//Public function to calculate AR and DC with the Center for a given X and Y
		public void CalcMat(double CenterRA, double CenterDC, double xP, double yP, ref double AR, ref double DC)
		{

			double dg2rad = Math.PI / 180;
			int iRows = _KnownStarsData.Rows.Count;

			// cX1/cY1 hold each reference star's pixel position; cX2/cY2 hold its tangent-plane
			// coordinates around the centre.
			double[] cX1 = new double[iRows];
			double[] cY1 = new double[iRows];
			double[] cX2 = new double[iRows];
			double[] cY2 = new double[iRows];
			double[] star1AR = new double[iRows];
			double[] star1DC = new double[iRows];

			// Per star, columns 0-2 hold x², y² and xy, columns 3-5 hold the x-axis target and its
			// products with x and y, and columns 6-8 hold the same for the y axis.
			double[,] a = new double[iRows,9];

			double[] dx = new double[iRows];
			double[] d2y = new double[iRows];

			// With scale 1 the pixel coordinates enter the fit unscaled, so each target is the
			// tangent-plane coordinate minus the raw pixel coordinate.
			double scale = 1;

			// The centre RA arrives in hours: 6 h becomes 90 degrees, π/2 radians.
			double CenterR0 = (CenterRA * 15 * dg2rad);
			double CenterRAA0 = CenterRA * 15;
			double CenterD = CenterDC;
			double CenterD0 = CenterD * dg2rad;
			double CenterDA0 = CenterD;
			double sD0 = Math.Sin(CenterD0);
			double cD0 = Math.Cos(CenterD0);


			//cX1 = X of the star1 in the screen
			for(int i=0; i<_KnownStarsData.Rows.Count; i++)
			{
				star1AR[i] = (double)_KnownStarsData.Rows[i]["AR"] * 15 * dg2rad;
				star1DC[i] = (double)_KnownStarsData.Rows[i]["DC"] * dg2rad;
				cX1[i] = (double)_KnownStarsData.Rows[i]["LocalX"];
				cY1[i] = (double)_KnownStarsData.Rows[i]["LocalY"];
			}


			//Estrellas de referencia, estimación tangencial de la RA y DC
			for(int i=0;i<iRows;i++)
			{
				// Gnomonic projection, where g is the cosine of the angular distance from the
				// centre; a star exactly at the centre gives g = 1 and cX2 = cY2 = 0.
				double sD = Math.Sin(star1DC[i]);
				double cD = Math.Cos(star1DC[i]);
				double g = sD * sD0 + cD * cD0 * Math.Cos(star1AR[i] - CenterR0);
				cX2[i] = cD * Math.Sin(star1AR[i] - CenterR0) / g;
				cY2[i] = (sD * cD0 - cD * sD0 * Math.Cos(star1AR[i] - CenterR0)) / g;
			}

			//Inicializar las variables de calculo
			double sxx = 0; double syy = 0; double sxy = 0; double sxeta = 0; double sxxeta = 0;
			double seta = 0; double syeta = 0; double sfx = 0; double sfxx = 0; double sfxy = 0; double sfy = 0;  
			double sfyx = 0; double sfyy = 0; double sfyc = 0; double sfxeta = 0; double sfxxeta = 0;

			double inv1, inv2;

			double ssx = 0;
			double ssy = 0;


			// Accumulates the matrix sums of the normal equations shared by both fits, plus the
			// right-hand side for the y-axis target.
			for(int i=0; i<iRows; i++)
			{
				ssx += cX1[i];
				ssy += cY1[i];

				a[i, 0]=(cX1[i] * cX1[i]);
				sxx += a[i, 0];
				a[i, 1]=(cY1[i] * cY1[i]);
				syy += a[i, 1];
				a[i, 2]=cX1[i] * cY1[i];
				sxy += a[i, 2];

				a[i, 6]=cY2[i] - cY1[i] / scale;
				seta += a[i, 6];
				a[i, 7]=a[i, 6] * cX1[i];
				sxeta += a[i, 7];
				a[i, 8]=a[i, 6] * cY1[i];
				sxxeta += a[i, 8];
			}
			// Cramer's rule on the 3x3 normal equations [sxx sxy ssx; sxy syy ssy; ssx ssy n]. sfx
			// is their determinant, so collinear or fewer than three references make it zero and
			// no solution can be fitted.
			if(iRows < 3) throw new InvalidOperationException(MSG_NOTENOUGHTSTARS);
			sfx = sxx*(syy*iRows-ssy*ssy)-sxy*(sxy*iRows-ssx*ssy)+ssx*(sxy*ssy-ssx*syy);
			if(sfx == 0) throw new InvalidOperationException(MSG_CERODETERMINANT);
			// The right-hand side replaces the first, second and third column in turn; after
			// division by sfx these give the x coefficient, the y coefficient and the constant of
			// the y-axis fit.
			sfxx = sxeta*(syy*iRows-ssy*ssy)-sxy*(sxxeta*iRows-seta*ssy)+ssx*(sxxeta*ssy-seta*syy);
			sfxy = sxx*(sxxeta*iRows-seta*ssy)-sxeta*(sxy*iRows-ssx*ssy)+ssx*(sxy*seta-ssx*sxxeta);
			sfy = sxx*(syy*seta-ssy*sxxeta)-sxy*(sxy*seta-ssx*sxxeta)+sxeta*(sxy*ssy-ssx*syy);
			sfxx = sfxx/sfx;
			sfxy = sfxy/sfx;
			sfy = sfy/sfx;


			// The same right-hand-side sums for the x-axis target; the matrix sums from the first
			// loop are reused unchanged.
			for(int i=0; i<iRows; i++)
			{
				a[i, 3]=cX2[i] - cX1[i] / scale;
				syeta = syeta + a[i, 3];
				a[i, 4]=a[i, 3] * cX1[i];
				sfxeta = sfxeta + a[i, 4];
				a[i, 5]=a[i, 3] * cY1[i];
				sfxxeta = sfxxeta + a[i, 5];
			}

			// Solves the x-axis fit with the same determinant sfx.
			sfyx=sfxeta*(syy*iRows-ssy*ssy)-sxy*(sfxxeta*iRows-syeta*ssy)+ssx*(sfxxeta*ssy-syeta*syy);
			sfyy=sxx*(sfxxeta*iRows-syeta*ssy)-sfxeta*(sxy*iRows-ssx*ssy)+ssx*(sxy*syeta-ssx*sfxxeta);
			sfyc=sxx*(syy*syeta-ssy*sfxxeta)-sxy*(sxy*syeta-ssx*sfxxeta)+sfxeta*(sxy*ssy-ssx*syy);
			sfyx=sfyx/sfx;
			sfyy=sfyy/sfx;
			sfyc=sfyc/sfx;

			double s1 = 0; double s2 = 0; double s3 = 0;



			for(int i=0;i<iRows;i++)
			{
				// Residual of each reference star: fitted offset minus observed offset, in pixels
				// while scale is 1.
				dx[i] = cX1[i] - scale * (cX2[i] - (sfyx * cX1[i] + sfyy * cY1[i] + sfyc));
				d2y[i] = cY1[i] - scale*(cY2[i] - (sfxx*cX1[i] + sfxy*cY1[i] + sfy));
				s1 = s1 + Math.Pow(dx[i],2.0);
				s2 = s2 + Math.Pow(d2y[i],2.0);
				s3 = s3 + Math.Pow(dx[i],2.0) + Math.Pow(d2y[i],2.0);
			}


			//Cálculo del error medio de los ejes
			double sigX = Math.Sqrt(s1/(iRows-3));
			double sigY = Math.Sqrt(s2/(iRows-3));
			inv1 = sigX/scale*3600/(dg2rad * 15 * Math.Cos(CenterD0));
			inv2 = sigY/scale*3600/(dg2rad);
			double Epsilon = Math.Sqrt(s3/(iRows-3));
			double EpsilonA = Epsilon/scale*3600/dg2rad;


			double vstarx = xP;
			double vstary = yP;

			//Calcular las coordenadas ecuatoriales de la posición pasada
			double w = sfyx*vstarx+sfyy*vstary+sfyc+vstarx/scale;
			double xi = sfxx*vstarx+sfxy*vstary+sfy+vstary/scale;
			double a1 = cD0-xi*sD0;
			double r = Math.Sqrt(w*w+a1*a1);
			// Inverse gnomonic projection; Atan only covers -π/2..π/2, which is why the quadrant
			// is corrected next.
			double alpha = Math.Atan(w/a1);

			//Cuadrante adecuado para alpha
			if(a1<0)alpha += Math.PI;
			double alphaT = alpha + CenterR0;

			// Wraps the right ascension into 0..2π before it is converted back to hours.
			if(alphaT > Math.PI*2)alphaT -= Math.PI*2;
			if(alphaT < 0)alphaT += Math.PI*2;
			AR = (alphaT/(dg2rad*15));

			// The result DC is in degrees, and AR above is in hours.
			double delta = Math.Atan((sD0 + xi * cD0)/r);
			DC = delta / dg2rad;
		}
	}
}
