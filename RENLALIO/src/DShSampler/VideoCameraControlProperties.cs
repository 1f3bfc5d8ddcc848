/*
 * Holds one camera control property as public fields: its identifier, display name, allowed range,
 * step, default, current value, flags and availability. The constructor fills in the identity and
 * range from its arguments. Value and Flags keep their zero defaults after construction.
 */
using System;

using DShowNET ;

using System.Windows.Forms;



namespace DShSampler {
    /// <summary>
    /// Auxiliary class for controling CameraControlProperties 
    /// </summary>
    class VideoCameraControlProperties {
        public CameraControlProperty idprop;
        public String name;
        public int Min;
        public int Max;
        public int SteppingDelta;
        public int Default;
        public CameraControlFlags Flags;
        public int Value;
        public bool Available;

        public VideoCameraControlProperties(CameraControlProperty idprop, String name, int Min, int Max, int SteppingDelta, int Default) {
            this.idprop = idprop;
            this.name = name;
            this.Min = Min;
            this.Max = Max;
            this.SteppingDelta = SteppingDelta;
            this.Default = Default;
            // Every new instance starts as available, and nothing in this class clears the flag.
            this.Available = true;
        }
    }
}
