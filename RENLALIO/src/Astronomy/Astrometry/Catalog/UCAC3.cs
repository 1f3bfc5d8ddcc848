/*
 * Returns the catalogue stars in a rectangular field as Star entries carrying both their J2000
 * position and their position moved to a given Julian date. GetStarList turns the declination
 * range into zone numbers. For each zone file that exists, it gets the zone's record count from
 * ucac3_offsets, binary-searches the RA-sorted records for the start of the field, and scans
 * forward until RA passes the field's end. Info2Star reinterprets each fixed-size record as a
 * UCAC3_STAR, and ConvertUCAC unpacks it into a Ucac2Star, whose ProperMotion moves the position.
 * A field that crosses 0 or 360 degrees is completed by a second, shifted query.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RENLALIO;

namespace RENLALIO.Astronomy.Astrometry.Catalog
{
	#region UCAC3
	/// <summary>
	/// Reads stars from local UCAC3 zone files, named with zero-padded numbers such as z001.
	/// </summary>
	public static class UCAC3
    {




        /// <summary>
        /// ra, dec, width and height are in degrees, and the returned alpha values are divided by
        /// 15 to give hours. The list is empty when no zone file for the range exists.
        /// </summary>
        public static List<Star> GetStarList(double JD, double ra, double dec, double width, double height, double maxmagnitude, string path, bool is_supplement)
        {
            // The field is a box centred on ra and dec. For example, ra 10 with width 4 gives
            // start_ra 8 and end_ra 12.
            double start_dec = (dec - height / 2.0);
            double end_dec = (dec + height / 2.0);
            double start_ra = ra - width / 2.0;
            double end_ra = ra + width / 2.0;

            double zone_width = is_supplement ? 5.0 : 0.5;

            // With 0.5-degree zones, dec -89.8 and height 0.2 give start_dec -89.9, so (0.1 / 0.5)
            // truncates to 0 and zone_start becomes 1.
            int zone_start = (int)((start_dec + 90.0) / zone_width) + 1;
            // Zones are clamped to 1 because ucac3_offsets is read at zone_start - 1.
            if (zone_start < 1) zone_start = 1;

            int zone_end = (int)((end_dec + 90.0) / zone_width) + 1;

            int block_start = (int)(start_ra / 1.5);
            if (block_start < 0) block_start = 0;

            int STAR_LEN = 0;
            // The file's record layout must match UCAC3_STAR's field order and packing, because
            // each record is copied straight into the struct.
            unsafe { STAR_LEN = sizeof(UCAC3_STAR); }

            List<Star> retList = new List<Star>();

            string zoneFormat = is_supplement ? "s{0}" : "z{0}";

            while (zone_start <= zone_end)
            {
                // ToString("00#") pads the zone number to three digits, so zone 5 opens z005 and
                // zone 123 opens z123.
                if (File.Exists(path + "\\" + string.Format(zoneFormat, zone_start.ToString("00#"))))
                {
                    FileStream fps = File.OpenRead(path + "\\" + string.Format(zoneFormat, zone_start.ToString("00#")));

                    try
                    {
                        // offset is the zero-based record index inside the zone file. It is both
                        // the seek position, in records, and the base of each star's ID.
                        int offset = 0;

                        // The star count in this zone is the difference of consecutive running
                        // totals in ucac3_offsets.
                        int count = ucac3_offsets[zone_start] - ucac3_offsets[zone_start - 1];

                        // A binary search over the records sorted by RA finds the last record
                        // before start_ra. The bits up to 2^23 cover zones of up to about 16.7
                        // million stars.
                        for (int bit = 1 << 23; bit != 0; bit >>= 1)
                        {
                            int start;
                            // Each step tries offset + bit and keeps it only if the record there
                            // lies before start_ra. offset therefore ends at the last such record,
                            // or stays 0 when the first record is already at or past start_ra. A
                            // short read stops the search early.
                            if ((start = offset + bit) < count)
                            {
                                fps.Seek(start * STAR_LEN, SeekOrigin.Begin);
                                byte[] starinfo = new byte[STAR_LEN];
                                if (fps.Read(starinfo, 0, STAR_LEN) == STAR_LEN)
                                {
                                    Ucac2Star Info = ConvertUCAC(offset, false, starinfo);
                                    if (Info.RA < start_ra) offset = start;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }

                        // Reading restarts at the record the search settled on. When that record
                        // is before start_ra, it fails the RA > start_ra test and is skipped.
                        fps.Seek(offset * STAR_LEN, SeekOrigin.Begin);

                        bool flag = true;
                        byte[] starinfo0 = new byte[STAR_LEN];

                        while ((fps.Read(starinfo0, 0, STAR_LEN) == STAR_LEN) && flag)
                        {
                            // The search above passed false and this call passes is_supplement.
                            // Only the ID depends on that flag, and the search reads only RA.
                            Ucac2Star Info = ConvertUCAC(offset, is_supplement, starinfo0);

                            // Records whose magnitude decodes to zero or below are excluded by the
                            // Rmag > 0 test.
                            if (Info.RA >end_ra) flag = false;
                            else if (Info.RA > start_ra && Info.DEC > start_dec && Info.DEC < end_dec && Info.Rmag < maxmagnitude && Info.Rmag >0)
                            {
                                Star s = new Star();
                                s.alphaJ2000 = Info.RA / 15.0;
                                s.deltaJ2000 = Info.DEC;

                                // alphaJ2000 and deltaJ2000 are read before this call because
                                // ProperMotion overwrites RA and DEC. Passing true scales the RA
                                // shift by cos(dec), which the UCAC2 reader does not do.
                                Info.ProperMotion(JD, true);
                                s.alpha = Info.RA / 15.0;
                                s.delta = Info.DEC;
                                s.id  = Info.ID;
                                s.RMagnitude = Info.Rmag;
                                s.flux = Info.RApm;
                                s.peak = Info.DECpm;

                                retList.Add(s);
                            }

                            // offset advances once per record read, so each star's ID stays tied
                            // to its index in the file.
                            offset++;
                        }
                    }
                    catch { }
                    // The file is closed after the try, so it is closed on the exception path too.
                    // Any exception, such as indexing past the end of ucac3_offsets, ends only the
                    // current zone.
                    fps.Close();
                }
                zone_start++;
            }

            // With ra 359 and width 4, end_ra is 361, so the query is repeated at ra -1, covering
            // -3 to 1. Catalogue stars at RA 0 to 1 then match. The shifted ra lies outside [0,
            // 360), so no further recursion happens.
            if (ra >= 0.0 && ra < 360.0)
            {
                if (start_ra < 0.0)
                    retList.AddRange(GetStarList(JD, ra + 360.0, dec, width, height, maxmagnitude, path, is_supplement));
                if (end_ra > 360.0)
                    retList.AddRange(GetStarList(JD, ra - 360.0, dec, width, height, maxmagnitude, path, is_supplement));
            }


            return retList;
        }
		
		// 構造体読み込み
		static  Ucac2Star ConvertUCAC(int offset, bool is_supplement, byte[] starinfo)
		{
			// Only the fields that UCAC3 supplies are filled. e_pos, ncat, cflg, the q_pm fields
			// and the 2MASS flags keep their default of 0.
			Ucac2Star Info = new Ucac2Star();
			
		    UCAC3_STAR st = Info2Star (starinfo);
			
			// The raw value is in milliarcseconds, so 36000000 gives 10 degrees. For DEC, an spd
			// of 0 gives -90.
			Info.RA = st.ra / 3600000.0;
            // UCAC3 stores south polar distance, so 90 degrees is subtracted to get declination.
            Info.DEC = st.spd / 3600000.0 - 90.0;

            // The epoch is stored as an offset from 190.000 in the thousandths encoding used here.
            int RAepoch = 190000 + st.epoch_ra ;
            int DECepoch = 190000 + st.epoch_dec ;

            Info.ID = offset + 1 + (is_supplement ? 90000000 : 0);
            // UCAC3 magnitudes are stored in thousandths. 12345 gives 12.345.
            Info.Rmag = st.mag / 1000 + Math.Abs(st.mag % 1000) / 1000.0;
            // Integer division splits whole and fractional parts. 200123 / 1000 gives 200, and
            // 200123 % 1000 gives 123, for 200.123.
            Info.RAepoch = RAepoch / 1000 + RAepoch % 1000 / 1000.0;
            Info.DECepoch = DECepoch / 1000 + DECepoch % 1000 / 1000.0;
            // Signed byte sigmas are shifted into 0 to 254, so -127 becomes 0 and 127 becomes 254.
            Info.RA_se = st.ra_sigma + 127;
            Info.DEC_se = st.dec_sigma + 127;
            Info.nobs = st.n_ucac_total;
            Info.RApm = st.pm_ra ;
            Info.DECpm = st.pm_dec ;
            Info.RA_e_pm = st.pm_ra_sigma + 127;
            Info.DEC_e_pm = st.pm_dec_sigma + 127;
            Info._2m_id = st.twomass_id;
            // 2MASS magnitudes are in thousandths. Traced for a negative value, -1500 / 1000 gives
            // -1, and Abs(-1500 % 1000) / 1000.0 gives 0.5, for -0.5.
            Info._2m_J = st.mag_j / 1000 + Math.Abs(st.mag_j % 1000) / 1000.0;
            Info._2m_H = st.mag_h / 1000 + Math.Abs(st.mag_h % 1000) / 1000.0;
            Info._2m_Ks = st.mag_k / 1000 + Math.Abs(st.mag_k % 1000) / 1000.0;
            return Info;
		}
		
		// UCAC3のstarinfoを構造体にまとめる
		unsafe static UCAC3_STAR Info2Star(byte[] starinfo)
	{
		// A buffer shorter than the struct throws ArgumentException. Extra bytes are ignored, and
		// the bytes are read in the machine's native byte order.
		if (starinfo.Length < sizeof (UCAC3_STAR))
		throw new ArgumentException();
		UCAC3_STAR t;
		// fixed pins the array so the garbage collector cannot move it while the pointer is
		// dereferenced.
		fixed (byte* pt = starinfo)
		{
			t = *(UCAC3_STAR*) pt;
		}
		return t;
	}
	   /// <summary>
	   /// These are running totals of star counts at zone boundaries. The entry at index n is the
	   /// number reached at the end of zone n, and the first entry is 1.
	   /// </summary>
	   private static int[] ucac3_offsets = new int[] { 1, 1259, 5087, 11572, 20547, 31955, 45619, 61631, 80399, 102269, 126197, 152603, 180958, 212191, 245313, 280385, 318125, 358548, 401532, 447130, 497280, 551509, 608424, 671399, 738054, 807448, 879719, 958813, 1044761, 1138972, 1240684, 1349646, 1469585, 1600944, 1744865, 1894731, 2056681, 2228014, 2409266, 2609780, 2834413, 3074582, 3330403, 3598891, 3881859, 4171579, 4478571, 4807632, 5160913, 5547338, 5949247, 6353908, 6749935, 7155702, 7554145, 7962845, 8402663, 8876229, 9367994, 9877917, 10370689, 10859916, 11346861, 11823540, 12308467, 12788699, 13230137, 13693391, 14161347, 14626573, 15102278, 15603501, 16108490, 16603994, 17085055, 17529733, 17982385, 18440600, 18885688, 19318553, 19739085, 20167830, 20582886, 20998317, 21418536, 21845530, 22273579, 22706186, 23131670, 23552133, 23981820, 24429198, 24862457, 25275380, 25684928, 26087372, 26489336, 26908397, 27333219, 27756951, 28177946, 28615132, 29046887, 29487600, 29928386, 30369245, 30797426, 31233047, 31670325, 32123396, 32591793, 33086118, 33586340, 34090156, 34580995, 35074335, 35571894, 36080297, 36606310, 37139587, 37710383, 38327805, 38952450, 39589770, 40192138, 40782812, 41356280, 41905639, 42405475, 42919154, 43404070, 43864868, 44323481, 44809958, 45305440, 45770270, 46227659, 46687638, 47144129, 47586379, 48024402, 48458872, 48905466, 49365345, 49836553, 50293004, 50721275, 51129828, 51525289, 51938818, 52336739, 52730817, 53099953, 53474035, 53831697, 54165528, 54479053, 54776550, 55067055, 55365803, 55667248, 55960001, 56260820, 56570648, 56881331, 57191685, 57515671, 57852104, 58183415, 58493553, 58780683, 59066142, 59333936, 59598269, 59865298, 60130000, 60405378, 60693443, 60988353, 61297603, 61602679, 61888233, 62156906, 62428378, 62710270, 63000113, 63297480, 63599986, 63901940, 64193183, 64479746, 64763626, 65062139, 65357950, 65658241, 65966074, 66283977, 66613662, 66932206, 67255863, 67577390, 67901333, 68223394, 68550137, 68875926, 69188732, 69502177, 69820626, 70139098, 70459644, 70786602, 71116591, 71449292, 71766637, 72087002, 72422009, 72762187, 73095444, 73422888, 73724945, 74041880, 74353588, 74654239, 74968457, 75288284, 75598847, 75898648, 76186723, 76474112, 76767080, 77067760, 77365062, 77655006, 77952816, 78249706, 78543707, 78844073, 79155588, 79468086, 79784821, 80099302, 80410846, 80719364, 81027112, 81323223, 81622133, 81923802, 82227105, 82531464, 82833525, 83129540, 83422903, 83719928, 84025412, 84317721, 84600945, 84877351, 85159800, 85432948, 85701455, 85968522, 86232302, 86501282, 86758526, 87020151, 87284140, 87558017, 87830244, 88102517, 88376980, 88663330, 88955356, 89249137, 89552236, 89853860, 90150084, 90444395, 90736495, 91028887, 91317780, 91603891, 91886186, 92161221, 92428805, 92700094, 92968200, 93232098, 93489247, 93745276, 94001317, 94252173, 94496971, 94733475, 94967338, 95206104, 95443085, 95666113, 95881314, 96078851, 96273498, 96467687, 96657916, 96847083, 97030848, 97198194, 97368787, 97539736, 97707904, 97862703, 98007415, 98139596, 98260508, 98371187, 98473126, 98570669, 98665159, 98759305, 98859331, 98955661, 99044875, 99134339, 99222679, 99310317, 99393280, 99473737, 99552272, 99626235, 99696358, 99766347, 99831403, 99894372, 99953228, 100010756, 100065527, 100116349, 100165973, 100214848, 100263293, 100309068, 100353587, 100395691, 100435931, 100472622, 100505951, 100537833, 100567475, 100594822, 100620246, 100643307, 100664312, 100683511, 100701141, 100715633, 100727974, 100738493, 100746909, 100753745, 100759267, 100763371, 100765503, 100766421 };

	}
#endregion

	
}
