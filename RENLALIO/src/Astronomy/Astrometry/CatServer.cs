
namespace RENLALIO.Astronomy.Astrometry
{
	#region 列挙型
	
	// サーバタイプの列挙型
    public enum CatServer { LocalUCAC2, LocalUCAC3, Scat, Vizier }
	
	#endregion
}
