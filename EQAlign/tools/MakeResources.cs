// Writes the .resx files the designers read and the blank images the controls embed: the art of
// the program is not in the repository, so every image is a blank placeholder of the right kind
// (the images of the image lists opaque grey).
// Run from EQAlign:  mcs -r:System.Windows.Forms -r:System.Drawing tools/MakeResources.cs -out:/tmp/mr.exe && mono /tmp/mr.exe
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Runtime.Serialization;
using System.Windows.Forms;

[Serializable]
class BlankImageList : ISerializable
{
    readonly int count;
    public BlankImageList(int count) { this.count = count; }

    // Mono can't write an ImageListStreamer, so its serialized form is made by hand: the Windows
    // ImageList stream ("MSFt" and run-length pairs of the header, a 24-bit bitmap of the images
    // four to a row and its 1-bit mask).
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.SetType(typeof(ImageListStreamer));
        info.AddValue("Data", Stream(count));
    }

    static byte[] Stream(int count)
    {
        const int cx = 16, cy = 16;
        int max = Math.Max(4, (count + 3) / 4 * 4), w = 4 * cx, h = max / 4 * cy;
        MemoryStream raw = new MemoryStream();
        BinaryWriter b = new BinaryWriter(raw);
        b.Write((ushort)0x4C49); b.Write((ushort)0x101); b.Write((ushort)count); b.Write((ushort)max);
        b.Write((ushort)4); b.Write((ushort)cx); b.Write((ushort)cy); b.Write(-1); b.Write((ushort)0x19);
        for (int i = 0; i < 4; i++) b.Write((short)-1);
        Bmp(b, w, h, 24, 0x69);     // opaque dim grey, so a button of an image alone shows where it is
        Bmp(b, w, h, 1, 0x00);
        byte[] data = raw.ToArray();
        MemoryStream packed = new MemoryStream();
        packed.Write(new byte[] { (byte)'M', (byte)'S', (byte)'F', (byte)'t' }, 0, 4);
        for (int i = 0; i < data.Length;)
        {
            int run = 1;
            while (i + run < data.Length && run < 255 && data[i + run] == data[i]) run++;
            packed.WriteByte((byte)run);
            packed.WriteByte(data[i]);
            i += run;
        }
        return packed.ToArray();
    }

    static void Bmp(BinaryWriter b, int w, int h, short bits, byte fill)
    {
        int stride = (w * bits + 31) / 32 * 4, palette = bits == 1 ? 8 : 0, header = 14 + 40 + palette;
        b.Write((byte)'B'); b.Write((byte)'M'); b.Write(header); b.Write(0); b.Write(header);
        b.Write(40); b.Write(w); b.Write(h); b.Write((short)1); b.Write(bits); b.Write(0);
        b.Write(stride * h); b.Write(0); b.Write(0); b.Write(0); b.Write(0);
        if (bits == 1) { b.Write(0); b.Write(0x00FFFFFF); }
        for (int i = 0; i < stride * h; i++) b.Write(fill);
    }
}

static class MakeResources
{
    static Bitmap Blank(int w, int h)
    {
        Bitmap bmp = new Bitmap(w, h);
        using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.Transparent);
        return bmp;
    }

    static Icon BlankIcon()
    {
        MemoryStream ico = new MemoryStream();
        BinaryWriter b = new BinaryWriter(ico);
        b.Write((short)0); b.Write((short)1); b.Write((short)1);
        b.Write((byte)16); b.Write((byte)16); b.Write((byte)0); b.Write((byte)0);
        b.Write((short)1); b.Write((short)32); b.Write(40 + 1024 + 64); b.Write(22);
        b.Write(40); b.Write(16); b.Write(32); b.Write((short)1); b.Write((short)32);
        for (int i = 0; i < 6; i++) b.Write(0);
        b.Write(new byte[1024]);
        for (int i = 0; i < 64; i++) b.Write((byte)0xFF);
        ico.Position = 0;
        return new Icon(ico);
    }

    // Each entry: the .resx, then its keys; "name=n" is an ImageList of n images, "name.Image" a
    // picture and "$this.Icon" the window icon.
    static readonly string[][] Files =
    {
        new[] { "src/EQAlign/MainForm.resx", "imglstDay1=2", "imglstDay2=20", "pictureBox1.Image", "slideInfo.Image", "$this.Icon" },
        new[] { "src/EQAlign/frmOptions.resx", "imageList1=7", "imageList2=2", "$this.Icon" },
        new[] { "src/EQAlign/frmProcess.resx", "imageList1=2", "$this.Icon" },
        new[] { "src/EQAlign/frmCamConfig.resx", "imageList1=5" },
        new[] { "src/EQAlign/frmSave.resx", "imageList1=2" },
        new[] { "src/EQAlign/frmAlign.resx", "imageList1=4" },
        new[] { "src/EQAlign/frmSkyChart.resx", "imageList1=7" },
        new[] { "src/EQAlign/Controls/UCProcessBlock.resx", "imglstDay1=2", "imglstDay2=2" },
        new[] { "src/EQAlign/Controls/ScopeControls/UCScopeTarget.resx", "imageList1=4" },
        new[] { "src/EQAlign/Controls/UCImageContainer.resx", "imageList1=2" },
        new[] { "src/RENLALIO/Controls/UCDriftPanel.resx", "picSouth.Image", "picWest.Image", "picNorth.Image", "picEast.Image" },
    };

    static void Main()
    {
        foreach (string[] file in Files)
            using (ResXResourceWriter w = new ResXResourceWriter(file[0]))
                for (int i = 1; i < file.Length; i++)
                {
                    string[] key = file[i].Split('=');
                    if (key.Length == 2) w.AddResource(key[0] + ".ImageStream", new BlankImageList(int.Parse(key[1])));
                    else if (key[0] == "$this.Icon") w.AddResource(key[0], BlankIcon());
                    else w.AddResource(key[0], Blank(16, 16));
                }

        Directory.CreateDirectory("Resources");
        Blank(128, 128).Save("Resources/full_moon.png", ImageFormat.Png);
        foreach (string sem in new[] { "SemRedOn", "SemYellowOn", "SemGreenOn", "SemOff" })
            Blank(16, 16).Save("Resources/" + sem + ".gif", ImageFormat.Gif);
        Blank(16, 16).Save("Resources/bullet_star.png", ImageFormat.Png);
        Blank(16, 16).Save("Resources/bullet_gray.png", ImageFormat.Png);
        Blank(110, 16).Save("Resources/digits.bmp", ImageFormat.Bmp);
    }
}
