/*
 * Fits a two-part model of p-values in which, with weight Eta, a p-value is uniform on [0,1], and
 * otherwise it follows the density beta*(1-p)^(beta-1), with integer beta found by grid search.
 * The constructor computes the sample mean and variance and asks the base class for Eta.
 * OptimizeLikelihood keeps the beta with the largest log-likelihood and builds a fresh instance
 * for each candidate, so Eta is re-estimated each time. Optimize reuses one instance and keeps the
 * beta whose model variance lies closest to the sample variance.
 */
using System;
using System.Linq;
using MathNet.Numerics;

namespace brinovia
{
    class BetaEtaOptimization : PValueDistOptimization
    {

        int beta;

        public int Beta
        {
          get { return beta; }
          set { if (this.beta != value)
                this.beta = value;
              // else => property value did not change; no need to update
          }
        }

        int maxBeta;
        public int MaxBeta
        {
          get { return maxBeta; }
          set { if (this.maxBeta != value)
                this.maxBeta = value;
              // else => property value did not change; no need to update
          }
        }

        double logLikelihoodValue = Double.NaN;
        public double LogLikelihoodValue
        {
          get { return logLikelihoodValue; }
          set { if (this.logLikelihoodValue != value)
                this.logLikelihoodValue = value;
              // else => property value did not change; no need to update
          }
        }

        public BetaEtaOptimization(double[] pValues, int maxBeta, int initialBeta)
        {
            this.PValues = pValues;
            this.maxBeta = maxBeta;
            this.beta = initialBeta;

            this.MeanPValues = PValues.Sum() / PValues.Length;

            // This is the sample variance with the n-1 divisor; a single p-value gives 0/0, so
            // Variance becomes NaN.
            this.Variance = 0;
            for (int i = 0; i < PValues.Length; i++)
            {
                Variance += Math.Pow(PValues[i] - MeanPValues, 2);
            }
            Variance /= (PValues.Length - 1);
            Eta = EstimateEta();
        }

        /// <summary>
        /// Returns (x-1)! for x &gt;= 1 and 1 otherwise; for example, x = 4 gives 1*1*2*3 = 6, and
        /// the int product overflows for x above 13.
        /// </summary>
        private int GammaFct(int x)
        {
            int res;
            if (x >= 1)
            {
                res = 1;
                for (int i = 1; i < x; i++)
                {
                    res *= i;
                }
            }
            else

            {
                res = 1;
            }

            return res;
        }

        /// <summary>
        /// Gamma(1+beta)/Gamma(beta) equals beta, so each term is the log of the mixture density;
        /// for example, Eta = 0.5, beta = 2 and p = 0.5 give 0.5 + 0.5*2*0.5 = 1, which adds log 1
        /// = 0. This overload stores the sum in the field, while the overload below returns it for
        /// any beta without touching the field.
        /// </summary>
        public void LogLikelihood()
        {
            double lik = 0;
            for (int i = 0; i < PValues.Length; i++)
            {
                lik += Math.Log(Eta + (1 - Eta) * ((SpecialFunctions.Gamma(1 + beta)) / (SpecialFunctions.Gamma(beta))) * Math.Pow(1 - PValues[i], beta - 1));
            }
            this.logLikelihoodValue = lik;
        }

        public double LogLikelihood(int beta)
        {
            double lik = 0;
            for (int i = 0; i < PValues.Length; i++)
            {
                lik += Math.Log(Eta + (1 - Eta) * ((SpecialFunctions.Gamma(1 + beta)) / (SpecialFunctions.Gamma(beta))) * Math.Pow(1 - PValues[i], beta - 1));
            }
            return lik;
        }

        public static BetaEtaOptimization OptimizeLikelihood(double[] pValues, int maxBeta, int initialBeta)
        {
            BetaEtaOptimization betaEtaEstimation = new BetaEtaOptimization(pValues, maxBeta, initialBeta);

            betaEtaEstimation.LogLikelihood();
            // Tries beta from initialBeta+1 up to maxBeta-1; the strict > keeps the smaller beta
            // on ties, and the starting candidate wins if nothing beats it.
            for (int beta = betaEtaEstimation.beta + 1; beta < betaEtaEstimation.maxBeta; beta++)
            {
                BetaEtaOptimization estimation = new BetaEtaOptimization(pValues, maxBeta, beta);
                estimation.LogLikelihood();
                if (estimation.logLikelihoodValue > betaEtaEstimation.logLikelihoodValue)
                {
                    betaEtaEstimation = estimation;
                }
            }
            // Forces beta to be at least 2 after the search.
            if (betaEtaEstimation.beta <= 1)
            {
                betaEtaEstimation.beta = 2;
            }
            return betaEtaEstimation;
        }

        public static BetaEtaOptimization Optimize(double[] pValues, int maxBeta, int initialBeta)
        {
            BetaEtaOptimization betaEtaEstimation = new BetaEtaOptimization(pValues, maxBeta, initialBeta);
            // Moves to a candidate only when its absolute variance mismatch is strictly smaller
            // than that of the current best, with Eta and Variance fixed from the first
            // construction.
            for (int beta = betaEtaEstimation.beta + 1; beta < betaEtaEstimation.maxBeta; beta++)
            {

                if ((Math.Abs(betaEtaEstimation.VarianceEquation(betaEtaEstimation.beta, betaEtaEstimation.Eta, betaEtaEstimation.Variance))
                                           > Math.Abs(betaEtaEstimation.VarianceEquation(beta, betaEtaEstimation.Eta, betaEtaEstimation.Variance))))
                {
                    betaEtaEstimation.beta = beta;
                }
            }

            return betaEtaEstimation;
        }

        // solve for eta and beta
        private double VarianceEquation(int beta, double eta, double variance)
        {
            // Model variance minus sample variance: the Beta(1,beta) variance
            // beta/((beta+2)(beta+1)^2) weighted by 1-eta, plus the uniform variance 1/12 weighted
            // by eta, plus eta(1-eta) times the squared gap between the means 1/(1+beta) and 1/2.
            // For example, beta = 1 and eta = 0 give 1/12 - variance.
            return (1 - eta) * beta / ((beta + 2) * Math.Pow(1 + beta, 2)) + eta / 12 + eta * (1 - eta) * Math.Pow(1.0 / (1 + beta) - 0.5, 2) - variance;
        }

        public override double KSTest()
        {
            return base.KSTest();
        }

        public override double AIC()
        {
            LogLikelihood();
            // Refreshes the log-likelihood first; the constant 4 is 2k with k = 2 fitted values.
            return -2 * this.logLikelihoodValue + 4;
        }


    }
}
