/*
 * Holds image display-processing settings as public mutable fields with defaults set in the
 * constructor, plus statistics fields that start at zero.
 */
namespace EQAlign
{
    public class ImageProcess
    {
        public bool Active;
        public float Gamma;
        public float Blur;
        public float Log;
        public float HistMin;
        public float HistMax;
        public float Contrast;
        public bool AutoStretch;
        public float AutoStdMin;
        public float AutoStdMax;
        public bool Poisson;

        public enum eAutoHistMetod
        {
            lineal,
            stdev
        };
        public eAutoHistMetod autoHistMethod;

        /// <summary>
        /// Nothing in this class computes these statistics; they stay zero until other code assigns
        /// them.
        /// </summary>
        public float Min, Max, Sum, StdDev, Mean;

        public ImageProcess()
        {
            Active = true;
            Gamma = 1f;
            Blur = 0;
            Log = 0;
            HistMin = 0;
            HistMax = 1;
            Contrast = 0;
            AutoStretch = true;
            AutoStdMin = 0.15f;
            AutoStdMax = 10f;
            Poisson = false;
            // New instances use the lineal method rather than stdev.
            autoHistMethod = eAutoHistMetod.lineal;
            Mean = Max = Min = Sum = StdDev = 0f;
        }
    }
}
