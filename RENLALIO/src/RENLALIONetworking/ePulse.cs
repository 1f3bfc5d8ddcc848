/*
 * Encodes guide pulse directions as bits; diagonals add two bits, so NorthEast is 0x01 + 0x04 =
 * 0x05.
 */
namespace RENLALIONetworking
{
    public enum ePulse
    {
        None,
        North = 0x01,
        South = 0x02,
        East = 0x04,
        West = 0x08,
        NorthEast = North + East,
        NorthWest = North + West,
        SouthEast = South + East,
        SouthWest = South + West,
        Stop = 0x10,
    }
}
