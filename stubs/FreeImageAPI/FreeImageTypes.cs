// Working replacement of the FreeImage .NET wrapper types that ImageIO uses (FreeImage itself is
// a native library that can't be had here). Only the members the program calls.
namespace FreeImageAPI
{
    public enum FREE_IMAGE_TYPE { FIT_UNKNOWN, FIT_BITMAP, FIT_UINT16, FIT_INT16, FIT_RGB16 }

    public enum FREE_IMAGE_FORMAT { FIF_BMP, FIF_JPEG, FIF_TIFF, FIF_PNG }

    public enum FREE_IMAGE_SAVE_FLAGS { TIFF_NONE = 0, JPEG_QUALITYSUPERB = 1 }

    public struct BITMAPINFOHEADER
    {
        public int biWidth;
        public int biHeight;
        public ushort biBitCount;
    }

    public struct BITMAPINFO
    {
        public BITMAPINFOHEADER bmiHeader;
    }

    /// <summary>Handle of a bitmap held by FreeImage; the default value is no bitmap.</summary>
    public struct FIBITMAP
    {
        internal FreeImage.Dib dib;
    }
}
