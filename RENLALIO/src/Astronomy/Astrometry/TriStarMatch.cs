/*
 * Solves an image's plate by matching the stars found in the image (Lst2Fit) with catalog stars
 * fetched around Centre, and fitting a Trans from image coordinates to projected catalog
 * coordinates. Solve(ref msg) fetches and projects the catalog, pairs stars by triangle voting
 * through Match, and fits with Transformation.iter_trans. It then refines the fit from pairs found
 * by position and computes the residual RMS. The longer Solve walks Centre in a square spiral of
 * field-sized steps until one attempt succeeds. It then recomputes the centre and focal length
 * from the fit, solves once more and fits the inverse transform. Callers set the properties first;
 * percent reports progress, and Abort stops work between steps.
 */
using System;
using System.Collections.Generic;

namespace RENLALIO.Astronomy.Astrometry
{
    public class TriStarMatch
    {
        /// <summary>
        /// Julian date of the J2000.0 epoch; catalog and centre coordinates are precessed between
        /// it and JD.
        /// </summary>
        private const double	jd2000  = 2451545.0;
        private const double	DEGTORAD = (Math.PI * 2 / 360.0);
        private const double	RADTODEG = (360.0 / (Math.PI * 2));
        private const double	AT_MATCH_RADIUS = 	1.0;
        private const double	AT_MATCH_MAXDIST = 	50;
        private const double	AT_MATCH_NBRIGHT = 	20;
        /// <summary>
        /// Pairs with fewer votes than this are dropped before the fit.
        /// </summary>
        private const double	AT_MATCH_MINVOTES = 	2;
        private const double	AT_MATCH_PERCENT = 	10;

        /// <summary>
        /// Progress from 0 to 100, advanced by the spiral search.
        /// </summary>
        public double           percent;
        /// <summary>
        /// Tolerance on triangle shape ratios, passed to the vote matrix.
        /// </summary>
        public double           radius = 0.002;
        /// <summary>
        /// Number of brightest stars of each list used to build triangles.
        /// </summary>
        public int              nobj   = 20;
        /// <summary>
        /// Limits on the triangle size ratio; a value of 0 or below turns that limit off.
        /// </summary>
        public double		    min_scale = -1.0;
        public double		    max_scale = -1.0;
        public int              max_iter = 3;
        public double		    halt_sigma = 1e-12;
        /// <summary>
        /// Maps image x, y to projected catalog coordinates. inverseTrans is fitted the other way,
        /// from catalog to image stars, only after a full Solve succeeds.
        /// </summary>
        public Trans            trans;
        public Trans            inverseTrans;
        public AdjustType       order = AdjustType.Linear;        

        /// <summary>
        /// Image stars, kept sorted by MagnitudeComparer; catalog stars' id_match values are
        /// indices into this list.
        /// </summary>
        private List<Star>      lst2Fit = new List<Star>();
        public List<Star>       lstCatalog;
        public List<s_triangle> triangle_array_A = null;
        public List<s_triangle> triangle_array_B = null;

        private RENLALIO.Astronomy.Astrometry.Catalogs catalog = Catalogs.UCAC_2;
        private CatServer catserver = CatServer.LocalUCAC2;
        private EquatorialCoords centre;
        private double width;
        private double height;
        private double JD;
        private double maxmagnitude;
        private string path;
        private bool abort = false;

        private int [] winner_index_A;
        private int [] winner_index_B;

        /// <summary>
        /// Match radius in arcseconds, equal to five image pixels and set by the longer Solve;
        /// MatchStars depends on it being set.
        /// </summary>
        private double MAXSEP;

        public List<Star> Lst2Fit
        {
            get { return lst2Fit; }
            set
            {
                // A null value is ignored; otherwise the given list itself is sorted in place and
                // kept.
                if (value != null)
                {
                    lst2Fit = value;
                    lst2Fit.Sort(Match.MagnitudeComparer);
                }
            }
        }

        public RENLALIO.Astronomy.Astrometry.Catalogs Catalog
        {
            set { catalog = value; }
        }

        public RENLALIO.Astronomy.Astrometry.CatServer CatalogServer
        {
            set { catserver = value; }
        }

        public EquatorialCoords Centre
        {
            get { return centre; }
            set { centre = value; }
        }

        public double Width
        {
            set { width = value; }
        }

        public double Height
        {
            set { height = value; }
        }

        public double JulianDay
        {
            set { JD = value; }
        }

        public double MaxMagnitude
        {
            set { maxmagnitude = value; }
        }

        public string CatalogPath
        {
            set { path = value; }
        }

        /// <summary>
        /// The longer Solve clears this on entry, so only an abort set during a run takes effect.
        /// </summary>
        public bool Abort
        {
            set { abort = value; }
        }

        /// <summary>
        /// Needs more than 6 image stars. Pixel scale comes from pixel size and focal length, and
        /// overlap is the fraction of the field shared by neighbouring search positions.
        /// </summary>
        public bool Solve(ref string msg, 
		                int imageWidth,
		                int imageHeight,
		                double overlap,
		                double pixelSizeX,
		                double pixelSizeY,
		                ref double focalLenght,
                        double maxSearchDegrees)
        {
        	percent = 0;
            abort = false;
        	double slopFactor = 1.08;
        	double arcSPixelX = 0;
        	double arcSPixelY = 0;
        	RENLALIO.Astronomy.Calc.ArcSecPerPixel(pixelSizeX, pixelSizeY,
                focalLenght, ref arcSPixelX, ref arcSPixelY);
            MAXSEP = 5.0 * Math.Max(arcSPixelX, arcSPixelY);
        	
        	// From here overlap is the step as a fraction of the field: a shared fraction of 0.2
        	// gives steps of 80% of the field.
        	overlap = 1.0 - overlap;
        	if (lst2Fit.Count > 6)
        	{
        		AdjustType bkporder = order;
        		// The search uses a linear fit on the 50 brightest stars. The caller's order and
        		// nobj are restored before each return after this point, and before the final
        		// solve.
        		order = AdjustType.Linear;
        		int bkpnobj = nobj;
        		nobj = 50;
	       		bool solved = false;
        		double realWidth = imageWidth * arcSPixelX / 3600.0;
	        	double realHeight = imageHeight * arcSPixelY / 3600.0;
	        	// Field size in degrees with an 8% margin, used by GetCatalog to size the catalog
	        	// area.
	        	width = realWidth * slopFactor;
    	        height = realHeight * slopFactor;
        		double stepx = realWidth * overlap;
	        	double stepy = realHeight * overlap;

	        	// qt full rings of the spiral cover maxSearchDegrees, and ring i holds 8i+6 moves,
	        	// so qt = 2 gives 6 + 14 = 20 positions.
	        	int qt = (int)(maxSearchDegrees/Math.Min(stepx, stepy));
	        	int steps = 0;
	        	for(int i=0; i<qt; i++)
	        		steps += i*8 + 6;
	       		// A search range smaller than one step still tries the starting centre once.
	       		if (steps == 0)
	       			steps = 1;

	        	int[] spiral = Spiral(steps);
	        	
	        	// RA steps are converted from degrees into hours, the unit of
	        	// centre.RightAscension.
	        	stepx = stepx/15;
	        	double bkpRA = 0;
	        	double bkpDec = 0;
	        	double dV = 100.0/(steps + 1);
	        	for(int i=0; i<steps && !solved && !abort; i++)
	        	{
 Console.WriteLine("RA: " + RENLALIO.Astronomy.Hours.ToString(centre.RightAscension) + " Dec: " + RENLALIO.Astronomy.Grades.ToString(centre.Declination));
	        		solved = Solve(ref msg);
	       			// Relies on the exact text set by Solve(ref msg): with no catalog stars,
	       			// moving the centre gains nothing, so the search stops.
	       			if (msg == "Catalog list is empty")
	        		{
	       				nobj = bkpnobj;
	       				order = bkporder;
	       				percent = 100;
	       				return false;
	        		}
	        		
	        		// Moves one step after each failed try except the last: 0 raises Dec, 1 raises
	        		// RA, 2 lowers Dec and 3 lowers RA.
	        		if (!solved && i<steps-1)
	        		{
		        		switch (spiral[i])
		        		{
		        		case 0:
		        			centre.Add(0, stepy);
		        			break;
		        		case 1:
		        			centre.Add(stepx, 0);
		        			break;
		        		case 2:
		        			centre.Add(0, -stepy);
		        			break;
		        		case 3:
		        			centre.Add(-stepx, 0);
		        			break;
		        		}
	        		}
	        		percent += dV;
	        	}
	        	
	        	nobj = bkpnobj;
	        	order = bkporder;
	        	
	        	if (solved)
	        	{
	        		// Image centre pixel; integer division drops the half pixel for odd sizes.
	        		double cx = imageWidth/2;
	        		double cy = imageHeight/2;
	        		
        			bkpRA = 0;
	            	bkpDec = 0;
	                RENLALIO.Astronomy.CoordsTime prec = new RENLALIO.Astronomy.CoordsTime();
            		// The arguments are in the reverse order from those in GetCatalog and
            		// ApplyTrans.
            		prec.Precession(JD, jd2000, centre.RightAscension, centre.Declination,
            			ref bkpRA, ref bkpDec);

	        		Star center = new Star(0, cx, cy, 1);
	        		// Mapping the centre pixel through the fit gives the sky position at the image
	        		// centre, which becomes the new Centre.
	        		center.DeProject(bkpRA, bkpDec, trans);
	        		centre.RightAscension = center.alpha;
	        		centre.Declination = center.delta;
	        		
	            	double isX = 0;
	            	// Updates focalLenght through ref from the fitted scale, so the caller
	            	// receives the measured focal length. Pixel scale and field size are then
	            	// recomputed from it for the final solve.
	            	double scale = trans.GetScale(center.alpha, center.delta, 
	                      Math.Max(pixelSizeX, pixelSizeY),
	                      ref focalLenght, ref isX);

    		    	RENLALIO.Astronomy.Calc.ArcSecPerPixel(pixelSizeX, pixelSizeY,
						focalLenght, ref arcSPixelX, ref arcSPixelY);
	        		width = imageWidth * slopFactor * arcSPixelX / 3600.0;
    	        	height = imageHeight * slopFactor * arcSPixelY / 3600.0;
    	        	
    	        	// Final solve around the corrected centre, using the caller's order and nobj;
    	        	// only its success leads to the inverse fit.
    	        	solved = Solve(ref msg);
	            	if (solved)
	            	{
    	               	CalcInverseTrans();
	            	}
	            	
	        	}
	        	percent = 100;
	        	return solved;
        	}
        	else
        	{
        		msg = "Not enought stars: at least 6 is needed";
        		percent = 100;
        		return false;
        	}
        }

        /// <summary>
        /// Fails with a message when either list is empty or too few stars exist for the order. It
        /// fetches the catalog, votes on triangles, keeps pairs with enough votes and fits. It then
        /// matches every star by position, refits on those pairs, de-projects the image stars and
        /// matches again. Success requires matches for more than a third of either list.
        /// </summary>
        public bool Solve(ref string msg)
        {
            if (lst2Fit == null || lst2Fit.Count == 0)
            {
                msg = "Image list is empty";
                return false;
            }

            GetCatalog();
            if (abort == true)
                return false;
            
            if (lstCatalog == null || lstCatalog.Count == 0)
            {
                msg = "Catalog list is empty";
                return false;
            }
            msg = "";

            int ngood;
            int ntriangle;
            int[,] voteMatrix;
            int[] maxVotes;
            int nneeded;
            bool result;
            // id_match is rebuilt from scratch on each run; -1 means unmatched.
            foreach (Star image in lst2Fit)
                image.id_match = -1;
            foreach (Star star in lstCatalog)
                star.id_match = -1;

            // Minimum number of pairs each order needs; both lists must hold at least twice as
            // many stars.
            switch (this.order)
            {
                case AdjustType.Linear:
                    nneeded = 3; 
                    break;
                case AdjustType.Quadratic:
                    nneeded = 6;
                    break;
                case AdjustType.Cubic:
                    nneeded = 8;
                    break;
                default:
                    return false;
            }

            // 40 image stars and 300 catalog stars give 40; a quadratic fit then needs at least
            // 12.
            ntriangle = lst2Fit.Count < lstCatalog.Count ? lst2Fit.Count : lstCatalog.Count;
            if (ntriangle < (2 * nneeded))
            {
                msg = string.Format("atFindTrans: only {0} stars in list(s), require at least {1}",
                    ntriangle, 2 * nneeded);
                return false;
            }

            // ngood is nobj capped at the smaller list and raised to twice nneeded. These warnings
            // are appended to msg and remain after a successful run.
            if (nobj > ntriangle)
            {
                msg += string.Format("using only {0} stars, fewer than requested {1}", ntriangle, nobj);
                ngood = ntriangle;
            }
            else
                ngood = nobj;
            
            if (ngood < (2 * nneeded))
            {
                msg += string.Format("must use {0} stars, more than requested {1}", 2 * nneeded, nobj);
                ngood = 2 * nneeded;
            }
            
            if (ngood < (2 * nneeded) || ngood > ntriangle)
            {
                msg = string.Format("needed number of stars ({0}) are less than selected {1}",
                    ngood, nobj);
                return false;
            }

            this.triangle_array_A = Match.GenerateTriangles(this.lst2Fit, ngood);
            if (triangle_array_A == null || triangle_array_A.Count == 0)
            {
                msg = "No triangle match on Image star list!";
                return false;
            }

            this.triangle_array_B = Match.GenerateTriangles(this.lstCatalog, ngood);
            if (triangle_array_B == null || triangle_array_B.Count == 0)
            {
                msg = "No triangle match on Catalog stars!";
                return false;
            }

            voteMatrix = Match.make_vote_matrix(this.lst2Fit, this.lstCatalog, 
                this.triangle_array_A, this.triangle_array_B, ngood,
                radius, min_scale , max_scale);
            
            // The triangles are needed only for voting, so the lists are released here.
            triangle_array_A.Clear();
            triangle_array_A = null;
            triangle_array_B.Clear();
            triangle_array_B = null;

            maxVotes = new int[1];
         	winner_index_A = new int[1];
         	winner_index_B = new int[1];
            // top_vote_getters replaces all three arrays with arrays of ngood entries, best first.
            Match.top_vote_getters(voteMatrix, ngood, ref maxVotes, ref winner_index_A, ref winner_index_B);

            // Votes are in descending order, so the first pair under the minimum ends the usable
            // pairs: votes 9, 5, 2, 1 keep three pairs.
            for (int i = 0; i < ngood; i++)
                if (maxVotes[i] < AT_MATCH_MINVOTES)
                {
                    ngood = i;
                    break;
                }
            this.trans = new Trans();
            this.trans.order = this.order;
            
            result = Transformation.iter_trans(ngood, this.lst2Fit, this.lstCatalog,
                    maxVotes, winner_index_A, winner_index_B, false, 
                    max_iter, halt_sigma, ref trans, order);

            if (!result)
            {
            	msg = "iter_trans unable to create a valid TRANS";
                return false;
            }

			maxVotes = null;
			winner_index_A = null;
         	winner_index_B = null;
            
            if (abort == true)
                return false;
			
			// Matches by position using the voted fit; Recalc then refits on the mutual pairs this
			// finds.
			if (!MatchStars())
			{
				msg = "Couldn't match";
				return false;
			}
			
			if (!Recalc())
				return false;

			ApplyTrans();
			if (abort == true)
			    return false;
				
			// Matching again after de-projection sets trans.nm, which decides success. With 60
			// image and 200 catalog stars, more than 20 matches are enough, since 200/3 = 66 is
			// the other bound.
			MatchStars();
			
			result = (this.trans.nm > this.lst2Fit.Count/3 || 
			          this.trans.nm > this.lstCatalog.Count/3);
			if (result)
			{
				RMS();
			}
			return result;
			
        }

        public void ClearLists()
        {
            if (lst2Fit != null)
            {
                lst2Fit.Clear();
                lst2Fit = null;
            }

            if (triangle_array_A != null)
            {
                triangle_array_A.Clear();
                triangle_array_A = null;
            }

            if (triangle_array_B != null)
            {
                triangle_array_B.Clear();
                triangle_array_B = null;
            }
        }

        /// <summary>
        /// De-projects every image star through trans about the centre precessed with jd2000 and
        /// JD, which sets each star's alpha and delta.
        /// </summary>
        private void ApplyTrans()
        {
            RENLALIO.Astronomy.CoordsTime prec = new RENLALIO.Astronomy.CoordsTime();
            double apparentRA = 0;
            double apparentDec = 0;
            prec.Precession(jd2000, JD, centre.RightAscension, centre.Declination,
                ref apparentRA, ref apparentDec);

            foreach (Star img in lst2Fit)
            {
                img.DeProject(apparentRA, apparentDec, trans);
            }
        }

        /// <summary>
        /// Maps each image star through trans and looks for catalog stars within maxr in projected
        /// coordinates. Every catalog star in range overwrites the ids, so the last one found wins
        /// for the image star, and a catalog star keeps the last image star that reached it.
        /// Callers keep only pairs that point at each other. Returns whether any image star found a
        /// neighbour, and stores that count in trans.nm.
        /// </summary>
        private bool MatchStars()
        {
            double minx, maxx;
            double miny, maxy;
            double dx, dy, d2;
            double maxr, maxr2;
            
            // MAXSEP converted from arcseconds to radians, the unit this comparison takes for
            // projected x and y: 6″ gives about 2.9e-5.
            maxr = MAXSEP/3600.0 * DEGTORAD;
            maxr2 = maxr * maxr;
			int nmatch = 0;
            
            foreach (Star img in lst2Fit)
            	img.id_match = -1;
            foreach (Star cat in lstCatalog)
            	cat.id_match = -1;
            	
            for (int i = 0; i < lst2Fit.Count; i++)
            {
                Star stari = lst2Fit[i];
                double x = 0.0;
                double y = 0.0;
                trans.Solve(stari.x, stari.y, ref x, ref y);

                minx = x - maxr;
                maxx = x + maxr;
                miny = y - maxr;
                maxy = y + maxr;

                int track = 0;
                for (int j=0; j<lstCatalog.Count; j++)
                {
                    Star starj = lstCatalog[j];
                    double cx = starj.x;
                    double cy = starj.y;
                    // A cheap box test runs before the squared distance.
                    if (cx < minx || cx > maxx || cy < miny || cy > maxy)
                        continue;

                    dx = x - cx;
                    dy = y - cy;
                    d2 = dx*dx + dy*dy;
                    if (d2 < maxr2)
                    {
                        stari.id_match = j;
                        starj.id_match = i;
                        track += 1;
                    }
                }
                if (track > 0)
                	nmatch += 1;
            }

            trans.nm = nmatch;
            return nmatch > 0 ? true : false;
        }

        /// <summary>
        /// Refits trans on mutual pairs only, where image star i points to a catalog star whose
        /// id_match points back at i. Clones are renumbered 0..n-1 with equal votes of 100 and
        /// identity winner lists, so every pair enters the fit alike. The stars' own id_match
        /// values are left untouched.
        /// </summary>
        private bool Recalc()
        {
            List<Star> image_scm = new List<Star>();
            List<Star> catalog_scm = new List<Star>();

            int[] voteMatrix = new int[lst2Fit.Count];
            
            for (int i = 0, j = 0; i < this.lst2Fit.Count; i++)
            {
                voteMatrix[i] = -1;

                Star imgStar = lst2Fit[i];
                if (imgStar.id_match != -1 && imgStar.id_match < lstCatalog.Count &&
                    lstCatalog[imgStar.id_match].id_match == i)
                {
                    Star star = imgStar.Clone();
                    star.id_match = j;
                    image_scm.Add(star);

                    star = lstCatalog[imgStar.id_match].Clone();
	                star.id_match = j;
	                catalog_scm.Add(star);
	                
                    j++;
                }
            }

            int ngood = image_scm.Count;
            int[] maxVotes = new int[ngood];
            int[] winner = new int[ngood];
            int[] winner2 = new int[ngood];
            for (int i = 0; i < ngood; i++)
            {
                maxVotes[i] = 100;
                winner[i] = i;
                winner2[i] = i;
            }

            if (!Transformation.iter_trans(ngood, image_scm, catalog_scm,
                    maxVotes, winner, winner2, true, 
                    max_iter, halt_sigma, ref trans, order))
            {
                return false;
            }
  
            return true;
        }

        /// <summary>
        /// Uses the same pairing as Recalc, but fits from catalog stars rebuilt from their J2000
        /// coordinates to the image stars, filling inverseTrans.
        /// </summary>
        private bool CalcInverseTrans()
        {
            List<Star> image_scm = new List<Star>();
            List<Star> catalog_scm = new List<Star>();

            inverseTrans = new Trans();

            for (int i = 0, j = 0; i < this.lst2Fit.Count; i++)
            {
                Star imgStar = lst2Fit[i];
                if (imgStar.id_match != -1 && imgStar.id_match < lstCatalog.Count &&
                    lstCatalog[imgStar.id_match].id_match == i)
                {
                    Star star = imgStar.Clone();
                    star.id_match = j;
                    image_scm.Add(star);

                    star = new Star(lstCatalog[imgStar.id_match].id, lstCatalog[imgStar.id_match].alphaJ2000,
                        lstCatalog[imgStar.id_match].deltaJ2000, lstCatalog[imgStar.id_match].RMagnitude);
	                star.id_match = j;
	                catalog_scm.Add(star);
	                
                    j++;
                }
            }

            int ngood = image_scm.Count;
            int[] maxVotes = new int[ngood];
            int[] winner = new int[ngood];
            int[] winner2 = new int[ngood];
            for (int i = 0; i < ngood; i++)
            {
                maxVotes[i] = 100;
                winner[i] = i;
                winner2[i] = i;
            }

            if (!Transformation.iter_trans(ngood, catalog_scm, image_scm,
                    maxVotes, winner, winner2, true, 
                    max_iter, halt_sigma, ref inverseTrans, order))
            {
                return false;
            }
  
            return true;
        }

        /// <summary>
        /// Computes residuals of mutual pairs. Each image star takes its catalog star's J2000
        /// position and is de-projected through trans about Centre, and its alpha and delta
        /// differences from the catalog star go to dAR and dDe. sx and sy are the root-mean-square
        /// of these residuals after dropping pairs beyond three times the first-pass RMS.
        /// </summary>
        private void RMS()
        {
            double sx = 0, sdx = 0;
            double sy = 0, sdy = 0;
            double dx, dy;

            int dn = 0;
            for (int i = 0; i < lst2Fit.Count; i++)
            {
                Star image = lst2Fit[i];
                if (image.id_match != -1 && image.id_match < lstCatalog.Count &&
                    lstCatalog[image.id_match].id_match == i)
                {
                    image.alphaJ2000 = lstCatalog[image.id_match].alphaJ2000;
                    image.deltaJ2000 = lstCatalog[image.id_match].deltaJ2000;
                    image.DeProject(this.centre.RightAscension, this.centre.Declination, this.trans);

                    Star star = lstCatalog[image.id_match];
                    dx = star.alpha - image.alpha;
                    dy = star.delta - image.delta;

                    image.dAR = dx;
                    image.dDe = dy;

                    sdx += dx * dx;
                    sdy += dy * dy;

                    dn++;
                }
            }
            // Mean squared residual over all pairs. With no pairs, the loop below sums nothing and
            // sx and sy end at 0.
            double avgdx = sdx / dn;
            double avgdy = sdy / dn;

            sdx = sdy = 0;
            int dnrej = 0;
            for (int i = 0; i < lst2Fit.Count; i++)
            {
                Star image = lst2Fit[i];
                if (image.id_match != -1 && image.id_match < lstCatalog.Count &&
                    lstCatalog[image.id_match].id_match == i)
                {
                    // A pair is rejected when either squared residual reaches 9 times the mean,
                    // that is 3 times the RMS: a mean square of 4 rejects |dx| of 6 or more.
                    dx = image.dAR;
                    dy = image.dDe;
                    dx *= dx;
                    dy *= dy;
                    /* sdx and sdy do not include the larges dianosal distances! */
                    if (dx < (9 * avgdx) && dy < (9 * avgdy))
                    {
                        sdx += dx;
                        sdy += dy;
                    }
                    else
                    {
                        dnrej++;
                    }
                }
            }

            // Guards the division: when every pair is rejected or all residuals are zero, the sum
            // stays 0 and the RMS is reported as 0.
            if (sdx <= 0)
            {
                sx = 0;
            }
            else
            {
                sx = Math.Sqrt(sdx / (dn - dnrej));
            }

            if (sdy <= 0)
            {
                sy = 0;
            }
            else
            {
                sy = Math.Sqrt(sdy / (dn - dnrej));
            }
            
            trans.sx = sx;
            trans.sy = sy;
        }

        /// <summary>
        /// Fills lstCatalog for the current Centre. Local UCAC files are read over width × height
        /// doubled, and web queries use a circle whose radius is half the field diagonal. Each star
        /// is precessed, local results outside that circle around the search centre are dropped,
        /// and the rest are projected onto the tangent plane at Centre. The list ends sorted by
        /// MagnitudeComparer.
        /// </summary>
        private void GetCatalog()
        {
            RENLALIO.Astronomy.CoordsTime prec = new RENLALIO.Astronomy.CoordsTime();
            double JD2000ApparentRA = 0;
            double JD2000ApparentDec = 0;
            prec.Precession(jd2000, JD, centre.RightAscension, centre.Declination,
                ref JD2000ApparentRA, ref JD2000ApparentDec);
                
            double angsecX = width/2.0;
            double angsecY = height/2.0;
            double radius = Math.Sqrt(angsecX*angsecX + angsecY*angsecY);

            // Clears the previous list in place, so any reference to it held elsewhere is emptied
            // too.
            if (lstCatalog != null)
                lstCatalog.Clear();

            switch (catserver)
            {
                case CatServer.LocalUCAC2:
                    // RA is passed in degrees (hours × 15).
                    lstCatalog = RENLALIO.Astronomy.Astrometry.Catalog.UCAC2.GetStarList(JD,
                        JD2000ApparentRA * 15, JD2000ApparentDec,
                        width * 2, height * 2, maxmagnitude, path, false);
                    break;
                case CatServer.LocalUCAC3:
                    lstCatalog = RENLALIO.Astronomy.Astrometry.Catalog.UCAC3.GetStarList(JD,
                        JD2000ApparentRA * 15, JD2000ApparentDec,
                        width * 2, height * 2, maxmagnitude, path, false);
                    break;
                default:
                    lstCatalog = HttpCat.Query(catserver, catalog, JD,
                        centre.RightAscension, centre.Declination,
                        radius, maxmagnitude);
                    break;
            }

            bool straight = (catserver != CatServer.LocalUCAC2 && catserver != CatServer.LocalUCAC3) ? true : false;
            EquatorialCoords searchCentre = new EquatorialCoords(JD2000ApparentRA, JD2000ApparentDec);
            // i advances only when a star is kept, since RemoveAt shifts the next star into slot
            // i. Abort stops the loop, leaving later stars unprecessed and unprojected.
            for (int i = 0; !abort && i < lstCatalog.Count; )
            {
                Star star = lstCatalog[i];
                prec.Precession(jd2000, JD, star.alpha, star.delta,
                    ref star.alpha, ref star.delta);

                EquatorialCoords pos = new EquatorialCoords(star.alpha, star.delta);
                if (straight == true || searchCentre.AngularSeparation(pos) <= radius)
                {
                    star.Project(centre.RightAscension, centre.Declination);
                    i++;
                }
                else
                    lstCatalog.RemoveAt(i);

            }
            lstCatalog.Sort(Match.MagnitudeComparer);
        }         

        /// <summary>
        /// Builds direction codes for the spiral search. Each round goes rot, rot, rot+1 and rot+1
        /// steps, and rot grows by 2, so rounds hold 6, 14 and 22 moves. In (RA, Dec) steps from
        /// (0,0), the first round reaches (0,1), (1,1), (1,−1) and (−1,−1).
        /// </summary>
        private int[] Spiral(int steps)
        {
        	int[] direction = new int[steps];
        	
        	int rot = 1;
        	int ss = 0;
        	do
        	{
        		for(int i=0; i<rot && ss<steps; i++)
        			direction[ss++] = 0;
        		for(int i=0; i<rot && ss<steps; i++)
        			direction[ss++] = 1;
        		for(int i=0; i<rot+1 && ss<steps; i++)
        			direction[ss++] = 2;
        		for(int i=0; i<rot+1 && ss<steps; i++)
        			direction[ss++] = 3;
        		rot += 2;
        	}while(ss<steps);
        	
        	return direction;
        }        	
        			

        private struct Medtf
        {
            private double mdx;
            private double mdy;
            private double adx;
            private double ady;
            private double sdx;
            private double sdy;
            private int nm;
        }
    } 
}
