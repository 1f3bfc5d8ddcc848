using RENLALIO.Devices.Telescopes.Gemini;
using RENLALIO.Telescope.Interfaces;

namespace RENLALIO.Telescope.Drivers
{
    /// <summary>
    /// A Gemini mount: LX200 commands on the serial port of the Gemini settings (Gemini.cfg).
    /// </summary>
    public class GeminiDriver : LX200Driver
    {
        public GeminiDriver(GeminiOptions options) : base(options.port, options.baudRate) { }

        public override eDriverType Driver { get { return eDriverType.Gemini; } }
    }
}
