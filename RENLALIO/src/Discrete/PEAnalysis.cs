/*
 * Aligns several recorded curves against one chosen base curve and averages them into a mean
 * curve, and draws them together. Curves are added with AddCurve, and idxBase marks the base
 * curve. Analyze normalizes and resamples every curve and scales each one to a shared RMS. It then
 * finds each curve's shift against the base by FFT cross-correlation and rewrites the curve
 * shifted by that amount. Finally it appends the point-wise average as a new last curve, which
 * DrawHist shows alone when ShowMeanCurves is set.
 */
using System;
using System.Collections;
using System.Drawing;
using AForge.Fourier;

namespace RENLALIO.Discrete
{
    public class PEAnalysis
    {
        /// <summary>
        /// Holds DiscreteSamples objects; after Analyze the last entry is the averaged curve.
        /// </summary>
        ArrayList samples;
        int idxBase;
        Color[] color;
        int numcolors;
        bool showMeanCurves;

        public int SampleBase
        {
            get { return idxBase; }
            // Values at or above the current curve count are ignored, so the base index keeps its
            // previous value.
            set { if (value < samples.Count)   idxBase = value; }
        }

        public int Count
        {
            get { return samples.Count; }
        }

        public bool ShowMeanCurves
        {
            set { showMeanCurves = value; }
        }

        public Color[] Colors
        {
            get { return color; }
            set { color = value; }
        }

        public PEAnalysis(int n)
        {
            samples = new ArrayList();

            idxBase = 0;
            
            showMeanCurves = false;

            InitColros();
        }

        public PEAnalysis()
        {
            samples = new ArrayList();
            // -1 marks that there is no base curve yet; the first AddCurve sets it to 0.
            idxBase = -1;
            showMeanCurves = false;

            InitColros();
        }

        public void Dispose()
        {
            // Each curve is disposed before it is removed; the list is then set to null, so Reset
            // must create a new one before more curves are added.
            while (samples.Count > 0)
            {
                DiscreteSamples m = (DiscreteSamples)samples[0];
                m.Dispose();
                m = null;
                samples.RemoveAt(0);
            }

            samples.Clear();
            samples = null;
          }

        public void Reset()
        {
            Dispose();
            samples = new ArrayList();
        }

        private void InitColros()
        {
            numcolors = 13;
            color = new Color[numcolors];
            color[0] = Color.Gold;
            color[1] = Color.AliceBlue;
            color[2] = Color.Moccasin;
            color[3] = Color.Purple;
            color[4] = Color.YellowGreen;
            color[5] = Color.Orange;
            color[6] = Color.Pink;
            color[7] = Color.LightCyan;
            color[8] = Color.Beige;
            color[9] = Color.Yellow;
            color[10] = Color.Orchid;
            color[12] = Color.PaleGreen;
        }

        public void Add(int sample, double dx, double dt)
        {
            // Indices at or beyond Count are ignored, so samples for a missing curve are dropped.
            if (sample < samples.Count)
                ((DiscreteSamples)samples[sample]).Add(dx, dt);
        }

        public void AddCurve(DiscreteSamples sample)
        {
            samples.Add(sample);
            if (idxBase == -1)
                idxBase = 0;
        }

        public void AddCurve(Measures meassure)
        {
            // Only the X values and times are copied; the Y curve of the measures is not carried
            // over.
            DiscreteSamples d = new DiscreteSamples();
            for (int i = 0; i < meassure.Count; i ++)
                d.Add(meassure.X(i), meassure.T(i));

            AddCurve(d);
        }

        #region draw
        /// <summary>
        /// Dibuja en la imagen los componentes de la transformada de una serie dada la escala horizontal en segundos/pixel
        /// y la sensitividad (factor del modulo)
        /// </summary>
        public System.Drawing.Bitmap DrawHist(int width, int height, float Xfactor, float Yfactor, bool forcesize)
        {
            if (samples.Count == 0 || width <= 0 || height <= 0)
                return null;


            int sample=0;
            //draws the idxBase curve
            int toDraw=idxBase;
            // The mean curve appended by Analyze is the last entry, and it is drawn on its own.
            if (showMeanCurves)
                toDraw = samples.Count - 1;

            DiscreteSamples med=(DiscreteSamples)samples[toDraw];
            // The first curve drawn always gets color[0]; the others take colors from index 1
            // onward.
            med.SetColor = color[sample++];
            Bitmap im = med.DrawHist(width, height, Xfactor, Yfactor, forcesize);
            

            if (showMeanCurves)
                return im;

            double maxd=0;
            // The bound Count - 1 leaves out the last curve, which is the mean added by Analyze,
            // so only the base and the other source curves are overlaid.
            for (int i = 0; i < samples.Count -1 ; i++)
            {
                if (i == idxBase)
                    continue;

                med = (DiscreteSamples)samples[i];
                med.SetColor = color[sample++];
                med.DreawTLine = true;

                // Once the counter reaches numcolors it wraps back to 1, so color[0] stays
                // reserved for the first curve drawn.
                if (sample == numcolors)
                    sample = 1;
                
                // This overload draws onto the existing bitmap passed by reference.
                med.DrawHist(ref im, Xfactor, Yfactor, true, ref maxd);
            }



            return im;
           
        }
        #endregion

        public void Analyze()
        {
            if (samples.Count == 0)
                return;

            double sampling = 2;
            int shortest = 1000000; ;
            double meanrms = 0;

            for (int j = 0; j < samples.Count; j ++)
            {
                DiscreteSamples d = (DiscreteSamples)samples[j];
                d.Normalize();
                // A step of 1/2 gives every curve the same time grid, so array indices can be
                // compared across curves.
                d.Resample(1 / sampling);
                d.ResetStatistics();
                meanrms += d.RMS();

                if (d.Count < shortest)
                    shortest = d.Count;
            }

            meanrms /= samples.Count;
            //normalize all  curves so the rms are the same

            for (int j = 0; j < samples.Count; j++)
            {
                DiscreteSamples d = (DiscreteSamples)samples[j];                

                // Scales every curve to the mean RMS; for example, RMS values 2 and 4 give a mean
                // of 3 and factors of 1.5 and 0.75.
                double factor = meanrms / d.RMS();
                d.Amplify(factor);
            }


            // Analyze frequencies
            int N = NSamplesNeeded(shortest);

            DiscreteSamples dbase = (DiscreteSamples)samples[idxBase];
            // N comes from the shortest curve, so longer curves are cut to N points and shorter
            // ones are padded with zeros.
            AForge.Fourier.Complex[] fw = GetComplexData(dbase, N);
            FourierTransform.FFT(fw, AForge.Fourier.FFTDirection.Forward);

            double[] offs = new double[samples.Count];
            offs[idxBase] = 0;
            for (int i = 0; i < samples.Count; i ++)
            {
                if (i == idxBase)
                    continue;

                DiscreteSamples med = (DiscreteSamples)samples[i];
                AForge.Fourier.Complex[] fMedium = GetComplexData(med, N);

                FourierTransform.FFT(fMedium, AForge.Fourier.FFTDirection.Forward);
                

                AForge.Fourier.Complex[] res = new AForge.Fourier.Complex[N];
                for (int j = 0; j < N; j++)
                {
                    AForge.Fourier.Complex c = new AForge.Fourier.Complex(fMedium[j]);
                    c.Conjugate();
                    // Multiplying the base spectrum by the conjugate of this curve's spectrum,
                    // then transforming back, gives their circular cross-correlation. The index of
                    // its peak is the shift between the two curves.
                    res[j] = fw[j] * c;
                }

                FourierTransform.FFT(res, AForge.Fourier.FFTDirection.Backward);

                float currentpos = 0;
                float currentMax = 0;

                for (int j = 0; j < N; j ++)
                {
                    if (res[j].Magnitude > currentMax)
                    {
                        currentMax = res[j].Magnitude;
                        currentpos = j;
                    }
                }

                //because of the symmetry of the fft the indexes need correction
                if (currentpos > N / 2)
                    currentpos -= N;

                //this is the offset to apply to the medium in order to allign it with the base
                offs[i] = currentpos;

                fMedium = null;
                res = null;

                //We now need to create a new alligned medium to substract 
                DiscreteSamples dd = new DiscreteSamples();

                // Exactly one of the two conditions holds for each j, so dd gets one point per
                // index. With an offset of 3, dd[0..2] are 0 and dd[3] is med[0].
                for (int j = 0; j < med.Count && j < dbase.Count; j++)
                {
                    if (j < (int)offs[i] || j - (int)offs[i] >= med.Count)
                        dd.Add(0, dbase.dT[j]);

                    if (j >= (int)offs[i] && j - (int)offs[i] < med.Count)
                        dd.Add(med.dX[j - (int)offs[i]], dbase.dT[j]);
                }

                //we need to sample at the same rate as all other samples
                for (int j = dd.Count; j < dbase.Count; j ++)
                {
                    // Pads with zeros so the aligned curve has as many points as the base and uses
                    // the base's times.
                    dd.Add(0, dbase.dT[j]);
                }

                //now we have the alligned curve so we just need to substract it to the interpolated rest of the curves
                med.Reset();
                // The curve is replaced in place by its aligned version, so a later Analyze call
                // works on shifted data.
                for (int j = 0; j < dd.Count; j++)
                {
                    med.Add(dd.dX[j], dd.dT[j]);
                }
            }

            fw = null;

            DiscreteSamples dsDiff = new DiscreteSamples();
            
            for (int j = 0; j < dbase.Count; j ++)
            {
                double sum = (double)dbase.dX[j];
                double pond = 1;
                // Averages, at each index, the base and every other curve that is long enough to
                // reach it; pond counts the values added.
                for (int i = 0; i < samples.Count; i++)
                {
                    DiscreteSamples med = (DiscreteSamples)samples[i];
                    if (i != idxBase && j < med.Count)
                    {
                        sum += med.dX[j];
                        pond ++;
                    }
                }
                dsDiff.Add(sum / pond, dbase.dT[j]);
            }

            // Appended after the loops, so the mean curve took no part in this averaging.
            samples.Add(dsDiff);
        }

        AForge.Fourier.Complex[] GetComplexData(DiscreteSamples med, int lenght)
        {
            AForge.Fourier.Complex[] fMedium = new AForge.Fourier.Complex[lenght];
            
            // Only the real parts are set; entries past the end of the curve keep their default
            // zero, which pads the transform input.
            for (int j = 0; j < med.Count && j < lenght; j ++)
            {
                fMedium[j].Re = (float)med.dX[j];
            }

            return fMedium;
        }

        // Returns the number of samples needed to use in a FFT computation
        private static int NSamplesNeeded(int len)
        {
            // Returns the first power of two at or above len, scanning down from 2^17. For
            // example, 300 gives 512 and 256 gives 256; a length of 1 returns 0.
            for (int n = 16; n >= 0; n--)
            {
                if (1 << n < len)
                    return 1 << (n + 1);
            }

            return 0;
        }
    }
}
