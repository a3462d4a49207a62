/*
 * Fits a two-part mixture to p-values by expectation maximisation: a uniform part with weight eta0
 * and an exponential part with density lambda·exp(−lambda·p). Run alternates a Newton search for
 * lambda at the current eta0 with an update of eta0, taken as the mean of the per-value uniform
 * memberships from CalculateGammas, and stops once lambda settles. The instance holds the p-values
 * and both parameters, and the private constructors leave Run as the only way to create one.
 */
using System;
using System.Linq;

namespace brinovia
{
    /**
     * "Compound optimization"
     * P-Value distribution
     * H_1 = (f_1(x_1|theta), theta): X_1,...,X_n: X_i ~ f_1 iid
     * H_2 = (f_2(x_1|theta), theta): X_1,...,X_n: X_i ~ f_2 iid
     * f = eta_0 * f_1 + eta_1 * f_2
     * eta_0 = proportion of f_1 in f
     * eta_1 = proportion of f_2 in f
     */
    public class EMAlgorithm
    {
        private double eta0 = double.NaN;
        private double lambda = double.NaN;
        private double[] pValues = null;

        public double Eta0
        {
            get { return eta0; }
            set {
                if (eta0 != value)
                    eta0 = value;
            }
        }

        public double Lambda
        {
            get { return lambda; }
            set {
                if (lambda != value)
                    lambda = value;
            }
        }

        public double[] PValues
        {
            get { return pValues; }
            set {
                if (pValues != value)
                {
                    pValues = value;
                }
            }
        }

        private EMAlgorithm()
        {
        }

        private EMAlgorithm(double[] pValues, double eta0, double lambda)
        {
            this.pValues = pValues;
            this.eta0 = eta0;
            this.lambda = lambda;
        }

        /// <summary>
        /// threshold has two uses: it is the stopping bound on the change in lambda between rounds,
        /// and the bound on the first function inside NewtonsMethod. pValues must be non-empty, or
        /// UpdateEta0 divides 0 by 0 and eta0 becomes NaN.
        /// </summary>
        public static EMAlgorithm Run(double[] pValues, double initialEta0, double initialLambda, double threshold)
        {
            EMAlgorithm em = new EMAlgorithm(pValues, initialEta0, initialLambda);
            // Holds lambda from before the round so that the loop can compare it with the refitted
            // value.
            double lambda = em.lambda;
            em.NewtonsMethod(threshold);
            double[] gammas = em.CalculateGammas();
            em.UpdateEta0(gammas);
            // The loop stops once the previous lambda lies strictly inside (lambda - threshold,
            // lambda + threshold), or once lambda is NaN; it has no iteration cap.
            while (Math.Abs(lambda - em.lambda) >= threshold)
            {
                lambda = em.lambda;
                em.NewtonsMethod(threshold);
                gammas = em.CalculateGammas();
                em.UpdateEta0(gammas);
            }
            return em;
        }

        private double LogLikelihood(double lambda)
        {
            double f = 0;
            for (int i = 0; i < pValues.Length; i++)
            {
                f += Math.Log(eta0 + (1 - eta0) * lambda * Math.Exp(-lambda * pValues[i]));
            }
            return f;
        }

        private double FirstDerLogLikelihood(double lambda)
        {
            // Sums over all p-values with e = exp(−lambda·p). The denominator −eta0 − lambda·e +
            // lambda·eta0·e equals −(eta0 + (1 − eta0)·lambda·e), the negated mixture density at
            // p.
            double q = 0, e = 0;
            for (int i = 0; i < pValues.Length; i++)
            {
                e = Math.Exp(-lambda * pValues[i]);
                q += e * (lambda * pValues[i] - 1) / (-eta0 - lambda * e + (lambda * eta0 * e));
            }
            return (eta0 - 1) * q;
        }

        private double SecondDerLogLikelihood(double lambda)
        {
            // Uses the same e; eta0 + lambda·e − eta0·lambda·e is the mixture density eta0 + (1 −
            // eta0)·lambda·e, which is squared in the first term.
            double q = 0, e = 0;
            for (int i = 0; i < pValues.Length; i++)
            {
                e = Math.Exp(-lambda * pValues[i]);
                q += e * (e - eta0 * e - lambda * pValues[i] * e + eta0 * lambda * pValues[i] * e) / Math.Pow(eta0 + lambda * e - eta0 * lambda * e, 2) + pValues[i] * e / (eta0 + lambda * e - eta0 * lambda * e);
            }
            return -(eta0 - 1) * q;
        }

        /// <summary>
        /// Every call restarts from lambda = 1 rather than from the current lambda. Each step moves
        /// lambda by the ratio of the two functions above, until the first one is within threshold
        /// of zero; there is no cap on the number of steps.
        /// </summary>
        private void NewtonsMethod(double threshold)
        {
            double lambdaIni = 1;
            double lambdaNew = lambdaIni - FirstDerLogLikelihood(lambdaIni) / SecondDerLogLikelihood(lambdaIni);
            while (Math.Abs(FirstDerLogLikelihood(lambdaNew)) >= threshold)
            {
                lambdaNew -= FirstDerLogLikelihood(lambdaNew) / SecondDerLogLikelihood(lambdaNew);
            }
            lambda = lambdaNew;
        }

        private double[] CalculateGammas()
        {
            double[] gammas = new double[pValues.Length];
            for (int i = 0; i < pValues.Length; i++)
            {
                // gammas[i] is the uniform part's share of the mixture density at pValues[i].
                // Example with eta0 = 0.5 and lambda = 2: at p = 0 the exponential term is 0.5·2·1
                // = 1, giving 0.5 / 1.5 ≈ 0.333; at p = 1 it is 0.5·2·e^−2 ≈ 0.135, giving ≈
                // 0.787.
                gammas[i] = (eta0) / ((1 - eta0) * lambda * Math.Exp(-lambda * pValues[i]) + eta0);
            }
            return gammas;
        }

        private void UpdateEta0(double[] gammas)
        {
            // eta0 becomes the mean membership, which is the expected fraction of p-values drawn
            // from the uniform part.
            eta0 = gammas.Sum() / gammas.Length;
        }
    }
}
