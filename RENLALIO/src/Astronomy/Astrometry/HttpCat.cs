/*
 * Queries an online star catalog around a sky position and returns the stars brighter than a
 * magnitude limit. Query builds a request URL for one of two server types, using GetScatCatalogId
 * or GetVizierCatalogId for the catalog code. It sends the request with a 20-second timeout, skips
 * the response header up to the first line starting with '-', and passes each later non-empty line
 * to FormatScat or FormatVizier. Both parsers return RA in hours and declination in degrees, and
 * the Vizier parser also shifts positions by proper motion to the requested Julian date. A network
 * failure yields an empty list, and a parse failure stops reading but keeps the stars already
 * collected.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;

namespace RENLALIO.Astronomy.Astrometry
{
    public static class HttpCat
    {
        /// <summary>
        /// RA is carried in hours: it is multiplied by 15 for Scat, and parsed RA is divided by 15
        /// on the way back. radious is scaled by 3600 for Scat and by 60 for Vizier. maxMag is sent
        /// to Scat and also applied locally to every row from either server.
        /// </summary>
        public static List<Star> Query(CatServer server, Catalogs catalog, double JD, double ra, double dec, double radious, double maxMag)
        {
            string strquery;
            string strline;
            DateTime t1;
            StreamReader sr;
            List<Star> Res;
            int Id, ncount;
            WebResponse resp;
            WebRequest req;

            if (server == CatServer.Scat)
            {
                CoordsTime tm=new CoordsTime();
                // The Julian date is turned into a calendar date only to compute the decimal-year
                // epoch sent to Scat.
                DateTime dt = tm.DateFromJD(JD);


                strquery = "http://tdc-www.harvard.edu/cgi-bin/scat?";
                strquery += "catalog=" + GetScatCatalogId(catalog);
                // Replace(",", ".") keeps a dot decimal separator in the URL under cultures that
                // format numbers with a comma. For example, ra 5.5 hours is sent as ra=82.5.
                strquery += "&ra=" + ((ra*15d).ToString().Replace(",", "."));
                strquery += "&dec=" + (dec.ToString().Replace(",", "."));
                strquery += "&sys=J2000";

                TimeSpan td = dt.Subtract(new DateTime(2000, 1, 1, 0, 0, 0));
                // Decimal year is days since the reference over the tropical year length; for
                // example, 3653 days gives 2000 + 3653/365.24219 = 2010.00158 with F5.
                double date = 2000d + td.TotalDays / 365.24219;
                strquery += "&epoch=" + (date.ToString("F5").Replace(",", "."));

                strquery += "&max=" + maxMag.ToString("F2").Replace(",", ".");
                // The radius is sent in arcseconds with one decimal, so 0.25 degrees gives
                // rad=900.0.
                strquery += "&rad=" + (radious*3600d).ToString("F1").Replace(",", ".");
                strquery += "&nstar=20000";
                strquery += "&cformat=deg";
            }
            else
            {
                string columns="";
                // columns starts empty and is set only in the five switch cases, so any other
                // catalog sends an empty -out.add list.
                string catid = GetVizierCatalogId(catalog,ref columns);
                
                
                strquery = "http://vizier.u-strasbg.fr/viz-bin/asu-tsv?";
                // Vizier receives sexagesimal RA and Dec strings with ':' separators, while Scat
                // receives decimal degrees.
                strquery += "-c.ra=" + Hours.ToString(ra, ":", ":", "");
                strquery += "&-c.dec=" + Grades.ToString(dec, ":", ":", "");
                strquery += "&-c.eq=J2000";
                strquery += "&-oc.form=dec";
                strquery += "&-out.max=20000";
                // This requests ';' as the field separator, which FormatVizier splits on.
                strquery += "&-out.form=;";
                // The radius is sent in whole arcminutes, rounded by F0, so 0.25 degrees gives 15.
                strquery += "&-c.r=" + ((radious*60d).ToString("F0").Replace(",", "."));
                strquery += "&-c.geom=r";
                strquery += "&-out.add=" + columns;
                strquery += "&-source=" + catid;
                strquery += "&-out.all=0";
                strquery += "&-out=Epochinfo=http://vizier.u-strasbg.fr/";
            }

            

            t1 = DateTime.Now;

            Res = new List<Star>();
            Id = 0;
            ncount = 0;

            try
            {
                req = WebRequest.Create(strquery);
                // Timeout is in milliseconds, so the request waits up to 20 seconds.
                req.Timeout = 20000;
                resp = req.GetResponse();
                sr = new StreamReader(resp.GetResponseStream());
            }
            catch
            {
                // Any failure creating the request or getting the response returns the still-empty
                // list.
                return Res;
            }
            try
            {

                // Skips header lines up to and including the first line whose first character is
                // '-'. If the response has no such line, the second loop has nothing left to read.
                while ((strline = sr.ReadLine()) != null)
                {
                    if (strline != "" && strline[0] == '-') break;
                }
                while ((strline = sr.ReadLine()) != null)
                {

                    if (strline != "")
                    {
                        ncount++;
                        Star ustr;
                        if (server == CatServer.Scat)
                            ustr = FormatScat(catalog, strline);
                        else
                            ustr = FormatVizier(catalog, strline, JD);
                        
                        // Stars at or above maxMag are dropped, including Vizier rows without a
                        // magnitude, which get 99. Ids count from 0 over kept stars only, so they
                        // stay consecutive.
                        if (ustr.RMagnitude < maxMag)
                        {
                            ustr.id = Id++;
                            Res.Add(ustr);
                        }
                    }
                }
            }
            catch
            {
            }
            // This is reached after a parse exception as well, because that catch swallows it, so
            // the response is closed either way.
            resp.Close();
            sr.Close();
            TimeSpan ts = DateTime.Now.Subtract(t1);
            return Res;
        }

        /// <summary>
        /// Maps a catalog to its Scat code; any value outside the switch falls back to the same
        /// code as USNO_B1.
        /// </summary>
        private static string GetScatCatalogId(Catalogs catalog)
        {
            string Res="ub1";
            switch (catalog)
            {
                case Catalogs.GSC_II:
                    Res = "gsc2"; break;
                case Catalogs._2MASS:
                    Res = "tmc"; break;
                case Catalogs.USNO_A2:
                    Res = "ua2"; break;
                case Catalogs.USNO_B1:
                    Res = "ub1"; break;
                case Catalogs.UCAC_2:
                    Res = "ucac2"; break;
            }
            return Res;
        }

        /// <summary>
        /// Splits a Scat row by normalising whitespace: tabs become two spaces, each run of two or
        /// more spaces becomes one '*', single spaces are dropped, and '*' becomes the split tab.
        /// For example, "12  83.5  -5.25  13.1L" splits into 12, 83.5, -5.25 and 13.1L. Fields 1, 2
        /// and 3 feed alpha, delta and magnitude.
        /// </summary>
        private static Star FormatScat(Catalogs catalog,string str)
        {
            while (str.IndexOf("\t") >= 0)
            {
                str = str.Replace("\t", "  ");
            }
            while (str.IndexOf("  ") > 0)
            {
                str = str.Replace("  ", "*");
                str = str.Replace("**", "*");
            }
            str = str.Replace("**", "*");
            str = str.Replace(" ", "");
            str = str.Replace("*", "\t");
            string[] substring = str.Split('\t');

            Star Res = new Star() ;
            
            // Dots are swapped for the current culture's currency decimal separator, because
            // Double.Parse without a provider reads with the current culture.
            str = substring[1].Replace(".",
                                       System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator).Trim(
                );
            Res.alpha = Double.Parse(str,
                                     (
                                      System.Globalization.NumberStyles.AllowLeadingSign |
                                      System.Globalization.NumberStyles.AllowDecimalPoint |
                                      System.Globalization.NumberStyles.AllowExponent
                                     )) / 15d;
            str = substring[2].Replace(".",
                                       System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator).Trim(
                );
            Res.delta = Double.Parse(str,
                                     (
                                      System.Globalization.NumberStyles.AllowLeadingSign |
                                      System.Globalization.NumberStyles.AllowDecimalPoint |
                                      System.Globalization.NumberStyles.AllowExponent
                                     ));
            str = substring[3].Replace(".",
                                       System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator).Trim(
                );
            // Any 'L' in the magnitude field is removed so that the field parses as a number.
            str = str.Replace("L","");
            Res.RMagnitude = Double.Parse(str,
                                     (
                                      System.Globalization.NumberStyles.AllowLeadingSign |
                                      System.Globalization.NumberStyles.AllowDecimalPoint |
                                      System.Globalization.NumberStyles.AllowExponent
                                     ));
return Res;
        }

        /// <summary>
        /// Maps a catalog to a Vizier source id and fills columns with the extra output columns.
        /// For a value outside the switch, the id falls back to the USNO_B1 one and columns keeps
        /// the caller's value.
        /// </summary>
        private static string GetVizierCatalogId(Catalogs catalog,ref string columns)
        {
            string Res = "I/284/out";
            switch (catalog)
            {
                case Catalogs.GSC_II:
                    Res = "I/305";
                    columns = "_RAJ2000,_DECJ2000,Fmag";
                    break;
                case Catalogs._2MASS:
                    Res = "II/246";
                    columns ="_RAJ2000,_DECJ2000,Rmag";
                    break;
                case Catalogs.USNO_A2:
                    Res = "I/252";
                    columns = "_RAJ2000,_DECJ2000,Rmag";
                    break;
                case Catalogs.USNO_B1:
                    Res = "I/284/out";
                    columns = "_RAJ2000,_DECJ2000,R1mag,pmRA,pmDE";
                    break;
                case Catalogs.UCAC_2:
                    Res = "I/289";
                    columns = "_RAJ2000,_DECJ2000,UCmag,pmRA,pmDE";
                    break;
            }
            return Res;
        }


        /// <summary>
        /// Parses one ';'-separated Vizier row. USNO_B1 and UCAC_2 rows read RA from field 0,
        /// declination from field 5, magnitude from field 2, and proper motions from fields 3 and
        /// 4. GSC_II, _2MASS and USNO_A2 rows read RA from 0, declination from 3 and magnitude from
        /// 2, with zero motion. Any other catalog keeps the defaults: position 0 and a blank
        /// magnitude.
        /// </summary>
        private static Star FormatVizier(Catalogs catalog,string str,double JD)
        {
            string[] strs= str.Split(';');
            Star Res = new Star();
            string strRA = "0";
            string strDelta = "0";
            string magR = "";
            string mua = "0";
            string mud = "0";

            switch (catalog)
            {
                case Catalogs.USNO_B1:
                case Catalogs.UCAC_2:
                    strRA = strs[0].Replace(".",
                                                  System.Globalization.NumberFormatInfo.CurrentInfo.
                                                      CurrencyDecimalSeparator).Trim();
                    strDelta = strs[5].Replace(".",
                                               System.Globalization.NumberFormatInfo.CurrentInfo.
                                                   CurrencyDecimalSeparator).Trim();
                    magR = strs[2].Replace(".",
                                           System.Globalization.NumberFormatInfo.CurrentInfo.
                                               CurrencyDecimalSeparator).Trim();
                    mua = strs[3].Replace(".",
                                          System.Globalization.NumberFormatInfo.CurrentInfo.
                                              CurrencyDecimalSeparator).Trim();
                    mud = strs[4].Replace(".",
                                          System.Globalization.NumberFormatInfo.CurrentInfo.
                                              CurrencyDecimalSeparator).Trim();
                    break;
                case Catalogs.GSC_II:
                case Catalogs._2MASS:
                case Catalogs.USNO_A2:
                    strRA = strs[0].Replace(".",
                                                  System.Globalization.NumberFormatInfo.CurrentInfo.
                                                      CurrencyDecimalSeparator).Trim();
                    strDelta = strs[3].Replace(".",
                                               System.Globalization.NumberFormatInfo.CurrentInfo.
                                                   CurrencyDecimalSeparator).Trim();
                    magR = strs[2].Replace(".",
                                           System.Globalization.NumberFormatInfo.CurrentInfo.
                                               CurrencyDecimalSeparator).Trim();
                    mua = "0"; mud = "0";
                    break;
            }
                

            Res.alpha = Double.Parse(strRA,
                           (
                            System.Globalization.NumberStyles.AllowLeadingSign |
                            System.Globalization.NumberStyles.AllowDecimalPoint |
                            System.Globalization.NumberStyles.AllowExponent
                           ));
            // RA arrives in degrees; dividing by 15 gives hours, so 82.5 becomes 5.5.
            Res.alpha /=15d;

            Res.delta = Double.Parse(strDelta,
                           (
                            System.Globalization.NumberStyles.AllowLeadingSign |
                            System.Globalization.NumberStyles.AllowDecimalPoint |
                            System.Globalization.NumberStyles.AllowExponent
                           ));
            // An empty magnitude field yields 99, which Query's maxMag test then drops for any
            // limit of 99 or less.
            if (magR != "")
                Res.RMagnitude = Double.Parse(magR,
                           (
                            System.Globalization.NumberStyles.AllowLeadingSign |
                            System.Globalization.NumberStyles.AllowDecimalPoint |
                            System.Globalization.NumberStyles.AllowExponent
                           ));
            else
                Res.RMagnitude = 99d;
            double pmalpha = Double.Parse(mua,
                       (
                        System.Globalization.NumberStyles.AllowLeadingSign |
                        System.Globalization.NumberStyles.AllowDecimalPoint |
                        System.Globalization.NumberStyles.AllowExponent
                       ));

            double pmdelta = Double.Parse(mud,
                       (
                        System.Globalization.NumberStyles.AllowLeadingSign |
                        System.Globalization.NumberStyles.AllowDecimalPoint |
                        System.Globalization.NumberStyles.AllowExponent
                       ));

            // Years elapsed since JD 2451545.0, the J2000.0 epoch, counted in tropical years; the
            // value is negative for earlier dates.
            double year=(JD - 2451545.0)/365.24219;
            // Converts proper motion in mas/yr over the elapsed years to RA hours and Dec degrees,
            // then adds the result to RA and Dec.
            double pmAlphaS = pmalpha * year / 3.6e6 / 15d / Math.Cos(Res.delta * Math.PI / 180d);
            // For example, 100 mas/yr over 10 years moves declination by 1000/3.6e6 = 0.000278
            // degrees, one arcsecond. The RA shift at declination 60 is doubled by the 1/cos
            // factor.
            double pmDeltaS = pmdelta * year / 3.6e6;

            // pmAlphaS was computed before delta is updated, so its cosine uses the uncorrected
            // catalog declination.
            Res.alpha += pmAlphaS ;
            Res.delta += pmDeltaS ;
            
            return Res;
        }

    }
}
