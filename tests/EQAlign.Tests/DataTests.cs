/*
 * Checks the data layer against a throwaway copy of the shipped SQLite database: catalogue
 * lookups, adding, reading and deleting a site, the JSON settings round trip in a fresh settings
 * folder, and the language switch of the message table. Database() is shared with other test
 * classes, so edits made by any of them land on a per-call copy and not on the file beside the
 * test assembly.
 */
using System;
using System.Collections;
using System.IO;
using EQAlign;
using RENLALIO.Database;
using RENLALIO.Projection;
using Xunit;

namespace EQAlign.Tests
{
    public class DataTests
    {
        /// <summary>
        /// Resolves a file beside the test assembly, which is where the shipped database is looked
        /// up.
        /// </summary>
        static string Shipped(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

        /// <summary>A copy of the shipped database, opened as the program opens it.</summary>
        public static eqDatabase Database()
        {
            // A new GUID name on each call means File.Copy never meets an existing file and tests
            // never share one database.
            string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".s3db");
            File.Copy(Shipped("eq.s3db"), copy);
            // Seeded with a failure value, so the assertion passes only if the constructor writes
            // Success back through the ref.
            eStatusDB status = eStatusDB.ConectionError;
            // FailIfMissing makes SQLite report an error on a missing file instead of creating an
            // empty database that every lookup would then miss.
            var db = new eqDatabase("Data Source=" + copy + ";Version=3;FailIfMissing=True;", ref status);
            Assert.Equal(eStatusDB.Success, status);
            return db;
        }

        [Fact]
        public void DatabaseListsSearchesAndEditsSites()
        {
            var db = Database();
            IList sites = new ArrayList(), scopes = new ArrayList();
            db.getSiteList(ref sites);
            db.getScopeList(ref scopes);
            // Cast() is the ListExtensions helper below; it turns the untyped IList into a
            // sequence that Assert.Contains can search.
            Assert.Contains("Observatorio del Teide", sites.Cast());
            Assert.Contains("SkyWatcher ED80", scopes.Cast());
            Assert.Contains("EZG-60", scopes.Cast());

            PStar vega = null;
            Assert.Equal(eStatusDB.Success, db.getObject("Vega", ref vega));
            Assert.Equal(18.6156, vega.RA, 3);
            Assert.Equal(38.7837, vega.DC, 3);

            Assert.Equal(eStatusDB.Success, db.addSite("Home", 40.4, 3.7, 650, 12, 1013, "test"));
            double lat = 0, lon = 0; int alt = 0, temp = 0, press = 0; string desc = "";
            Assert.Equal(eStatusDB.Success, db.getSite("Home", ref lat, ref lon, ref alt, ref temp, ref press, ref desc));
            Assert.Equal(650, alt);
            // The same lookup must fail after the delete, which shows the row was removed and not
            // just hidden.
            Assert.Equal(eStatusDB.Success, db.deleteSite("Home"));
            Assert.NotEqual(eStatusDB.Success, db.getSite("Home", ref lat, ref lon, ref alt, ref temp, ref press, ref desc));
        }

        [Fact]
        public void SettingsAreWrittenAndReadBack()
        {
            // fresh: true starts with no settings, so the first Settings takes its first-time path
            // and writes Settings.json itself.
            string folder = TestHome.EQAlignFolder(fresh: true);
            var db = Database();
            var first = new Settings(ref db);
            Assert.True(first.FirstTime);
            Assert.True(File.Exists(Path.Combine(folder, "Settings.json")));
            first.TcpPort = 7200;
            first.MainCameraAngle = 30;
            first.GuideBacklashDCValue = 250;
            first.SaveOptions();
            // A second instance reads the file written by SaveOptions, so FirstTime is false and
            // the three changed values come back.
            var second = new Settings(ref db);
            Assert.False(second.FirstTime);
            Assert.Equal(7200, second.TcpPort);
            Assert.Equal(30, second.MainCameraAngle);
            Assert.Equal(250, second.GuideBacklashDCValue);
        }

        [Fact]
        public void LanguageFilesSwitch()
        {
            var messages = new MessageServer();
            messages.SetLanguage("English");
            Assert.Equal("Sky chart", messages.getString("_mw_Projection"));
            messages.SetLanguage("Español");
            Assert.Equal("Carta celeste", messages.getString("_mw_Projection"));
            // An unknown key yields an empty string rather than an exception.
            Assert.Equal("", messages.getString("no such key"));
        }
    }

    static class ListExtensions
    {
        /// <summary>
        /// Yields the list's items one by one, lazily, as IEnumerable&lt;object&gt; for xUnit's
        /// generic collection asserts.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<object> Cast(this IList list)
        {
            foreach (var o in list) yield return o;
        }
    }
}
