/*
 * Reads and writes single-plane FITS images. Header cards are parsed from 80-byte records into
 * FITheaderItem objects held in one shared list, and the metadata properties search that list
 * through IndexOfHeader each time they are read. Open fills the list with GetHeader, then uses
 * NAXIS1, NAXIS2, BITPIX, BSCALE and BZERO to decode the big-endian pixel block that starts at the
 * next 2880-byte boundary into a FloatImage. Save either builds a new list with InitHeader from
 * the backing fields or patches the loaded one, then writes the cards and stores pixels as 16-bit
 * big-endian values offset by 32768. Setters only change backing fields, which InitHeader reads,
 * while getters refresh those fields from the header, some resetting them to a default first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;

namespace RENLALIO.Imaging
{ 
    /// <summary>
    /// Holds one FITS image in the image field and its cards in header; most metadata properties
    /// are read from header cards rather than kept as independent values.
    /// </summary>
    public class ImageFIT
    {
        private double focalLenght;
        public double FocalLenght
        {
            get
            {
                // The field is reset to 0 before the lookup, so the result depends on the header
                // alone and a missing card gives 0.
                focalLenght = 0; int i;
                try
                {
                    i = IndexOfHeader("FOCALLEN");
                    if (i >= 0)
                    {
                        // The unboxing cast needs a boxed double, so a FOCALLEN written without a
                        // decimal point (parsed as Int32) throws and the catch gives 0; the int
                        // cast truncates, so 135.7 becomes 135.
                        focalLenght = (int)((double)header[i].value);
                    }
                }
                catch {  focalLenght = 0; }

                return focalLenght;
            }
            set
            {
                focalLenght = value;
                
            }
        }
        
        private double pixelSizeX;
        public double PixelSizeX
        {
            get
            {
                int i;
                try
                {
                    // XPIXSZ is tried first and XPIXELSZ as a second name; either is used as is.
                    i = IndexOfHeader("XPIXSZ");
                    if (i < 0) i = IndexOfHeader("XPIXELSZ");
                    if (i >= 0)
                    {
                        pixelSizeX = (double)header[i].value;
                    }
                    else
                    {
                        i = IndexOfHeader("PIXWIDTH");
                        if (i >= 0)
                        {
                            // PIXWIDTH is multiplied by 1000, so a card of 0.0054 gives 5.4, the
                            // same unit as XPIXSZ.
                            pixelSizeX = (double)header[i].value*1000.0;
                        }
                    }
                }
                catch { pixelSizeX = 0; }
                // With no matching card the field keeps its previous value, 0 from the constructor
                // unless the setter changed it.
                return pixelSizeX;
            }
            set
            {
                pixelSizeX = value;
                
            }
        }
        private double pixelSizeY;
        public double PixelSizeY
        {
            get
            {
                int i;
                try
                {
                    // Same lookup order as PixelSizeX, using the Y card names and PIXHEIGH as the
                    // scaled fallback.
                    i = IndexOfHeader("YPIXSZ");
                    if (i < 0) i = IndexOfHeader("YPIXELSZ");
                    if (i >= 0)
                    {
                        pixelSizeY = (double)header[i].value;
                    }
                    else
                    {
                        i = IndexOfHeader("PIXHEIGH");
                        if (i >= 0)
                        {
                            pixelSizeY = (double)header[i].value*1000.0;
                        }
                    }
                }
                catch { pixelSizeY = 0; }
                return pixelSizeY;
            }
            set
            {
                pixelSizeY = value;
                
            }
        }
        private int binningX;
        public int BinningX
        {
            get
            {
                int i;
                try
                {
                    i = IndexOfHeader("XBINNING");
                    if (i >= 0)
                    {
                        // Needs a boxed Int32; a card written as 2.0 parses to a double, fails the
                        // cast and the catch returns 1.
                        binningX = (int)header[i].value;
                    }
                }
                catch { binningX = 1; }
                // Without an XBINNING card the field keeps its last value, which starts at 1.
                return binningX;
            }
            set
            {
                binningX = value;
            }
        }
        private int binningY;
        public int BinningY
        {
            get
            {
                int i;
                try
                {
                    // Same rules as BinningX for the YBINNING card.
                    i = IndexOfHeader("YBINNING");
                    if (i >= 0)
                    {
                        binningY = (int)header[i].value;
                    }
                }
                catch { binningY = 1; }
                return binningY;
            }
            set
            {
                binningY = value;
            }
        }
        private double exposure;
        public double Exposure
        {
            get
            {
                int i;
                try
                {
                    i = IndexOfHeader("EXPTIME");
                    if (i >= 0)
                    {
                        // Needs a double card; an integer EXPTIME such as 30 fails the cast and
                        // gives -1, and InitHeader writes EXPTIME only when this field is above 0.
                        exposure = (double)header[i].value;
                    }
                }
                catch { exposure = -1; }
                return exposure;
            }
            set
            {
                exposure = value;
            }
        }
        private double RA;
        public double RightAscention
        {
            get
            {
                // -1 marks an unknown right ascension; InitHeader writes coordinates only when RA
                // is not -1 and DC is not 100.
                RA = -1;
                int i = IndexOfHeader("OBJCTRA");
                if (i >= 0)
                {
                    try
                    {
                        string s = (string)header[i].value;
                        // Expects two-digit fields at fixed positions separated by one character,
                        // e.g. "12 34 56.7" gives 12 + 34/60 + 56.7/3600 = 12.5824.
                        RA = Double.Parse(s.Substring(0, 2));
                        RA += Double.Parse(s.Substring(3, 2)) / 60.0;
                        s = s.Substring(6);
                        // The dot in the seconds is swapped for the current culture's separator
                        // because the Double.Parse below is given no format provider.
                        s = s.Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator); s = s.Trim();
                        RA += Double.Parse(s, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowExponent) / 3600.0;
                    }
                    catch
                    {
                        // A numeric card is taken directly as a decimal value; for a string card
                        // this cast fails and RA keeps what the first attempt computed.
                        try { RA = (double)header[i].value; }
                        catch { }
                    }
                
                }
                return RA;
            }
            set
            {
                RA = value;
            }
        }
        private double DC;
        public double Declination
        {
            get
            {
                // 100 marks an unknown declination, a value outside the ±90 range.
                DC = 100;
                int i = IndexOfHeader("OBJCTDEC");
                if (i >= 0)
                {
                    try
                    {
                        string s; double sign = 1.0;
                        s = (string)header[i].value;
                        // An optional leading sign is removed and kept in sign so the fixed
                        // positions below line up; "-05 30 00" gives -(5 + 30/60) = -5.5.
                        if (s[0] == '+') s = s.Substring(1); else if (s[0] == '-') { sign = -1.0; s = s.Substring(1); }
                        DC = Double.Parse(s.Substring(0, 2));
                        DC += Double.Parse(s.Substring(3, 2)) / 60.0;
                        s = s.Substring(6);
                        s = s.Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator); s = s.Trim();
                        DC += Double.Parse(s, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowExponent) / 3600.0;
                        // The sign is applied to the whole sum, so minutes and seconds share it,
                        // which matters for values such as "-00 30 00" giving -0.5.
                        DC *= sign;
                    }
                    catch
                    {
                        try { DC = (double)header[i].value; }
                        catch { }
                    }
                
                }
                return DC;
            }
            set
            {
                DC = value;
            }
        }
        private DateTime dateObs;
        public DateTime DateObs
        {
            get
            {
                // 1 January 1900 is the "no date" marker; InitHeader leaves out DATE-OBS when the
                // field equals it.
                dateObs = new DateTime(1900, 1, 1);
                int i = IndexOfHeader("DATE-OBS");
                if (i >= 0)
                {
                    try
                    {
                        // A numeric DATE-OBS is taken as a year only and gives 1 January of that
                        // year.
                        if (header[i].type == typeof(double))
                        {
                            dateObs = new DateTime((int)(double)header[i].value, 1, 1);
                        }
                        else
                        {
                            string s = (string)header[i].value;
                            // Positions follow the yyyy-MM-dd layout; a 19-character value in
                            // yyyy-MM-ddTHH:mm:ss form also carries hour, minute and second at
                            // offsets 11, 14 and 17.
                            int y = Int32.Parse(s.Substring(0, 4));
                            int m = Int32.Parse(s.Substring(5, 2));
                            int d = Int32.Parse(s.Substring(8, 2));
                            int h = 0, mm = 0, ss = 0;
                            if (s.Length == 19)
                            {
                                h = Int32.Parse(s.Substring(11, 2));
                                mm = Int32.Parse(s.Substring(14, 2));
                                ss = Int32.Parse(s.Substring(17, 2));
                            }
                            else if ((i = IndexOfHeader("TIME-OBS")) > 0)
                            {
                                // Otherwise the time of day comes from a separate TIME-OBS card in
                                // HH:mm:ss form.
                                s = (string)header[i].value;
                                h = Int32.Parse(s.Substring(0, 2));
                                mm = Int32.Parse(s.Substring(3, 2));
                                ss = Int32.Parse(s.Substring(6, 2));
                            }
                            // dateObs is assigned only after every part has parsed, so any parse
                            // error or out-of-range part leaves the 1900 marker.
                            dateObs = new DateTime(y, m, d, h, mm, ss);

                        }
                    }
                    catch
                    {
                    }
                }
                
                return dateObs;
            }
            set
            {
                dateObs = value;
            }
        }

        private string instrument;
        public string Instrument
        {
            get
            {
                // Like the four string properties below, the field is refreshed on every read, so
                // a value set before Open is replaced by the file's card or by the GetStringTag
                // fallback.
                instrument = GetStringTag("INSTRUME");
                
                return instrument;
            }
            set
            {
                instrument = value;
            }
        }
        private string telescope;
        public string Telescope
        {
            get
            {
                telescope = GetStringTag("TELESCOP");

                return telescope;
            }
            set
            {
                telescope = value;
            }
        }
        private string observer;
        public string Observer
        {
            get
            {
                observer = GetStringTag("OBSERVER");

                return observer;
            }
            set
            {
                observer = value;
            }
        }
        private string _object;
        public string Object
        {
            get
            {
                _object = GetStringTag("OBJECT");

                return _object;
            }
            set
            {
                _object = value;
            }
        }
        private string filter;
        public string Filter
        {
            get
            {
                filter = GetStringTag("FILTER");

                return filter;
            }
            set
            {
                filter = value;
            }
        }

        /// <summary>
        /// Read-only view of the CBLACK card; 0 when missing or not stored as an integer.
        /// </summary>
        public int CBLACK
        {
            get
            {
                int r = 0;
                try
                {
                    int i = IndexOfHeader("CBLACK");
                    if (i >= 0)
                    {
                        r = (int)header[i].value;
                    }
                }
                catch { r = 0; }
                return r;
            }
        }
        public int CWHITE
        {
            get
            {
                // The default is DATAMAX, so a file without a usable CWHITE card uses its DATAMAX
                // card or 65535.
                int r = DATAMAX;
                try
                {
                    int i = IndexOfHeader("CWHITE");
                    if (i >= 0)
                    {
                        r = (int)header[i].value;
                    }
                }
                catch { }
                return r;
            }
        }
        public int DATAMAX
        {
            get
            {
                // InitHeader writes DATAMAX as 65535.0, which reads back as a double, fails the
                // int cast and lands on the same 65535 through the catch.
                int r = 65535;
                try
                {
                    int i = IndexOfHeader("DATAMAX");
                    if (i >= 0)
                    {
                        r = (int)header[i].value;
                    }
                }
                catch { r = 65535; }
                return r;
            }
        }

        /// <summary>
        /// Returns a card's text with its quotes already removed by FITheaderItem.SetHeader, or ""
        /// when the card is missing or holds a non-string value.
        /// </summary>
        private string GetStringTag(string tag)
        {
            string s = "";
            try
            {
                int i = IndexOfHeader(tag);
                if (i >= 0)
                {
                    s = (string)header[i].value;
                }
            }
            catch { s = ""; }
            return s;
        }

        /// <summary>
        /// Exposes the live list; replacing it changes what every metadata getter and Save see.
        /// </summary>
        public List<FITheaderItem> Header
        {
            get { return header; }
            set { header = value; }
        }
        /// <summary>
        /// Save maps values from 0–1 to 0–65535 and clamps anything outside; Open replaces this
        /// field, and ImageIO sets it directly before saving.
        /// </summary>
        public FloatImage image;
        private string soft;
        public string Soft
        {
            get { return soft; }
            set { soft = value; }
        }
        /// <summary>
        /// Written as CREATOR; Save overwrites an existing CREATOR card with it.
        /// </summary>
        private string creator;

        public string Creator
        {
            get { return creator; }
            set { creator = value; }
        }
        /// <summary>
        /// Null until Open, GetHeader or InitHeader runs; Save uses null to choose between building
        /// a fresh header and patching a loaded one.
        /// </summary>
        private List<FITheaderItem> header;
        /// <summary>
        /// These defaults are the sentinels InitHeader tests (1900 date, RA -1, DC 100, zero pixel
        /// sizes and focal length, empty strings) to decide which cards to leave out.
        /// </summary>
        public ImageFIT()
        {
            dateObs = new DateTime(1900, 1, 1);
            RA = -1;
            DC = 100;
            pixelSizeX = 0; pixelSizeY = 0; focalLenght = 0;
            binningY = 1; binningX = 1;
            soft = "EQAlign 3"; creator = "EQAlign 3";
            instrument = ""; telescope = ""; observer = ""; _object = ""; filter = "";
        }


        /// <summary>
        /// Open a file with a FITS image
        /// </summary>
        /// <param name="path">The path of the file</param>
        /// <returns></returns>
        public bool Open(string path)
        {
            bool res = false;

            // A missing file returns false without touching the current header or image.
            if (!File.Exists(path)) return res;
            using (FileStream fs = File.OpenRead(path))
            using (BinaryReader reader = new BinaryReader(fs))
            {
                try
                {
                    if (header != null) { header.Clear(); header = null; }
                    // Cards are read from the start of the stream; a file whose first card is not
                    // SIMPLE gives an empty list and Open returns false.
                    header = GetHeader(reader);
                    if (header != null && header.Count > 0)
                    {
                        // Each card takes 80 bytes, so the header size is the card count times 80.
                        int index = header.Count * 80;

                        // An index above 0 needs END and NAXIS1 after the first card, which
                        // GetHeader requires to be SIMPLE.
                        if (IndexOfHeader("END") > 0 && IndexOfHeader("NAXIS1") > 0)
                        {
                            // NAXIS2 and BITPIX must also be present; a missing one yields index
                            // -1, the list indexer throws and the outer catch returns false.
                            int width = (int)header[IndexOfHeader("NAXIS1")].value;
                            int height = (int)header[IndexOfHeader("NAXIS2")].value;
                            // BITPIX is negative for floating-point data, so its absolute value
                            // gives the depth: -32 gives 4 bytes per pixel.
                            int BPP = System.Math.Abs((int)header[IndexOfHeader("BITPIX")].value);
                            int bytespp = BPP / 8;
                            float bscale;
                            // A missing BSCALE, or one stored as an integer, falls back to 1.
                            try { bscale = (float)(double)header[IndexOfHeader("BSCALE")].value; }
                            catch { bscale = 1.0f; }
                            float bzero = 0;
                            try
                            {
                                bzero = (float)(double)header[IndexOfHeader("BZERO")].value;
                            }
                            catch
                            {
                                // Without a usable BZERO, 8-bit data gets 0, 16-bit data 32768 and
                                // 32-bit data keeps 0.
                                switch (bytespp)
                                {
                                    case (1):
                                        bzero = 0;
                                        break;
                                    case (2):
                                        bzero = 32768; /* Offset data by 32768 so that it is treated as signed */
                                        break;
                                    case (4):
                                        break;
                                }
                            }

                            // Divides by 2 to the bit depth, so 16-bit values land near 0..1: raw
                            // -32768 with BZERO 32768 gives 0, and raw 32767 gives 65535/65536.
                            float scale = (float)(1.0 / System.Math.Pow(2.0, (double)(BPP)));

                            // Data starts at the next multiple of 2880 bytes: 40 cards make 3200
                            // bytes, 3200 % 2880 = 320, so 2560 are added and data begins at 5760.
                            int mod = index % 2880;
                            if (mod > 0) mod = 2880 - mod;
                            index += mod;
                            // Rejects negative sizes and pixel blocks larger than what remains
                            // after the header, computed in long so large dimensions cannot
                            // overflow int.
                            if (width < 0 || height < 0 ||
                                (long)width * (long)height * (long)System.Math.Max(bytespp, 1) > fs.Length - index)
                                return res;

                            // A single-plane image; Data is then filled in the order pixels are
                            // read.
                            image = new FloatImage(width, height, 1);
                            byte[] stackByte = new byte[bytespp];
                            float i;
                            fs.Seek(index, SeekOrigin.Begin);
                            // z walks Data in the same order bytes come from the file, so the x
                            // and y nesting only sets the pixel count.
                            for (int x = 0, z = 0; x < width; x++)
                            {
                                for (int y = 0; y < height; y++)
                                {
                                    if (bytespp == 1)
                                        i = (float)reader.ReadByte();
                                    else if (bytespp == 2)
                                    {

                                        // FITS 16-bit data is big-endian, so the two bytes are
                                        // swapped before a little-endian BitConverter reads them
                                        // as a signed Int16.
                                        stackByte = reader.ReadBytes(bytespp);
                                        byte sb = stackByte[1];
                                        stackByte[1] = stackByte[0];
                                        stackByte[0] = sb;
                                        i = System.BitConverter.ToInt16(stackByte, 0); ;
                                    }
                                    else if (bytespp == 4)
                                    {
                                        // 32-bit values are big-endian too. A negative BITPIX
                                        // marks IEEE floats rather than integers.
                                        stackByte = reader.ReadBytes(bytespp);
                                        // Reversing all four bytes turns big-endian into the order
                                        // BitConverter expects.
                                        System.Array.Reverse(stackByte);
                                        if ((int)header[IndexOfHeader("BITPIX")].value < 0)
                                            i = System.BitConverter.ToSingle(stackByte, 0);
                                        else
                                            i = (float)System.BitConverter.ToInt32(stackByte, 0);
                                    }
                                    else
                                        i = 0f;
                                    // The physical value BZERO + raw × BSCALE is scaled by
                                    // 1/2^BPP; 8-bit raw 255 with BZERO 0 gives 255/256.
                                    image.Data[z++] = (bzero + i * bscale) * scale;
                                }
                            }
                            res = true;

                        }
                    }
                }
                catch
                {
                    // Any exception while parsing or reading ends here; image may already hold a
                    // partly filled FloatImage.
                    res = false;
                }
                reader.Close();
            }
            return res;

        }
        /// <summary>
        /// Get the header from file
        /// </summary>
        /// <param name="path">The path of the file</param>
        /// <returns></returns>
        public List<FITheaderItem> GetHeader(string path)
        {
            // Returns null when the file does not exist, otherwise the parsed cards; the shared
            // header field is left as an empty list, since the result is only returned.
            List<FITheaderItem> res = null;
            if (header != null) header.Clear();
            header = new List<FITheaderItem>();
            if (File.Exists(path))
            {
                using (FileStream fs = File.OpenRead(path))
                {
                    BinaryReader reader = new BinaryReader(fs);
                    res = GetHeader(reader);

                    reader.Close();
                    fs.Close();
                }
            }
            return res;
        }
        /// <summary>
        /// Gets the header from a FITS file
        /// </summary>
        /// <param name="reader">BinaryReader</param>
        /// <returns></returns>
        public List<FITheaderItem> GetHeader(BinaryReader reader)
        {
            // Reads 80-byte cards until END or the end of the stream; the first card must be
            // SIMPLE, otherwise the empty list is returned.
            List<FITheaderItem> res = new List<FITheaderItem>();
            if (header != null) header.Clear();
            try
            {
                // 81 bytes are allocated but 80 read; SetHeader stops before the last array byte,
                // so the extra byte never enters a value.
                byte[] buffer = new byte[81];
                while (reader.Read(buffer, 0, 80) == 80)
                {
                    FITheaderItem item = new FITheaderItem(buffer);
                    if (item.name != "none")
                    {
                        if (res.Count == 0 && item.name != "SIMPLE") break;
                        res.Add(item);
                        if (item.name == "END") break;
                    }
                }
            }
            catch { }
            // On a read error the cards gathered so far are returned.
            return res;
        }
        /// <summary>
        /// Saves the image to a file (with data as a field)
        /// </summary>
        /// <param name="path">The path of the file</param>
        /// <returns></returns>
        public bool Save(string path)
        {
            // Returns false without writing when there is no image.
            if (image == null) return false;

            // Only one plane is written, so multi-plane images go through ToGray on the red
            // channel first.
            if (image.ColorPlanes > 1) image.ToGray(Channel.red);
            if (header == null)
            {
                // Without a loaded header, a fresh one is built from the backing fields.
                InitHeader();
            }
            else
            {
                // The data is always written as 16-bit with BZERO 32768 and BSCALE 1, so the
                // matching cards are set here.
                AddItem(new FITheaderItem("BITPIX", Type.GetType("System.Int16"), 16, ""));
                AddItem(new FITheaderItem("BZERO", Type.GetType("System.Double"), 32768.0, ""));
                AddItem(new FITheaderItem("BSCALE", Type.GetType("System.Double"), 1.0, ""));
                // SWCREATE goes in just before END by removing the last card and appending both
                // again, which relies on END being last.
                if (IndexOfHeader("SWCREATE") < 0)
                {
                    header.RemoveAt(header.Count - 1);
                    header.Add(new FITheaderItem("SWCREATE", Type.GetType("System.String"), soft, ""));
                    header.Add(new FITheaderItem("END", Type.GetType("System.String"), "", ""));
                }
                if (IndexOfHeader("CREATOR") < 0)
                {
                    header.RemoveAt(header.Count - 1);
                    header.Add(new FITheaderItem("CREATOR", Type.GetType("System.String"), creator, ""));
                    header.Add(new FITheaderItem("END", Type.GetType("System.String"), "", ""));
                }
                else
                {
                    // An existing CREATOR card takes the current creator text and loses its
                    // comment.
                    header[IndexOfHeader("CREATOR")].value = creator; header[IndexOfHeader("CREATOR")].comment = "";
                }
            }
            bool res = true;
            // FileMode.Create replaces an existing file; an exception from File.Open itself
            // reaches the caller.
            FileStream fs = File.Open(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            BinaryWriter writer = new BinaryWriter(fs);
            try
            {

                // Each card's GetHeader gives 80 bytes, written raw by BinaryWriter.Write(byte[]).
                foreach (FITheaderItem item in header)
                    writer.Write(item.GetHeader());
                // Seeking to the next 2880-byte boundary leaves the gap after the last card
                // unwritten and starts pixels at the offset Open computes.
                int n = header.Count * 80;
                int mod = n % 2880;
                if (mod > 0) mod = 2880 - mod;
                n += mod;
                fs.Seek(n, SeekOrigin.Begin);

                // Same x and y counters as Open, with z walking Data linearly, so pixels are
                // written in Data order.
                for (int x = 0, z = 0; x < image.Width; x++)
                {
                    for (int y = 0; y < image.Height; y++)
                    {
                        // Maps 0..1 to 0..65535 with clamping, then shifts by -32768 to fit a
                        // signed Int16: 0.5 gives 32767.5 - 32768 = -0.5, cast to 0, which Open
                        // reads back as 0.5.
                        double i = System.Math.Max(0, System.Math.Min(image.Data[z++] * 65535.0, 65535)) - 32768;
                        short b = (short)(i);
                        // Bytes are swapped to big-endian, the order Open decodes.
                        byte[] bb = System.BitConverter.GetBytes(b);
                        byte a = bb[0];
                        bb[0] = bb[1];
                        bb[1] = a;
                        writer.Write(bb);
                    }
                }
                // Pads after the data: 100×100 pixels make 20000 bytes, 20000 % 2880 = 2720, so
                // 160 spaces of one byte each are written.
                n = image.Width * image.Height * 2;
                mod = 2880 - (n % 2880);
                for (int x = 0; x < mod; x++) writer.Write(' ');
            }
            catch { res = false; }
            // The writer and stream are closed whether or not the writing failed.
            writer.Close();
            fs.Close();

            return res;

        }
        /// <summary>
        /// Gets index of item with given name in header
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private int IndexOfHeader(string name)
        {
            // Linear search by exact name; the first match wins, so repeated names such as COMMENT
            // return the earliest. -1 when there is no list or no match.
            if (header != null)
            {
                int i = 0;
                while (i < header.Count) { if (header[i].name == name) break; i++; }
                if (i < header.Count) return i;
                return -1;
            }
            return -1;
        }
        /// <summary>
        /// Adds a new item to header (if there is an item with the same name replaces the store one with the new one)
        /// </summary>
        /// <param name="item"></param>
        private void AddItem(FITheaderItem item)
        {
            // A card with the same name is replaced in place; a new name is inserted before the
            // last card, expected to be END. On an empty list Count - 1 is -1 and Insert throws.
            int i = IndexOfHeader(item.name);
            if (i >= 0)
            {
                header[i] = null;
                header[i] = item;
            }
            else
                header.Insert(header.Count - 1, item);
        }
        /// <summary>
        /// Initialize header with minimal fixed elements
        /// </summary>
        public void InitHeader()
        {
            // Replaces any loaded header. Cards go in a fixed order from SIMPLE to END, and
            // optional ones only when their backing field differs from the constructor's sentinel.
            header = new List<FITheaderItem>();
            header.Add(new FITheaderItem("SIMPLE", Type.GetType("System.Boolean"), true, ""));
            if (image != null)
            {
                // Dimension cards are added only when an image exists; NAXIS1 is the width and
                // NAXIS2 the height.
                header.Add(new FITheaderItem("BITPIX", Type.GetType("System.Int16"), 16, ""));
                header.Add(new FITheaderItem("NAXIS", Type.GetType("System.Int16"), 2, ""));
                header.Add(new FITheaderItem("NAXIS1", Type.GetType("System.Int16"), image.Width, ""));
                header.Add(new FITheaderItem("NAXIS2", Type.GetType("System.Int16"), image.Height, ""));
            }
            header.Add(new FITheaderItem("CREATOR", Type.GetType("System.String"), creator, ""));
            // DATE is the local date at the moment the header is built.
            header.Add(new FITheaderItem("DATE", Type.GetType("System.String"), DateTime.Now.ToString("yyyy-MM-dd"), "File creation date"));
            if (dateObs != new DateTime(1900, 1, 1))
            {
                // ToUniversalTime shifts a Local value and also treats an Unspecified one as
                // local.
                header.Add(new FITheaderItem("DATE-OBS", Type.GetType("System.String"), dateObs.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss"), "Start of exposure"));
                header.Add(new FITheaderItem("UTC", Type.GetType("System.String"), "UTC", "Time Scale"));
            }
            if (exposure > 0)
            {
                header.Add(new FITheaderItem("EXPTIME", Type.GetType("System.Double"), exposure, ""));
            }
            header.Add(new FITheaderItem("BZERO", Type.GetType("System.Double"), 32768.0, ""));
            header.Add(new FITheaderItem("BSCALE", Type.GetType("System.Double"), 1.0, ""));
            // Both coordinates must be set; they are written as text with space separators and 3
            // decimal places in the last field.
            if (RA != -1 && DC != 100)
            {
                string s = RENLALIO.Astronomy.Hours.ToString(RA, true, true, true, 3, " ", " ", " ");
                header.Add(new FITheaderItem("OBJCTRA", Type.GetType("System.String"), s, "RA of center of the image"));
                s = RENLALIO.Astronomy.Grades.ToString(DC, true, true, true, true, 3, " ", " ", " ");
                header.Add(new FITheaderItem("OBJCTDEC", Type.GetType("System.String"), s, "DEC of center of the image"));
                header.Add(new FITheaderItem("EQUINOX", Type.GetType("System.Int16"), 2000, "Equinox for coordinates"));
            }
            if (image != null)
            {
                // CBLACK and CWHITE are the first plane's Min and Max times 65535, the scale Save
                // writes pixels in; GetInfo is called right before they are read.
                image.GetInfo();
                header.Add(new FITheaderItem("CBLACK", Type.GetType("System.Int16"), (int)(image.Min[0] * 65535f), ""));
                header.Add(new FITheaderItem("CWHITE", Type.GetType("System.Int16"), (int)(image.Max[0] * 65535f), ""));
                header.Add(new FITheaderItem("DATAMIN", Type.GetType("System.Double"), 0.0, ""));
                header.Add(new FITheaderItem("DATAMAX", Type.GetType("System.Double"), 65535.0, ""));
            }
            if (instrument != "")
            {
                header.Add(new FITheaderItem("INSTRUME", Type.GetType("System.String"), instrument, ""));
            }
            if (telescope != "")
            {
                header.Add(new FITheaderItem("TELESCOP", Type.GetType("System.String"), telescope, ""));
            }
            if (observer != "")
            {
                header.Add(new FITheaderItem("OBSERVER", Type.GetType("System.String"), observer, ""));
            }
            if (_object != "")
            {
                header.Add(new FITheaderItem("OBJECT", Type.GetType("System.String"), _object, ""));
            }
            if (filter != "")
            {
                header.Add(new FITheaderItem("FILTER", Type.GetType("System.String"), filter, ""));
            }
            // Pixel sizes are written only as a pair, both non-zero.
            if (pixelSizeX != 0 && pixelSizeY != 0)
            {
                header.Add(new FITheaderItem("XPIXSZ", Type.GetType("System.Double"), pixelSizeX, ""));
                header.Add(new FITheaderItem("YPIXSZ", Type.GetType("System.Double"), pixelSizeY, ""));
            }
            if (focalLenght != 0)
            {
                header.Add(new FITheaderItem("FOCALLEN", Type.GetType("System.Double"), focalLenght, ""));
            }
            // Binning is written on every call, 1 unless set otherwise.
            header.Add(new FITheaderItem("XBINNING", Type.GetType("System.Int16"), binningX, ""));
            header.Add(new FITheaderItem("YBINNING", Type.GetType("System.Int16"), binningY, ""));
            header.Add(new FITheaderItem("SWCREATE", Type.GetType("System.String"), soft, ""));
            // The name-only constructor leaves type and value null, and GetHeader encodes it as
            // END followed by spaces.
            header.Add(new FITheaderItem("END"));
        }
    }
    /// <summary>
    /// Represents a FITS header item
    /// A FIT header item is formed by 80 characters where:
    /// - first 8 are the name of the tag
    /// - following 2 are the '=' symbol and a blank
    /// - the 10 following may contain a String, a Double or an Integer
    /// - (optional) and a character '/' at char 32 may precede a comment written in the following chars
    /// </summary>
    public class FITheaderItem
    {
        /// <summary>
        /// Card keyword without padding, compared exactly by IndexOfHeader.
        /// </summary>
        public string name;
        /// <summary>
        /// Picks the encoding in GetHeader; integers parsed from a file are tagged Int16 while
        /// value holds an Int32, which is what the int casts in ImageFIT unbox.
        /// </summary>
        public Type type;
        public object value;
        public string comment;
        /// <summary>
        /// The 80-character card text cached by SetValues; not set when the item is parsed from
        /// bytes.
        /// </summary>
        public string header;
        /// <summary>
        /// The default item is named "none", the name GetHeader(BinaryReader) skips.
        /// </summary>
        public FITheaderItem() 
        { 
            name = "none"; 
            type = Type.GetType("System.Boolean");
            value = true;
            comment = "";
            header = "";
        }
        /// <summary>
        /// Name-only item, used for END.
        /// </summary>
        public FITheaderItem(string name)
        {
            SetValues(name, null, null, null);
        }
        public FITheaderItem(string name, Type type, object value, string comment)
        {
            SetValues(name, type, value, comment);
        }
        /// <summary>
        /// Parses a raw card read from a file.
        /// </summary>
        public FITheaderItem(byte[] info)
        {
            SetHeader(info);
        }

        /// <summary>
        /// Sets item values
        /// </summary>
        /// <param name="name">Item name</param>
        /// <param name="type">Item type</param>
        /// <param name="value">Item value</param>
        /// <param name="comment">Item comment</param>
        private void SetValues(string name, Type type, object value, string comment)
        {
            // Stores the parts, then caches the encoded card as text, one char per byte.
            this.name = name;
            this.type = type;
            this.value = value;
            this.comment = comment;
            byte[] info = GetHeader();
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < info.Length; i++) s.Append((char)(info[i]));
            header = s.ToString();
        }
        /// <summary>
        /// Gets byte[] from name, type, value and comment
        /// </summary>
        /// <returns></returns>
        public byte[] GetHeader()
        {
            // Encodes a card into 80 bytes: name in columns 0–7, '=' at 8, logicals and numbers
            // right-aligned ending at column 29, strings from column 10, and an optional comment
            // after a '/'.
            byte[] header = new byte[80];

            // Starts from all spaces (32) so unused columns are blank.
            for (int i = 0; i < 80; i++) header[i] = 32;
            for (int i = 0; i < 8 && i < name.Length; i++) header[i] = (byte)(name[i]);
            // END carries no '=' or value.
            if (name == "END") return header;
            header[8] = 61; // "="
            // p is where the comment slash goes: column 31, after a value that ends by column 29.
            int p = 31;
            if (type == Type.GetType("System.Boolean"))
            {
                // Logicals are T (84) or F (70) in column 29; a value that is not a bool writes F.
                try { header[29] = (bool)value ? (byte)84 : (byte)70; }
                catch { header[29] = 70; }
            }
            else if (type == Type.GetType("System.String"))
            {
                string s;
                try { s = "'" + (string)(value) + "'"; }
                catch { s = "''"; }
                // A quoted string longer than 19 chars passes column 29, so the comment moves
                // right by the overflow: 25 chars end at column 34 and move p from 31 to 37.
                if (s.Length > 19) p += s.Length - 19;
                for (int i = 0; i < 69 && i < s.Length; i++) header[10 + i] = (byte)(s[i]);
            }
            else if (type == Type.GetType("System.Double") || type == Type.GetType("System.Int16"))
            {
                string s;
                try
                {
                    // Int16-tagged values use ToString on whatever object is stored, often an
                    // Int32, so the tag only picks this path.
                    if (type == Type.GetType("System.Int16")) s = value.ToString();
                    else
                    {
                        // Doubles get two decimals and any comma becomes a dot, so a culture with
                        // a comma separator still writes 3.14 for 3.14159.
                        s = ((double)(value)).ToString("F2");
                        s = s.Replace(",", ".");
                    }
                }
                catch { s = "0"; }
                // Right-aligns the number so its last char sits at column 29; text longer than 21
                // chars is cut on the left at column 9.
                for (int i = s.Length - 1, j = 29; i >= 0 && j > 8; i--, j--)
                    header[j] = (byte)(s[i]);

            }
            if (comment != null && comment != "")
            {
                // The slash is followed by one space, so comment text starts two columns later and
                // is cut at the end of the card.
                header[p] = 47; p += 2;// '/'
                for (int i = 0; i < 80 - p && i < comment.Length; i++) header[p + i] = (byte)(comment[i]);
            }
            return header;
        }
        /// <summary>
        /// Sets item values from byte[] with a header information
        /// </summary>
        /// <param name="info"></param>
        public void SetHeader(byte[] info)
        {
            // Double values are parsed with en-US rules, so '.' is the decimal separator whatever
            // the current culture.
            NumberFormatInfo ni = new CultureInfo("en-US", false).NumberFormat;

            // name stays "none" only for input of 11 bytes or fewer.
            name = "none";
            if (info.Length > 11)
            {
                StringBuilder s = new StringBuilder();
                for (int i = 0; i < 8; i++)
                    s.Append((char)(info[i]));
                // The name is the first 8 columns without padding, e.g. "NAXIS1".
                name = s.ToString().Trim();
                if (name == "END") return;
                // The name is dropped and columns 11 onward, past "= ", are collected up to the
                // second-to-last byte.
                s.Remove(0, 8);
                for (int i = 11; i < info.Length - 1; i++)
                    s.Append((char)(info[i]));
                string t = s.ToString().Trim();
                // comment is set only when the text holds exactly one '/'.
                string[] separator = t.Split(new char[] { '/' });
                if (separator.Length == 2) comment = separator[1];
                // A card with no value text leaves type and value null; strings are recognized by
                // a leading quote, logicals by T or F in column 29.
                if (t == "") { }
                else if (t[0] == '\'') { t = t.Trim(new char[] { '\'' }); type = Type.GetType("System.String"); value = t; }
                else if (info[29] == 84) { type = Type.GetType("System.Boolean"); value = true; }
                else if (info[29] == 70) { type = Type.GetType("System.Boolean"); value = false; }
                else
                {
                    try
                    {
                        // Turns the culture's separator back into '.' before the checks below.
                        t = separator[0].Replace(System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator, ".").Trim();
                        t = t.Trim(new char[] { '\'' }); 
                        // Text not starting with a digit or sign stays a string; a '.' after the
                        // first char makes a Double; anything else is parsed as Int32, so "16"
                        // gives 16 as Int32 and "16.0" gives 16 as Double.
                        if ("0123456789+-".IndexOf(t[0]) == -1) { type = Type.GetType("System.String"); value = t; }
                        else if (t.IndexOf(".") > 0)
                        {
                            value = Double.Parse(t, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowExponent, ni);
                            type = Type.GetType("System.Double");
                        }
                        else
                        {
                            value = Int32.Parse(t, NumberStyles.AllowLeadingSign);
                            type = Type.GetType("System.Int16");
                        }
                    }
                    catch
                    {
                        // Unparsable numbers fall back to the trimmed text as a string.
                        type = Type.GetType("System.String"); value = t;
                    }

                }
            }
        }
    }

}
