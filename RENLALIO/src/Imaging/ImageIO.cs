/*
 * Picks a reader or writer by file extension: .FIT and .FITS go through ImageFIT, and other
 * extensions go through the FreeImage library, converting between its bitmaps and FloatImage with
 * values scaled to 0–1. Loading copies each scanline into Data bottom-up, since FreeImage stores
 * the last image row first, and reverses channel order for 16-bit colour; saving mirrors both and
 * picks bit depth and format from the extension and plane count. Unsupported types or depths give
 * null on load.
 */
using System;
using System.Linq;
using System.IO;
using FreeImageAPI;

namespace RENLALIO.Imaging
{
    /// <summary>
    /// Holds no state; each call creates its own ImageFIT or FreeImage bitmap.
    /// </summary>
    public static class ImageIO
    {
        /// <summary>
        /// Open an image from a file
        /// </summary>
        /// <param name="path">The path of the file</param>
        /// <returns></returns>
        public static FloatImage Open(string path)
        {
            // ToUpper makes the comparison case-insensitive; a path without an extension gives ""
            // and goes to FreeImage.
            string ext = Path.GetExtension(path).ToUpper();
            switch (ext)
            {
                case (".FIT"):
                case (".FITS"):
                    ImageFIT fit = new ImageFIT();
                    // A failed FITS load falls through to return null instead of trying FreeImage.
                    if (fit.Open(path)) return fit.image;
                    break;
                default:
                    return FreeImageOpen(path);
            }
            return null;
        }
        /// <summary>
        /// Saves to a file
        /// </summary>
        /// <param name="path">The path of the file</param>
        /// <param name="image">The image to save</param>
        public static void Save(string path, FloatImage image)
        {
            string ext = Path.GetExtension(path).ToUpper();
            switch (ext)
            {
                case (".FIT"):
                case (".FITS"):
                    // A new ImageFIT has no header, so its Save builds one with InitHeader from
                    // the default fields.
                    ImageFIT fit = new ImageFIT();
                    fit.image = image;
                    fit.Save(path);
                    break;
                default:
                    FreeImageSave(path, image);
                    break;
            }
        }
        /// <summary>
        /// Open an image from a file using FreeImage DLL
        /// </summary>
        /// <param name="path">The path of the file</param>
        /// <returns></returns>
        private static FloatImage FreeImageOpen(string path)
        {
            FloatImage res = null;
            // Loading the image
            FIBITMAP img = FreeImage.LoadEx(path);

            // A file FreeImage cannot identify gives FIT_UNKNOWN and a null result.
            FREE_IMAGE_TYPE type = FreeImage.GetImageType(img);
            if (type == FREE_IMAGE_TYPE.FIT_UNKNOWN) return null;
            BITMAPINFO info = FreeImage.GetInfoEx(img);

            int w = info.bmiHeader.biWidth;
            int h = info.bmiHeader.biHeight;
            int bpp = info.bmiHeader.biBitCount;

            // ncol stays 0 for any type or depth not listed below, which makes the method return
            // null.
            int ncol = 0; // No. of colors
            // The divisor that maps raw channel values into 0–1: 255 for 8-bit channels, 65535 for
            // 16-bit ones.
            int maxcol = 255;
            // Check the FIBITMAP type again and
            // modify the offset calculation correspondently.
            switch (type)
            {
                case FREE_IMAGE_TYPE.FIT_BITMAP:  // standard bitmap
                    switch (bpp)
                    {
                        case 24:
                        case 32:
                            // 24- and 32-bit bitmaps give three planes; the fourth byte of a
                            // 32-bit pixel is skipped by the bpp/8 step below.
                            ncol = 3;
                            maxcol = 255;
                            break;
                        case 8:
                            // 8-bit bitmaps become one plane of the raw byte values; no palette is
                            // consulted.
                            ncol = 1;
                            maxcol = 255;
                            break;
                    }
                    break;
                case FREE_IMAGE_TYPE.FIT_UINT16:
                    ncol = 1;
                    maxcol = 65535;
                    break;
                case FREE_IMAGE_TYPE.FIT_RGB16:
                    switch (bpp)
                    {
                        case 48:
                            ncol = 3;
                            maxcol = 65535;
                            break;
                    }
                    break;
            }
            if (ncol > 0)
            {
                // Data is interleaved: a pixel's ncol values are adjacent and rows start at
                // multiples of Stride.
                res = new FloatImage(w, h, ncol);
                switch (type)
                {
                    case FREE_IMAGE_TYPE.FIT_INT16:
                    case FREE_IMAGE_TYPE.FIT_UINT16:
                    case FREE_IMAGE_TYPE.FIT_RGB16:
                        try
                        {
                            for (int y = 0; y < h; y++)
                            {
                                // FreeImage scanline 0 is the bottom row, so it goes to the last
                                // row of Data: with h = 3, y = 0 starts at 2 × Stride.
                                int n = (h - y - 1) * res.Stride;
                                IntPtr p = FreeImage.GetScanLine(img, y);
                                unsafe
                                {
                                    ushort* bits = (ushort*)(p.ToPointer());

                                    for (int x = 0; x < w; x++)
                                    {
                                        // Channels are read highest index first, so a 48-bit
                                        // pixel's three words land in reverse order; 65535 maps to
                                        // 1.0.
                                        for (int col = ncol - 1; col >= 0; col--, n++)
                                        {
                                            res.Data[n] = (float)bits[col] / maxcol;
                                        }
                                        bits += ncol;
                                    }
                                }
                            } // ...for(height)
                        }
                        catch (Exception ex)
                        {
                            // Errors in the 16-bit copy are printed and the partly filled image is
                            // still returned.
                            System.Console.WriteLine("{0} Exception caught.", ex);

                        }
                        break;
                    default:
                        for (int y = 0; y < h; y++)
                        {
                            int n = (h - y - 1) * res.Stride;
                            IntPtr p = FreeImage.GetScanLine(img, y);
                            unsafe
                            {
                                byte* bits = (byte*)(p.ToPointer());
                                {
                                    for (int x = 0; x < w; x++)
                                    {
                                        // 8-bit channels are copied in memory order, and the
                                        // pointer then steps over the whole pixel.
                                        for (int col = 0; col < ncol; col++, n++)
                                        {
                                            res.Data[n] = (float)bits[col] / maxcol;
                                        }
                                        bits += bpp / 8;
                                    }
                                }
                            }
                        } // ...for(height)
                        break;
                }
            }

            // The native bitmap is released on this path after its values are copied into res.
            FreeImage.Unload(img);

            return res;

        }
        /// <summary>
        /// Saves image to a file using freeImage DLL
        /// </summary>
        /// <param name="path">The path of the file</param>
        /// <param name="image">FloatImage to save</param>
        private static void FreeImageSave(string path, FloatImage image)
        {
            FREE_IMAGE_TYPE type; FREE_IMAGE_FORMAT Format;
            FREE_IMAGE_SAVE_FLAGS flags = 0;
            // Starts at 24; each case below sets the depth it needs.
            int bitspp = 24;
            // Only BMP, JPG, PNG and TIF are written. Any other extension returns without creating
            // a file.
            switch (Path.GetExtension(path).ToUpper())
            {
                case (".BMP"):
                    type = FREE_IMAGE_TYPE.FIT_BITMAP;
                    // BMP and PNG write three planes as 24-bit and any other plane count as 8-bit.
                    if (image.ColorPlanes == 3)
                        bitspp = 24;
                    else bitspp = 8;
                    Format = FREE_IMAGE_FORMAT.FIF_BMP;
                    break;
                case (".PNG"):
                    type = FREE_IMAGE_TYPE.FIT_BITMAP;
                    bitspp = image.ColorPlanes == 3 ? 24 : 8;
                    Format = FREE_IMAGE_FORMAT.FIF_PNG;
                    break;
                case (".JPG"):
                    type = FREE_IMAGE_TYPE.FIT_BITMAP;
                    // JPEG is written 24-bit in every case; single-plane data is expanded to three
                    // equal channels in the copy loop.
                    bitspp = 24;
                    Format = FREE_IMAGE_FORMAT.FIF_JPEG;
                    flags = FREE_IMAGE_SAVE_FLAGS.JPEG_QUALITYSUPERB;
                    break;
                case (".TIF"):
                    Format = FREE_IMAGE_FORMAT.FIF_TIFF;
                    // TIFF keeps 16 bits per channel, 48-bit for three planes and one 16-bit plane
                    // otherwise, with no compression.
                    if (image.ColorPlanes == 3)
                    {
                        type = FREE_IMAGE_TYPE.FIT_RGB16;
                        bitspp = 48;
                    }
                    else
                    {
                        type = FREE_IMAGE_TYPE.FIT_UINT16;
                        bitspp = 16;
                    }
                    flags = FREE_IMAGE_SAVE_FLAGS.TIFF_NONE;
                    break;
                default:
                    return;
            }
            // Allocated at the image's size; rows are then filled bottom-up to match FreeImage's
            // scanline order.
            FIBITMAP img = FreeImage.AllocateT(type, image.Width, image.Height, bitspp, 0, 0, 0);
            try
            {
                if (Format == FREE_IMAGE_FORMAT.FIF_TIFF)
                    for (int y = 0; y < image.Height; y++)
                    {
                        // Same bottom-up row mapping as FreeImageOpen.
                        int n = (image.Height - y - 1) * image.Stride;
                        IntPtr p = FreeImage.GetScanLine(img, y);
                        unsafe
                        {
                            ushort* bits = (ushort*)(p.ToPointer());

                            for (int x = 0; x < image.Width; x++)
                            {
                                for (int col = image.ColorPlanes - 1; col >= 0; col--, n++)
                                {
                                    // Channels are written highest index first, mirroring the
                                    // reversed read in FreeImageOpen, and scaled by 65535 with
                                    // clamping to 0–65535.
                                    bits[col] = (ushort)System.Math.Max(0, System.Math.Min(image.Data[n] * 65535.0, 65535));
                                }
                                bits += image.ColorPlanes;
                            }
                        }
                    } // ...for(height)
                else
                    for (int y = 0; y < image.Height; y++)
                    {
                        int n = (image.Height - y - 1) * image.Stride;
                        IntPtr p = FreeImage.GetScanLine(img, y);
                        unsafe
                        {
                            byte* bits = (byte*)(p.ToPointer());

                            for (int x = 0; x < image.Width; x++)
                            {
                                for (int col = 0; col < image.ColorPlanes; col++, n++)
                                {
                                    // Scales by 255 and clamps: 0.5 gives 127.5, stored as 127.
                                    bits[col] = (byte)System.Math.Max(0, System.Math.Min(image.Data[n] * 255.0, 255));
                                }
                                if (image.ColorPlanes == 1 && Format == FREE_IMAGE_FORMAT.FIF_JPEG)
                                {
                                    // For a single-plane JPEG the grey byte is copied into the
                                    // next two bytes to fill a 24-bit pixel, and the pointer steps
                                    // by 3.
                                    bits[1] = *bits;
                                    bits[2] = *bits;
                                    bits += 3;
                                }
                                else
                                    bits += image.ColorPlanes;
                            }
                        }
                    } // ...for(height)
                // A false result from FreeImage.Save becomes an IOException so the catch below
                // handles it like any other error.
                if (!FreeImage.Save(Format, img, path, flags))
                    throw new IOException("The image could not be saved to " + path);
            }
            catch (Exception ex)
            {
                // Errors are printed to the console and thrown again, as a FITS save throws, so
                // the caller does not take the file as written.
                System.Console.WriteLine("{0} Exception caught.", ex);
                throw;
            }
            finally
            {
                // The bitmap is unloaded whether or not saving succeeded.
                FreeImage.Unload(img);
            }
        }
    }
}
