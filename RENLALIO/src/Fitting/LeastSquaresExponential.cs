/*
 * Fits V = m·a^T by regressing the natural log of each first value on its time through the base
 * class's Stats, then evaluates that curve at T. The regression is redone only on the first call
 * or when the sampler's counts or first sums change.
 */
using System;
using System.Linq;

namespace RENLALIO.Fitting {
    public class LeastSquaresExponential:Interpolate {
        private Double dTSum;
        private int dTCount;
        private Double dVSum;
        private int dVCount;
        private Boolean compute;
        Double infinity = 1.0000000200408773e+20;
        public LeastSquaresExponential(RENLALIO.Discrete.Sampler sampler)
            : base(sampler) {
            compute = true;
                dTSum = 0;
                dTCount = 0;
                dVSum = 0;
                dVCount = 0;
        }

        public override void Destroy() {
        }

        public override Double Fit(Double T) {
            Double a,ex,m;
            if ((compute == true) || (dTCount!=sampler.dT.Count) || (dTSum!=sampler.SumT[0]) || (dVCount!=sampler.dV.Count) || (dVSum!=sampler.SumV[0])) {
                compute = false;
                dTCount = sampler.dT.Count;
                dTSum = sampler.SumT[0];
                dVCount = sampler.dV.Count;
                dVSum = sampler.SumV[0];

                // The sums start again on every recompute, so earlier points are not counted twice.
                Reset();
                for (int i = 0; i < sampler.dT.Count; i++) {
                    Double val = sampler.dV[i][0];
                    // A zero value has no logarithm, so it is replaced by a small positive number
                    // first.
                    if (val == 0) val = 0.0001f;					
                    Stats(sampler.dT[i],(Double)Math.Log(val));
                }
            }
            // a = e^slope and m = e^intercept, so the result is e^(intercept + slope·T); slope 0.5
            // and intercept 0 give e^1 ≈ 2.718 at T = 2.
            a = (Double)Math.Exp(slope);
            m = (Double)Math.Exp(intercept);
            ex=(Double)Math.Pow(a,T);
            return m*ex;
            }
    }
}
