/*
 * Declares eDeltaMode and IGProcess. IGProcess has exactly the same members as IProcess, so one
 * class can implement both with a single set of members.
 */
using System.Drawing;

namespace RENLALIO.Imaging
{
    public enum eDeltaMode { continous, delta }
    public interface IGProcess
    {
        string Name { get; }
        PropertiesCollection Properties { get; set; }
        bool ApplyMask { set; }
        FloatImage Mask { set; }
        Channel TargetPlane { get; set; }
        Rectangle TargetRegion { get; set; }
        void SetImage(FloatImage image);
        void Apply();
    }

}
