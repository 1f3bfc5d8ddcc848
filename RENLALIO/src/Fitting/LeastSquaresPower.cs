/*
 * Fits V = e^intercept·T^slope by regressing ln|V| on ln|T| through the base class's Stats, which
 * turns the power law into a straight line, then evaluates it at T. The regression is redone only
 * on the first call or when the sampler's counts or first sums change.
 */
using System;
using System.Linq;

namespace RENLALIO.Fitting {
    public class LeastSquaresPower:Interpolate {
        public LeastSquaresPower(RENLALIO.Discrete.Sampler sampler)
            : base(sampler) {
            compute = true;
            dTSum = 0;
            dTCount = 0;
            dVSum = 0;
            dVCount = 0;
        }

        Double dTSum;
        int dTCount;
        Double dVSum;
        int dVCount;
        Boolean compute;
        Double infinity = 1.0000000200408773e+20;
        public override void Destroy() {
        }

        public override Double Fit(Double T) {
            if ((compute == true) || (dTCount!=sampler.dT.Count) || (dTSum!=sampler.SumT[0]) || (dVCount!=sampler.dV.Count ) || (dVSum!=sampler.SumV[0])) {
                compute = false;
                dTCount = sampler.dT.Count;
                dTSum = sampler.SumT[0];
                dVCount = sampler.Count;
                dVSum = sampler.SumV[0];
                Reset();
                for (int i = 0; i < sampler.dT.Count; i++) {
                    Double x, y;
                    // Absolute values keep the logs defined for negative inputs, and zeros become
                    // a small positive number.
                    x = Math.Abs(sampler.dT[i]);
                    if (x == 0) x = 0.0001f;
                    x = (Double)Math.Log(x);
                    y = Math.Abs(sampler.dV[i][0]);
                    if (y == 0) y = 0.0001f;
                    y = (Double)Math.Log(y);
                    Stats(x, y);
                }
            }
            // Where T^slope exceeds the infinity field, that field is returned; otherwise slope 2
            // and intercept ln 3 give 3·16 = 48 at T = 4.
            if ((Double)Math.Pow(T, slope) > infinity) return infinity;
            else
                return (Double)Math.Exp(intercept) * (Double)Math.Pow(T, slope);
        }
    }
}
