/*
 * Evaluates at T a cubic fitted by least squares to the sampler's points, using coefficients from
 * the base class's polyRegression(3). The coefficients are cached and recomputed only on the first
 * call or when the dT or dV count, or the first SumT or SumV entry, differs from the last seen
 * values.
 */
using System;
using System.Linq;

namespace RENLALIO.Fitting {
    public class LeastSquaresCubic:Interpolate {
        private Double[] cc;
        private Double dTSum;
        private int dTCount;
        private Double dVSum;
        private int dVCount;
        private Boolean compute;
        public LeastSquaresCubic(RENLALIO.Discrete.Sampler sampler)
            : base(sampler) {
                compute = true;
                dTSum = 0;
                dTCount = 0;
                dVSum = 0;
                dVCount = 0;
        }
        public override void Destroy() {
            cc = null;
        }
        public override Double Fit(Double T) {

            if (sampler.dT.Count < 4) throw new Exception("Can't compute Cubic fitting");
            if ((compute == true) || (dTCount!=sampler.dT.Count) || (dTSum!=sampler.SumT[0]) || (dVCount!=sampler.dV.Count) || (dVSum!=sampler.SumV[0])) {
                compute = false;
                dTCount = sampler.dT.Count;
                dTSum = sampler.SumT[0];
                dVCount = sampler.dV.Count;
                dVSum = sampler.SumV[0];
                cc = polyRegression(3);
            }
            if (cc == null) throw new Exception("Can't compute Cubic fitting");
            Double T2 = T*T;
            Double _T = T2*T;
            // cc holds the constant term first, so cc = {1,0,0,2} at T = 2 gives 2·8 + 1 = 17.
            var res = cc[3] * _T + cc[2] * T2 + cc[1] * T + cc[0];
            return res;

        }
    }
}
