using System;
using System.Collections.Generic;
using RENLALIO.Matrix;

namespace RENLALIO.Astronomy.Astrometry
{
    /// <summary>
    /// Fits the plate transformation from paired stars by least squares.
    /// </summary>
    public static class Transformation
    {
        /// <summary>
        /// Fits trans so that a[winnerA[i]] maps onto b[winnerB[i]] for the first n pairs with
        /// votes. The first fit takes the pairs with at least half the best votes; unless keepAll
        /// is set (pairs already known to match), each of up to maxIter passes then refits on the
        /// pairs within three deviations of the last fit, until the pairs stay the same or the
        /// deviation changes by less than haltSigma. False when too few pairs are left for the
        /// order.
        /// </summary>
        public static bool iter_trans(int n, List<Star> a, List<Star> b, int[] winnerVotes, int[] winnerA, int[] winnerB, bool keepAll, int maxIter, double haltSigma, ref Trans trans, AdjustType order)
        {
            int needed = order == AdjustType.Linear ? 3 : order == AdjustType.Quadratic ? 6 : 8;
            List<int> candidates = new List<int>();
            int best = 0;
            for (int i = 0; i < n && i < winnerVotes.Length; i++)
                if (winnerVotes[i] > 0)
                {
                    candidates.Add(i);
                    best = Math.Max(best, winnerVotes[i]);
                }
            List<int> pairs = candidates.FindAll(i => winnerVotes[i] * 2 >= best);
            if (pairs.Count < needed) pairs = candidates;
            trans.order = order;
            double sigma = double.MaxValue;
            for (int iter = 0; ; iter++)
            {
                if (pairs.Count < needed || !Fit(pairs, a, b, winnerA, winnerB, trans)) return false;
                if (keepAll) return true;
                double[] d2 = new double[candidates.Count];
                double sum = 0;
                for (int i = 0; i < candidates.Count; i++)
                {
                    Star s = a[winnerA[candidates[i]]], t = b[winnerB[candidates[i]]];
                    double x = 0, y = 0;
                    trans.Solve(s.x, s.y, ref x, ref y);
                    d2[i] = (x - t.x) * (x - t.x) + (y - t.y) * (y - t.y);
                    if (pairs.Contains(candidates[i])) sum += d2[i];
                }
                double newSigma = Math.Sqrt(sum / pairs.Count);
                List<int> kept = new List<int>();
                for (int i = 0; i < candidates.Count; i++)
                    if (d2[i] <= 9 * newSigma * newSigma) kept.Add(candidates[i]);
                bool same = kept.Count == pairs.Count && kept.TrueForAll(pairs.Contains);
                if (same || iter + 1 >= maxIter || Math.Abs(sigma - newSigma) < haltSigma) return true;
                sigma = newSigma;
                pairs = kept;
            }
        }

        private static bool Fit(List<int> pairs, List<Star> a, List<Star> b, int[] winnerA, int[] winnerB, Trans trans)
        {
            int terms = Trans.Terms(0, 0, trans.order).Length;
            LinearMultivariant fitX = new LinearMultivariant(terms);
            LinearMultivariant fitY = new LinearMultivariant(terms);
            foreach (int p in pairs)
            {
                Star s = a[winnerA[p]], t = b[winnerB[p]];
                double[] v = Trans.Terms(s.x, s.y, trans.order);
                fitX.Add(t.x, v);
                fitY.Add(t.y, v);
            }
            fitX.Solve();
            fitY.Solve();
            for (int i = 0; i <= terms; i++)
            {
                trans.a[i] = fitX.Coefficients[i];
                trans.b[i] = fitY.Coefficients[i];
                if (double.IsNaN(trans.a[i]) || double.IsNaN(trans.b[i])) return false;
            }
            return true;
        }
    }
}
