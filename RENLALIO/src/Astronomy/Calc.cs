using System;

/// \ingroup Astronimical
/// @{ #region Astronomical
namespace RENLALIO.Astronomy
{
    /// <summary>Calculate constants from instrument configuration</summary> 
    public static class Calc
    {
        /// <summary>Calculate the conversion of arcSec/Pixel</summary>
        /// <param name="pixelSizeX">pixel size X</param>
        /// <param name="pixelSizeY">pixel size Y</param>
        /// <param name="focalLenght">focal length</param>
        /// <param name="arcSecPerPixelX">retruns value</param>
        /// <param name="arcSecPerPixelY">returns value</param>
        /// <length>pixel size in micrometers, focal length in millimeters</length>
        public static void ArcSecPerPixel(double pixelSizeX, double pixelSizeY, double focalLenght, ref double arcSecPerPixelX, ref double arcSecPerPixelY)
        {
            // Radians to arcseconds (206264.8), divided by 1000 because the pixel size is in
            // micrometres and the focal length in millimetres.
            double RAD2SEG = (180 * 3600) / Math.PI / 1000;
            // Angle subtended by one pixel. For example, 5.4 µm at 1000 mm gives 2·atan(0.0027) ≈
            // 0.0054, times 206.26 ≈ 1.11 arcsec per pixel. A zero focal length makes the ratio
            // infinite.
            arcSecPerPixelX = RAD2SEG * 2 * Math.Atan(pixelSizeX / (2 * focalLenght));
            arcSecPerPixelY = RAD2SEG * 2 * Math.Atan(pixelSizeY / (2 * focalLenght));
        }
    }
}
/// @} #endregion
