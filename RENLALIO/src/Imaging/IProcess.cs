using System.Drawing;

namespace RENLALIO.Imaging
{
    /// <summary>
    /// all is last at 3; the colour order is blue, green, red, which matches the usual BGR layout
    /// of bitmap pixels.
    /// </summary>
    public enum Channel { blue, green, red, all }

    public interface IProcess
    {
        string Name { get; }
        PropertiesCollection Properties { get; set; }
        bool ApplyMask { set; }
        FloatImage Mask { set; }
        Channel TargetPlane { get; set; }
        Rectangle TargetRegion { get; set; }
        void SetImage(FloatImage image);
        /// <summary>
        /// Call SetImage before Apply; Mask and ApplyMask are write-only, so callers cannot read
        /// back what was set.
        /// </summary>
        void Apply();   // perform the process on Image, if a mask exist the image is masked

    }
}
