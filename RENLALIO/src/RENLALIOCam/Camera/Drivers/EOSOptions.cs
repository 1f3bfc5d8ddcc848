/*
 * Holds EOS camera shooting settings (AE mode, Tv, Av, ISO, metering, exposure compensation, image
 * quality) along with a bulb control port name and four RTS/DTR shutter flags. It stores them as
 * key=value lines in EOS.cfg, in an EQAlign folder under the user's Personal folder. Loading works
 * as it does for the Artemis options: defaults are set, the file is laid over them, and a default
 * file is written when none exists. The copy constructor takes values from another instance
 * without touching disk. Numeric settings are plain integers that are saved and reloaded
 * unchanged, with no range checks.
 */
using System;
using System.IO;

namespace RENLALIOCam.Camera.Drivers
{
    public class EOSOptions
    {
		public int AEMode;
        public int Tv;
        public int Av;
        public int ISO;
		public int MeteringMode;
		public int ExposureComp;
        public int ImageQuality;
        /// <summary>
        /// Stored as raw text, unlike the other settings, which are all parsed as integers or
        /// booleans.
        /// </summary>
        public string BulbControlPort;
        public bool ShutterOnRts;
        public bool ShutterOnDtr;
        public bool ShutterOffRts;
        public bool ShutterOffDtr;
        string configfile;

        public EOSOptions()
        {
            // The folder must exist before LoadOptions may call SaveOptions, because StreamWriter
            // does not create missing directories.
            configfile = @Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\EQAlign";
            if (!Directory.Exists(configfile))
                Directory.CreateDirectory(configfile);

            configfile += @"\EOS.cfg";
            // The result is not kept, so this class has no record of whether the file existed; a
            // missing file is still written out with the defaults.
            LoadOptions();
        }
        public EOSOptions(EOSOptions opt)
        {
            configfile = @Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\EQAlign";
            if (!Directory.Exists(configfile))
                Directory.CreateDirectory(configfile);

            configfile += @"\EOS.cfg";
            // Every field, including the port name and the four shutter flags, comes from opt, and
            // the file is not read.
            FromProgramOptions(opt); 
        }

        public void FromProgramOptions(EOSOptions opt)
        {
            AEMode = opt.AEMode;
            Tv = opt.Tv;
            Av = opt.Av;
            ISO = opt.ISO;
            MeteringMode = opt.MeteringMode;
            ExposureComp = opt.ExposureComp;
            ImageQuality = opt.ImageQuality;
            BulbControlPort = opt.BulbControlPort;
            ShutterOnRts = opt.ShutterOnRts;
            ShutterOnDtr = opt.ShutterOnDtr;
            ShutterOffRts = opt.ShutterOffRts;
            ShutterOffDtr = opt.ShutterOffDtr;
       }


        public void SaveOptions()
        {
            SaveOptions(configfile);
        }

        public void SaveOptions(string path)
        {
            System.Globalization.NumberFormatInfo format = new System.Globalization.CultureInfo("en-US", false).NumberFormat;

            // StreamWriter overwrites any existing file with the full set of twelve keys, so a
            // reload restores every field.
            using (StreamWriter stream = new StreamWriter(path))
            {
                stream.WriteLine("[Settings]");
                stream.WriteLine("AEMode=" + AEMode.ToString());
                stream.WriteLine("Tv=" + Tv.ToString());
                stream.WriteLine("Av=" + Av.ToString());
                stream.WriteLine("ISO=" + ISO.ToString());
                stream.WriteLine("MeteringMode=" + MeteringMode.ToString());
                stream.WriteLine("ExposureComp=" + ExposureComp.ToString());
                stream.WriteLine("ImageQuality=" + ImageQuality.ToString());
                stream.WriteLine("BulbControlPort=" + BulbControlPort.ToString());
                // Bools are written as True or False, and Boolean.Parse reads these back without
                // regard to case.
                stream.WriteLine("ShutterOnRts=" + ShutterOnRts.ToString());
                stream.WriteLine("ShutterOnDtr=" + ShutterOnDtr.ToString());
                stream.WriteLine("ShutterOffRts=" + ShutterOffRts.ToString());
                stream.WriteLine("ShutterOffDtr=" + ShutterOffDtr.ToString());

            }
        }

        public bool LoadOptions()
        {
            // Defaults first, so keys absent from the file keep them; a file with only ISO=200
            // leaves AEMode 3, Tv 12, Av 40 and the rest at their defaults, with ISO 200.
            Default();
            bool retval = LoadOptions(configfile);
            if (!retval)
            {
                // No file existed, so the defaults are saved to create it, and false is returned.
                SaveOptions();
            }
            return retval;
        }

        public bool LoadOptions(string path)
        {
            bool retval = false;
            string line;
            int linecount = 0;
            System.Globalization.NumberFormatInfo format = new System.Globalization.CultureInfo("en-US", false).NumberFormat;

            if (File.Exists(path))
            {
                using (StreamReader stream = new StreamReader(path))
                {
                    while ((line = stream.ReadLine()) != null)
                    {
                        linecount++;
                        try
                        {
                            // Splitting on '=' puts the key in parts[0]; the [Settings] header and
                            // unrecognised keys reach default and change nothing.
                            string[] parts = line.Split(new char[] { '=' });
                            switch (parts[0])
                            {
                                case "AEMode":
                                    AEMode = Int32.Parse(parts[1]);
                                    break;
                                case "Tv":
                                    Tv = Int32.Parse(parts[1]);
                                    break;
                                case "Av":
                                    Av = Int32.Parse(parts[1]);
                                    break;
                                case "ISO":
                                    ISO = Int32.Parse(parts[1]);
                                    break;
                                case "MeteringMode":
                                    MeteringMode = Int32.Parse(parts[1]);
                                    break;
                                case "ExposureComp":
                                    ExposureComp = Int32.Parse(parts[1]);
                                    break;
                                case "ImageQuality":
                                    ImageQuality = Int32.Parse(parts[1]);
                                    break;
                                case "BulbControlPort":
                                    // Taken as the text between the first and second '=', since
                                    // the split yields no more than that for parts[1].
                                    BulbControlPort = parts[1];
                                    break;
                                case "ShutterOnRts":
                                    ShutterOnRts = Boolean.Parse(parts[1]);
                                    break;
                                case "ShutterOnDtr":
                                    ShutterOnDtr = Boolean.Parse(parts[1]);
                                    break;
                                case "ShutterOffRts":
                                    ShutterOffRts = Boolean.Parse(parts[1]);
                                    break;
                                case "ShutterOffDtr":
                                    ShutterOffDtr = Boolean.Parse(parts[1]);
                                    break;
                                default:
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any parse failure, such as a non-numeric value or a known key
                            // without '=', skips only that line and keeps that field's earlier
                            // value.
                            string msg = ex.Message;
                        }
                    }
                }
                // True means only that the file existed, not that any line parsed.
                retval = true;
            }
            return retval;
        }

        void Default()
        {
            // These raw values are what a fresh install writes to EOS.cfg, and they are what any
            // key left out of the file keeps.
            AEMode = 3;
            Tv = 12;
            Av = 40;
            ISO = 96;
            MeteringMode = 1;
            ExposureComp = 0;
            ImageQuality = 6553619;
            BulbControlPort = "";
            ShutterOnRts = true;
            ShutterOnDtr = false;
            ShutterOffRts = false;
            ShutterOffDtr = false;

        }
    }
}
