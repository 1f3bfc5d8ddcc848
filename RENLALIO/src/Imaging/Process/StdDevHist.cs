/*
 * Stretches each channel of a FloatImage by its own statistics. The range from StdDevMin
 * deviations below the mean (but not below the channel minimum) up to StdDevMax deviations above
 * the mean maps linearly onto 0..1. The stretched value is blended with the original by "amount",
 * optionally scaled by a mask, and written back in place over the target region. SetImage or the
 * image constructor supplies the target and sets the region to the whole image.
 */
using System;
using RENLALIO;

namespace RENLALIO.Imaging.Process {
	/// <summary>
	/// Histogram mapping applied to the standard deviation. That enhances low contrast regions.
	/// </summary>
	public class StdDevHist : IProcess, IGProcess {
		private PropertiesCollection properties;

		private Channel targetplane;
        private System.Drawing.Rectangle targetRegion;

		private FloatImage image;
		private FloatImage mask;
		private bool applyMask;

		#region properties

		public PropertiesCollection Properties {
			get {
				return properties;
			}

			set {
				properties = value;
			}
		}

		public string Name { get { return "StdDevHist"; } }

		public Channel TargetPlane {
			get {
				return targetplane;
			}
			set {
				targetplane = value;
			}
		}

        public System.Drawing.Rectangle TargetRegion {
            get {
                return targetRegion;
            }
            set {
                targetRegion = value;
            }
        }

		public bool ApplyMask {
			set {
				applyMask = value;
			}
		}

		public FloatImage Mask {
			set {
				mask = value;
			}
		}

		#endregion

		#region constructors

		/// <summary>
		/// Leaves image null and the region an empty rectangle, so Apply does nothing until
		/// SetImage is called.
		/// </summary>
		public StdDevHist() {
			properties = new PropertiesCollection();
			properties.Add("StdDevMin", 0.0f, 20.0f, 0.75f);
			properties.Add("StdDevMax", 0.0f, 20.0f, 10.0f);
			properties.Add("amount", 0.0f, 1.0f, 1.0f);

			targetplane = Channel.all;
			applyMask = false;
		}

		public StdDevHist(FloatImage image) {
			properties = new PropertiesCollection();
			properties.Add("StdDevMin", 0.0f, 20.0f, 0.75f);
			properties.Add("StdDevMax", 0.0f, 20.0f, 10.0f);
			properties.Add("amount", 0.0f, 1.0f, 1.0f);

			this.image = image;
			targetplane = Channel.all;
            targetRegion = new System.Drawing.Rectangle(0, 0, image.Width, image.Height);
			applyMask = false;
		}

		#endregion

		public void SetImage(FloatImage image) {
			this.image = image;
            targetRegion = new System.Drawing.Rectangle(0, 0, image.Width, image.Height);
		}

		public void Apply() {
            if (image == null)
                return;

			// properties
			float amount = (float)this.properties["amount"];
			float StdDevMin = (float)this.properties["StdDevMin"];
			float StdDevMax = (float)this.properties["StdDevMax"];

			// GetInfo is called first; the per-channel Min, Mean and StdDev arrays are read after
			// it.
			image.GetInfo();
			float[] _min = new float[image.ColorPlanes];
			float[] _scale = new float[image.ColorPlanes];
			for(int i = 0; i < image.ColorPlanes; i++) {
				_min[i] = Math.Max(image.Min[i], image.Mean[i] - image.StdDev[i] * StdDevMin);
				_scale[i] = Math.Max(image.Max[i], image.Mean[i] + image.StdDev[i] * StdDevMax) - _min[i];
				// The span ends StdDevMax deviations above the mean. For example, mean 0.5,
				// deviation 0.1, minimum 0 and the values 0.75 and 10 give _min 0.425 and _scale
				// 1.075. A zero _scale makes the division below yield infinity or NaN.
				_scale[i] = (image.Mean[i] + image.StdDev[i] * StdDevMax) - _min[i];
			}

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
                        if (!(targetplane != Channel.all && (int)targetplane != ch) || image.ColorPlanes == 1)
                        {
                            // Continuing the example, a sample of 0.6 maps to 0.175 / 1.075 ≈
                            // 0.163. Samples outside the span give values below 0 or above 1,
                            // because t is not clamped.
                            float t = (image.Data[inOffset] - _min[ch]) / _scale[ch];

                            float powerPoint = amount;
                            if (doMask)
                                powerPoint *= mask.Data[inOffset];
                            // Unlike the math operations, the blend weight is clamped to 0..1, so
                            // a mask value above 1 cannot push the result past the stretched
                            // value.
                            powerPoint = (float)Math.Min(1.0, Math.Max(0.0f, powerPoint));

                            float invPowerPoint = 1 - powerPoint;

                            // With amount 0.5, the example sample becomes 0.5 × 0.163 + 0.5 × 0.6
                            // ≈ 0.38; with amount 1 it is replaced by t.
                            image.Data[inOffset] = powerPoint * t + invPowerPoint * image.Data[inOffset];
                        }
                    }
                }
            }
        }
	}
}
