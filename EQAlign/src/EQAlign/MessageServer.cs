/*
 * Holds the interface text for the chosen language and looks strings up by key. SetLanguage lists
 * the language files next to the executable by the Language name each one declares. It then
 * replaces the messages dictionary with the one loaded from the chosen file, keeping the old texts
 * if the file is missing or has no messages. getString records every key requested and looks it up
 * in lower case, falling back to a small built-in table and then to an empty string. The class
 * also gives the JSON shape of a language file, with Language and messages as its fields.
 */
using KlerksSoft;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace EQAlign
{
    public class MessageServer
    {
        [JsonProperty("Language")]
        public string Language {get;set;}

        /// <summary>
        /// Language names and Language names and Language files corresponded:
        ///  ("English"; Language.English.txt)
        ///  ("Español"; Language.Español.txt)
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, string> Languagefiles { get; set; }

        /// <summary>
        /// getString looks keys up in lower case, so an entry is found only if its key is lower
        /// case in the language file.
        /// </summary>
        [JsonProperty("messages")]
        public Dictionary<string, string> messages;

        #region omessages
        /// <summary>
        /// Fail-save messages container for tooltips if messages works unproperly
        /// </summary>
        Dictionary<string, string> omessages;
        #endregion

        private string path;

        List<string> usedkeys = new List<string>();

        public MessageServer()
        {
            messages = new Dictionary<string, string>();
            // This table ignores case, so the lowered lookup "camprocgamma" still finds
            // "CamProcGamma".
            omessages = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            omessages.Add("CamProcHstMin", "Hist.Min.");
            omessages.Add("CamProcHstMax", "Hist.Max.");
            omessages.Add("CamProcGamma", "Gamma");
            omessages.Add("CamProcContrast", "Contrast");
            omessages.Add("CamProcLog", "Log");
            omessages.Add("CamProcBlur", "Blur");
            omessages.Add("CamProcAutoHist", "Auto-histogram");
            omessages.Add("CamProcPoisson", "Remove hot pixels");
            omessages.Add("_camCtrl_Reset", "Reset");
            omessages.Add("_modelNumAligns", "Nº de estrellas de alineamiento");

			// The trailing backslash lets file names be appended directly when building paths.
			path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
		}

        public void SetLanguage(string value)
        {
			if (value == Language) return;

			// The language list is built once, on the first call that asks for a new language.
			if (Languagefiles == null)
				Languagefiles = GetLanguages();

			// An unknown language name leaves the current texts and Language unchanged.
			if (Languagefiles.ContainsKey(value) == false) return;

			JsonSerializerSettings settings;
			settings = new JsonSerializerSettings()
			{
				NullValueHandling = NullValueHandling.Ignore,
				MissingMemberHandling = MissingMemberHandling.Ignore
			};

			var lfile = path + Languagefiles[value];
			if (File.Exists(lfile))
			{
				var t = TextFileEncodingDetector.DetectTextFileEncoding(lfile);
				// Falls back to UTF-8 when the encoding detector returns null.
				if (t == null)
					t = Encoding.UTF8;

				string s;
				using (StreamReader sr = new StreamReader(lfile, t))
				{
					s = sr.ReadToEnd();
				}

				var m = (MessageServer)JsonConvert.DeserializeObject(s, typeof(MessageServer), settings);
				// Language changes only after a load with at least one message, so an empty file
				// leaves the old texts in place.
				if (m.messages.Count > 0)
				{
					messages.Clear();
					messages = m.messages;
					Language = value;
				}
			}
		}

        public string getString(string key)
        {
            // Every call appends, duplicates included, so the list grows with each lookup.
            usedkeys.Add(key);

            // For example getString("CamProcGamma") looks up "camprocgamma"; with no such entry it
            // returns "Gamma" from the fallback table.
            if (messages.ContainsKey(key.ToLower()))
                return messages[key.ToLower()];
            else  //some of the values of its message are wrong
                return SomethingIsWrong(key);
        }

        private string SomethingIsWrong(string key)
        {

            if (omessages.ContainsKey(key.ToLower()))
                return omessages[key.ToLower()];
            else
                return "";
        }

        public string UsedKeys()
        {
            string ret = "{";
            foreach (var m in usedkeys)
                ret = ret + m + ", ";
            // Strips the trailing ", " separator left by the loop.
            ret = ret.TrimEnd(new char[] { ',' ,' '});
            return ret;
        }

        /// <summary>
        /// Each Language file has the following form:
        /// Language.English.txt
        /// Language.Español.txt
        /// </summary>
        /// <returns>Each file tells what Language is using</returns>
        private Dictionary<string,string> GetLanguages()
        {
           var ret = new Dictionary<string, string>();
            // Matches every file in the executable's directory whose name begins with "Language.".
            var files = Directory.GetFiles(path, @"Language.*");

			JsonSerializerSettings settings;
			settings = new JsonSerializerSettings()
			{
				NullValueHandling = NullValueHandling.Ignore,
				MissingMemberHandling = MissingMemberHandling.Ignore
			};

			foreach (var f in files)
            {
                if (File.Exists(f))
                {
					var lang = GetLanguageName(f);
					// Files that fail to parse give "" and are left out; a repeated Language name
					// makes Add throw.
					if (lang != "")
						ret.Add(lang, Path.GetFileName(f));
				}
            }

            return ret;
        }

        public static string GetLanguageName(string path)
        {
			string s;
			string name = "";

			JsonSerializerSettings settings;
			settings = new JsonSerializerSettings()
			{
				NullValueHandling = NullValueHandling.Ignore,
				MissingMemberHandling = MissingMemberHandling.Ignore
			};

			if (File.Exists(path))
			{
				var t = TextFileEncodingDetector.DetectTextFileEncoding(path);
				if (t == null)
					t = Encoding.UTF8;

				using (StreamReader sr = new StreamReader(path, t))
				{
					s = sr.ReadToEnd();
				}
				try
				{
					// Any read or parse failure is caught here, and the method then returns "".
					var l = (CheckLang)JsonConvert.DeserializeObject(s, typeof(CheckLang), settings);
					name = l.Language;
				}
				catch (Exception e)
				{
					string m = e.Message;
				}
			}

			return name;
		}
    }
    /// <summary>
    /// Lets only the Language field be read from a file, without loading its messages.
    /// </summary>
    class CheckLang
    {
        [JsonProperty("Language")]
        public string Language { get; set; }
    }
}
