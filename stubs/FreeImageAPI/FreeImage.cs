// Working replacement of the FreeImage library calls that ImageIO makes, over System.Drawing.
// Bitmaps are kept as FreeImage keeps them: scan line 0 is the bottom row, colour bytes in
// blue, green, red order. System.Drawing under Mono reads and writes 8 bits a channel only, so
// 16-bit bitmaps are saved with 8 bits a channel and 16-bit files can't be opened.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace FreeImageAPI
{
    /// <summary>
    /// Keeps each bitmap as a pinned managed byte array, bottom row first, with rows padded to four
    /// bytes. GetScanLine hands out addresses into that array until Unload frees the pin.
    /// </summary>
    public static class FreeImage
    {
        internal class Dib
        {
            public FREE_IMAGE_TYPE type;
            public int width, height, bpp, pitch;
            public byte[] bits;
            public GCHandle handle;

            public Dib(FREE_IMAGE_TYPE type, int width, int height, int bpp)
            {
                this.type = type; this.width = width; this.height = height; this.bpp = bpp;
                pitch = (width * bpp + 31) / 32 * 4;
                bits = new byte[pitch * height];
                handle = GCHandle.Alloc(bits, GCHandleType.Pinned);
            }
        }

        public static FIBITMAP AllocateT(FREE_IMAGE_TYPE type, int width, int height, int bpp, uint red_mask, uint green_mask, uint blue_mask)
        {
            return new FIBITMAP { dib = new Dib(type, width, height, bpp) };
        }

        public static FREE_IMAGE_TYPE GetImageType(FIBITMAP dib)
        {
            return dib.dib == null ? FREE_IMAGE_TYPE.FIT_UNKNOWN : dib.dib.type;
        }

        public static BITMAPINFO GetInfoEx(FIBITMAP dib)
        {
            // Only width, height and bit count are filled. FreeImage fills the whole header,
            // including compression, image size and colour counts.
            BITMAPINFO info = new BITMAPINFO();
            info.bmiHeader.biWidth = dib.dib.width;
            info.bmiHeader.biHeight = dib.dib.height;
            info.bmiHeader.biBitCount = (ushort)dib.dib.bpp;
            return info;
        }

        public static IntPtr GetScanLine(FIBITMAP dib, int scanline)
        {
            return dib.dib.handle.AddrOfPinnedObject() + scanline * dib.dib.pitch;
        }

        public static void Unload(FIBITMAP dib)
        {
            if (dib.dib != null && dib.dib.handle.IsAllocated) dib.dib.handle.Free();
        }

        /// <summary>Loads a file; a file System.Drawing can't read gives the empty handle.</summary>
        public static FIBITMAP LoadEx(string filename)
        {
            try
            {
                using (Bitmap bmp = new Bitmap(filename))
                {
                    // Palette entries are averaged into grey, so a colour 8-bit file comes back as
                    // grey. FreeImage instead keeps the palette. Every other format is widened to
                    // 24 or 32 bits, whereas FreeImage keeps, for example, a 1-bit file at 1 bit.
                    if (bmp.PixelFormat == PixelFormat.Format8bppIndexed)
                    {
                        Dib gray = new Dib(FREE_IMAGE_TYPE.FIT_BITMAP, bmp.Width, bmp.Height, 8);
                        Color[] palette = bmp.Palette.Entries;
                        Rows(bmp, PixelFormat.Format8bppIndexed, gray);
                        for (int i = 0; i < gray.bits.Length; i++)
                        {
                            Color c = palette[gray.bits[i]];
                            gray.bits[i] = (byte)((c.R + c.G + c.B) / 3);
                        }
                        return new FIBITMAP { dib = gray };
                    }
                    PixelFormat format = bmp.PixelFormat == PixelFormat.Format24bppRgb ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppArgb;
                    Dib dib = new Dib(FREE_IMAGE_TYPE.FIT_BITMAP, bmp.Width, bmp.Height, Image.GetPixelFormatSize(format));
                    Rows(bmp, format, dib);
                    return new FIBITMAP { dib = dib };
                }
            }
            catch (Exception)
            {
                return new FIBITMAP();
            }
        }

        // Copies the rows of a bitmap into a dib, bottom row first.
        private static void Rows(Bitmap bmp, PixelFormat format, Dib dib)
        {
            BitmapData bd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, format);
            int length = Math.Min(dib.pitch, Math.Abs(bd.Stride));
            for (int y = 0; y < dib.height; y++)
                Marshal.Copy(bd.Scan0 + y * bd.Stride, dib.bits, (dib.height - 1 - y) * dib.pitch, length);
            bmp.UnlockBits(bd);
        }

        /// <summary>Saves an 8-bit grey or 24-bit colour bitmap; 16-bit ones are reduced to 8 bits.</summary>
        public static bool Save(FREE_IMAGE_FORMAT fif, FIBITMAP dib, string filename, FREE_IMAGE_SAVE_FLAGS flags)
        {
            Dib d = dib.dib;
            int planes = d.type == FREE_IMAGE_TYPE.FIT_BITMAP ? d.bpp / 8 : d.bpp / 16;
            int sample = d.type == FREE_IMAGE_TYPE.FIT_BITMAP ? 1 : 2;
            try
            {
                // Every save writes a 24-bit colour file. An 8-bit grey bitmap is stored as three
                // equal channels, and a 16-bit one keeps only its high bytes. FreeImage, by
                // contrast, writes 8-bit grey and 16-bit TIFF and PNG files as they are.
                using (Bitmap bmp = new Bitmap(d.width, d.height, PixelFormat.Format24bppRgb))
                {
                    BitmapData bd = bmp.LockBits(new Rectangle(0, 0, d.width, d.height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                    byte[] row = new byte[d.width * 3];
                    for (int y = 0; y < d.height; y++)
                    {
                        int start = (d.height - 1 - y) * d.pitch;
                        for (int x = 0; x < d.width; x++)
                            for (int c = 0; c < 3; c++)
                            {
                                // The most significant byte of a little-endian 16-bit sample.
                                int at = start + (x * planes + (planes == 1 ? 0 : c)) * sample + sample - 1;
                                row[x * 3 + c] = d.bits[at];
                            }
                        Marshal.Copy(row, 0, bd.Scan0 + y * bd.Stride, row.Length);
                    }
                    bmp.UnlockBits(bd);
                    switch (fif)
                    {
                        case FREE_IMAGE_FORMAT.FIF_JPEG:
                            ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), e => e.FormatID == ImageFormat.Jpeg.Guid);
                            EncoderParameters quality = new EncoderParameters(1);
                            quality.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, flags == FREE_IMAGE_SAVE_FLAGS.JPEG_QUALITYSUPERB ? 100L : 75L);
                            bmp.Save(filename, jpeg, quality);
                            break;
                        case FREE_IMAGE_FORMAT.FIF_TIFF:
                            bmp.Save(filename, ImageFormat.Tiff);
                            break;
                        case FREE_IMAGE_FORMAT.FIF_PNG:
                            bmp.Save(filename, ImageFormat.Png);
                            break;
                        default:
                            bmp.Save(filename, ImageFormat.Bmp);
                            break;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
