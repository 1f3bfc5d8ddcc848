/*
 * Keeps Artemis camera settings (cooler state and temperature, high priority transfer, binning)
 * and stores them as key=value lines in Artemis.cfg, in an EQAlign folder under the user's
 * Personal folder. The default constructor applies defaults, overlays whatever the file holds, and
 * writes a default file when none exists. The copy constructor only copies another instance's
 * values. SaveOptions and LoadOptions use the same key names, so every value written is read back.
 */
using System;
using System.IO;
using FreeImageAPI;
using System.Windows.Forms;


namespace RENLALIOCam.Camera.Drivers
{
    public class ArtemisOptions
    {
        /// <summary>
        /// Set true by the default constructor only when no config file was found and the defaults
        /// were just written out.
        /// </summary>
        bool firstTime;
		public bool coolerOn;
        public int coolerTemp;
        public bool highPriority;
        public int binning;

        string configfile;

        public ArtemisOptions()
        {
            // The folder is created before any save so that the StreamWriter in SaveOptions does
            // not fail on first run.
            configfile = @Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\EQAlign";
            if (!Directory.Exists(configfile))
                Directory.CreateDirectory(configfile);

            configfile += @"\Artemis.cfg";
            firstTime = !LoadOptions();
        }
        public ArtemisOptions(ArtemisOptions opt)
        {
            configfile = @Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\EQAlign";
            if (!Directory.Exists(configfile))
                Directory.CreateDirectory(configfile);

            configfile += @"\Artemis.cfg";
            // Nothing is read from disk here: all four values come from opt, and firstTime stays
            // false.
            FromProgramOptions(opt);
        }

        public void FromProgramOptions(ArtemisOptions opt)
        {
            coolerOn = opt.coolerOn;
            coolerTemp = opt.coolerTemp;
            highPriority = opt.highPriority;
            binning = opt.binning;
       }


        public void SaveOptions()
        {
            SaveOptions(configfile);
        }

        public void SaveOptions(string path)
        {
            System.Globalization.NumberFormatInfo format = new System.Globalization.CultureInfo("en-US", false).NumberFormat;

            using (StreamWriter stream = new StreamWriter(path))
            {
                stream.WriteLine("[Settings]");
                stream.WriteLine("CoolerOn=" + coolerOn.ToString());
                stream.WriteLine("CoolerTemp=" + coolerTemp.ToString());
                stream.WriteLine("HighPriorityTrasfer=" + highPriority.ToString());
                stream.WriteLine("Binning=" + binning.ToString());
            }
        }

        public bool LoadOptions()
        {
            // Defaults come first so that any key missing from the file keeps its default; a file
            // holding only Binning=2 gives cooler off, temperature 1, high priority on and binning
            // 2.
            Default();
            bool retval = LoadOptions(configfile);
            if (!retval)
            {
                // With no file yet, the defaults are written out for next time, and false is still
                // returned.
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
                            // The [Settings] header and unknown keys fall to default; a known key
                            // with no '=' throws on parts[1] and is caught.
                            string[] parts = line.Split(new char[] { '=' });
                            switch (parts[0])
                            {
                                case "CoolerOn":
                                    coolerOn = Boolean.Parse(parts[1]);
                                    break;
                                case "CoolerTemp":
                                    coolerTemp = Int32.Parse(parts[1]);
                                    break;
                                 case "HighPriorityTrasfer":
                                    highPriority = Boolean.Parse(parts[1]);
                                    break;
                                case "Binning":
                                    binning = Int32.Parse(parts[1]);
                                    break;
                                   
                                default:
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A line that fails to parse is skipped, that field keeps its earlier
                            // value, and reading goes on.
                            string msg = ex.Message;
                        }
                    }
                }
                // True means only that the file existed, even if no line parsed.
                retval = true;
            }
            return retval;
        }

        void Default()
        {
            coolerOn = false;
            coolerTemp = 1;
            highPriority = true;
            binning = 1;
        }
    }
}
