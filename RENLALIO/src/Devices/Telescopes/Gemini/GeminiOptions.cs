/*
 * Holds the connection, mount, site and goto settings for a Gemini mount and keeps them as
 * Key=Value lines in Gemini.cfg, next to the executable. The parameterless constructor resets the
 * settings to defaults and then reads the file. If the file is absent, it writes the defaults out
 * and sets firstTime. SaveOptions writes each setting under a fixed key, and LoadOptions(string)
 * reads those same keys back, so any key missing from the file keeps its default. Numbers are
 * written and parsed with en-US formatting, so the file reads the same under any machine culture.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.IO.Ports;

namespace RENLALIO.Devices.Telescopes.Gemini
{
    public class GeminiOptions
    {
        //Basic
        public bool firstTime;
        /// <summary>
        /// Never written to or read from the file; Default sets it to false.
        /// </summary>
        public bool isConnected;

        //Connection
        public string port;
        public int baudRate;
        public Parity parity;
        public int dataBits;
        public StopBits stopBits;
        public string IP;
        public string user;
        public string pwd;

        //Scope
        public string mountType;
        public int startUpMode;
        public int HCMode;
        public double guidingSpeed;
        public bool PEC;

        //Site
        public double latitude;
        public double longitude;
        public bool setSiteOnStartUp;
        public bool setTimeOnStartUp;

        //Goto
        public bool aditionalAlign;
        public bool J2000;
        public bool refraction;

        /// <summary>
        /// Full path of Gemini.cfg in the executable's directory, set by both constructors and used
        /// by the parameterless SaveOptions and LoadOptions.
        /// </summary>
        private string configfile;

        public GeminiOptions()
        {
            configfile = Path.GetDirectoryName(Application.ExecutablePath) + "\\Gemini.cfg";
            // firstTime is true only when the config file did not exist, in which case LoadOptions
            // has just written one holding the defaults.
            firstTime = !LoadOptions();
        }

        /// <summary>
        /// Copies the settings from opt without reading the file; firstTime and isConnected are not
        /// copied and stay false.
        /// </summary>
        public GeminiOptions(GeminiOptions opt)
        {
            configfile = Path.GetDirectoryName(Application.ExecutablePath) + "\\Gemini.cfg";
            FromProgramOptions(opt);
        }

        /// <summary>
        /// Copies every persisted setting; firstTime, isConnected and configfile are left
        /// unchanged.
        /// </summary>
        public void FromProgramOptions(GeminiOptions opt)
        {
            port                = opt.port;
            baudRate            = opt.baudRate;
            parity              = opt.parity;
            dataBits            = opt.dataBits;
            stopBits            = opt.stopBits;
            IP                  = opt.IP;
            user                = opt.user;
            pwd                 = opt.pwd;

            mountType           = opt.mountType;
            startUpMode         = opt.startUpMode;
            HCMode              = opt.HCMode;
            guidingSpeed        = opt.guidingSpeed;
            PEC                 = opt.PEC;

            latitude            = opt.latitude;
            longitude           = opt.longitude;
            setSiteOnStartUp    = opt.setSiteOnStartUp;
            setTimeOnStartUp    = opt.setTimeOnStartUp;

            aditionalAlign      = opt.aditionalAlign;
            J2000               = opt.J2000;
            refraction          = opt.refraction;
        }

        public void SaveOptions()
        {
            SaveOptions(configfile);
        }

        /// <summary>
        /// Overwrites the file at path. The leading "[Settings]" line matches no key in
        /// LoadOptions, so reading ignores it.
        /// </summary>
        public void SaveOptions(string path)
        {
            NumberFormatInfo numberFormatInfo = new CultureInfo("en-US", false).NumberFormat;

            using (StreamWriter sw = new StreamWriter(path))
            {
                sw.WriteLine("[Settings]");
                sw.WriteLine("Port=" + port);
                sw.WriteLine("BaudRate=" + baudRate.ToString());
                // Enums are stored as their integer values, e.g. Parity.None gives "Parity=0" and
                // StopBits.One gives "StopBits=1"; LoadOptions casts the integers back.
                sw.WriteLine("Parity=" + ((int)parity).ToString());
                sw.WriteLine("DataBits=" + dataBits.ToString());
                sw.WriteLine("StopBits=" + ((int)stopBits).ToString());
                sw.WriteLine("IP=" + IP);
                sw.WriteLine("User=" + user);
                sw.WriteLine("Pwd=" + pwd);

                sw.WriteLine("MountType=" + mountType);
                sw.WriteLine("StartUpMode=" + startUpMode.ToString());
                sw.WriteLine("HCMode=" + HCMode.ToString());
                // F1 keeps one decimal, so 0.5 is written as "0.5" and 0.46 is rounded to "0.5".
                sw.WriteLine("GuidingSpeed=" + guidingSpeed.ToString("F1", numberFormatInfo));
                // bool.ToString writes "True" or "False", which Boolean.Parse accepts on reading.
                sw.WriteLine("PEC=" + PEC.ToString());

                // F6 keeps six decimals, so the default latitude is saved as 28.316944 and reads
                // back slightly different from the value Default assigns.
                sw.WriteLine("Latitude=" + latitude.ToString("F6", numberFormatInfo));
                sw.WriteLine("Longitude=" + longitude.ToString("F6", numberFormatInfo));
                sw.WriteLine("SetSiteOnStartUp=" + setSiteOnStartUp.ToString());
                sw.WriteLine("SetTimeOnStartUp=" + setTimeOnStartUp.ToString());

                sw.WriteLine("AditionalAlign=" + aditionalAlign.ToString());
                sw.WriteLine("J2000=" + J2000.ToString());
                sw.WriteLine("Refraction=" + refraction.ToString());
            }
        }

        /// <summary>
        /// Default runs first so that any key missing from the file keeps its default value. When
        /// the file is absent, the defaults are saved to configfile, so the next load finds a file.
        /// </summary>
        public bool LoadOptions()
        {
            Default();
            bool success = LoadOptions(configfile);
            if(!success)
            {
                SaveOptions();
            }
            return success;
        }

        /// <summary>
        /// Returns true whenever the file exists, even if some lines fail to parse; returns false
        /// only when the file is absent, and then no field changes.
        /// </summary>
        public bool LoadOptions(string path)
        {
            bool success = false;
            string sLine;

            NumberFormatInfo numberFormatInfo = new CultureInfo("en-US", false).NumberFormat;

            if (File.Exists(path))
            {
                StreamReader sr = new StreamReader(path);

                try
                {
                    int i = 0;
                    while ((sLine = sr.ReadLine()) != null)
                    {
                        i++;
                        try
                        {
                            // The key is the text before the first '=' and the value is the text
                            // after it.
                            string[] sLine2 = sLine.Split('=');
                            // Keys matching no case, such as the "[Settings]" header, leave every
                            // field unchanged.
                            switch (sLine2[0])
                            {
                                case "Port": port = sLine2[1]; break;
                                case "BaudRate": baudRate = Int32.Parse(sLine2[1]); break;
                                case "Parity": parity = (Parity)Int32.Parse(sLine2[1]); break;
                                case "DataBits": dataBits = Int32.Parse(sLine2[1]); break;
                                case "StopBits": stopBits = (StopBits)Int32.Parse(sLine2[1]); break;
                                case "IP": IP = sLine2[1]; break;
                                case "User": user = sLine2[1]; break;
                                case "Pwd": pwd = sLine2[1]; break;

                                case "MountType": mountType = sLine2[1]; break;
                                case "StartUpMode": startUpMode = Int32.Parse(sLine2[1]); break;
                                case "HCMode": HCMode = Int32.Parse(sLine2[1]); break;
                                case "GuidingSpeed": guidingSpeed = Double.Parse(sLine2[1], numberFormatInfo); break;
                                case "PEC": PEC = Boolean.Parse(sLine2[1]); break;

                                case "Latitude": latitude = Double.Parse(sLine2[1], numberFormatInfo); break;
                                case "Longitude": longitude = Double.Parse(sLine2[1], numberFormatInfo); break;
                                case "SetSiteOnStartUp": setSiteOnStartUp = Boolean.Parse(sLine2[1]); break;
                                case "SetTimeOnStartUp": setTimeOnStartUp = Boolean.Parse(sLine2[1]); break;

                                case "AditionalAlign": aditionalAlign = Boolean.Parse(sLine2[1]); break;
                                case "J2000": J2000 = Boolean.Parse(sLine2[1]); break;
                                case "Refraction": refraction = Boolean.Parse(sLine2[1]); break;

                            }
                        }
                        catch (Exception ex)
                        {
                            // A line whose parse throws, for example a matching key without '='
                            // (index out of range) or a non-numeric value, is skipped. That field
                            // keeps its prior value and reading continues with the next line.
                            string mess = ex.Message;
                        }
                    }
                }
                finally
                {
                    // Runs even if ReadLine throws, so the file is released before the exception
                    // leaves the method.
                    if (sr != null) sr.Dispose();
                }
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Supplies the values used when the file is missing or lacks a key; firstTime is not
        /// touched here.
        /// </summary>
        private void Default()
        {
            isConnected         = false;

            port                = "ethernet";
            baudRate            = 9600;
            parity              = Parity.None;
            dataBits            = 8;
            stopBits            = StopBits.One;
            IP                  = "gemini";
            user                = "admin";
            pwd                 = "";

            mountType           = "G-11";
            startUpMode         = 0;
            HCMode              = 1;
            guidingSpeed        = 0.5;
            PEC                 = false;

            latitude            = 28.316944444444445;
            longitude           = 16.420278549194336;
            setSiteOnStartUp    = true;
            setTimeOnStartUp    = true;

            aditionalAlign      = false;
            J2000               = false;
            refraction          = true;
        }
    }
}
