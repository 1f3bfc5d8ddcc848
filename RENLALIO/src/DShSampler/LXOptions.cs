using System;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace DShSampler
{
    /// <summary>
    /// The settings of the long-exposure (SC) mod of a webcam: the port that drives it, the data
    /// bits of its lines on a parallel port, the control-line commands on a serial port and the
    /// timings. Each camera keeps them as Key=Value lines in its own file under Documents\EQAlign.
    /// </summary>
    public class LXOptions
    {
        private string configfile;

        /// <summary>The camera has the long-exposure mod.</summary>
        public bool SCModCam { get; set; }
        /// <summary>LP1, LP2 or a serial port (COM1...).</summary>
        public string LXLpSPort { get; set; }
        /// <summary>The amplifier is switched off during the exposure.</summary>
        public bool LXAmpMode { get; set; }
        // Data bits (0 to 7, pins 2 to 9) of the mod's lines on the parallel port.
        public int LXLpShutterOn { get; set; }
        public int LXLpEvenLinesTransferOn { get; set; }
        public int LXLpOddLinesTransferOn { get; set; }
        public int LXLpPreampOn { get; set; }
        // Control lines on a serial port: 2 is DTR, 1 is RTS.
        public int LXSerialLxModeOn { get; set; }
        public int LXSerialLxModeOff { get; set; }
        public int LXSerialShutterOn { get; set; }
        public int LXSerialShutterOff { get; set; }
        /// <summary>Milliseconds between the end of the exposure and the frame read.</summary>
        public int LXPostLXTime { get; set; }
        /// <summary>Milliseconds the amplifier needs to switch.</summary>
        public int LXTurnAMPONlead { get; set; }

        public LXOptions()
        {
            Default();
        }

        /// <summary>Uses the settings file of a camera, reading it when there is one.</summary>
        public void SetFileName(string cameraName)
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\EQAlign";
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            foreach (char c in Path.GetInvalidFileNameChars()) cameraName = cameraName.Replace(c, '_');
            configfile = folder + "\\" + cameraName + ".lx.cfg";
            Default();
            LoadOptions();
        }

        public void SaveOptions()
        {
            if (configfile == null) return;
            using (StreamWriter sw = new StreamWriter(configfile))
                foreach (PropertyInfo p in GetType().GetProperties())
                    sw.WriteLine(p.Name + "=" + Convert.ToString(p.GetValue(this, null), CultureInfo.InvariantCulture));
        }

        /// <summary>Lines that don't parse keep the value the setting had.</summary>
        public bool LoadOptions()
        {
            if (configfile == null || !File.Exists(configfile)) return false;
            foreach (string line in File.ReadAllLines(configfile))
            {
                string[] pair = line.Split(new[] { '=' }, 2);
                PropertyInfo p = pair.Length == 2 ? GetType().GetProperty(pair[0]) : null;
                try
                {
                    if (p != null) p.SetValue(this, Convert.ChangeType(pair[1], p.PropertyType, CultureInfo.InvariantCulture), null);
                }
                catch (FormatException) { }
            }
            return true;
        }

        private void Default()
        {
            SCModCam = false;
            LXLpSPort = "LP1";
            LXAmpMode = false;
            LXLpShutterOn = 0;
            LXLpEvenLinesTransferOn = 1;
            LXLpOddLinesTransferOn = 2;
            LXLpPreampOn = 3;
            LXSerialLxModeOn = 0;
            LXSerialLxModeOff = 0;
            LXSerialShutterOn = 1;
            LXSerialShutterOff = 0;
            LXPostLXTime = 100;
            LXTurnAMPONlead = 50;
        }
    }
}
