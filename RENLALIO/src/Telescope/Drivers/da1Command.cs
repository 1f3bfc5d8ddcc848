using System;
using System.Windows.Forms;

namespace RENLALIO.Telescope.Drivers
{
    public delegate void GeminiActionEvent(eGeminiAction action);

    /// <summary>
    /// Numeric command codes for the goto controller. Changing a value changes the code that is
    /// sent, so existing values must stay as they are.
    /// </summary>
    public static class da1Command
    {
        public const Int32 goSouth = 80;
        public const Int32 goEast = 77;
        public const Int32 goWest = 75;
        public const Int32 goNorth = 72;
        public const Int32 goStop = 11;

        public const Int32 raKeyUp = 48;
        public const Int32 decKeyUp = 69;
        public const Int32 stopKeyUp = 19;

        public const Int32 setRaSpeedTo2x = 21;
        public const Int32 setRaSpeedTo8x = 81;
        public const Int32 setRaSpeedToMax = 111;

        public const Int32 setDecSpeedTo2x = 22;
        public const Int32 setDecSpeedTo8x = 82;
        public const Int32 setDecSpeedToMax = 112;

        public const Int32 enableAutoguiding = 202;
        public const Int32 disableAutoguiding = 177;

        public const Int32 disableAutoRaSpeed = 142;

        public const Int32 goWestPulse = 144;
        public const Int32 goEastPulse = 143;

        public const Int32 enableACK = 94;
        public const Int32 disableACK = 93;

        public const Int32 askRaParams = 96;
        public const Int32 askDecParams = 95;

        public const Int32 askRaMicrostep = 98;
        public const Int32 askDecMicrostep = 97;

    }

    /// <summary>
    /// Speed values run inversely to the rate they name: for RA, 2x is 120 and 8x is 30. 120 / 30 =
    /// 4, which matches 8x / 2x. The maximum rate is the smallest number.
    /// </summary>
    public static class da1Speeds {

        public const Int32 ar2x = 120;
        public const Int32 ar8x = 30;
        public const Int32 arMax = 1;

        public const Int32 dec2x = 130;
        public const Int32 dec8x = 32;
        public const Int32 decMax = 2;

    }

    /// <summary>
    /// Values are given explicitly from 0 to 6, so reordering members does not renumber them.
    /// </summary>
    public enum eGeminiAction
    {
        ParkAtCWD = 0,                      // Park the mount in a safe position and switch it off 
        ParkAtHome = 1,                     // Park the scope at home position and switch it off
        SetCurrentHomeAndPark = 2,          // Set the current position as home position and than park
        WakeupGemini = 3,                   // Wakeup the gemini after a manual parking
        SetDateTime = 4,                    // Set the current date and time
        SetSite = 5,                        // Sent the gemini site coordinates
        MeridianFlip = 6,                   // Move the scope behind the pillar for the meridian flip during the next goTo
    }
}
