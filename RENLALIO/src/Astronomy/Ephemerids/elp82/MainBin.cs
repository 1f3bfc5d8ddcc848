namespace RENLALIO.Astronomy.Ephemerids.elp82
{
    /// <summary>
    /// A record of the ELP-2000/82 lunar series lists of elp. The Moon of Ephemerids uses a
    /// truncated series of its own, so no list is loaded and no field is read.
    /// </summary>
    public class MainBin
    {
    }
}
