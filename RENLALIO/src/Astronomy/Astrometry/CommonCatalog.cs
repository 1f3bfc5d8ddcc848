/*
 * Lists the star catalogs that can be named, and a minimal star record holding ID, RA, Dec and R
 * magnitude.
 */
using RENLALIO;

namespace RENLALIO.Astronomy.Astrometry
{
	#region 列挙型
	public enum Catalogs { GSC_II, _2MASS, USNO_A2, USNO_B1, UCAC_2, UCAC_3 };
	
	#endregion
}

namespace RENLALIO.Astronomy.Astrometry.Catalog
{
	#region 構造体
	
	
	// 1星分の構成
	public struct StarE
    {
        public int ID;
        public double RA;
        public double DEC;
        public double Rmag;
    }
	
	#endregion
}
