using System;
using System.Linq;

namespace DetectionApp
{
    /// <summary>
    /// Local Outlier Factor of one-dimensional values: about 1 for a value inside a cluster, well
    /// above 1 for a value far from the rest.
    /// </summary>
    public class LOF
    {
        private double[] values;
        //**************************************************************************************
        public LOF(double[] values)
        {
            this.values = values;
        }
        //**************************************************************************************
        /// <summary>
        /// One score per value, in input order: the mean local reachability density of its k
        /// nearest neighbours over its own.
        /// </summary>
        public double[] getTrainingScores(int k)
        {
            int n = values.Length;
            double[] scores = Enumerable.Repeat(1.0, n).ToArray();
            k = Math.Min(k, n - 1);
            double resolution = smallestGap();
            // With no neighbours, or all values equal, no value stands out.
            if (k < 1 || resolution == 0)
            {
                return scores;
            }
            int[][] neighbours = new int[n][];
            double[] kDistance = new double[n];
            for (int p = 0; p < n; p++)
            {
                neighbours[p] = findNeighbours(p, k, out kDistance[p]);
            }
            double[] lrd = new double[n];
            for (int p = 0; p < n; p++)
            {
                double reachSum = 0;
                foreach (int o in neighbours[p])
                {
                    // Reachability distance, floored at the smallest gap between values, so equal
                    // values count as one step apart instead of giving an infinite density.
                    reachSum += Math.Max(resolution, Math.Max(kDistance[o], distance(p, o)));
                }
                lrd[p] = neighbours[p].Length / reachSum;
            }
            for (int p = 0; p < n; p++)
            {
                scores[p] = neighbours[p].Average(o => lrd[o]) / lrd[p];
            }
            return scores;
        }
        //**************************************************************************************
        /// <summary>
        /// The k nearest other values, with every value tied at the k-distance.
        /// </summary>
        private int[] findNeighbours(int p, int k, out double kDistance)
        {
            int[] others = Enumerable.Range(0, values.Length).Where(o => o != p)
                .OrderBy(o => distance(p, o)).ToArray();
            double kDist = distance(p, others[k - 1]);
            kDistance = kDist;
            return others.Where(o => distance(p, o) <= kDist).ToArray();
        }
        //**************************************************************************************
        private double distance(int p, int o)
        {
            return Math.Abs(values[p] - values[o]);
        }
        //**************************************************************************************
        private double smallestGap()
        {
            double[] sorted = values.Distinct().OrderBy(v => v).ToArray();
            double gap = 0;
            for (int i = 1; i < sorted.Length; i++)
            {
                if (gap == 0 || sorted[i] - sorted[i - 1] < gap)
                {
                    gap = sorted[i] - sorted[i - 1];
                }
            }
            return gap;
        }
    }
}
