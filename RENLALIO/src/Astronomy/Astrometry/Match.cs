using System;
using System.Collections.Generic;

namespace RENLALIO.Astronomy.Astrometry
{
    /// <summary>
    /// Pairs the stars of two lists by voting: triangles of the brightest stars of each list
    /// that have the same shape vote for the pairs of their vertices.
    /// </summary>
    public static class Match
    {
        /// <summary>Brightest (smallest RMagnitude) first.</summary>
        public static int MagnitudeComparer(Star a, Star b)
        {
            return a.RMagnitude.CompareTo(b.RMagnitude);
        }

        /// <summary>Every triangle of the first ngood stars of the list.</summary>
        public static List<s_triangle> GenerateTriangles(List<Star> stars, int ngood)
        {
            List<s_triangle> res = new List<s_triangle>();
            int n = Math.Min(ngood, stars.Count);
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                    for (int k = j + 1; k < n; k++)
                    {
                        // Each side with the vertex opposite to it.
                        double[] side = { Distance(stars[j], stars[k]), Distance(stars[i], stars[k]), Distance(stars[i], stars[j]) };
                        int[] opposite = { i, j, k };
                        Array.Sort(side, opposite);
                        // side[2] >= side[1] >= side[0] are a, b, c.
                        if (side[0] <= 0) continue;
                        res.Add(new s_triangle
                        {
                            A = opposite[0], B = opposite[1], C = opposite[2],
                            a = side[2], ba = side[1] / side[2], ca = side[0] / side[2]
                        });
                    }
            return res;
        }

        private static double Distance(Star s, Star t)
        {
            return Math.Sqrt((s.x - t.x) * (s.x - t.x) + (s.y - t.y) * (s.y - t.y));
        }

        /// <summary>
        /// Votes of each pair (star of a, star of b) among the first n stars: one for each pair
        /// of triangles whose shapes differ by less than radius. With min and max scale above
        /// 0, only triangles whose size ratio (b to a) lies between them vote.
        /// </summary>
        public static int[,] make_vote_matrix(List<Star> a, List<Star> b, List<s_triangle> ta, List<s_triangle> tb, int n, double radius, double minScale, double maxScale)
        {
            int[,] votes = new int[n, n];
            List<s_triangle> sorted = new List<s_triangle>(tb);
            sorted.Sort((s, t) => s.ba.CompareTo(t.ba));
            double[] keys = sorted.ConvertAll(t => t.ba).ToArray();
            double r2 = radius * radius;
            foreach (s_triangle t in ta)
            {
                int start = Array.BinarySearch(keys, t.ba - radius);
                if (start < 0) start = ~start;
                for (int i = start; i < sorted.Count && sorted[i].ba <= t.ba + radius; i++)
                {
                    s_triangle u = sorted[i];
                    double dba = u.ba - t.ba, dca = u.ca - t.ca;
                    if (dba * dba + dca * dca >= r2) continue;
                    double scale = u.a / t.a;
                    if (minScale > 0 && scale < minScale) continue;
                    if (maxScale > 0 && scale > maxScale) continue;
                    votes[t.A, u.A]++;
                    votes[t.B, u.B]++;
                    votes[t.C, u.C]++;
                }
            }
            return votes;
        }

        /// <summary>
        /// The n best pairs, most votes first, each star in one pair at most; arrays of n, with
        /// zero votes past the last pair.
        /// </summary>
        public static void top_vote_getters(int[,] voteMatrix, int n, ref int[] maxVotes, ref int[] winnerA, ref int[] winnerB)
        {
            List<int[]> cells = new List<int[]>();
            for (int i = 0; i < voteMatrix.GetLength(0); i++)
                for (int j = 0; j < voteMatrix.GetLength(1); j++)
                    if (voteMatrix[i, j] > 0) cells.Add(new int[] { voteMatrix[i, j], i, j });
            cells.Sort((s, t) => t[0].CompareTo(s[0]));
            maxVotes = new int[n];
            winnerA = new int[n];
            winnerB = new int[n];
            bool[] usedA = new bool[voteMatrix.GetLength(0)], usedB = new bool[voteMatrix.GetLength(1)];
            int k = 0;
            foreach (int[] c in cells)
            {
                if (k == n) break;
                if (usedA[c[1]] || usedB[c[2]]) continue;
                usedA[c[1]] = usedB[c[2]] = true;
                maxVotes[k] = c[0];
                winnerA[k] = c[1];
                winnerB[k] = c[2];
                k++;
            }
        }
    }
}
