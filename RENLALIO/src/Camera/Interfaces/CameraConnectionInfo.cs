namespace RENLALIO.Camera.Interfaces
{
    /// <summary>
    /// A camera the program can connect: id is the name it is chosen by and stored under.
    /// </summary>
    public class CameraConnectionInfo
    {
        public string id;

        public CameraConnectionInfo(string id)
        {
            this.id = id;
        }
    }
}
