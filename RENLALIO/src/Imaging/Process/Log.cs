/*
 * Applies a logarithmic curve in place to the pixels inside the target region, after the image has
 * been given through the constructor or SetImage; with no image, Apply does nothing. Each call
 * builds a lookup table from the "log" property, then walks the clipped region row by row and
 * plane by plane. Each selected value is clamped to [0,1], mapped through the table and blended
 * with the original. The blend weight is the "amount" property, multiplied by the mask value at
 * the same index when the mask is applied.
 */
using System;
using System.Linq;
using System.Drawing;

namespace RENLALIO.Imaging.Process
{
    /// <summary>
    /// Logarithmic stretch, clamped to the target region, with optional per-pixel mask weighting
    /// and per-plane selection.
    /// </summary>
    public class Log : IProcess, IGProcess
    {
        private PropertiesCollection properties;
        private Channel targetplane;
        private Rectangle targetRegion;
        private FloatImage image;
        private FloatImage mask;

        private float amount;
        private bool applyMask;

        public PropertiesCollection Properties
        {
            get { return properties; }
            set { properties = value; }
        }
        public string Name
        {
            get { return "Logaritmic"; }
        }
        public Channel TargetPlane
        {
            set { targetplane = value; }
            get { return targetplane; }
        }
        public Rectangle TargetRegion
        {
            get { return targetRegion; }
            set { targetRegion = value; }
        }
        public float Amount
        {
            get { return amount; }
            set { amount = (float)Math.Max(0f, Math.Min(1f, value)); }
        }
        public bool ApplyMask
        {
            set { applyMask = value; }
        }
        public FloatImage Mask
        {
            set { mask = value; }
        }

        public Log()
        {
            properties = new PropertiesCollection();
            properties.Add("log", (float)0, (float)100, (float)0);
            properties.Add("amount", (float)0, (float)1, (float)1);

            targetplane = Channel.all;
            amount = 1;
            applyMask = false;
        }

        public Log(FloatImage image)
        {
            properties = new PropertiesCollection();
            properties.Add("log", (float)0, (float)100, (float)0);
            properties.Add("amount", (float)0, (float)1, (float)1);

            this.image = image;


            targetplane = Channel.all;
            targetRegion = new Rectangle(0, 0, image.Width, image.Height);
            amount = 1;
            applyMask = false;
        }

        public void SetImage(FloatImage image)
        {
            this.image = image;
            targetRegion = new Rectangle(0, 0, image.Width, image.Height);
        }

        public void Apply()
        {
            if (image == null) return;

            // Both values are read from the property collection on every call, so changes take
            // effect on the next Apply.
            float log = (float)properties["log"];
            float fB = (float)properties["amount"];

            // This is a 32769-entry table covering inputs 0..1 in steps of 1/32768. Entry 32768
            // exists so an input of exactly 1 stays in range.
            float[] LookUpTable = new float[32768 + 1];
            // With log 0 an entry is ln(1 + t), so t = 1 gives about 0.693. Otherwise it is
            // log·ln(1 + t)/ln(log + 1), so log 1 maps 0 to 0 and 1 to 1, and t = 0.5 gives ln
            // 1.5/ln 2 ≈ 0.585.
            for (int i = 0; i < 32768 + 1; i++)
                LookUpTable[i] = log == 0 ? (float)Math.Log((float)i / 32768.0 + 1) : log * (float)(Math.Log((float)i / 32768.0 + 1) / Math.Log(log + 1.0));

            // The region is intersected with the image bounds. For example, X = −10 and Width 50
            // on a 30-wide image gives minX 0 and maxX 30.
            int minX = Math.Max(0, TargetRegion.X);
            int minY = Math.Max(0, TargetRegion.Y);
            int maxX = Math.Min(image.Width, TargetRegion.X + TargetRegion.Width);
            int maxY = Math.Min(image.Height, TargetRegion.Y + TargetRegion.Height);

            // The mask applies only when its element count equals the image's, because it is
            // indexed with the image's own index.
            bool maskApplied = applyMask && mask != null && mask.Count == image.Count;


            // execute holistic
            for (int y = minY; y < maxY; y++)
            {
                // This is the offset of the region's first pixel in row y. It then advances by one
                // per plane value, so successive pixels of the row are reached without recomputing
                // it.
                int index = y * image.Stride + minX * image.ColorPlanes;
                for (int x = minX; x < maxX; x++)
                {
                    for (int b = 0; b < image.ColorPlanes; b++, index++)
                    {
                        // A single-plane image is always processed, whatever plane is selected.
                        if ((targetplane == Channel.all) || (image.ColorPlanes == 1) || (targetplane == (Channel)b))
                        {
                            // Input is clamped to [0,1] before indexing, so out-of-range pixel
                            // values cannot overrun the table.
                            int lookUpIndex = (int)(Math.Max(0, Math.Min(1, image.Data[index])) * 32768);
                            float val = LookUpTable[lookUpIndex];


                            // This local amount hides the field of the same name. Being per pixel,
                            // it lets a mask value of 0 keep the original and a value of 1 take
                            // the full curve.
                            float amount = fB;
                            if (maskApplied)
                                amount = amount * mask.Data[index];
                            amount = (float)Math.Min(1, Math.Max(0, amount));
                            float remaining = 1 - amount;
                            // When the plane is not selected, index still advances through the
                            // loop, so the next plane lines up.
                            image.Data[index] = amount * val + remaining * image.Data[index];
                        }
                    }
                }
            }
        }



    }
}
