/*
 * Holds one video processing amplifier property as public fields: its identifier, display name,
 * allowed range, step, default, current value, flags and availability. The constructor copies the
 * identity and range from its arguments. Value and Flags stay at zero after construction.
 */
using System;

using DShowNET ;

using System.Windows.Forms;



namespace DShSampler {
    /// <summary>
    /// Auxiliary class for controling VideoProcAmpProperties
    /// </summary>
    class VideoProcAmpProperties {
        public VideoProcAmpProperty idprop;
        public String name;
        public int Min;
        public int Max;
        public int SteppingDelta;
        public int Default;
        public VideoProcAmpFlags Flags;
        public int Value;
        public bool Available;

        public VideoProcAmpProperties(VideoProcAmpProperty idprop, String name, int Min, int Max, int SteppingDelta, int Default) {
            this.idprop = idprop;
            this.name = name;
            this.Min = Min;
            this.Max = Max;
            this.SteppingDelta = SteppingDelta;
            this.Default = Default;
            // Every new instance starts as available, and this class never resets the flag.
            this.Available = true;
        }
    }
}
