/*
 * Declares a void callback delegate whose only argument is the sender.
 */
namespace RENLALIO.Camera.Drivers
{
    public delegate void OnImageReady( object sender );
}
