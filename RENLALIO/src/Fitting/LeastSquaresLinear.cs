/*
 * Evaluates a straight line at T, from the sampler's first slope and intercept when a sampler is
 * given, otherwise from the base class's slope and intercept, which the parameterless constructor
 * clears through Reset.
 */
using System;

namespace RENLALIO.Fitting {
    public class LeastSquaresLinear:Interpolate {
        public LeastSquaresLinear(RENLALIO.Discrete.Sampler sampler)
            : base(sampler) {
        }
        public LeastSquaresLinear() : base(null) {
            Reset();
        }
        public override void Destroy() {
           
        }

        public override Double Fit(Double T) {

            if (sampler == null) return slope*T + intercept;
            else
              return sampler.slope[0] * T + sampler.intercept[0];
        }
    }
}
