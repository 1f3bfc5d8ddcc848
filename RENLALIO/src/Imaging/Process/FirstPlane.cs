/*
 * Sharpens the interleaved float samples of an image in place, using a blurred copy for contrast,
 * limited to a clipped rectangle and optionally to one channel. Apply first blurs a full copy with
 * GaussianBlur. It then mixes each selected sample with its blurred counterpart in three steps,
 * and can blend the result back toward the input through a same-sized mask.
 */
using System;
using RENLALIO.Imaging;
using System.Drawing;

namespace RENLALIO.Imaging.Process
{
  public class FirstPlane : IProcess, IGProcess 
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
      get {return "FirstPlane";}
    }

    public Channel TargetPlane
		{
			 get{ return targetplane;}
       set{targetplane = value;}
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

    public FirstPlane() 
    {
      properties = new PropertiesCollection();
      properties.Add("restore", 0f,1f,  0.1f);
      properties.Add("amount", 0f,1f, 1.0f);
      properties.Add("blur", 0f,10f, 1f);
      
      targetplane = Channel.all;
      applyMask = false;

    }

    public FirstPlane(FloatImage image) 
    {
      properties = new PropertiesCollection();
      properties.Add("restore", 0f,1f,  0.1f);
      properties.Add("amount", 0f,1f, 1.0f);
      properties.Add("blur", 0f,10f, 1f);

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
      float restore = (float)properties["restore"];
      float blurRadious = (float)properties["blur"];

      // The blur runs on a clone of the whole image, so every blurred value comes from unmodified
      // input and shares its sample index with image.Data, even when only part of the region is
      // written.
      FloatImage blurred = (FloatImage) image.Clone();
      GaussianBlur gf = new GaussianBlur(blurred);
      gf.Properties["radious"] = blurRadious;
      gf.Apply();

      float inverse_amount = 1-amount;


      float inverse_restore = 1-restore;
      int x0 = Math.Max(0, targetRegion.X);
      int y0 = Math.Max(0, targetRegion.Y);
      int x1 = Math.Min(image.Width, targetRegion.X + targetRegion.Width);
      int y1 = Math.Min(image.Height, targetRegion.Y + targetRegion.Height);
      
      // The mask is used only when it holds exactly as many samples as the image, because it is
      // read with the same index.
      bool doThisMask = (applyMask && mask != null && mask.Count == image.Count);
      
      // idx advances once per channel of every pixel, skipped channels included, so it stays
      // aligned with the interleaved layout when a single channel is targeted.
      for (int row = y0; row < y1; row++)
				for (int idx = row * image.Stride + x0 * image.ColorPlanes, col = x0; 
          col < x1; 
          col ++)
					for (int j = 0; j < image.ColorPlanes; j ++, idx ++)
						if ((this.targetplane == Channel.all || (int)this.targetplane == j) || this.image.ColorPlanes == 1) 
						{ 
              float vblur = blurred.Data[idx];
              float vtmp = image.Data[idx];

              // With vtmp 0.6, vblur 0.4, amount 1 and restore 0.1, this gives 0.6+0.2-1 = -0.2.
              // The next line gives 0.2*0.1 + (-0.2)*0.9 = -0.16, and adding the input back gives
              // 0.44.
              float vret = (vtmp + (float)Math.Abs(vtmp-vblur) - 1) * amount+ vtmp*inverse_amount;
              vret = (float)Math.Min(1, vret + vblur) * restore + vret * inverse_restore;
              // image.Data[idx] still holds the input here; only the upper side is capped at 1, so
              // results below 0 pass through.
              vret = (float)Math.Min(1, vret + image.Data[idx]);
              // The mask value weights between the result and the input without clamping, while
              // amount acts inside the first formula instead.
              if (doThisMask)
                vret = vret * mask.Data[idx] + vtmp * (1 - mask.Data[idx]);
              image.Data[idx] = vret;
						}
    
    }



  }
}
