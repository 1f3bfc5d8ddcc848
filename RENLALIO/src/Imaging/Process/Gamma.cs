/*
 * Applies a power-law curve to the float samples of an image in place, limited to a clipped
 * rectangle and optionally to one channel. Apply builds a lookup table of the curve for the
 * current "gamma" and maps each selected sample through it. It then mixes the mapped value with
 * the original by "amount", scaled per sample by an optional mask of equal size.
 */
using System;
using RENLALIO.Imaging;
using System.Drawing;

namespace RENLALIO.Imaging.Process
{
  public class Gamma : IProcess, IGProcess
  {
    PropertiesCollection properties;
		Channel targetplane; 
		Rectangle targetRegion;
		FloatImage image = null;
    FloatImage mask = null;
    bool applyMask = false;

    public PropertiesCollection Properties 
    {
      get{ return properties;}
      set { properties = value;}
    }

    public string Name 
    {
      get {return "Gamma";}
    }

    public Channel TargetPlane
		{
			 get{ return targetplane;}
			 set { targetplane = value;}
		}

		public Rectangle TargetRegion
		{
			get{return targetRegion;}
			set{targetRegion = value;}
		}

    public bool ApplyMask
    {
      set{applyMask = value;}
    }

    public FloatImage Mask
    {
      set{mask = value;}
    }
    
    public Gamma() 
    {
      properties = new PropertiesCollection();
      properties.Add("gamma", 0f,50f,1f);
      properties.Add("amount", 0f,1f, 1.0f);
      
      targetplane = Channel.all;
      applyMask = false;

    }

    public Gamma(FloatImage image) 
    {
       properties = new PropertiesCollection();
      properties.Add("gamma", 0f,50f,1f);
      properties.Add("amount", 0f,1f, 1.0f);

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

      float amount = (float)properties["amount"];
      float gamma = (float)properties["gamma"];
      

      // Look-up tables

      const int steps = 32768; // table width = steps + 1;
      float[] gammaTable = new float[steps + 1];

      // Entry i holds (i/32768)^(1/gamma); with gamma 2, entry 8192 (input 0.25) holds 0.5. The
      // extra entry lets an input of exactly 1 map to 1.
      for (int i = 0; i < steps + 1; i ++) gammaTable[i] = (float)Math.Pow((float)i / (double)steps, (1d / gamma));


      int x0 = Math.Max(0, targetRegion.X);
      int y0 = Math.Max(0, targetRegion.Y);
      int x1 = Math.Min(image.Width, targetRegion.X + targetRegion.Width);
      int y1 = Math.Min(image.Height, targetRegion.Y + targetRegion.Height);
      
      bool doThisMask = (applyMask && mask != null && mask.Count == image.Count);
      
      for (int row = y0; row < y1; row++)
				for (int idx = row * image.Stride + x0 * image.ColorPlanes, col = x0; 
          col < x1; 
          col ++)
					for (int j = 0; j < image.ColorPlanes; j ++, idx ++)
						if ((this.targetplane == Channel.all || (int)this.targetplane == j) || this.image.ColorPlanes == 1) 
						{ 
              // The sample is clamped to [0, 1] only for the lookup, and the product is truncated,
              // so inputs between table steps take the lower entry; the blend below still uses the
              // unclamped original.
              int table = (int)(Math.Max(0.0, Math.Min(1.0, image.Data[idx])) * (double)steps);
              float val = gammaTable[table];

              float a = amount;
              if (doThisMask)
                a *= this.mask.Data[idx];

              // The effective weight is clamped to [0, 1], so a mask value above 1 or an amount
              // outside range cannot push the result past either end of the blend.
              a = (float)Math.Min(1f, Math.Max(0f, a));
              float ia = 1f - a;
              image.Data[idx] = a * val + ia *image.Data[idx];

						}
    }
  }
}
