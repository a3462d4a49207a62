/*
 * Scores and samples one set of p-values with a three-part mixture: Beta(alphaFirst, beta)
 * weighted by phi[0], a uniform part of density 1 weighted by phi[1], and Beta(alpha, 1) taking
 * the remaining weight. NegativeLogLikelihood computes the score. The ObjectiveFct overloads
 * unpack all five parameters from a flat vector into it, while ObjectiveFct_ExactBetaAlpha takes
 * only the weights and reads the shape parameters from the stored fields. SampleDist draws a
 * synthetic set from the same mixture and prints its part sizes.
 */
using System;
using MathNet.Numerics;
using MathNet.Numerics.Distributions;

namespace brinovia
{
    class BUBModel_AlphaFirst
    {
        private PValues pvalues;

        /// <summary>
        /// These start as NaN and are set only by the four-argument constructor or the properties.
        /// Of the scoring and sampling methods, only ObjectiveFct_ExactBetaAlpha reads them, so
        /// they must be set before it is used.
        /// </summary>
        private double alpha = double.NaN;
        private double alpha_first = double.NaN;
        private double beta = double.NaN;
        public PValues PValues
        {
            get { return pvalues; }
            set
            {
                if (pvalues != value)
                {
                    pvalues = value;
                }
            }
        }

        public double Alpha
        {
            get { return alpha; }
            set
            {
                if (alpha != value)
                {
                    alpha = value;
                }
            }
        }

        public double Alpha_first
        {
            get { return alpha_first; }
            set
            {
                if (alpha_first != value)
                {
                    alpha_first = value;
                }
            }
        }

        public double Beta
        {
            get { return beta; }
            set
            {
                if (beta != value)
                {
                    beta = value;
                }
            }
        }

        public BUBModel_AlphaFirst(PValues pvalues)
        {
            this.pvalues = pvalues;
        }

        public BUBModel_AlphaFirst(PValues pvalues, double alpha, double alphaFirst, double beta)
        {
            this.alpha = alpha;
            this.alpha_first = alphaFirst;
            this.beta = beta;
            this.pvalues = pvalues;
        }

        /// <summary>
        /// The parameters shadow the fields, so stored values play no part here. Example:
        /// alphaFirst = 1, beta = 2, phi = {0.5, 0.5} and d = 0.75 give 0.5 * 0.5 + 0.5 + 0 = 0.75.
        /// </summary>
        public double NegativeLogLikelihood(double alpha, double alphaFirst, double beta, double[] phi)
        {
            double loglik = 0;

            double phi_sig = phi[0];
            double phi_unif = phi[1];
            double phi_notsig = 1 - phi_sig - phi_unif;

            foreach (double d in pvalues.Data)
            {
                loglik += Math.Log(phi_sig * MathNet.Numerics.Distributions.Beta.PDF(alphaFirst, beta, d) + phi_unif + phi_notsig * MathNet.Numerics.Distributions.Beta.PDF(alpha, 1, d));
            }

            return -loglik;
        }

        /// <summary>
        /// x is {alpha, alphaFirst, beta, phi[0], phi[1]}; the next overload gives the same value.
        /// </summary>
        public double ObjectiveFct(int n, double[] x)
        {
            double alpha = x[0];
            double alphaFirst = x[1];
            double beta = x[2];
            double[] phi = new double[2] { x[3], x[4] };

            return NegativeLogLikelihood(alpha, alphaFirst, beta, phi);
        }

        public double ObjectiveFct(int n, double[] x, bool isXFeasible)
        {
            double alpha = x[0];
            double alphaFirst = x[1];
            double beta = x[2];
            double[] phi = new double[2] { x[3], x[4] };

            return NegativeLogLikelihood(alpha, alphaFirst, beta, phi);
        }

        /// <summary>
        /// x holds only the two weights, so only phi varies with x while the shape parameters stay
        /// fixed.
        /// </summary>
        public double ObjectiveFct_ExactBetaAlpha(int n, double[] x, bool isXFeasible)
        {
            double[] phi = new double[2] { x[0], x[1] };

            return NegativeLogLikelihood(alpha, alpha_first, beta, phi);
        }

        /// <summary>
        /// Uses its arguments, not the fields; Beta(1, 1) below is the uniform part on (0, 1).
        /// </summary>
        public double[] SampleDist(double alpha, double alphaFirst, double beta, double[] phi, int sampleSize)
        {
            Beta betaA = new Beta(alphaFirst, beta);
            // Each part's count is rounded separately. For example, phi = {0.25, 0.25} with 10
            // values gives 2, 2 and 5 (banker's rounding), which is 9 in total and not 10.
            int sampleSizeBetaA = (int)Math.Round(phi[0] * sampleSize);

            Beta uniformL = new Beta(1, 1);
            int sampleSizeUnif = (int)Math.Round(phi[1] * sampleSize);

            Beta betaU = new Beta(alpha, 1);
            int sampleSizeBetaU = (int)Math.Round((1 - phi[0] - phi[1]) * sampleSize);

            // The length is the sum of the three rounded counts, not sampleSize.
            double[] sample = new double[sampleSizeBetaA + sampleSizeBetaU + sampleSizeUnif];

            Console.WriteLine("Sample size significant = " + sampleSizeBetaA);
            Console.WriteLine("Sample size uniform = " + sampleSizeUnif);
            Console.WriteLine("Sample size not significant beta = " + sampleSizeBetaU);
            Console.WriteLine("Array size sample = " + sample.Length);

            // c advances through the array once, so the parts come out as consecutive blocks in
            // this order, unshuffled.
            int c = 0;
            for(int i = 0; i < sampleSizeBetaA; i++)
            {
                sample[c] = betaA.Sample();
                c++;
            }

            for (int i = 0; i < sampleSizeUnif; i++)
            {
                sample[c] = uniformL.Sample();
                c++;
            }

            for (int i = 0; i < sampleSizeBetaU; i++)
            {
                sample[c] = betaU.Sample();
                c++;
            }

            return sample;
        }

    }
}
