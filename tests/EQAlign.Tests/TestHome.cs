using System;
using System.IO;
using Xunit;

// The tests share one HOME (Personal folder), set by .ci/run; they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EQAlign.Tests
{
    public static class TestHome
    {
        /// <summary>The Personal\EQAlign folder of the tests' HOME, emptied when fresh.</summary>
        public static string EQAlignFolder(bool fresh = false)
        {
            string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string folder = Path.Combine(personal, "EQAlign");
            if (fresh && personal.StartsWith(Path.GetTempPath().TrimEnd('/')) && Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
