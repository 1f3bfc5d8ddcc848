/*
 * Lists the states a camera can report, including not being connected.
 */
namespace RENLALIONetworking
{
    public enum eCamStatus
    {
        CameraIdle,
        CameraWaiting,
        CameraExposing,
        CameraReading,
        CameraDownload,
        CameraError,
        NotConnected
    }
}
