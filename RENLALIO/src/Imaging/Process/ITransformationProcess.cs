/*
 * Lists the interpolation methods and the rotate-and-flip choices available to image transforms.
 */
namespace RENLALIO.Imaging.Process
{
    public enum eInterpolationMethod { NearestNeighbor, Bilinear, Bicubic }

    public enum eRotateFlip { RotateNoneFlipX, RotateNoneFlipY, Rotate90FlipNone, Rotate270FlipNone, Rotate180FlipNone }
}
