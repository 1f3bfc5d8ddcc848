namespace RENLALIO.Astronomy
{
    /// <summary>
    /// Observatory params
    /// </summary>
    public class ObservatoryLocation
    {
        /// <summary>
        /// Observatory location params
        /// </summary>
        private double obsLatitude;
        private double obsLongitude;
        private double obsAltitude;
        private double obsPressure;
        private double obsTemperature;
        /// <summary>
        /// Constructor method
        /// </summary>
        public ObservatoryLocation()
        {
            // Preset site used until the properties are set: 15 degrees, 1010 pressure, 400
            // altitude.
            obsTemperature = 15.0;
            // Latitude and longitude are plain decimal numbers; any sign or hemisphere convention
            // is left to the code that uses them.
            obsLatitude = 28.316944122314453;
            obsLongitude = 16.420278549194336;
            obsPressure = 1010.0;
            obsAltitude = 400.0;
        }
        /// <summary>
	    /// Observatory latitude
	    /// </summary>
	    public double ObsLatitude
        {
            // No range check is made, so any value, including NaN or one out of range, is stored
            // as given.
            set { obsLatitude = value; }
            get { return obsLatitude; }
        }
        /// <summary>
        /// Observatory longitude
        /// </summary>
        public double ObsLongitude
        {
            set { obsLongitude = value; }
            get { return obsLongitude; }
        }
        /// <summary>
        /// Observatory altitude
        /// </summary>
        public double ObsAltitude
        {
            set { obsAltitude = value; }
            get { return obsAltitude; }
        }
        /// <summary>
        /// Observatory pressure referenve to the sea level.
        /// </summary>
        public double ObsPressure
        {
            set { obsPressure = value; }
            get { return obsPressure; }
        }
        /// <summary>
        /// Temperature
        /// </summary>
        public double ObsTemperature
        {
            set { obsTemperature = value; }
            get { return obsTemperature; }
        }
    }
}
