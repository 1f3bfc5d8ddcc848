// Working replacement of the KlerksSoft text-file encoding detector (not in the repo): the
// encoding a file's byte-order mark names, else UTF-8.
using System.IO;
using System.Text;

namespace KlerksSoft
{
    public static class TextFileEncodingDetector
    {
        public static Encoding DetectTextFileEncoding(string path)
        {
            byte[] bom = new byte[4];
            int n;
            using (FileStream fs = File.OpenRead(path))
                n = fs.Read(bom, 0, 4);
            if (n >= 4 && bom[0] == 0xFF && bom[1] == 0xFE && bom[2] == 0 && bom[3] == 0) return Encoding.UTF32;
            if (n >= 3 && bom[0] == 0xEF && bom[1] == 0xBB && bom[2] == 0xBF) return Encoding.UTF8;
            if (n >= 2 && bom[0] == 0xFF && bom[1] == 0xFE) return Encoding.Unicode;
            if (n >= 2 && bom[0] == 0xFE && bom[1] == 0xFF) return Encoding.BigEndianUnicode;
            return Encoding.UTF8;
        }
    }
}
