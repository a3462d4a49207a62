/*
 * Fits, by expectation maximisation, a mixture of a uniform part with weight eta0 and a
 * Beta(alpha, beta) part with integer parameters to p-values. The five-argument Run alternates a
 * search over integer beta, at fixed alpha and eta0, with an update of eta0 to the mean uniform
 * membership, until a round leaves beta unchanged; alpha is never refitted. Factorials from
 * GammaFunction supply the Beta normaliser both in the likelihood and in the memberships.
 */
using System;
using System.Linq;

namespace brinovia
{
    class EMAlgorithmBetaUniform
    {
        private double eta0 = double.NaN;
        private int alpha = 1;
        private int beta = 1;
        private double[] pValues = null;

        public double Eta0
        {
            get { return eta0; }
            set
            {
                if (eta0 != value)
                    eta0 = value;
            }
        }
        public int Alpha
        {
            get { return alpha; }
            set
            {
                if (alpha != value) alpha = value;
            }
        }
        public int Beta
        {
            get { return beta; }
            set { if (value != beta) beta = value; }
        }

        public double[] PValues
        {
            get { return pValues; }
            set
            {
                if (pValues != value)
                {
                    pValues = value;
                }
            }
        }

        private EMAlgorithmBetaUniform()
        {
        }

        private EMAlgorithmBetaUniform(double[] pValues, double eta0, int alpha, int beta)
        {
            this.pValues = pValues;
            this.eta0 = eta0;
            this.alpha = alpha;
            this.beta = beta;
        }

        /// <summary>
        /// Stops when a round returns the same beta as the round before it. Because beta is an
        /// integer the comparison is exact; there is no cap on the number of rounds.
        /// </summary>
        public static EMAlgorithmBetaUniform Run(double[] pValues, double initialEta0, int initialAlpha, int initialBeta, double threshold)
        {
            EMAlgorithmBetaUniform em = new EMAlgorithmBetaUniform(pValues, initialEta0, initialAlpha, initialBeta);
            int beta = em.beta;
            em.OptimizeLikelihood();
            double[] gammas = em.CalculateGammas();
            em.UpdateEta0(gammas);
            while (beta != em.beta)
            {
                beta = em.beta;
                em.OptimizeLikelihood();
                gammas = em.CalculateGammas();
                em.UpdateEta0(gammas);
            }
            return em;
        }

        /// <summary>
        /// Returns an instance with alpha 1 and the given beta and eta0, without running any
        /// fitting step.
        /// </summary>
        public static EMAlgorithmBetaUniform Run(double[] pValues, double initialEta0, int initialBeta)
        {
            EMAlgorithmBetaUniform em = new EMAlgorithmBetaUniform(pValues, initialEta0, 1, initialBeta);
            return em;
        }

        /// <summary>
        /// Returns x!, so GammaFunction(n) equals Gamma(n+1).
        /// </summary>
        private double GammaFunction(int x)
        {
            if (x == 0) { return 1; }
            // For negative x the loop body never runs, so the result is 1, as for x = 0. The
            // product is kept in a double, so large x grows in floating point without integer
            // wrap-around.
            int i = 1;
            double erg = 1;
            while (i <= x)
            {
                erg *= i;
                i++;
            }
            return erg;
        }

        private double LogLikelihood(double beta)
        {
            // Example with alpha = 1 and beta = 3: the normaliser is 3! / (0!·2!) = 3 and the Beta
            // density at p = 0.5 is 3·0.5^0·0.5^2 = 0.75, so that p-value adds log(eta0 + (1 −
            // eta0)·0.75).
            double f = 0;
            for (int i = 0; i < pValues.Length; i++)
            {
                // beta is cast to int here, so a fractional beta is truncated before the
                // factorials of 1 / B(alpha, beta) = (alpha+beta-1)! / ((alpha-1)! * (beta-1)!)
                // are taken.
                f += Math.Log(eta0 + (1 - eta0) * (GammaFunction((int)(alpha + beta - 1)) / (GammaFunction(alpha - 1) * GammaFunction((int)beta - 1))) * Math.Pow(pValues[i], alpha - 1) * Math.Pow(1 - pValues[i], beta - 1));
            }
            return f;
        }

        private double LogLikelihood(double beta, double eta0)
        {
            double f = 0;
            for (int i = 0; i < pValues.Length; i++)
            {
                f += Math.Log(eta0 + (1 - eta0) * (GammaFunction((int)(alpha + beta - 1)) / (GammaFunction(alpha - 1) * GammaFunction((int)beta - 1))) * Math.Pow(pValues[i], alpha - 1) * Math.Pow(1 - pValues[i], beta - 1));
            }
            return f;
        }

        private void OptimizeLikelihood()
        {
            // Tries integer beta upward from 2 at the current eta0 and stops at the first value
            // whose likelihood is no higher than the previous one. Example: LogLikelihood(2) = −5,
            // (3) = −4, (4) = −4.5. One pass sets beta_tM1 = 3, then −4.5 > −4 fails, so beta
            // becomes 3.
            double llikM1 = LogLikelihood(2);
            double llikM2 = LogLikelihood(3);
            int i = 4;
            int beta_tM1 = 2;
            while (llikM2 > llikM1)
            {
                llikM1 = llikM2;
                llikM2 = LogLikelihood(i);
                // The value kept is i - 1, the beta of llikM1, the best likelihood so far; if
                // beta 3 is already no better than 2, beta stays 2.
                beta_tM1 = i - 1;
                i++;
            }
            this.beta = beta_tM1;
        }

        private double[] CalculateGammas()
        {
            // Each gamma is eta0 / (eta0 + (1 − eta0)·density) at that p-value. With alpha = 1,
            // beta = 3, eta0 = 0.5 and p = 0.5, the density is 0.75 and the gamma is 0.5 / 0.875 ≈
            // 0.571.
            double[] gammas = new double[pValues.Length];
            for (int i = 0; i < pValues.Length; i++)
            {
                // This membership uses the normaliser of LogLikelihood, (alpha+beta-1)! /
                // ((alpha-1)! * (beta-1)!).
                gammas[i] = (eta0) / ((1 - eta0) * ((GammaFunction((int)(alpha + beta - 1)) / (GammaFunction(alpha - 1) * GammaFunction(beta - 1))) * Math.Pow(pValues[i], alpha - 1) * Math.Pow(1 - pValues[i], beta - 1)) + eta0);
            }
            return gammas;
        }

        private void UpdateEta0(double[] gammas)
        {
            // Divides by the count of p-values, so an empty pValues array gives NaN.
            eta0 = gammas.Sum() / gammas.Length;
        }
    }
}
