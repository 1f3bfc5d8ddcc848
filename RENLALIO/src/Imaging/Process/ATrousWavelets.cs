using System;
using RENLALIO.Imaging;
using System.Drawing;

namespace RENLALIO.Imaging.Process
{
    /// <summary>
    /// Wavelet sharpening filter: splits a channel into a number of detail scales plus a smooth
    /// residual, optionally zeroes small details, reweights each scale by "k", rebuilds, and blends
    /// the result into the image by "amount".
    /// </summary>
    public class ATrousWavelets : IProcess, IGProcess
    {
        private PropertiesCollection properties;
        private Channel targetplane;
        private Rectangle targetRegion;
        private FloatImage image = null;
        private FloatImage mask = null;
        private bool applyMask = false;

        public PropertiesCollection Properties
        {
            get { return properties; }
            set { properties = value; }
        }

        public string Name
        {
            get { return "ATrousFilter"; }
        }

        public Channel TargetPlane
        {
            get { return targetplane; }
            set { targetplane = value; }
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

        public ATrousWavelets()
        {
          properties = new PropertiesCollection();
          properties.Add("contrast", -100f, 100f, 0.0f);
          properties.Add("amount", 0f, 1f, 1f);
          properties.Add("scales", 3, 7, 5);
          properties.Add("denoise", false);
          properties.Add("sigma", 0f, 10f, 1f);
          properties.Add("m", 50, 512, 50);
          // The default "k" has six entries; for "scales" above 5, Bias takes the missing weights
          // (k[scales] for the residual) as 1.
          properties.Add("k", new float[]{1f, 1f, 1f, 1f, 1f, 1f});
          targetplane = Channel.all;
          applyMask = false;
        }

        public ATrousWavelets(FloatImage image)
        {
            properties = new PropertiesCollection();
            properties.Add("contrast", -100f, 100f, 0f);
            properties.Add("amount", 0f, 1f, 1f);
            properties.Add("scales", 3, 7, 5);
            properties.Add("denoise", false);
            properties.Add("sigma", 0f, 10f, 1f);
            properties.Add("m", 50, 512, 50);
            // This "k" has five entries, so once "scales" is 5 or more Bias takes the missing
            // weights (k[scales] for the residual) as 1 unless the property is replaced.
            properties.Add("k", new float[] { -0.5f, 1f, 1f, 1f, -0.1f });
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
          int scales = (int)properties["scales"];
          bool denoise = (bool)properties["denoise"];
          float sigma = (float)properties["sigma"];
          // Padding width on every side of the working arrays; with scales 5 it is 32, and the
          // widest kernel reach at the last scale is 2^scales, so reads stay inside the padded
          // buffer.
          int max = (int)Math.Pow(2, scales);
          float[] k = (float[])properties["k"];
          int x0 = Math.Max(0, targetRegion.X);
          int y0 = Math.Max(0, targetRegion.Y);
          int x1 = Math.Min(image.Width, targetRegion.X + targetRegion.Width);
          int y1 = Math.Min(image.Height, targetRegion.Y + targetRegion.Height);
          int width = x1 - x0;
          int height = y1 - y0;
          // Buffers are reused across channels and sized with max padding on each side, e.g. a
          // 100x80 region at scales 5 gives 164x144.
          float[,] data = new float[width + max * 2, height + max * 2];
          float[,] residual = new float[width + max * 2, height + max * 2];
          float[,,] wave3d = new float[width + max * 2, height + max * 2, scales];
          // The mask is honoured only if it has the same element count as the image, so it can be
          // indexed with the same idx.
          bool doThisMask = (this.applyMask && this.mask != null && this.mask.Count == this.image.Count);


          for (int j = 0; j < this.image.ColorPlanes; j++)
          {
            // A single-plane image is always processed regardless of the chosen target channel.
            if ((this.targetplane == Channel.all || (int)this.targetplane == j) || this.image.ColorPlanes == 1)
            {
              // Copy values of targetRegion with replication in border.
              for (int row = y0, newRow = 0; row < y1; row++, newRow++)
              {
                // Region pixels are placed at offset max so the border area can hold mirrored
                // copies.
                int idx = row * image.Stride + x0 * image.ColorPlanes + j;
                for (int col = x0, newCol = 0; col < x1; col++, newCol++, idx += image.ColorPlanes)
                  data[newCol + max, newRow + max] = image.Data[idx];
              }
              Mirror(data, width, height);

              // Atrous Transform with derived alg.
              // 1 - Residual Calcule with atrous alg.
              // 2 - Wave3d Copa values of subtracting between atrous alg and attrous alg derivade
              ATrousTransform(data, residual, wave3d, width, height);
              if (denoise == true)
              {
                // Denoise runs before Bias so thresholds compare the raw wavelet magnitudes, not
                // the reweighted ones.
                Denoise(wave3d, width, height, sigma, k);
              }

              // Application k parameters
              Bias(residual, wave3d, width, height, k);

              // Inverse des parametres wave3d tab et residual mat -> data
              Inverse(data, residual, wave3d, width, height);

              // Copy restored values to image.
              for (int row = y0, newRow = 0; row < y1; row++, newRow++)
              {
                for (int idx = row * image.Stride + x0 * image.ColorPlanes + j, col = x0, newCol = 0;
                  col < x1;
                  col++, newCol++, idx += image.ColorPlanes)
                {
                  // Inverse writes the rebuilt pixels back shifted to offset 0, which is why this
                  // read has no max offset while the earlier copy used it.
                  float v = data[newCol, newRow];
                  float a = amount;
                  if (doThisMask)
                    a *= this.mask.Data[idx];
                  // Effective weight is clamped to [0,1] so a mask value outside that range cannot
                  // overshoot either the filtered or original value.
                  a = (float)Math.Min(1f, Math.Max(0f, a));
                  float ia = 1f - a;
                  this.image.Data[idx] = a * v + ia * this.image.Data[idx];
                }
              }
            }
          }
        }
        /// <summary>
        /// Calcule de decomposition par ondelettes algorithme a'trous derive'
        /// </summary>
        /// <param name="data">[float[,]] variable recevant les donnees de l'image</param>
        /// <param name="residual">[float[,]] residus resultant de l'application des ondelettes</param>
        /// <param name="wave3d">[float[,,]] Cube à 3 dimensions recevant les valeurs des composantes des ondelettes</param>
        /// <param name="width">Largeur de l'image</param>
        /// <param name="height">Hauteur de l'image</param>
        public void ATrousTransform(float[,] data, float[,] residual, float[,,] wave3d,int width,int height)
        {
            // single plane case
            int scales = (int)properties["scales"]; // Nombre de decompositions
            // Same padding as Apply; both must derive from the same "scales" value or indices go
            // out of range.
            int max = (int)Math.Pow(2.0, scales); // 2^scale

            for (int j = 0; j < scales; j++)
            {
                // Kernel taps are spread by p and 2p at scale j, so the kernel dilates as scale
                // rises without resampling.
                int p = (int)Math.Pow(2.0,j); // Resolution
                int q = (int)Math.Pow(2.0, (j + 1)); // Resolution haute

                // Calcul des residus
                Convolution(data, residual, p, q, width, height); // An approximation introduced

                for (int k = 0; k < width + (max * 2); k++)
                    for (int l = 0; l < height + (max * 2); l++)
                    {
                        // Detail at scale j is the difference between the current approximation
                        // and its smoothed version; the smoothed one becomes the next input.
                        wave3d[k, l, j] = data[k, l] - residual[k, l];
                    }

                //Initialize the masked border's pixel with 0
                for (int i = 0; i < max; i++)
                    for (int k = 0; k < max; k++)
                        residual[i, k] = 0;

                // The four corner blocks are zeroed before mirroring since Convolution only fills
                // the interior.
                for (int i = 0; i < max; i++)
                    for (int k = height + max; k < height + (2 * max); k++)
                        residual[i, k] = 0;

                for (int i = width + max; i < width + (2 * max); i++)
                    for (int k = 0; k < max; k++)
                        residual[i, k] = 0;

                for (int i = width + max; i < width + (2 * max); i++)
                    for (int k = height + max; k < height + (2 * max); k++)
                        residual[i, k] = 0;

                // Appliquer la symetrie 
                Mirror(residual, width, height);

                // Copor le resultat
                for (int i = 0; i < width + (max * 2); i++)
                    for (int k = 0; k < height + (max * 2); k++)
                        data[i, k] = residual[i, k];
            }
        }

        /// <summary>
        /// Inverse des donnees calculees dans ATrousTransform
        /// </summary>
        /// <param name="data">[float[,]] variable recevant les donnees de l'image</param>
        /// <param name="residual">[float[,]] residus resultant de l'application des ondelettes</param>
        /// <param name="wave3d">[float[,,]] Cube à 3 dimensions recevant les valeurs des composantes des ondelettes</param>
        /// <param name="width">Largeur de l'image</param>
        /// <param name="height">Hauteur de l'image</param>
        public void Inverse(float[,] data, float[,] residual, float[,,] wave3d,int width,int height)
        {
            float val;

            int scales = (int)properties["scales"];
            // Offset between padded buffers and the unpadded data output.
            int max = (int)Math.Pow(2.0, scales); // 2^scale, amount of potential mirroring to handle
            // Copy values of targetRegion with replication in border.
            // max is used as basic offset.
            float vmin, vmax;
            vmin=100000000.0f;
            vmax=-100000000.0f;
            // Summing the residual with all detail scales reconstructs the approximation; with all
            // k at 1 and no denoise this returns the padded input interior.
            for (int novaRow = max; novaRow < width + max; novaRow++)
                for (int novaCol = max; novaCol < height + max; novaCol++)
                {
                    val = residual[novaRow, novaCol];
                    for (int im = 0; im < scales; im++)
                        val += wave3d[novaRow, novaCol, im];
                    // vmin and vmax are tracked but not used afterwards.
                    if (val > vmax)
                        vmax = val;
                    if (val < vmin)
                        vmin = val;
                    data[novaRow - max, novaCol - max] = val;
                }
        }

        /// <summary>
        /// Convolution sur 25 pixels -> Generation des resolutions p * q
        /// </summary>
        /// <param name="mat1">[float[,]] matrice des points originales</param>
        /// <param name="mat2">[float[,]] matrice accueillant les resolutions</param>
        /// <param name="p">Resolution courante</param>
        /// <param name="q">Resolution superieure</param>
        /// <param name="width">Largeur de l'image</param>
        /// <param name="height">Hauteur de l'image</param>
        private void ConvolutionDyadic(float[,] mat1, float[,] mat2, int p, int q, int width,int height)
        {
            int scales = (int)properties["scales"];
            int max = (int)Math.Pow(2.0, scales);
            for (int x = max; x < width + max; x++)
            {
                // Separable 5x5 B3-like kernel with 1D weights 1/16, 1/4, 3/8, 1/4, 1/16; the 25
                // products sum to 1, so flat areas keep their value.
                for (int y = max; y < height + max; y++)
                    mat2[x, y] = mat1[x - q, y - q] / 256f + mat1[x - q, y - p] / 64f + mat1[x - q, y] * 3f / 128f + mat1[x - q, y + p] / 64f + mat1[x - q, y + q] / 256f
                        + mat1[x - p, y - q] / 64f + mat1[x - p, y - p] / 16f + mat1[x - p, y] * 3f / 32f + mat1[x - p, y + p] / 16f + mat1[x - p, y + q] / 64f
                        + mat1[x, y - q] * 3f / 128f + mat1[x, y - p] * 3f / 32f + mat1[x, y] * 9f / 64f + mat1[x, y + p] * 3f / 32f + mat1[x, y + q] * 3f / 128f
                        + mat1[x + p, y - q] / 64f + mat1[x + p, y - p] / 16f + mat1[x + p, y] * 3f / 32f + mat1[x + p, y + p] / 16f + mat1[x + p, y + q] / 64f
                        + mat1[x + q, y - q] / 256f + mat1[x + q, y - p] / 64f + mat1[x + q, y] * 3f / 128f + mat1[x + q, y + p] / 64f + mat1[x + q, y + q] / 256f;
            }
        }

        /// <summary>
        /// Calcule des residues par la methode des convolutions
        /// </summary>
        /// <param name="mat1">[float[,]] matrice des points originales résultant des pixels de l'image</param>
        /// <param name="mat2">[float[,]] matrice-matrice accueillant les residues</param>
        /// <param name="p">Resolution actuelle</param>
        /// <param name="q">Resolution superieure</param>
        /// <param name="width">Largeur de l'image</param>
        /// <param name="height">Hauteur de l'image</param>
        private void Convolution(float[,] mat1, float[,] mat2, int p, int q,int width,int height)
        {
            int scales = (int)properties["scales"];
            int max = (int)Math.Pow(2.0, scales);
            for (int x = max; x < width + max; x++)
            {
                // Only interior pixels are filled; the border keeps whatever the caller put there
                // until Mirror overwrites it.
                for (int y = max; y < height + max; y++)
                    mat2[x, y] = mat1[x - q, y - q] / 256f + mat1[x - q, y - p] / 64f + mat1[x - q, y] * 3f / 128f + mat1[x - q, y + p] / 64f + mat1[x - q, y + q] / 256f
                        + mat1[x - p, y - q] / 64f + mat1[x - p, y - p] / 16f + mat1[x - p, y] * 3f / 32f + mat1[x - p, y + p] / 16f + mat1[x - p, y + q] / 64f
                        + mat1[x, y - q] * 3f / 128f + mat1[x, y - p] * 3f / 32f + mat1[x, y] * 9f / 64f + mat1[x, y + p] * 3f / 32f + mat1[x, y + q] * 3f / 128f
                        + mat1[x + p, y - q] / 64f + mat1[x + p, y - p] / 16f + mat1[x + p, y] * 3f / 32f + mat1[x + p, y + p] / 16f + mat1[x + p, y + q] / 64f
                        + mat1[x + q, y - q] / 256f + mat1[x + q, y - p] / 64f + mat1[x + q, y] * 3f / 128f + mat1[x + q, y + p] / 64f + mat1[x + q, y + q] / 256f;
            }
        }

        /// <summary>
        /// Supression de Noise
        /// </summary>
        /// <param name="wave">[float[,]] Cube contenant les valeurs des composantes des ondelettes</param>
        /// <param name="width">Largeur de l'image</param>
        /// <param name="height">Hauteur de l'image</param>
        /// <param name="stddev">Entre 0 et infinie value de l'algo noise</param>
        /// <param name="k">[float[]] Tableau de parametres amount override for each denoise</param>
        public void Denoise(float[,,] wave, int width, int height, float stddev, float[] k)
        {
            // Per-scale standard deviation, used as each scale's noise unit.
            int scales = (int)properties["scales"];
            int max = (int)Math.Pow(2.0, scales);
            float[] stdev_f = new float[scales];
            stdev_calc_m(wave, stdev_f, width, height);
            // A coefficient is zeroed when its magnitude is under k[i] * sigma * that scale's
            // deviation; a negative k[i] disables the cut for that scale since no magnitude is
            // below a negative bound.
            for (int x = 0; x < width + (max * 2); x++)
                for (int y = 0; y < height + (max * 2); y++)
                    for (int i = 0; i < scales; i++)
                        if (Math.Abs(wave[x, y, i]) < (k[i] * stddev * stdev_f[i]))
                            wave[x, y, i] = 0;
        }

        /// <summary>
        /// Application du facteur du contraste
        /// </summary>
        /// <param name="residual">[float[,]] matrice des pixels</param>
        /// <param name="wave">[float[,,]] Cube d'ondes</param>
        /// <param name="width">Largeur de l'image</param>
        /// <param name="height">Hauteur de l'image</param>
        /// <param name="k">[float[]] tableau de parametr</param>
        public void Bias(float[,] residual, float[,,] wave, int width, int height, float[] k)
        {
            int scales = (int)properties["scales"];
            int max = (int)Math.Pow(2.0, scales);
            for (int x = 0; x < width + (max * 2); x++)
                for (int y = 0; y < height + (max * 2); y++)
                {

                    // k has one more weight than there are scales; the last one scales the
                    // residual, and a weight missing from k counts as 1.
                    residual[x, y] = residual[x, y] * (scales < k.Length ? k[scales] : 1f);
                    for (int i = 0; i < scales; i++)
                        wave[x, y, i] = wave[x, y, i] * (i < k.Length ? k[i] : 1f);

                }
        }

        /// <summary>
        /// Appliquer la symetrie 
        /// </summary>
        /// <param name="residual">[float[,]] matrice des pixels</param>
        /// <param name="width">Largeur de l'image</param>
        /// <param name="height">Hauteur de l'image</param>
        private void Mirror(float[,] residual, int width, int height)
        {
            // Mirror fills the padding from the interior reflected about its edges, first top and
            // bottom strips, then left and right, then corners from already filled areas; order
            // matters because corners read from padding.
            int scales = (int)properties["scales"];
            int max = (int)Math.Pow(2.0, scales);
            for (int x = 0; x < width; x++)
            {
                for (int y = 1; y <= max; y++)
                {
                    residual[x + max, (max - 1) + height + y] = residual[x + max, (max - 1) + height - y];
                }
            }
            for (int x = 0; x < width; x++)
            {
                for (int y = 1; y <= max; y++)
                {
                    residual[x + max, max - y] = residual[x + max, max + y];
                }
            }
            for (int x = 0; x <= max; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    residual[(max - 1) + width + x, max + y] = residual[(max - 1) + width - x, max + y];
                }
            }
            for (int x = 0; x <= max; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    residual[max - x, max + y] = residual[max + x, max + y];
                }
            }
            for (int x = 0; x <= max; x++)
            {
                for (int y = 0; y <= max; y++)
                {
                    residual[x, y] = residual[(2 * max) - x, (2 * max) - y];
                }
            }
            for (int x = 0; x <= max; x++)
            {
                for (int y = 0; y <= max; y++)
                {
                    residual[x + width + max - 1, y + height + max - 1] = residual[width + max - 1 - x, height + max - 1 - y];
                }
            }
            for (int x = 0; x <= max; x++)
            {
                for (int y = 0; y <= max; y++)
                {
                    residual[x + width + max - 1, y] = residual[(max - 1) + width - x, (max * 2) - y];
                }
            }
            for (int x = 0; x <= max; x++)
            {
                for (int y = 0; y <= max; y++)
                {
                    residual[x, y + height + max - 1] = residual[(2 * max) - x, height + max - 1 - y];
                }
            }
        }

        // Algo de debruitage.
        // Calcul de sigma.
        /// <summary>
        /// Calcule la valeur stdev
        /// </summary>
        /// <param name="tab">[float[]] tableau des nombres a float</param>
        /// <returns></returns>
        private float stdev_calc(float[] tab)
        {
            // Population standard deviation (divides by n); an empty array gives NaN.
            float moyenne = 0;
            float variance = 0;
            float stdev = 0;
            for (int i = 0; i < tab.Length; i++)
            {
                moyenne = moyenne + tab[i];
            }
            moyenne = moyenne / tab.Length;
            for (int i = 0; i < tab.Length; i++)
            {
                variance = variance + ((tab[i] - moyenne) * (tab[i] - moyenne));
            }
            variance = variance / tab.Length;
            stdev = (float)Math.Sqrt((double)variance);
            return stdev;
        }
        // Calcul pour tout un tableau.
        /// <summary>
        /// Calcule la valeur stdev pour un tableau de tableau
        /// </summary>
        /// <param name="tab">[float[,,]] [scales][width+(max*(max*2)] variable des composants d'ondelettes</param>
        /// <param name="res">[float[]] [scales] recevant les resultats</param>
        /// <param name="width">Largeur de l'image</param>
        /// <param name="height">Hauteur de l'image</param>
        public void stdev_calc_m(float[, ,] tab, float[] res, int width, int height)
        {
            int scales = (int)properties["scales"];
            int max = (int)Math.Pow(2.0, scales);
            float mean = 0;
            float varian = 0;
            float stdev = 0;
            // Statistics cover only the unpadded interior so mirrored borders do not weigh twice.
            float nombrepixel = (float)(width * height);
            for (int m = 0; m < scales; m++)
            {
                mean = 0;
                varian = 0;
                for (int i = max; i < width + max; i++)
                {
                    for (int e = max; e < height + max; e++)
                        mean = mean + tab[i, e, m];
                }
                mean = mean / nombrepixel;
                for (int i = max; i < width + max; i++)
                {
                    for (int e = max; e < height + max; e++)
                        varian = varian + ((tab[i, e, m] - mean) * (tab[i, e, m] - mean));
                }
                varian = varian / nombrepixel;
                stdev = (float)Math.Sqrt((double)varian);
                res[m] = stdev;
            }
        }

        // Algo appliqué une seule fois une est suffisant.
        /// <summary>
        /// Estimation du Noise-> application de l'algo deux fois
        /// </summary>
        /// <param name="data">[float[,]] variable resultant des pixels</param>
        /// <returns>[float value] valeur estime du noise</returns>
        public float noise_estimate(float[,] data)
        {
            int width = data.GetLength(0);
            int height = data.GetLength(1);
            float stdev = 0;
            float[,] image = new float[width, height];
            float[] reference = new float[9];
            float[] indice;
            // application d'un filtre median sur l'image originale
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                {
                    // Out-of-image neighbours are replaced by the centre pixel, so edges still get
                    // a 3x3 median.
                    for (int m = x - 1, index = 0; m <= x + 1; m++)
                        for (int p = y - 1; p <= y + 1; p++, index++)
                            if ((m >= 0) && (m < width) && (p >= 0) && (p < height))
                                reference[index] = data[m, p];
                            else
                                reference[index] = data[x, y];
                    sort_array(reference);
                    // Index 4 of nine sorted values is the median.
                    image[x, y] = reference[4];
                }
            // calcul de l'indice d'erreur et sa valeur absolu*10
            stdev = 0;
            indice = new float[width * height];
            for (int x = 0, index = 0; x < width; x++)
                for (int y = 0; y < height; y++, index++)
                {
                    indice[index] = data[x, y] - image[x, y];
                    if (indice[index] < 0)
                        indice[index] = 0;
                    // Residues are clamped to [0,1], so only pixels brighter than their median
                    // contribute.
                    if (indice[index] > 1)
                        indice[index] = 1;
                }
            // calcul de sigma appele stdev
            stdev = stdev_calc(indice);
            return stdev;
        }

        /// <summary>
        /// Trie un tableau de valeur float
        /// </summary>
        /// <param name="array">[float[]] </param>
        private void sort_array(float[] array)
        {

            float tampon, valeur;
            // Ascending in-place exchange sort, O(n^2), fine for the nine-value window.
            for (int p = 0; p < array.Length - 1; p++)
            {
                for (int q = p + 1; q < array.Length; q++)
                {
                    if (array[p] >= array[q])
                    {
                        tampon = array[p];
                        valeur = array[q];
                        array[q] = tampon;
                        array[p] = valeur;
                    }
                }
            }
        }
    }
}
