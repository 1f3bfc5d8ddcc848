using System;


namespace RENLALIO.Telescope.Interfaces
{

    /// <summary>
    /// Interface to access a astronomical telescope
    /// </summary>
    public interface GuiderInterface
    {
        /// <summary>
        /// Short label of this interface implementation
        /// </summary>
        string Description { get;}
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
        /// Free all ressources used by the interface
        /// </summary>
        void Dispose();

        /// <summary>
        /// Connect the telescope device using the hardware description structure
        /// </summary>
        void Connect();

        /// <summary>
        /// Disconnect the telescope device
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Start the autoguider connected to the telescope (used with CCD cameras with gide controler)
        /// </summary>
        void StartGuider();
        /// <summary>
        /// Stop the autoguider connected to the telescope (used with CCD cameras with gide controler)
        /// </summary>
        void StopGuider();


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
        /// Set the slewing speed
        /// Only with host OS driver AD5
        /// </summary>
        /// <param name="rate"></param>
        void SetGuideRates(eMoveRate rate);


    }
}
