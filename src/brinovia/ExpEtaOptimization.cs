/*
 * Fits the exponential part of a uniform-plus-exponential p-value mixture by Newton's method on
 * lambda. The uniform weight Eta is fixed at the value EstimateEta returns when the object is
 * built. The constructor stores the p-values, their mean and their sample variance through the
 * base class. OptimizeLikelihood then refines lambda, and AIC evaluates the log-likelihood at the
 * final lambda.
 */
using System;
using System.Linq;

namespace brinovia
{
    class ExpEtaOptimization : PValueDistOptimization
    {
        private double lambda = double.NaN;
        private double logLikelihoodValue = double.NaN;

        public double Lambda
        {
            get { return lambda; }
            set { if (lambda != value) lambda = value; }
        }
        public double LogLikelihoodValue
        {
            get { return logLikelihoodValue; }
            set { if (logLikelihoodValue != value) logLikelihoodValue = value; }
        }

        /// <summary>
        /// Variance divides by n − 1, so a single p-value gives 0 / 0 = NaN, and an empty array
        /// makes the mean 0 / 0 as well. Eta is set last, after the mean and variance.
        /// </summary>
        public ExpEtaOptimization(double[] pValues, double initialLambda)
        {
            this.PValues = pValues;
            lambda = initialLambda;
            MeanPValues = PValues.Sum() / PValues.Length;
            Variance = 0;
            for (int i = 0; i < PValues.Length; i++)
            {
                Variance += Math.Pow(PValues[i] - MeanPValues, 2);
            }
            Variance = Variance / (PValues.Length - 1);
            Eta = EstimateEta();
        }

        private void LogLikelihood()
        {
            double llik = 0;
            for (int i = 0; i < PValues.Length; i++)
            {
                // Adds log(Eta + (1 − Eta)·lambda·exp(−lambda·p)), the log of the mixture density
                // at p. The total is stored in logLikelihoodValue rather than returned.
                llik = llik + Math.Log(Eta + (1 - Eta) * lambda * Math.Exp(-lambda * PValues[i]));
            }
            logLikelihoodValue = llik;
        }

        private double DLikelihood(double lambda)
        {
            double Dllik = 0;
            for (int i = 0; i < PValues.Length; i++)
            {
                // Each term is the lambda-derivative of one log term: (1 − Eta)·(e − lambda·p·e) /
                // density, with e = exp(−lambda·p).
                Dllik = Dllik + (1 - Eta) * (Math.Exp(-lambda * PValues[i]) - lambda * PValues[i] * Math.Exp(-lambda * PValues[i])) / (Eta + (1 - Eta) * lambda * Math.Exp(-lambda * PValues[i]));
            }
            return Dllik;
        }

        private double DDLikelihood(double lambda)
        {
            double DDllik = 0;
            for (int i = 0; i < PValues.Length; i++)
            {
                // first is the density's second derivative divided by the density, and second is
                // its squared first derivative divided by the squared density. Their difference is
                // the second derivative of the log term.
                double first = (1 - Eta) * (-2 * PValues[i] * Math.Exp(-lambda * PValues[i]) + lambda * Math.Pow(PValues[i], 2) * Math.Exp(-lambda * PValues[i])) / (Eta + (1 - Eta) * lambda * Math.Exp(-lambda * PValues[i]));
                double second = Math.Pow((1 - Eta) * (Math.Exp(-lambda * PValues[i]) - lambda * PValues[i] * Math.Exp(-lambda * PValues[i])), 2) / Math.Pow(Eta + (1 - Eta) * lambda * Math.Exp(-lambda * PValues[i]), 2);
                DDllik = DDllik + (first - second);
            }
            return DDllik;
        }

        public static ExpEtaOptimization OptimizeLikelihood(double[] pValues, double lambdaIni, int maxIteration, double threshold)
        {
            ExpEtaOptimization expEta = new ExpEtaOptimization(pValues, lambdaIni);
            // LambdaM1 starts at 0, so the loop runs at least once unless lambdaIni is within
            // threshold of 0; count limits it to maxIteration Newton steps.
            double LambdaM1 = 0;
            int count = 0;
            // The loop continues while lambda moves, up or down, by more than threshold.
            while (Math.Abs(expEta.lambda - LambdaM1) > threshold && count < maxIteration)
            {//OR until lambda does not change any more
                //"While (x_t > threshold) { x_t+1 = x_t  - NA^-1 * N(x_t) }"
                //N_lambda = DLikelihood
                //N'_lambda = DDLikelihood.
                //Without scale factor NA
                LambdaM1 = expEta.lambda;
                // A Newton step on the first derivative, with Eta held constant throughout.
                expEta.lambda = expEta.lambda - (expEta.DLikelihood(expEta.lambda) / expEta.DDLikelihood(expEta.lambda));
                count++;
            }
            return expEta;
        }

        public override double KSTest()
        {
            return base.KSTest();
        }

        public override double AIC()
        {
            LogLikelihood();
            // Computes −2·logLikelihood + 2·k with k = 1, counting lambda as the one fitted
            // parameter.
            return -2 * logLikelihoodValue + 2;
        }
    }
}
