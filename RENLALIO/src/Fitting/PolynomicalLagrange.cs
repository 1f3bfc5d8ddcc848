/*
 * Evaluates at Val the Lagrange polynomial through the sampler's points, using as many points as
 * both dT and dV hold.
 */
using System;
using System.Linq;

namespace RENLALIO.Fitting {
    public class PolynomicalLagrange:Interpolate {
        public PolynomicalLagrange(RENLALIO.Discrete.Sampler sampler)
            : base(sampler) {
        }

        public override void Destroy() {
        }

        public override Double Fit(Double Val) {
            int count = Math.Min(sampler.dT.Count, sampler.dV.Count);
            Double[] p = new Double[count];
            Double sum;
            // p[i] is the product of (Val − t_j)/(t_i − t_j) over j ≠ i; for times 0 and 1 at Val
            // = 0.5 both weights are 0.5. Repeated times make d zero.
            for (int i = 0; i < count; i++) {
                Double u = 1;
                Double d = 1;
                for (int j = 0; j < count; j++) {
                    if (j != i) {
                        u *= (Val - sampler.dT[j]);
                        d *= (sampler.dT[i] - sampler.dT[j]);
                    }
                }
                p[i] = u / d;
            }
            sum = 0;
            for (int i = 0; i < count; i++)
                sum += (sampler.dV[i][0] * p[i]);
            p = null;
            return sum;

        }
    }
}
