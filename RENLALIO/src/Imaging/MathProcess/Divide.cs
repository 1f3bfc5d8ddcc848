/*
 * Divides samples of a target FloatImage in place, either by a second image (OpImage) or by
 * constants. Each divisor is first multiplied by the "amount" property and, when masking is
 * enabled, by the mask value at the same sample offset. Apply() pairs OpImage's source region with
 * the target region pixel by pixel, while the two scalar overloads cover only the target region
 * clamped to the image. SetImage resets both regions to the whole image, so regions set before it
 * are lost.
 */
using System;
using RENLALIO;

namespace RENLALIO.Imaging.MathProcess {
	public class Divide : IMathProcess, IGProcess	{
		// member fields
		// --- for target image ---
		private Channel targetplane;
		
		// --- for operating image ---
		private Channel sourceplane;
		
		// --- general ---
		private FloatImage image;
		private FloatImage opImage;
		/// <summary>
		/// Read at the target's sample offsets, and honoured only when ApplyMask is true and its
		/// Count matches the target's.
		/// </summary>
		private FloatImage mask;
		private System.Drawing.Rectangle sourceRegion;
        private System.Drawing.Rectangle targetRegion;
	
		// properties
		private PropertiesCollection properties;

		private bool applyMask;

		#region constructors
        /// <summary>
        /// Without an image, image stays null and both regions remain empty rectangles, so SetImage
        /// has to be called before any Apply.
        /// </summary>
        public Divide()	{
			targetplane = Channel.all;
			sourceplane = Channel.all;
			applyMask = false;

			properties = new PropertiesCollection();
			properties.Add("amount", 0.0f, 1.0f, 1.0f);
		}

		public Divide(FloatImage image)	{
			this.image = image;
            sourceRegion = new System.Drawing.Rectangle(0, 0, image.Width, image.Height);
			targetplane = Channel.all;
			sourceplane = Channel.all;
			applyMask = false;
            targetRegion = new System.Drawing.Rectangle(0, 0, image.Width, image.Height);

			properties = new PropertiesCollection();
			properties.Add("amount", 0.0f, 1.0f, 1.0f);
		}
		#endregion

		public void SetImage(FloatImage image) {
			this.image = image;
            sourceRegion = new System.Drawing.Rectangle(0, 0, image.Width, image.Height);
            targetRegion = new System.Drawing.Rectangle(0, 0, image.Width, image.Height);
		}

		#region properties
		public Channel TargetPlane	{
			get	{
				return targetplane;
			}
			set	{
				targetplane = value;
			}
		}

        public System.Drawing.Rectangle TargetRegion
        {
            get
            {
                return targetRegion;
            }
            set
            {
                targetRegion = value;
            }
        }

		public Channel SourcePlane {
			get	{
				return sourceplane;
			}
			set	{
				sourceplane = value;
			}
		}

        public System.Drawing.Rectangle SourceRegion
        {
            get
            {
                return sourceRegion;
            }
            set
            {
                sourceRegion = value;
            }
        }

		public string Name {
			get	{
				return "Divide";
			}
		}

		public PropertiesCollection Properties {
			get	{
				return properties;
			}
			set	{
				properties = value;
			}
		}
		
		public bool ApplyMask {
			set	{
				applyMask = value;
			}
		}

		public FloatImage Mask {
			set	{
				mask = value;
			}
		}

		public FloatImage OpImage {
			set	{
				opImage = value;
			}
		}
		#endregion

		public void Apply()
        {
            // With no operand image set, Apply() leaves the target untouched.
            if (opImage == null)
                return;

			// properties
			float amount = (float)this.properties["amount"];
			
            int sstartx = Math.Max(0, sourceRegion.X);
            int sstarty = Math.Max(0, sourceRegion.Y);
            int sendx = Math.Min(opImage.Width, sourceRegion.X + sourceRegion.Width);
            int sendy = Math.Min(opImage.Height, sourceRegion.Y + sourceRegion.Height);

            // Unlike the source start, the target start is not clamped at 0. Negative target rows
            // and columns are walked but skipped below, so the operand's top-left corner can sit
            // above or to the left of the image.
            int tstartx = targetRegion.X;
            int tstarty = targetRegion.Y;
            int tendx = Math.Min(image.Width, targetRegion.X + targetRegion.Width);
            int tendy = Math.Min(image.Height, targetRegion.Y + targetRegion.Height);

            bool doMask = applyMask && mask != null && mask.Count == image.Count;

            for (int sy = sstarty, ty = tstarty; (sy < sendy && ty < tendy); sy++, ty++)
            {
                int inOffset = ty * image.Stride + tstartx * image.ColorPlanes;
                int opOffset = sy * opImage.Stride + sstartx * opImage.ColorPlanes;
                if (ty < 0) continue;
                for (int sx = sstartx, tx = tstartx; (sx < sendx && tx < tendx); sx++, tx++)
                {
                    if (opImage.ColorPlanes == 3 && sourceplane != Channel.all)
                        opOffset += (int)sourceplane;

                    for (int ch = 0; ch < image.ColorPlanes; ch++, inOffset++)
                    {
                        // Skipped columns still consume target offsets, and for a 3-plane operand
                        // read per channel the operand offset too, so both land on the right
                        // sample when tx reaches 0.
                        if (tx < 0)
                        {
                            if (opImage.ColorPlanes == 3 && sourceplane == Channel.all)
                                opOffset++;
                            continue;
                        }
                        // The divisor is amount × mask × operand, so a lower amount makes the
                        // result larger. For example, 4 / (0.5 × 2) = 4, whereas amount 1 gives 4
                        // / 2 = 2.
                        float localamount = amount;
                        if (doMask)
                            localamount *= mask.Data[inOffset];

                        if (targetplane != Channel.all)
                        {
                            if ((int)targetplane == ch || image.ColorPlanes == 1)
                                image.Data[inOffset] /= localamount * opImage.Data[opOffset];
                        }
                        else
                        {
                            // Float division by zero raises no exception. A zero divisor from
                            // amount, mask or operand yields infinity, or NaN when the sample is
                            // also zero.
                            image.Data[inOffset] /= localamount * opImage.Data[opOffset];
                        }
                        if (opImage.ColorPlanes == 3 && sourceplane == Channel.all)
                            opOffset++;
                    }

                    // This completes the net 3-sample step when one channel of a 3-plane operand
                    // is read. A single-plane operand instead steps once per pixel, so every
                    // target channel is divided by the same value.
                    if (opImage.ColorPlanes == 3 && sourceplane != Channel.all)
                        opOffset += 3 - (int)sourceplane;
                    else if (opImage.ColorPlanes == 1)
                        opOffset++;  //only advance once with single channel image
                }
            }
        }

		/// <summary>
		/// Divides each selected sample of the clamped target region by amount × scalar, times the
		/// mask value when masking applies. For example, a sample of 6 with amount 1 and scalar 3
		/// becomes 2.
		/// </summary>
		public void Apply(float scalar) {
            // properties
            float amount = (float)this.properties["amount"];

            // region coordinates start at 0,0
            int rxstart = Math.Max(0, targetRegion.X);
            int rystart = Math.Max(0, targetRegion.Y);
            int rxend = Math.Min(image.Width, targetRegion.X + targetRegion.Width);
            int ryend = Math.Min(image.Height, targetRegion.Y + targetRegion.Height);

            bool doMask = applyMask && mask != null && mask.Count == image.Count;

            for (int y = rystart; y < ryend; y++)
            {
                int inOffset = y * image.Stride + rxstart * image.ColorPlanes;
                for (int x = rxstart; x < rxend; x++)
                {
                    for (int ch = 0; ch < image.ColorPlanes; ch++, inOffset++)
                    {
                        float localamount = amount;
                        if (doMask)
                            localamount *= mask.Data[inOffset];

                        // The test passes when TargetPlane is all, when it names this channel, or
                        // when the target has only one plane.
                        if (!(targetplane != Channel.all && (int)targetplane != ch) || image.ColorPlanes == 1)
                            image.Data[inOffset] /= localamount * scalar;
                    }
                }
            }
        }

        /// <summary>
        /// Works like the single-scalar form, but channel ch is divided by scalar[ch]. The array
        /// therefore needs at least image.ColorPlanes entries, three for a 3-plane image; a shorter
        /// array throws IndexOutOfRangeException.
        /// </summary>
        public void Apply(float[] scalar)
        {
            // properties
            float amount = (float)this.properties["amount"];

            // region coordinates start at 0,0
            int rxstart = Math.Max(0, targetRegion.X);
            int rystart = Math.Max(0, targetRegion.Y);
            int rxend = Math.Min(image.Width, targetRegion.X + targetRegion.Width);
            int ryend = Math.Min(image.Height, targetRegion.Y + targetRegion.Height);

            bool doMask = applyMask && mask != null && mask.Count == image.Count;

            for (int y = rystart; y < ryend; y++)
            {
                int inOffset = y * image.Stride + rxstart * image.ColorPlanes;
                for (int x = rxstart; x < rxend; x++)
                {
                    for (int ch = 0; ch < image.ColorPlanes; ch++, inOffset++)
                    {
                        float localamount = amount;
                        if (doMask)
                            localamount *= mask.Data[inOffset];

                        if (!(targetplane != Channel.all && (int)targetplane != ch) || image.ColorPlanes == 1)
                            image.Data[inOffset] /= localamount * scalar[ch];
                    }
                }
            }
        }
	}
}
