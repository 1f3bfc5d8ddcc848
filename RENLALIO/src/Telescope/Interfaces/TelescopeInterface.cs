using System;

namespace RENLALIO.Telescope.Interfaces
{
    /// <summary>
    /// The comment tags like %ND and %MC look like command codes; keep the member order if values
    /// are persisted as integers.
    /// </summary>
    public enum eDriverType
    {
        none,               // %ND Not ok 
        da1,                // DA One driver 
        lx200,              // Meade LX200 
        ascom,              // Windows ASCOM 
        StarBook,           // Celestron StarBook
        Gemini              // Gemini
    }

    public enum eMoveRate
    {
        Center,             // %MC Fastest move rate 
        Guide,              // %MG Guide rate 
        Move,               // %MM Move rate 
        Slew,               // %MS Slew rate 
        Half,               // half the sidereal rate, for guiding
        Sidereal,           // the sidereal rate
        Max                 // the fastest rate of the mount
    }

    /// <summary>
    /// Type of equipment
    /// </summary>
    public enum eScopeType
    {
        None,
        Refractor = 1,
        Reflector = 2,
        Smith_Cassegrain = 3,
        Newton_Cassegrain = 4,
        Maksutov = 5,
        Other = 6
    }

    public enum ePulseDev
    {
        Mount,
        Guider,
    }
    /// <summary>
    /// Directions are bit flags: North 1, South 2, East 4, West 8, so diagonals are sums, such as
    /// NorthEast 1 + 4 = 5 and SouthWest 2 + 8 = 10.
    /// </summary>
    public enum ePulseDir
    {
        None = 0,
        North = 1,
        South = 2,
        East = 4,
        West = 8,
        NorthEast = 5,
        NorthWest = 9,
        SouthEast = 6,
        SouthWest = 10,
        /// <summary>
        /// Stop is 16, outside the direction bits, so it never combines with a direction by
        /// accident.
        /// </summary>
        Stop = 16
    }

    public enum eGuiderMode
    {
        serial = 0,
        ST4parallel = 1,
        ASCOM = 2,
        LX200 = 3,
        DA1 = 4,
        GPUSB = 5,
        GPINT_PT = 6,
        USBGuiderPierro = 7,
        /// <summary>
        /// None takes the next value after 7, which is 8.
        /// </summary>
        None
    }



    /// <summary>
    /// Interface to access a astronomical telescope
    /// </summary>
    public interface TelescopeInterface : GuiderInterface
    {
        /// <summary>
        /// The kind of driver that moves the mount; none while no mount is chosen.
        /// </summary>
        eDriverType Driver { get; }
        /// <summary>
        /// Slew to Target; false when the mount can't.
        /// </summary>
        bool GoTo();
        /// <summary>
        /// Sync the mount on Target.
        /// </summary>
        void Sync();
        /// <summary>
        /// Set or get the equatorial target position
        /// </summary>
        RENLALIO.Astronomy.EquatorialCoords Target { get; set; }
        /// <summary>
        /// Short label of this interface implementation
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Is the device actually connected
        /// </summary>
        bool IsConnected { get; }
        /// <summary>
        /// Is the telescope device actually car about guiding
        /// </summary>
        bool IsGuiding { get; }

        /// <summary>
        /// Is the telescope device actually car about guiding
        /// </summary>
        ePulseDir CurrentPulse { get;}        
              
        
        /// <summary>
        /// Connect the telescope device using the hardware description structure
        /// </summary>
        void Connect();

        /// <summary>
        /// Connect the telescope device using the hardware description structure and a sting for additional parameters (only serialport LX200)
        /// </summary>
        /// <param name="args">Needed information about address of the device</param>
        void Connect(string args);
        /// <summary>
        /// Disconnect the telescope device
        /// </summary>
        void Disconnect();

        /// <summary>
        /// If the driver allow, display a dialog to configure the driver/device connection parameters
        /// </summary>
        bool Configure();


        /// <summary>
        /// Set the slewing speed
        /// Only with host OS driver AD5
        /// </summary>
        /// <param name="rate"></param>
        void SetGuideRates(eMoveRate rate);

        /// <summary>
        /// Move the telescope in a direction by a given duration in 10th of seconds (used in guider software)
        /// </summary>
        /// <param name="direction">Type of movement</param>
        /// <param name="duration">time in 10th of seconds, minimum value is not garanteed</param>
        void PulseGuide(ePulseDir direction, int duration);

        /// <summary>
        /// Move the telescope in AR and dec axis by a given duration in 10th of seconds (used in ST4 port and with host OS driver AD5)
        /// </summary>
        /// <param name="durationAR">time in 10th of seconds, maximum value is 255 10th per axis</param>
        /// <param name="durationDC">time in 10th of seconds, maximum value is 255 10th per axis</param>
        void PulseGuide(ePulseDir direction, int durationAR, int durationDC);
        
        
        /// <summary>
        /// Slew the telescope in the given direction at FindingSlew speed
        /// Only with host OS driver AD5
        /// </summary>
        /// <param name="direction">Type of movement</param>
        void Move(ePulseDir direction);
        
        /// <summary>
        /// Stop the slewing in all axis.
        /// Only with host OS driver AD5
        /// </summary>
        void ReleaseMove();
        
        
        /// <summary>
        /// Synchro the instrument with the target/star coordinates of the selected object
        /// </summary>
        void Sync(double AR, double DC);
        /// <summary>
        /// Move the instrument to the target/star coordinates 
        /// </summary>
        /// <param name="AR">Target/star AR in equatorial coords</param>
        /// <param name="DC">Target/star Dec in equatorial coords</param>
        void GoTo(double AR, double DC);

        /// <summary>
        /// Stop all movements
        /// </summary>
        void AbortSlew();

        /// <summary>
        /// Get various informations from telescope
        /// </summary>
        /// <param name="AR">current AR in degrees</param>
        /// <param name="Dec">current Dec in degrees</param>
        /// <param name="UT">universal time</param>
        /// <param name="ST">sidereal time</param>
        /// <param name="Altitude">current altitude of instrument</param>
        /// <param name="Azimut">current azimut of instrument</param>
        bool GetScopeInfo(ref double AR, ref double Dec, ref DateTime UT, ref double ST, ref double Altitude, ref double Azimut);

    }
}
