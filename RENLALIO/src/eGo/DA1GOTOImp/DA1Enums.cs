using RENLALIO.Telescope.Drivers;

namespace eGo.DA1GOTOImp
{
    /// <summary>
    /// Command bytes of the DA1 controller, the codes of da1Command: ask the clock (backlash,
    /// gear, speed) or the microstep counter of an axis, stop an axis, set an axis speed.
    /// </summary>
    public enum COMMAND
    {
        ASK_AR_CLOCK = da1Command.askRaParams,
        ASK_DEC_CLOCK = da1Command.askDecParams,
        ASK_AR_STATUS = da1Command.askRaMicrostep,
        ASK_DEC_STATUS = da1Command.askDecMicrostep,
        HALT_AR = da1Command.raKeyUp,
        HALT_DEC = da1Command.decKeyUp,
        RA_SPEED_1 = da1Command.setRaSpeedTo2x,
        RA_SPEED_2 = da1Command.setRaSpeedTo8x,
        RA_SPEED_3 = da1Command.setRaSpeedToMax,
        DEC_SPEED_1 = da1Command.setDecSpeedTo2x,
        DEC_SPEED_2 = da1Command.setDecSpeedTo8x,
        DEC_SPEED_3 = da1Command.setDecSpeedToMax
    }

    /// <summary>Directions, sent as the command byte that starts the axis moving.</summary>
    public enum DIRECTION
    {
        N = da1Command.goNorth,
        S = da1Command.goSouth,
        E = da1Command.goEast,
        W = da1Command.goWest
    }

    /// <summary>The three speeds of an axis, slowest first.</summary>
    public enum SPEED
    {
        SPEED_1 = 1,
        SPEED_2 = 2,
        SPEED_3 = 3
    }
}
