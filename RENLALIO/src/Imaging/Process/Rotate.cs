/*
 * Rotates the whole image by the angle property about a pivot, using inverse mapping. Each
 * destination pixel is turned back through the rotation to a source position, which is sampled by
 * nearest neighbour, bilinear or cubic B-spline weights. Positions outside the source are filled
 * from fillColor. The output keeps the source size, or when keepsize is false it is sized to hold
 * the rotated image, and image is loaded from it through FromFloatImage.
 */
using System;
using System.Linq;
using System.Drawing;

namespace RENLALIO.Imaging.Process
{
    public class Rotate : IProcess, IGProcess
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
            get { return "Rotate"; }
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
        /// The default pivot (−1, −1) fails Apply's positive check, so rotation is about the image
        /// centre.
        /// </summary>
        public Rotate()
        {
            properties = new PropertiesCollection();
            properties.Add("amount", (float)0, (float)1, (float)1);
            properties.Add("fillColor", (float[])(new float[3]));
            properties.Add("angle", (float)0);
            properties.Add("keepsize", (bool)true);
            properties.Add("method", (eInterpolationMethod)eInterpolationMethod.Bicubic);
            properties.Add("pivot", (Point)(new Point(-1, -1)));

            targetplane = Channel.all;
            applyMask = false;
        }

        /// <summary>
        /// The pivot defaults to the centre, using integer halves of the size.
        /// </summary>
        public Rotate(FloatImage image)
        {
            properties = new PropertiesCollection();
            properties.Add("amount", (float)0, (float)1, (float)1);
            properties.Add("fillcolor", (float[])(new float[3]));
            properties.Add("angle", (float)0);
            properties.Add("keepsize", (bool)true);
            properties.Add("method", (eInterpolationMethod)eInterpolationMethod.Bicubic);
            properties.Add("pivot", (Point)(new Point(image.Width / 2, image.Height / 2)));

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
            eInterpolationMethod method = (eInterpolationMethod)properties["method"];
            // C# % keeps the sign, so −370 becomes −10, and 360 becomes 0, which returns without
            // any change.
            float theta = ((float)properties["angle"]) % 360.0f; // to be safe
            bool bKeepSize = (bool)properties["keepsize"];
            float[] fillColor = new float[3];
            Point p = (Point)properties["pivot"];

            if(theta == 0)
                return;

            int srcW = image.Width;
            int srcH = image.Height;

            // The angle is negated and converted to radians; the sines and cosines below rotate
            // destination offsets back into source positions.
            double rotCosTheta = -theta * Math.PI / 180.0;
            double fCosTheta = Math.Cos(rotCosTheta);
            double fSinTheta = Math.Sin(rotCosTheta);

            double fOx = srcW / 2.0;
            double fOy = srcH / 2.0;
            // The pivot is used only when both coordinates are positive; a pivot on row 0 or
            // column 0 falls back to the centre.
            if (p.X > 0 && p.Y > 0)
            {
                fOx = p.X;
                fOy = p.Y;
            }

            // dimension of the target
            double fLeft, fTop;
            int nDstW, nDstH;
            // Destination pixel (nx, ny) stands for the offset (nx − fLeft, ny − fTop) from the
            // pivot. With keepsize, the pivot therefore stays at the same pixel in the output.
            if (bKeepSize)
            {
                fLeft = fOx;
                fTop = fOy;
                nDstW = srcW;
                nDstH = srcH;
            }
            else
            {
                // p1 to p4 are the corners of the box from (0, 0) to the pivot after rotation, and
                // their spread along each axis is half the output size. For 100×50 with the centre
                // pivot and angle 90, the spreads are 25 and 50, giving a 50×100 output.
                double p1x = fOx * fCosTheta;
                double p1y = fOx * fSinTheta;
                double p2x = fOx * fCosTheta - fOy * fSinTheta;
                double p2y = fOx * fSinTheta + fOy * fCosTheta;
                double p3x = -fOy * fSinTheta;
                double p3y = fOy * fCosTheta;
                double p4x = 0;
                double p4y = 0;

                fLeft = Math.Max(Math.Max(p1x, p2x), Math.Max(p3x, p4x)) -
                    Math.Min(Math.Min(p1x, p2x), Math.Min(p3x, p4x));

                fTop = Math.Max(Math.Max(p1y, p2y), Math.Max(p3y, p4y)) -
                    Math.Min(Math.Min(p1y, p2y), Math.Min(p3y, p4y));

                nDstW = (int)(fLeft * 2 + 0.5);
                nDstH = (int)(fTop * 2 + 0.5);
            }
            // Has the source's plane count and is filled in row order by the single running index.
            FloatImage dst = new FloatImage(nDstW, nDstH, image.ColorPlanes);

            // some other values 
            int channels = image.ColorPlanes;
            // Holds the source image's stride; every srcIndex and offset below is computed with
            // it.
            int dstStride = image.Stride;
            // Walks through dst.Data; every branch advances it by channels per pixel, so output
            // pixels land in order.
            int index = 0;
            switch (method)
            {
                case eInterpolationMethod.NearestNeighbor:
                    double fX, fY;
                    int ix, iy;
                    fY = -fTop;

                    for (int ny = 0; ny < nDstH; ny++)
                    {
                        fX = -fLeft;
                        for (int nx = 0; nx < nDstW; nx++)
                        {
                            // Truncation goes toward zero, so positions between −1 and 0 become 0
                            // and count as inside.
                            ix = (int)(((fCosTheta * fX) + (fSinTheta * fY) + fOx));
                            iy = (int)(((-fSinTheta * fX) + (fCosTheta * fY) + fOy));

                            // Computed before the range check and used only when the pixel is
                            // inside.
                            uint srcIndex = (uint)((iy * dstStride + ix * channels));

                            for (int k = 0; k < channels; k++, index++)
                            {
                                if (ix < 0 || iy < 0 || ix >= srcW || iy >= srcH)
                                {
                                    dst.Data[index] = fillColor[k];
                                }
                                else
                                {
                                    dst.Data[index] = image.Data[srcIndex++];
                                }

                            }
                            fX++;
                        }
                        fY++;
                    }
                    break;

                case eInterpolationMethod.Bilinear:
                    double lfX, lfY;
                    float lfpX, lfpY, lrfX, lrfY, lrpX, lrpY;
                    int px, py, px1, py1;
                    // maxX holds the last row index and maxY the last column index; both clamp the
                    // second neighbour below.
                    int maxX = srcH - 1;
                    int maxY = srcW - 1;
                    lfY = -fTop;
                    for (int ny = 0; ny < nDstH; ny++)
                    {
                        lfX = -fLeft;
                        for (int nx = 0; nx < nDstW; nx++)
                        {
                            lfpX = (float)(fCosTheta * lfX + fSinTheta * lfY + fOx);
                            lfpY = (float)(-fSinTheta * lfX + fCosTheta * lfY + fOy);

                            px = (int)lfpX;
                            py = (int)lfpY;

                            if (px < 0 || py < 0 || px >= srcW || py >= srcH)
                            {
                                for (int k = 0; k < channels; k++, index++)
                                    dst.Data[index] = fillColor[k];
                            }
                            else
                            {
                                // On the last column or row the second neighbour is the pixel
                                // itself, which keeps the 2×2 block inside the image.
                                px1 = (px == maxY) ? px : px + 1;
                                py1 = (py == maxX) ? py : py + 1;

                                // get the values for the pixels required

                                lrfX = (float)(lfpX - px);

                                // Positions between −1 and 0 truncate to pixel 0 with a negative
                                // fraction; clamping it to 0 takes pixel 0 at full weight.
                                if (lrfX < 0.0f)
                                    lrfX = 0.0f;

                                lrpX = (1.0f - lrfX);

                                lrfY = (float)(lfpY - py);
                                if (lrfY < 0.0f)
                                    lrfY = 0.0f;
                                lrpY = (1.0f - lrfY);

                                // Offsets of the first plane of the four neighbours; each advances
                                // by one per plane. At (10.25, 4.5) the result is 0.5 ×
                                // (0.75·p(10,4) + 0.25·p(11,4)) + 0.5 × (0.75·p(10,5) +
                                // 0.25·p(11,5)).
                                uint offset = (uint)Math.Max((py * dstStride + px * channels), 0);
                                uint offsetx = (uint)Math.Max((py * dstStride + px1 * channels), 0);
                                uint offsety = (uint)Math.Max((py1 * dstStride + px * channels), 0);
                                uint offsetxy = (uint)Math.Max((py1 * dstStride + px1 * channels), 0);
                                for (int k = 0; k < channels; k++, index++)
                                {
                                    float fx1 = (lrpX * image.Data[offset++] + lrfX * image.Data[offsetx++]);
                                    float fx2 = (lrpX * image.Data[offsety++] + lrfX * image.Data[offsetxy++]);

                                    dst.Data[index] = (lrpY * fx1 + lrfY * fx2);
                                }
                            }
                            lfX += 1.0f;
                        }
                        lfY += 1.0f;
                    }
                    break;

                case eInterpolationMethod.Bicubic:
                    double lfXX, lfYY;
                    float lfPixelX, lfPixelY, w1, w2, cw, wy, wxy;
                    int lnPxi, lnPyi, pX, pY, x, y;

                    // Last row and last column indices; clamping to them repeats border pixels
                    // where the 4×4 neighbourhood runs off the image.
                    int dstv = srcH - 1;
                    int dsth = srcW - 1;
                    lfYY = -fTop;

                    for (int ny = 0; ny < nDstH; ny++)
                    {
                        lfXX = -fLeft; // rotation origin is now at the pivot
                        for (int nx = 0; nx < nDstW; nx++)
                        {
                            lfPixelX = (float)((fCosTheta * lfXX + fSinTheta * lfYY) + fOx);
                            lfPixelY = (float)((-fSinTheta * lfXX + fCosTheta * lfYY) + fOy);

                            lnPxi = (int)lfPixelX;
                            lnPyi = (int)lfPixelY;

                            if (lnPxi < 0 || lnPyi < 0 || lnPxi >= srcW || lnPyi >= srcH)
                            {
                                for (int k = 0; k < channels; k++, index++)
                                    dst.Data[index] = fillColor[k];
                            }
                            else
                            {
                                // Fraction of the position within its pixel; the neighbourhood
                                // spans offsets −1 to 2 around the truncated position.
                                w1 = lfPixelX - lnPxi;
                                w2 = lfPixelY - lnPyi;

                                for (int k = 0; k < channels; k++, index++)
                                {
                                    cw = 0.0f;
                                    for (int P = -1; P < 3; P++)
                                    {
                                        // The kernel is symmetric, so the order of subtraction
                                        // doesn't matter. At a whole-pixel position the weights
                                        // per axis are 1/6, 2/3, 1/6 and 0, which smooths the
                                        // sample rather than reproducing it.
                                        wy = BiCubicKernel(w2 - (P));
                                        pY = lnPyi + P;

                                        if (pY < 0) pY = 0;
                                        if (pY > dstv) pY = dstv;

                                        for (int Q = -1; Q < 3; Q++)
                                        {
                                            // do the convolution
                                            wxy = wy * BiCubicKernel(Q - w1);
                                            pX = lnPxi + Q;

                                            if (pX < 0) pX = 0;
                                            if (pX > dsth) pX = dsth;

                                            x = pY * dstStride + pX * channels + k;
                                            cw += (wxy * image.Data[x]);
                                        }
                                    }
                                    // The 16 weights sum to 1, so flat areas keep their value.
                                    dst.Data[index] = cw;
                                }

                            }
                            lfXX += 1.0f;
                        }
                        lfYY += 1.0f;
                    }
                    break;
            }

            // image is loaded from dst through FromFloatImage, and then dst is disposed.
            image.FromFloatImage(dst);

            dst.Dispose();
        }

        /// <summary>
        /// Cubic B-spline weight for distance x: the truncated cubes of x + 2, x + 1, x and x − 1
        /// combined with coefficients 1, −4, 6, −4, divided by 6. The weight is 0 from 2 outward on
        /// both sides, 2/3 at 0 and 1/6 at ±1; x = 1 gives (27 − 32 + 6) / 6 = 1/6.
        /// </summary>
        private static float BiCubicKernel(float x)
        {
            if (x > 2.0f)
                return 0.0f;

            float a, b, c, d;
            float xm1 = x - 1.0f;
            float xp1 = x + 1.0f;
            float xp2 = x + 2.0f;

            if ((xp2) <= 0.0f) a = 0.0f; else a = xp2 * xp2 * xp2;
            if ((xp1) <= 0.0f) b = 0.0f; else b = xp1 * xp1 * xp1;
            if ((x) <= 0.0f) c = 0.0f; else c = x * x * x;
            if ((xm1) <= 0.0f) d = 0.0f; else d = xm1 * xm1 * xm1;

            return (0.16666666666666666667f * (a - (4.0f * b) + (6.0f * c) - (4.0f * d)));
        }

    }
}
