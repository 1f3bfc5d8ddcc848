/*
 * Reads comet and asteroid orbital elements from fixed-column text lines, taken from a local file
 * or from a URL depending on the uriComets and uriAsteroids flags. The Open methods return a
 * StreamReader that the caller must close. The item methods read from that reader and return one
 * OrbitalElements per call, or null at end of data, at a line outside the format, or on a parse
 * error; null ends every caller's loop. Find methods return the first entry whose name contains
 * the search text, and load methods fill a sorted list keyed by name. A shared CoordsTime turns
 * epoch fields into Julian dates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using RENLALIO.Astronomy.Ephemerids;

namespace RENLALIO.Astronomy.Astrometry
{
    public class MPC
    {
        /// <summary>
        /// Holds a file path or a URL, depending on uriAsteroids; PathComets pairs with uriComets
        /// in the same way.
        /// </summary>
        public string PathAsteroids;
        public string PathComets;
        public bool uriAsteroids;
        public bool uriComets;
        /// <summary>
        /// Shared converter used by both item parsers to turn epoch dates into Julian days.
        /// </summary>
        private CoordsTime tm;

        public MPC()
        {
            tm = new CoordsTime();
        }
        
        /// <summary>
        /// Comets are searched first, so a name matching both lists returns the comet. Each search
        /// opens and reads its source again from the start.
        /// </summary>
        public OrbitalElements Find(string objectName)
        {
            OrbitalElements el = FindComet(objectName);
            if (el == null)
                el = FindAsteroid(objectName);
            return el;
        }

        public OrbitalElements FindComet(string objectName)
        {
            int i = 0;
            OrbitalElements el=null;
            bool exit = false;

            // The match is a case-insensitive substring test, and the first match in file order
            // wins. An empty name returns null without opening the source.
            objectName = objectName.ToLower();
            if (!(String.IsNullOrEmpty(objectName)))
            {
                // Carga Base de datos de Cometas
                StreamReader sr = OpenCometMPC();
                if (sr != null)
                {
                    // The loop also stops when GetCometMPCItem returns null for a malformed line,
                    // so entries after such a line are never searched.
                    while ((el = GetCometMPCItem(sr)) != null)
                    {
                        i++;
                        if (el.Name.ToLower().Contains(objectName))
                        {
                            exit = true;
                            break;
                        }
                    }
                    sr.Close();
                }
            }
            if (exit)
                return el;
            else
                return null;
        }

        public OrbitalElements FindAsteroid(string objectName)
        {
            int i = 0;
            OrbitalElements el=null;
            bool exit = false;

            objectName = objectName.ToLower();
            if (!(String.IsNullOrEmpty(objectName)))
            {
                // Carga Base de datos de Asteroids
                StreamReader sr = OpenAsteroidsMPC();
                if (sr != null)
                {
                    while ((el = GetAsteroidMPCItem(sr)) != null)
                    {
                        i++;
                        // Uses the same case-insensitive substring match as FindComet, and the
                        // first asteroid in file order wins.
                        if (el.Name.ToLower().Contains(objectName))
                        {
                            exit = true;
                            break;
                        }
                    }
                    sr.Close();
                }
            }
            if (exit)
                return el;
            else
                return null;
        }

        /// <summary>
        /// Adds every comet keyed by Name; a name already in the list is skipped, so the first
        /// entry with that name is kept.
        /// </summary>
        public void loadCometMPC(ref SortedList<string,OrbitalElements> CometList)
        {
            OrbitalElements OElement;
            StreamReader sr = OpenCometMPC();

            if (sr != null)
            {
                while ((OElement = GetCometMPCItem(sr)) != null)
                {
                    if (CometList.IndexOfKey(OElement.Name) < 0)
                        CometList.Add(OElement.Name, OElement);
                }
                sr.Close();
            }

        }

        /// <summary>
        /// Returns null for a missing file or any failure opening the source; otherwise the caller
        /// owns the reader and must close it.
        /// </summary>
        public StreamReader OpenCometMPC()
        {
            StreamReader sr;

            try
            {
                if (uriComets)
                {
                    try
                    {
                        sr = new StreamReader(WebRequest.Create(PathComets).GetResponse().GetResponseStream());
                    }
                    catch
                    {
                        return null;
                    }
                }
                else
                {
                    if (File.Exists(PathComets))
                        sr = File.OpenText(PathComets);
                    else
                        return null;
                }
            }
            catch
            {
                return null;
            }

            return sr;
        }

        public OrbitalElements GetCometMPCItem(StreamReader sr)
        {
            string str;

            // Carga Base de datos
            str = sr.ReadLine();
            if (str != null)
            {
                try
                {
                    // Character 4 must be C, P, D or A; any other value returns null, which ends
                    // the caller's loop.
                    string tstr = str.Substring(4, 1);
                    if (tstr != "C" && tstr != "P" && tstr != "D" && tstr != "A") 
                        return null;
                    OrbitalElements el = new OrbitalElements();
                    el.ProvisionatlDesignation = str.Substring(5, 7).Trim();
                    int year = int.Parse(str.Substring(14, 4));
                    int month = int.Parse(str.Substring(19, 2));
                    int day = int.Parse(str.Substring(22, 2));
                    // The day fraction is given in ten-thousandths and converted to hours, so
                    // '5000' gives 24*5000/10000 = 12.0.
                    double hour = 24.0 * double.Parse(str.Substring(25, 4)) / 10000.0;
                    el.JD = tm.JulianDay(day, month, year, hour);
                    el.equinox = 2000.0;
                    // Comets are described by q, so a and M are zeroed here; the asteroid parser
                    // zeroes q instead.
                    el.a = 0.0;
                    el.M = 0.0;
                    // Each element is an integer part plus a fixed number of decimal digits, with
                    // blanks read as zeros. For example, '1' and '234   ' give 1 + 234000/1000000
                    // = 1.234.
                    el.q = double.Parse(str.Substring(30, 2)) + double.Parse(str.Substring(33, 6).Replace(" ", "0")) / 1000000;
                    el.e = double.Parse(str.Substring(41, 1)) + double.Parse(str.Substring(43, 6).Replace(" ", "0")) / 1000000;
                    el.peri = double.Parse(str.Substring(51, 3)) + double.Parse(str.Substring(55, 4).Replace(" ", "0")) / 10000;
                    el.node = double.Parse(str.Substring(61, 3)) + double.Parse(str.Substring(65, 4).Replace(" ", "0")) / 10000;
                    el.i = double.Parse(str.Substring(71, 3)) + double.Parse(str.Substring(75, 4).Replace(" ", "0")) / 10000;
                    el.MH = double.Parse(str.Substring(91, 2)) + double.Parse(str.Substring(94, 2).Replace(" ", "0")) / 100;
                    el.MG = double.Parse(str.Substring(96, 2)) + double.Parse(str.Substring(99, 2).Replace(" ", "0")) / 100;
                    // Name needs the line to reach 159 characters; a shorter line throws and the
                    // method returns null.
                    el.Name = str.Substring(102, 57).Trim();
                    el.ObjetType = "C";
                    return el;
                }
                catch
                {
                }
            }

            return null;
        }

        /// <summary>
        /// Stops once the list holds max entries, counting entries present before the call. At
        /// least one item is still read before the first check.
        /// </summary>
        public void loadAsteroidMPC(ref SortedList<string, OrbitalElements> AstList, int max)
        {
            OrbitalElements OElement;
            StreamReader sr = OpenAsteroidsMPC(); 
            if (sr != null)
            {
                while ((OElement = GetAsteroidMPCItem(sr)) != null)
                {
                    if (AstList.IndexOfKey(OElement.Name) < 0)
                        AstList.Add(OElement.Name, OElement);
                    if (AstList.Count >= max) break;
                }
                sr.Close();
            }

        }

        public StreamReader OpenAsteroidsMPC()
        {
            StreamReader sr;

            try
            {
                if (uriAsteroids)
                {
                    try
                    {
                        sr = new StreamReader(WebRequest.Create(PathAsteroids).GetResponse().GetResponseStream());
                    }
                    catch
                    {
                        return null;
                    }
                }
                else
                {
                    if (File.Exists(PathAsteroids))
                        sr = File.OpenText(PathAsteroids);
                    else
                        return null;
                }

                // Only the URL source has its header skipped: first up to the column heading line,
                // then up to the dashed line below it, so the next ReadLine is a data row. A local
                // file is read from its first line.
                if (uriAsteroids)
                {
                    // Salta las lineas iniciales
                    string strline;
                    while ((strline = sr.ReadLine()) != null)
                    {
                        if (strline.Length > 17 && strline.Substring(0, 17) == "Des'n     H     G")
                        {
                            break;
                        }
                    }
                    while ((strline = sr.ReadLine()) != null)
                    {
                        if (strline.Length > 10 && strline.Substring(0, 10) == "----------")
                        {
                            break;
                        }
                    }
                }
            }
            catch
            {
                return null;
            }


            return sr;
        }

        public OrbitalElements GetAsteroidMPCItem(StreamReader sr)
        {
            string str;
            // Packed-digit alphabet in which position plus one is the value, so '1' to '9' give
            // 1-9 and 'A' to 'V' give 10-31.
            const String code = "123456789ABCDEFGHIJKLMNOPQRSTUV";

            // Carga Base de datos
            try
            {
                while ((str = sr.ReadLine()) != null)
                {
                    // Rows with blank characters 92-94 are skipped rather than ending the read. A
                    // line shorter than 95 characters throws, and the catch then returns null.
                    if ((str.Substring(92, 3)).Trim() != "")
                    {
                        OrbitalElements OElement;
                        OElement = new OrbitalElements();
                        OElement.ProvisionatlDesignation = str.Substring(0, 7).Trim();
                        string cent = str.Substring(20, 1);
                        int year = int.Parse(str.Substring(21, 2));
                        // J adds 1900, K adds 2000, and any other letter leaves the two-digit year
                        // unchanged. For example, epoch 'K107N' gives year 2010, month 7 and day
                        // 23, since 'N' sits at index 22.
                        switch (cent)
                        {
                            case "J":
                                year += 1900;
                                break;
                            case "K":
                                year += 2000;
                                break;
                        }
                        int month = code.IndexOf(str.Substring(23, 1)) + 1;
                        int day = code.IndexOf(str.Substring(24, 1)) + 1;
                        // The epoch is taken at 0 hours of that day. A character missing from code
                        // gives -1 + 1 = 0 for the month or day.
                        OElement.JD = tm.JulianDay(day, month, year, 0d);
                        OElement.equinox = 2000.0;
                        OElement.q = 0.0;
                        // a carries 7 decimal digits and the angles carry 5, with blanks read as
                        // zeros.
                        OElement.a = double.Parse(str.Substring(92, 3)) + double.Parse(str.Substring(96, 7).Replace(" ", "0")) / 10000000;
                        OElement.M = double.Parse(str.Substring(26, 3)) + double.Parse(str.Substring(30, 5).Replace(" ", "0")) / 100000;
                        OElement.e = double.Parse(str.Substring(70, 1)) + double.Parse(str.Substring(72, 7).Replace(" ", "0")) / 10000000;
                        OElement.peri = double.Parse(str.Substring(37, 3)) + double.Parse(str.Substring(41, 5).Replace(" ", "0")) / 100000;
                        OElement.node = double.Parse(str.Substring(48, 3)) + double.Parse(str.Substring(52, 5).Replace(" ", "0")) / 100000;
                        OElement.i = double.Parse(str.Substring(59, 3)) + double.Parse(str.Substring(63, 5).Replace(" ", "0")) / 100000;
                        OElement.MH = double.Parse(str.Substring(8, 2)) + double.Parse(str.Substring(11, 2).Replace(" ", "0")) / 100;
                        OElement.MG = double.Parse(str.Substring(14, 2)) + double.Parse(str.Substring(17, 2).Replace(" ", "0")) / 100;
                        // Name comes from characters 165-184, so the line must be at least 185
                        // characters long, or parsing fails and null is returned.
                        OElement.Name = str.Substring(165, 20).Trim();
                        OElement.ObjetType = "A";
                        return OElement;
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Closes a reader obtained from OpenAsteroidsMPC.
        /// </summary>
        public void CloseAsteroidsMPC(StreamReader sr)
        {
            sr.Close();
        }

    }
}
