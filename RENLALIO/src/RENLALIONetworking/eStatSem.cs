/*
 * Lists the traffic-light levels a status can carry, starting from None.
 */
namespace RENLALIONetworking
{
    public enum eStatSem
    {
        None,
        Red,
        Yellow,
        Green
    }
}
