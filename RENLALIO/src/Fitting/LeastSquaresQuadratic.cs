/*
 * Evaluates at T a quadratic fitted by least squares with polyRegression(2), caching the
 * coefficients until the sampler's dT or dV count or first SumT or SumV entry changes; at least
 * three time points are required.
 */
using System;
using System.Linq;

namespace RENLALIO.Fitting {
    public class LeastSquaresQuadratic:Interpolate {
        Double[] cc;
        Double dTSum;
        int dTCount;
        Double dVSum;
        int dVCount;
        Boolean compute;

        public LeastSquaresQuadratic(RENLALIO.Discrete.Sampler sampler):base(sampler) {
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

            if (sampler.dT.Count<3) throw new Exception("Can't compute Cubic fitting");
            if ((compute == true) || (dTCount!=sampler.dT.Count) || (dTSum!=sampler.SumT[0]) || (dVCount!=sampler.dV.Count) || (dVSum!=sampler.SumV[0])) {
                compute = false;
                dTCount = sampler.dT.Count;
                dTSum = sampler.SumT[0];
                dVCount = sampler.dV.Count;
                dVSum = sampler.SumV[0];
                cc = polyRegression(2);
            }
            if (cc == null) throw new Exception("Can't compute Cubic fitting");

            // cc[0] is the constant term: cc = {1,2,3} at T = 2 gives 3·4 + 2·2 + 1 = 17.
            Double res = cc[2] * T * T + cc[1] * T + cc[0];
            return res;
        }
    }
}
