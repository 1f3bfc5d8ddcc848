/*
 * Takes the IProcess member set and adds an operand image, a source plane and region alongside the
 * target ones, and a second Apply that takes a scalar.
 */
using System.Drawing;

namespace RENLALIO.Imaging.MathProcess
{
    public interface IMathProcess
    {
        string Name { get; }
        PropertiesCollection Properties { get; set; }
        bool ApplyMask { set; }
        FloatImage Mask { set; }
        /// <summary>
        /// OpImage is write-only, like Mask; the process keeps what it is given.
        /// </summary>
        FloatImage OpImage { set;}
        Channel TargetPlane { get; set; }
        Rectangle TargetRegion { get; set; }
        Channel SourcePlane { get; set; }
        Rectangle SourceRegion { get; set; }
        void SetImage(FloatImage image);
        void Apply();
        void Apply(float scalar);
    }
}
