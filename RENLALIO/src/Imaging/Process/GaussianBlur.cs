/*
 * Blurs a rectangular region of a FloatImage with a separable Gaussian. Apply reads the radius,
 * and SetRadius builds one integer-weighted 1-D kernel into static fields. ConvoluteDimension then
 * runs twice: first along rows on the target region, then along columns on that intermediate
 * result. Each pass blends its output with its input by amount and touches only the selected
 * colour plane. When a mask of the image's size is enabled it weights the final mix per sample,
 * and Draw writes the result back into the image at TargetRegion.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;

namespace RENLALIO.Imaging.Process
{
    /// <summary>
    /// Separable Gaussian blur: a horizontal then a vertical 1-D pass over the target region,
    /// blended with the source by "amount" and by the mask when one is applied, and written back
    /// through Draw.
    /// </summary>
    public class GaussianBlur : IProcess, IGProcess
    {
        /// <summary>
        /// Holds "radious" (0 to 50) and "amount" (0 to 1), which Apply and ConvoluteDimension read
        /// by name.
        /// </summary>
        private PropertiesCollection properties;
        /// <summary>
        /// Colour plane to blur: Channel.all processes every interleaved plane, and any other value
        /// only the plane whose index equals it.
        /// </summary>
        private Channel targetplane;
        /// <summary>
        /// Region that is blurred and written back; it is reset to the full image whenever an image
        /// is supplied.
        /// </summary>
        private Rectangle targetRegion;
        private FloatImage image;
        /// <summary>
        /// Per-sample weights in the same layout as image; used only when applyMask is set and its
        /// Count matches the image's.
        /// </summary>
        private FloatImage mask;

        private bool applyMask;

        public PropertiesCollection Properties
        {
            get { return properties; }
            set { properties = value; }
        }
        public string Name
        {
            get { return "Gaussian Blur"; }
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
        /// Sum of the integer taps built by SetRadius. Like m_Dim and m_FilterVector it is static,
        /// so all instances share one kernel; Apply rebuilds it through SetRadius right before both
        /// passes read it.
        /// </summary>
        private static int m_Denominator = 0;
        private static int m_Dim = 0; // dim of vector, always odd
        /// <summary>
        /// 251 taps is exactly what a radius of 50 needs (5 × 50 + 1), so any radius above 50 makes
        /// SetRadius return false.
        /// </summary>
        private static int m_MaxDim = 251; // max dim of vector

        /// <summary>
        /// Indexed 0 to m_Dim − 1, with the peak at m_Dim / 2 and equal weights on both sides of
        /// it.
        /// </summary>
        private static float[] m_FilterVector; // for optimization, only store 1 dim of the 2-dimension Gauss function



        /// <summary>
        /// Defaults to radius 1 and full amount. image and TargetRegion stay unset until SetImage,
        /// and Apply does nothing while image is null.
        /// </summary>
        public GaussianBlur()
        {
            properties = new PropertiesCollection();
            properties.Add("radious", (float)0, (float)50, (float)1);
            properties.Add("amount", (float)0, (float)1, (float)1);

            targetplane = Channel.all;
            applyMask = false;
        }

        /// <summary>
        /// Defaults to radius 0, which gives a one-tap kernel, so both passes only copy the region;
        /// TargetRegion covers the whole image.
        /// </summary>
        public GaussianBlur(FloatImage image)
        {
            properties = new PropertiesCollection();
            properties.Add("radious", (float)0, (float)50, (float)0);
            properties.Add("amount", (float)0, (float)1, (float)1);

            this.image = image;

            targetplane = Channel.all;
            targetRegion = new Rectangle(0, 0, image.Width, image.Height);
            applyMask = false;
        }

        /// <summary>
        /// Resets TargetRegion to the full image, so a custom region must be set after this call.
        /// </summary>
        public void SetImage(FloatImage image)
        {
            this.image = image;
            targetRegion = new Rectangle(0, 0, image.Width, image.Height);
        }

        /// <summary>
        /// The tap count is 5 × radius + 1, truncated and made odd; a radius needing more than 251
        /// taps returns false with m_Dim left at 0. Taps are exp(−i²/2r²) scaled by exp(h²/2r²) and
        /// truncated to int, where h is the half width, so the outer taps come out near 1 and the
        /// centre tap is largest. For radius 1: 6 taps become 7, h = 3, the centre is 90, and the
        /// next taps out are 54 and 12.
        /// </summary>
        private static bool SetRadius(double radius)
        {
            m_Dim = 0;
            uint u32Dim = (uint)(5 * radius + 1);
            if (u32Dim > m_MaxDim)
                return false;

            // Setting the low bit makes the count odd so there is one centre tap; 6 becomes 7 and
            // 11 stays 11.
            u32Dim |= 1;

            m_Dim = (int)u32Dim;
            if (m_Dim == 0)
                return true;

            m_FilterVector = new float[m_Dim];

            // filter
            u32Dim /= 2;
            double dSigma2 = 2 * radius * radius;
            // Scaling factor that puts the smallest tap, at distance u32Dim from the centre, at
            // about 1 before the cast to int.
            double maxVal = Math.Exp(u32Dim * u32Dim / dSigma2);

            m_Denominator = (int)maxVal;
            m_FilterVector[u32Dim] = m_Denominator; // max value

            for (UInt32 i = 1; i <= u32Dim; i++)
            {
                int power = -(int)(i * i);
                Int32 val = (int)(maxVal * Math.Exp(power / dSigma2));

                m_FilterVector[u32Dim - i] = val;
                m_FilterVector[u32Dim + i] = val;
                // Each side tap is added twice because it is stored on both sides of the centre.
                m_Denominator += 2 * val;
            }
            return true;
        }

        /// <summary>
        /// Runs one 1-D pass over rect of srcImg and returns a new image the size of that rect.
        /// Planes are interleaved, so each line is walked with a step. Along a row the step is
        /// ColorPlanes and lines are one row apart; along a column the step is a full row and lines
        /// are one pixel apart. Each line is split into head, middle and tail, so the kernel is cut
        /// at both ends and renormalised by the taps it actually used. The kernel is static, so
        /// SetRadius must run first.
        /// </summary>
        private FloatImage ConvoluteDimension(FloatImage srcImg, Rectangle rect, bool bHorizontal)
        {
            float fB = (float)properties["amount"];
            Rectangle nRect;
            // A rect with the image's size is treated as the whole image from the origin, whatever
            // its X and Y.
            if (rect.Width == srcImg.Width && rect.Height == srcImg.Height)
                nRect = new Rectangle(0, 0, srcImg.Width, srcImg.Height);
            else
                nRect = rect;
            // A one-tap kernel (radius 0 or below 0.2) returns a plain copy with no amount
            // blending.
            if (m_Dim <= 1)
                return (FloatImage)srcImg.Clone(nRect);

            // dim must be odd

            FloatImage pCopy;
            if (rect.Width == srcImg.Width && rect.Height == srcImg.Height)
                pCopy = (FloatImage)srcImg.Clone();
            else
                pCopy = (FloatImage)srcImg.Clone(rect);

            uint head = (uint)(m_Dim / 2);
            int srcInc = pCopy.ColorPlanes;
            // pRet starts as a copy of the same area, so planes skipped by targetplane keep their
            // source values. pCopy and pRet have the same size, so one index addresses both.
            FloatImage pRet = (FloatImage)srcImg.Clone(nRect);
            if (pRet == null)
                return null;

            uint srcXWIdth, srcXHeight, srcYinc, dstYinc, srcXLineInc, dstXLineInc;
            // In the horizontal case srcXWIdth is the number of lines (rows) and srcXHeight the
            // samples per line (width); the vertical case swaps them.
            if (bHorizontal)
            {
                srcXWIdth = (uint)pRet.Height;
                srcXHeight = (uint)pRet.Width;
                srcYinc = (uint)srcInc;
                dstYinc = (uint)srcInc;
                srcXLineInc = (uint)(pCopy.Width * pCopy.ColorPlanes);
                dstXLineInc = (uint)(pRet.Width * pCopy.ColorPlanes);
            }
            else
            {
                srcXWIdth = (uint)pRet.Width;
                srcXHeight = (uint)pRet.Height;
                srcYinc = (uint)(pCopy.Width * pCopy.ColorPlanes);
                dstYinc = (uint)(pRet.Width * pCopy.ColorPlanes);
                srcXLineInc = (uint)srcInc;
                dstXLineInc = (uint)srcInc;
            }

            // Lines shorter than the kernel get a head and tail of at most half the line each, so
            // the two never overlap. For example, a line of 4 with a 7-tap kernel gets head 2 and
            // no middle.
            if (head > srcXHeight / 2)
                head = srcXHeight / 2;

            uint srcHead = 0; // goes through source image color plane by color plane
            uint dstHead = 0;

            // Output = amount × filtered + (1 − amount) × input, with amount capped at 1. This
            // blend runs in each of the two passes, so at amount 0.5 the full 2-D blur, each
            // one-direction blur and the original get weight 0.25 each.
            float dAmount = (float)Math.Min(1, fB);
            float dRemaining = 1 - dAmount;
            // handle color by color
            for (int srcInedx = 0; srcInedx < srcInc; srcInedx++)
            {
                uint srcLine = srcHead; // goes through source image column by column
                uint dstLine = dstHead; // goes through destinating image column by column

                // Unselected planes keep what was copied into pRet, while srcHead and dstHead
                // still advance so later planes start at the right offset.
                if ((targetplane == Channel.all) || (srcInedx == (int)targetplane))
                {
                    // calculate a column of destinating image
                    for (uint i = 0; i < srcXWIdth; i++)
                    {
                        uint wstHead = dstLine; // goes through destinating image pixel by pixel in column

                        // calculate a pixel

                        // head
                        for (uint j = 0; j < head; j++)
                        {
                            // An output near the start has only j samples before it, so the window
                            // starts at sample 0 and skips the first h − j taps. With h = 3 and j
                            // = 1, samples 0 to 4 use taps 2 to 6.
                            uint filterIndex = (uint)(m_Dim / 2) - j;

                            // Window length: the sample itself, the j before it and h after it,
                            // cut at the line end for short lines.
                            uint headEnd = j + (uint)(m_Dim / 2) + 1;
                            if (headEnd > srcXHeight)
                                headEnd = srcXHeight;

                            float weightGross = 0;
                            float val = 0;
                            uint temp = srcLine;
                            for (uint k = 0; k < headEnd; k++)
                            {
                                weightGross += m_FilterVector[filterIndex];
                                val += m_FilterVector[filterIndex++] * pCopy.Data[temp];
                                temp += srcYinc;
                            }
                            if (weightGross != 0)
                                val /= weightGross;
                            // pCopy is read at the destination index, which is this same position
                            // before the pass, because both images have the same size.
                            pRet.Data[wstHead] = (dAmount * val + dRemaining * pCopy.Data[wstHead]);
                            wstHead += dstYinc;

                        }

                        // middle
                        for (uint j = head; j < srcXHeight - head; j++)
                        {
                            // This is 0 when head was not limited, so all taps are used. When head
                            // was limited, outer taps are dropped equally on both sides, keeping
                            // the window 2 × head + 1 wide.
                            uint filterIndex = (uint)(m_Dim / 2) - head;

                            float val = 0.0f;
                            float weightGross = 0;
                            uint start = j - head;
                            uint temp = srcLine + start * srcYinc;
                            for (uint k = start; k <= j + head; k++)
                            {
                                weightGross += m_FilterVector[filterIndex];
                                val += m_FilterVector[filterIndex++] * pCopy.Data[temp];
                                temp += srcYinc; // move data pointer by inc
                            }
                            // The sum of the taps used is the normaliser; for a full window it equals
                            // the precomputed sum of all taps.
                            val /= weightGross;

                            pRet.Data[wstHead] = (dAmount * val + dRemaining * pCopy.Data[wstHead]);
                            wstHead += dstYinc;
                        }

                        // tail
                        for (uint j = srcXHeight - head; j < srcXHeight; j++)
                        {
                            uint filterIndex = 0;

                            float val = 0;
                            float weightGross = 0;
                            // ibegin is the first sample under the kernel. It can fall below 0
                            // only on short lines where head was limited, and the taps before
                            // sample 0 are then skipped.
                            int ibegin = (int)j - m_Dim / 2;

                            if (ibegin < 0)
                            {
                                filterIndex = (uint)(-ibegin);
                                ibegin = 0;
                            }

                            uint temp = srcLine + (uint)ibegin * srcYinc;

                            // The window runs to the line end and drops the taps past it. For a
                            // line of 10 with h = 3 and j = 8, samples 5 to 9 use taps 0 to 4.
                            for (int k = ibegin; k < srcXHeight; k++)
                            {
                                weightGross += m_FilterVector[filterIndex];
                                val += m_FilterVector[filterIndex++] * pCopy.Data[temp];
                                temp += srcYinc;
                            }
                            if (weightGross != 0)
                                val /= weightGross;

                            pRet.Data[wstHead] = (dAmount * val + dRemaining * pCopy.Data[wstHead]);
                            wstHead += dstYinc;
                        }

                        // move to next column
                        srcLine += srcXLineInc;
                        dstLine += dstXLineInc;
                    }
                }
                // next color plane
                srcHead++;
                dstHead++;
            }


            // pCopy is only a working source; the caller gets pRet and disposes it.
            pCopy.Dispose();

            return pRet;
        }

        

        /// <summary>
        /// Needs an image from the constructor or SetImage. It returns with no change when image is
        /// null or the radius needs more than 251 taps.
        /// </summary>
        public void Apply()
        {
            if (image == null)
                return;

            float rad = (float)properties["radious"];
            if (!SetRadius(rad))
                return;
            // The horizontal pass crops to TargetRegion, so img and img2 have the region's size
            // and all later indexing into them is region-relative.
            FloatImage img = ConvoluteDimension(image, TargetRegion, true);

            // vertical convolution
            FloatImage img2 = ConvoluteDimension(img, new Rectangle(0, 0, img.Width, img.Height), false);
            // The intermediate is disposed once the vertical pass has produced img2 from it.
            img.Dispose();
            img = null;
            // With a mask of the image's size, each pixel keeps mask × blur + (1 − mask) × original.
            if (applyMask && mask != null && mask.Count == image.Count)
                for (int y = 0; y < img2.Height; y++)
                    for (int i = 0, idx = (TargetRegion.Y + y) * image.Stride + TargetRegion.X * image.ColorPlanes; i < img2.Stride; i++, idx++)
                        img2.Data[y * img2.Stride + i] = img2.Data[y * img2.Stride + i] * mask.Data[idx] + image.Data[idx] * (1 - mask.Data[idx]);
            // Draw copies img2 into image at TargetRegion; img2's rows line up with that region
            // because the horizontal pass cropped to it.
            RENLALIO.Imaging.MathProcess.Draw drawProcess = new RENLALIO.Imaging.MathProcess.Draw(image);
            drawProcess.TargetRegion = TargetRegion;
            drawProcess.OpImage = img2;
            drawProcess.Apply();
            img2.Dispose();
            img2 = null;
        }



    }
}
