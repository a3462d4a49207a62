/*
 * Base class for fitting a distribution to a set of p-values. It holds the values and
 * NaN-initialised eta, mean and variance, and offers an eta estimate, a normalised cumulative sum
 * and a normal-style interval. KSTest and AIC are virtual methods that return NaN here. PValues
 * must be set before EstimateEta or Cumsum is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace brinovia
{
    class PValueDistOptimization
    {
        private double[] pValues;

        public double[] PValues
        {
            get
            {
                return pValues;
            }

            set
            {
                if (pValues != value)
                {
                    pValues = value;
                }
            }
        }

        private double eta = double.NaN;
        public double Eta
        {
            get
            {
                return eta;
            }

            set
            {
                if (eta != value)
                {
                    eta = value;
                }
            }
        }

        private double meanPValues = double.NaN;
        public double MeanPValues
        {
            get
            {
                return meanPValues;
            }

            set
            {
                if (meanPValues != value)
                {
                    meanPValues = value;
                }
            }
        }

        private double variance= double.NaN;
        public double Variance
        {
            get
            {
                return variance;
            }

            set
            {
                if (variance != value)
                {
                    variance = value;
                }
            }
        }

        /// <summary>
        /// Sorts a copy in descending order against ranks n down to 1, scales each value by n over
        /// its rank and caps it at 1. It then returns twice the rank-weighted sum divided by
        /// n(n+1). For {0.2, 0.8}: sorted {0.8, 0.2}, scaled {0.8, 0.4}, weighted sum 1.6 + 0.4 =
        /// 2.0, result 2.0 / 2 / 3 × 2 ≈ 0.667. With no capping this equals 2·sum/(n+1), and an
        /// empty array gives NaN.
        /// </summary>
        protected double EstimateEta()
        {
            int n = pValues.Length;
            double[] ranks = new double[n];
            for (int j = 0; j < n; j++)
            {
                ranks[j] = n - j;
            }

            double[] pvsort = new double[n];
            Array.Copy(pValues, pvsort, n);
            Array.Sort(pvsort);
            Array.Reverse(pvsort);
            double[] tmp = new double[n];
            for (int j = 0; j < n; j++)
            {
                double val = (n / ranks[j]) * pvsort[j];
                if (val < 1.0)
                {
                    tmp[j] = val;
                }
                else
                {
                    tmp[j] = 1.0;
                }
            }
            int nP1 = n + 1;

            double[] tmp2 = new double[n];
            for (int j = 0; j < n; j++)
            {
                tmp2[j] = (ranks[j] * tmp[j]);
            }
            return (tmp2.Sum() / n / nP1) * 2.0;
        }

        /// <summary>
        /// Returns ascending running sums divided by the total, so the last entry is 1: {0.5, 0.1,
        /// 0.4} gives {0.1, 0.5, 1.0}. An empty array throws at res[0], and an all-zero array gives
        /// NaN entries.
        /// </summary>
        public virtual double[] Cumsum()
        { 
            double[] sorted = new double[PValues.Length];
            Array.Copy(PValues, sorted, PValues.Length);
            Array.Sort(sorted);

            double[] res = new double[pValues.Length];
            res[0] = sorted[0];
            for (int i = 1; i < PValues.Length; i++)
            {
                res[i] = res[i - 1] + sorted[i];
            }
            //normalising it gets rid of most problems
            double sum = res[res.Length - 1];
            for (int j = 0; j < res.Length; j++)
            {
                res[j] = res[j] / sum;
            }
            return res;
        }

        public virtual double KSTest()
        {
            return double.NaN;
        }

        public virtual double AIC()
        {
            return double.NaN;
        }

        /// <summary>
        /// Bounds are mle minus and plus 1.96 over the square root of variance, under the keys
        /// "left" and "right". With variance 4 that is mle ± 0.98, and an unset variance leaves
        /// both NaN.
        /// </summary>
        public virtual Dictionary<string, double> CI(double mle)
        {
            Dictionary<string, double> res = new Dictionary<string, double>();
            res.Add("left", mle - (1.96 / Math.Sqrt(variance)));
            res.Add("right", mle + (1.96 / Math.Sqrt(variance)));
            return res;
        }
    }
}
