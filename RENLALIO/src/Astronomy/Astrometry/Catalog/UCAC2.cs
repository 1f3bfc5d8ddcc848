/*
 * Reads stars from a local UCAC2 catalog directory, from either the main zone files or the
 * supplement files, for a rectangular sky window given in degrees. Both public methods turn the
 * window into declination zone files and a starting 1.5° RA block. They look up where that block
 * begins in the index file, seek there in the zone file and read fixed-size records until RA
 * passes the window's end. Info2Star reinterprets each record as UCAC2_STAR, and ConvertUCAC2
 * scales it into a Ucac2Star. GetStarList also filters on magnitude, applies proper motion and
 * builds Star objects, while extract_ucac2_stars returns the records as read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RENLALIO;

namespace RENLALIO.Astronomy.Astrometry.Catalog
{
	#region UCAC2
	
	public static class UCAC2
    {
        /// <summary>
        /// Returns Star objects for the window centred on (ra, dec), keeping only stars with Rmag
        /// strictly below maxmagnitude. alpha and delta are moved to JD by proper motion, while
        /// alphaJ2000 and deltaJ2000 keep the catalog position; RA is in hours in both. An absent
        /// index file gives no stars from this call, though the wrap-around calls at the end still
        /// run.
        /// </summary>
        public static List<Star> GetStarList(double JD, double ra, double dec, double width, double height, double maxmagnitude, string path, bool is_supplement)
        {
            double start_dec = (dec - height / 2.0);
            double end_dec = (dec + height / 2.0);
            double start_ra = ra - width / 2.0;
            double end_ra = ra + width / 2.0;

            // Main catalog zones span 0.5° of declination and supplement zones span 5°; zone
            // numbers count from 1 upward from dec -90.
            double zone_width = is_supplement ? 5.0 : 0.5;

            // Example: in the main catalog, start_dec = 10.3 gives 100.3 / 0.5 = 200.6, truncated
            // to 200, plus 1 = zone 201.
            int zone_start = (int)((start_dec + 90.0) / zone_width) + 1;
            if (zone_start < 0) zone_start = 0;

            int zone_end = (int)((end_dec + 90.0) / zone_width) + 1;

            // RA blocks are 1.5° wide, which gives 240 index entries per zone (360 / 1.5);
            // start_ra = 100 gives block 66. A negative start_ra clamps to block 0, and the
            // recursion at the end fetches the part past 0°.
            int block_start = (int)(start_ra / 1.5);
            if (block_start < 0) block_start = 0;

	
			// The record size comes from the struct layout, 44 bytes for UCAC2_STAR's fields, so
			// the struct must match the file's record layout exactly.
			int STAR_LEN = 0;
			unsafe{ STAR_LEN = sizeof(UCAC2_STAR);}

            List<Star> retList = new List<Star>();

            // The index file sits beside the zone files in path, joined with a backslash.
            string index_name = path + (is_supplement ? "\\bsindex.da" : "\\u2index.da");

            if (File.Exists(index_name))
            {
                FileStream index_fps = File.OpenRead(index_name);
                BinaryReader index_sr = new BinaryReader(index_fps);

                string zoneFormat = is_supplement ? "s{0}" : "z{0}";

                while (zone_start <= zone_end)
                {
                    // A missing zone file is skipped without error and the next zone is tried.
                    if (File.Exists(path + "\\" + string.Format(zoneFormat, zone_start)))
                    {
                        FileStream fps = File.OpenRead(path + "\\" + string.Format(zoneFormat, zone_start));

                        try
                        {
                            int offset1, offset0;

                            // offset0 is read from the last index entry of the previous zone,
                            // entry (zone - 1) × 240 - 1, at 4 bytes per entry; it is the base
                            // that offset1 is measured from. Zone 1 uses 1.
                            if (zone_start == 1) offset0 = 1;
                            else
                            {
                                index_sr.BaseStream.Seek(((zone_start - 1) * 240L - 1L) * 4L, SeekOrigin.Begin);
                                offset0 = index_sr.ReadInt32();
                            }

                            // offset1 comes from the entry just before block_start in this zone,
                            // and block 0 uses the zone base. Example: zone 3 with block 66 reads
                            // entries 479 and 545, then seeks (offset1 - offset0) × 44 bytes into
                            // the zone file.
                            if (block_start == 0) offset1 = offset0;
                            else
                            {
                                index_sr.BaseStream.Seek(((zone_start - 1) * 240L + block_start - 1L) * 4L, SeekOrigin.Begin);
                                offset1 = index_sr.ReadInt32();
                            }

                            fps.Seek((offset1 - offset0) * STAR_LEN, SeekOrigin.Begin);

                            bool flag = true;
                            byte[] starinfo = new byte[STAR_LEN];

                            // Reading stops at end of file or at the first star whose RA exceeds
                            // end_ra, which relies on each zone file being in ascending RA order.
                            // Stars exactly on a window edge are excluded because every comparison
                            // is strict.
                            while ((fps.Read(starinfo, 0, STAR_LEN) == STAR_LEN) && flag)
                            {
                                // offset1 advances by one per record read, so each star's ID
                                // follows its running record index.
                                Ucac2Star Info = ConvertUCAC2(offset1, is_supplement, starinfo);

                                if (Info.RA > end_ra) flag = false;
                                else if (Info.RA > start_ra && Info.DEC > start_dec && Info.DEC < end_dec && Info.Rmag < maxmagnitude)
                                {
                                    Star s = new Star();
									// The J2000 fields must be filled before ProperMotion, which
									// overwrites Info.RA and Info.DEC; dividing by 15 turns
									// degrees into hours.
									s.alphaJ2000 =  Info.RA/15.0;
                                    s.deltaJ2000 = Info.DEC;

                                    // Passing false applies the RA proper motion without the
                                    // cos(dec) factor.
                                    Info.ProperMotion(JD, false);
                                    s.alpha = Info.RA/15.0;
                                    s.delta = Info.DEC;
                                    s.id = Info.ID;
                                    s.RMagnitude = Info.Rmag;
                                    // flux and peak carry the raw RA and Dec proper-motion values
                                    // here, not image measurements.
                                    s.flux = Info.RApm;
                                    s.peak = Info.DECpm;

                                    retList.Add(s);
                                }
                                offset1++;
                            }

                        }
                        catch { }
                        // An exception while reading a zone is swallowed by the catch above and
                        // ends that zone's scan; the file is closed either way and the loop moves
                        // to the next zone.
                        fps.Close();
                    }
                    zone_start++;
                }
                index_sr.Close();
                index_fps.Close();
            }

            // Wrap-around at RA 0/360: a window reaching below 0 is queried again centred at ra +
            // 360, and one reaching past 360 is queried at ra - 360. The shifted centre lies
            // outside [0, 360), so the nested call does not recurse again. Example: ra = 1 with
            // width = 4 gives start_ra = -1, and the call at ra = 361 collects stars from 359° to
            // 360°.
            if (ra >= 0.0 && ra < 360.0)
            {
                if (start_ra < 0.0)
                    retList.AddRange(GetStarList(JD, ra + 360.0, dec, width, height, maxmagnitude, path, is_supplement));
                if (end_ra > 360.0)
                    retList.AddRange(GetStarList(JD, ra - 360.0, dec, width, height, maxmagnitude, path, is_supplement));
            }

            return retList;

        }

        // UCAC2 カタログから星を抽出
        public static List<Ucac2Star> extract_ucac2_stars(double ra, double dec, double width, double height, string path, bool is_supplement)
        {
            double start_dec = (dec - height / 2.0);
            double end_dec = (dec + height / 2.0);
            double start_ra = ra - width / 2.0;
            double end_ra = ra + width / 2.0;

            double zone_width = is_supplement ? 5.0 : 0.5;

            int zone_start = (int)((start_dec + 90.0) / zone_width) + 1;
            if (zone_start < 0) zone_start = 0;

            int zone_end = (int)((end_dec + 90.0) / zone_width) + 1;

            int block_start = (int)(start_ra / 1.5);
            if (block_start < 0) block_start = 0;

			int STAR_LEN = 0;
			unsafe{ STAR_LEN = sizeof(UCAC2_STAR);}

            List<Ucac2Star> ret = new List<Ucac2Star>();

            string index_name = path + (is_supplement ? "\\bsindex.da" : "\\u2index.da");

            if (File.Exists(index_name))
            {
                FileStream index_fps = File.OpenRead(index_name);
                BinaryReader index_sr = new BinaryReader(index_fps);

                string zoneFormat = is_supplement ? "s{0}" : "z{0}";

                while (zone_start <= zone_end)
                {
                    if (File.Exists(path + "\\" + string.Format(zoneFormat, zone_start)))
                    {
                        FileStream fps = File.OpenRead(path + "\\" + string.Format(zoneFormat, zone_start));
                        int offset1, offset0;
                        if (zone_start == 1) offset0 = 1;
                        else
                        {
                            index_sr.BaseStream.Seek(((zone_start - 1) * 240L - 1L) * 4L, SeekOrigin.Begin);
                            offset0 = index_sr.ReadInt32();
                        }

                        if (block_start == 0) offset1 = offset0;
                        else
                        {
                            index_sr.BaseStream.Seek(((zone_start - 1) * 240L + block_start - 1L) * 4L, SeekOrigin.Begin);
                            offset1 = index_sr.ReadInt32();
                        }

                        fps.Seek((offset1 - offset0) * STAR_LEN, SeekOrigin.Begin);

                        bool flag = true;

                        byte[] starinfo = new byte[STAR_LEN];
                        while ((fps.Read(starinfo, 0, STAR_LEN) == STAR_LEN) && flag)
                        {
                            Ucac2Star Info = ConvertUCAC2(offset1, is_supplement, starinfo);

                            if (Info.RA > end_ra) flag = false;
                            else if (Info.RA > start_ra && Info.DEC > start_dec && Info.DEC < end_dec)
                            {
                                ret.Add(Info);
                            }
                            offset1++;
                        }

                        fps.Close();

                    }
                    zone_start++;
                }
                index_sr.Close();
                index_fps.Close();
            }

            // Same RA 0/360 wrap-around as in GetStarList.
            if (ra >= 0.0 && ra < 360.0)
            {
                if (start_ra < 0.0)
                    ret.AddRange(extract_ucac2_stars(ra + 360.0, dec, width, height, path, is_supplement));
                if (end_ra > 360.0)
                    ret.AddRange(extract_ucac2_stars(ra - 360.0, dec, width, height, path, is_supplement));
            }

            return ret;
        }

		// 構造体読み込み
		static  Ucac2Star ConvertUCAC2(int offset, bool is_supplement, byte[] starinfo)
		{
			// Converts one raw record to catalog units; offset is the star's running record index,
			// which becomes its ID.
			Ucac2Star Info = new Ucac2Star();
			
			UCAC2_STAR st = Info2Star (starinfo);
			
			// Positions are stored as integers and divided by 3,600,000 to give degrees.
			Info.RA = st.ra / 3600000.0;
            Info.DEC = st.dec / 3600000.0;

            // big_pm is true when both proper-motion quality bytes are below 73, and the scaled
            // quality values are then rounded to 3 decimals instead of 4.
            bool big_pm = (st.q_pm_ra < 73 && st.q_pm_dec < 73) ? true : false;

            // Epochs are stored as offsets from 1975000 in thousandths of a year, multiplied by 10
            // for the supplement. Example: epoch_ra = 123 gives 1975123, so RAepoch = 1975 + 0.123
            // = 1975.123; in the supplement the same value gives 1976230, which becomes 1976.23.
            int RAepoch = 1975000 + st.epoch_ra * (is_supplement ? 10 : 1);
            int DECepoch = 1975000 + st.epoch_dec * (is_supplement ? 10 : 1);

            // Supplement IDs are shifted by 90,000,000 to keep them apart from main catalog IDs:
            // offset 41 gives ID 42, or 90000042 in the supplement.
            Info.ID = offset + 1 + (is_supplement ? 90000000 : 0);
            // Magnitude is stored in hundredths, so mag = 1234 gives 12 + 0.34 = 12.34. The J, H
            // and Ks values below are split the same way in thousandths.
            Info.Rmag = st.mag / 100 + Math.Abs(st.mag % 100) / 100.0;
            Info.RAepoch = RAepoch / 1000 + RAepoch % 1000 / 1000.0;
            Info.DECepoch = DECepoch / 1000 + DECepoch % 1000 / 1000.0;
            // Several sbyte fields are stored shifted down by 127, and adding 127 restores them;
            // for example, e_ra = -120 gives 7.
            Info.RA_se = st.e_ra + 127;
            Info.DEC_se = st.e_dec + 127;
            Info.nobs = st.nobs;
            Info.e_pos = st.e_posn + 127;
            Info.ncat = st.ncat;
            Info.cflg = st.catalog_flag;
            Info.RApm = st.pm_ra;
            Info.DECpm = st.pm_dec;
            Info.RA_e_pm = st.e_pm_ra + 127;
            Info.DEC_e_pm = st.e_pm_dec + 127;
            // The quality value is (q + 127) × 5, so q = -100 gives 135.
            Info.RA_q_pm = Math.Round((st.q_pm_ra + 127.0) * 5.0, (big_pm) ? 3 : 4);
            Info.DEC_q_pm = Math.Round((st.q_pm_dec + 127.0) * 5.0, (big_pm) ? 3 : 4);
            Info._2m_id = st.twomass_id;
            Info._2m_J = st.j_mag / 1000 + Math.Abs(st.j_mag % 1000) / 1000.0;
            Info._2m_H = st.h_mag / 1000 + Math.Abs(st.h_mag % 1000) / 1000.0;
            Info._2m_Ks = st.ks_mag / 1000 + Math.Abs(st.ks_mag % 1000) / 1000.0;
            Info._2m_ph = st.twomass_ph_qual + 127;
            Info._2m_cc = st.twomass_cc_flag + 127;
            return Info;
		}
		
		// UCAC2のstarinfoを構造体にまとめる
		unsafe static UCAC2_STAR Info2Star(byte[] starinfo)
	{
		// Reinterprets the first sizeof(UCAC2_STAR) bytes as the struct through a pinned pointer,
		// so field order and sizes decide how a record is parsed. A shorter array throws
		// ArgumentException.
		if (starinfo.Length < sizeof (UCAC2_STAR))
		throw new ArgumentException();
		UCAC2_STAR t;
		fixed (byte* pt = starinfo)
		{
			t = *(UCAC2_STAR*) pt;
		}
		return t;
	}
	}
#endregion
	
	// UCAC2の1星分の構造体
	internal unsafe struct UCAC2_STAR
    {
        /// <summary>
        /// Fields are in record order, and their sizes add up to 44 bytes with each field on its
        /// natural alignment, so no padding is inserted.
        /// </summary>
        public int ra;
        public int dec;
        public short mag;
        public sbyte e_ra;
        public sbyte e_dec;
        public sbyte nobs;
        public sbyte e_posn;
        public sbyte ncat;
        public sbyte catalog_flag;
        public short epoch_ra;
        public short epoch_dec;
        public int pm_ra;
        public int pm_dec;
        public sbyte e_pm_ra;
        public sbyte e_pm_dec;
        public sbyte q_pm_ra;
        public sbyte q_pm_dec;
        public int twomass_id;
        public short j_mag;
        public short h_mag;
        public short ks_mag;
        public sbyte twomass_ph_qual;
        public sbyte twomass_cc_flag;
    }
	
	// UCAC2のデータを持たせるための構造体
	public class Ucac2Star
	{
	    /// <summary>
	    /// ID is the record index plus 1, offset by 90,000,000 for supplement stars. RA and DEC are
	    /// in degrees and are changed in place by ProperMotion.
	    /// </summary>
	    public int ID;
        public double RA;
        public double DEC;
        public double Rmag;
        public double RAepoch;
        public double DECepoch;
        public int RA_se;
        public int DEC_se;
        public int nobs;
        public int e_pos;
        public int ncat;
        public int cflg;
        /// <summary>
        /// Proper motions are kept as the record's integers and scaled only inside ProperMotion.
        /// </summary>
        public int RApm;
        public int DECpm;
        public int RA_e_pm;
        public int DEC_e_pm;
        public double RA_q_pm;
        public double DEC_q_pm;
        public int _2m_id;
        public double _2m_J;
        public double _2m_H;
        public double _2m_Ks;
        public int _2m_ph;
        public int _2m_cc;

		#region function

        /// <summary>
        /// Moves RA and DEC in place from J2000.0 (JD 2451545.0) to JD, counting years of 365.24219
        /// days and applying the fixed factor 7.71605E-10 per unit of proper motion per year. When
        /// raCosDec is true, the RA shift is also multiplied by cos(DEC). Calling it twice applies
        /// the motion twice.
        /// </summary>
        public void ProperMotion(double JD, bool raCosDec)
        {
            double yr = (JD - 2451545.0) / 365.24219;
            double ra = RA;
            if (raCosDec) ra += RApm * yr * 7.71605E-10 * Math.Cos(DEC * Math.PI / 180.0);
            else ra += RApm * yr * 7.71605E-10;
            double dec = DEC + DECpm * yr * 7.71605E-10;
            RA = ra;
            DEC = dec;
        }

        /// <summary>
        /// Combines the position error with the proper-motion error grown over T - epoch as a root
        /// sum of squares. Example: RA_se = 20, RA_e_pm = 5 and T - RAepoch = 4 give sqrt(400 +
        /// 400) ≈ 28.3. T must be in the same year units as RAepoch.
        /// </summary>
        public void DateCoordErr(double T, ref double ErrRa, ref double ErrDec)
        {
            ErrRa = Math.Sqrt(Math.Pow(RA_se, 2.0) + Math.Pow((RA_e_pm * (T - RAepoch)), 2.0));
            ErrDec = Math.Sqrt(Math.Pow(DEC_se, 2.0) + Math.Pow((DEC_e_pm * (T - DECepoch)), 2.0));
        }

		#endregion
	
	}

}
