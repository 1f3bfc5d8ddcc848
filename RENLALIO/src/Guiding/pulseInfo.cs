/*
 * Holds one guide pulse (duration and direction) plus gain, offset, error and a count; Reset sets
 * each numeric field to zero and the direction to ePulseDir.None, and the constructor calls it.
 */
namespace RENLALIO.Guiding {
    using RENLALIO.Telescope.Interfaces;

    public class pulseInfo {
        public int duration = 0;
        public ePulseDir direction = ePulseDir.None;

        public double Gain;
        public double Offset;
        public int regresionList;
        public double error;

        public pulseInfo() {
            Reset();
        }

        public void Reset() {
            this.duration = 0;
            this.direction = ePulseDir.None;

            this.Gain = 0;
            this.Offset = 0;
            this.regresionList = 0;
            this.error = 0;
        }
    }
}
