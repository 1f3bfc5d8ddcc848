/*
 * Blends each selected sample inside TargetRegion toward a per-sample value val. The weight is
 * amount, times the mask at the same index when a matching mask is set. val is 0 here, so amount 1
 * sets the selected samples to 0 and amount 0.25 scales them by 0.75. Apply works in place on
 * image, with the region clipped to the image bounds.
 */
using System;
using System.Linq;
using System.Drawing;

namespace RENLALIO.Imaging.Process
{
    public class ProcessTemplate : IProcess, IGProcess
    {
        private PropertiesCollection properties;
        private Channel targetplane;
        private Rectangle targetRegion;
        private FloatImage image;
        private FloatImage mask;

        private bool applyMask;

        public PropertiesCollection Properties
        {
            get { return properties; }
            set { properties = value; }
        }
        public string Name
        {
            get { return "ProcessTemplate"; }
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
        public bool ApplyMask
        {
            set { applyMask = value; }
        }
        public FloatImage Mask
        {
            set { mask = value; }
        }

        /// <summary>
        /// Only amount is registered; image stays null, and Apply does nothing until SetImage is
        /// called.
        /// </summary>
        public ProcessTemplate()
        {
            properties = new PropertiesCollection();
            properties.Add("amount", (float)0, (float)1, (float)1);

            targetplane = Channel.all;
            applyMask = false;
        }

        public ProcessTemplate(FloatImage image)
        {
            properties = new PropertiesCollection();
            properties.Add("amount", (float)0, (float)1, (float)1);

            this.image = image;

            targetplane = Channel.all;
            targetRegion = new Rectangle(0, 0, image.Width, image.Height);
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

            float fB = (float)properties["amount"];

            // Clipping to the image stops a region that sticks out past any edge from indexing
            // outside Data; if the region and image don't overlap, no rows run.
            int minX = Math.Max(0, TargetRegion.X);
            int minY = Math.Max(0, TargetRegion.Y);
            int maxX = Math.Min(image.Width, TargetRegion.X + TargetRegion.Width);
            int maxY = Math.Min(image.Height, TargetRegion.Y + TargetRegion.Height);

            // The mask is indexed like the image, so it is used only when its Count equals the
            // image's; otherwise amount alone applies.
            bool maskApplied = applyMask && mask != null && mask.Count == image.Count;
                        

            // execute holistic
            for (int y = minY; y < maxY; y++)
            {
                // index starts at the first region pixel of the row and advances once per plane,
                // selected or not, so it always points at the current sample.
                int index = y * image.Stride + minX * image.ColorPlanes;
                for (int x = minX; x < maxX; x++)
                {
                    for (int b = 0; b < image.ColorPlanes; b++, index++)
                    {
                        // A single-plane image is processed whatever targetplane says.
                        if ((targetplane == Channel.all) || (image.ColorPlanes == 1) || (targetplane == (Channel)b))
                        {
                            float val = 0f;


                            float amount = fB;
                            if (maskApplied)
                                amount = amount * mask.Data[index];


                            // Clamping keeps the result between val and the original. For example,
                            // amount 0.6 with mask 0.5 gives 0.3, which keeps 70% of the sample.
                            amount = (float)Math.Min(1, Math.Max(0, amount));
                            float remaining = 1 - amount;
                            image.Data[index] = amount * val + remaining * image.Data[index];
                        }
                    }
                }

            }
        }



    }
}
