/*
 * Splits a set of p-values at 0.1 and fits each half separately. Values at or below 0.1 are scored
 * by one Beta(alpha, beta) density, and values above by a mixture of Beta(1, beta), a uniform part
 * and Beta(alpha, 1). Both scores are negative log-likelihoods over the halves fixed by the
 * constructor, and the ObjectiveFct methods unpack a flat parameter vector into them. SampleDist
 * draws a synthetic set from the same kinds of parts.
 */
using System;
using System.Collections.Generic;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.Distributions;

namespace brinovia
{
    public class BBUBModel
    {
        /// <summary>
        /// Full input set; the two fields below hold its split.
        /// </summary>
        private PValues pvalues;

        private PValues pValues_Sig;
        private PValues pValues_NotSig;

        /// <summary>
        /// Assigning here does not redo the split, so PValues_Sig and PValues_NotSig keep the
        /// halves of the set given to the constructor.
        /// </summary>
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

        public PValues PValues_Sig
        {
            get { return pValues_Sig; }
            set
            {
                if (pValues_Sig != value)
                {
                    pValues_Sig = value;
                }
            }
        }

        public PValues PValues_NotSig
        {
            get { return pValues_NotSig; }
            set
            {
                if (pValues_NotSig != value)
                {
                    pValues_NotSig = value;
                }
            }
        }

        /// <summary>
        /// Exactly 0.1 fails the &gt; test and goes to the significant set, while 0.1000001 goes to
        /// the other; order within each set follows the input.
        /// </summary>
        public BBUBModel(PValues pvalues)
        {
            this.pvalues = pvalues;
            List<double> pValues_SigList = new List<double>();
            List<double> pValues_NotSigList = new List<double>();

            for (int i = 0; i < pvalues.Data.Length; i++)
            {
                if (pvalues.Data[i] > 0.1)
                {
                    pValues_NotSigList.Add(pvalues.Data[i]);
                }
                else
                {
                    pValues_SigList.Add(pvalues.Data[i]);
                }
            }
            pValues_Sig = new PValues(pValues_SigList.ToArray());
            pValues_NotSig = new PValues(pValues_NotSigList.ToArray());
        }

        /// <summary>
        /// An empty significant set gives 0. Any value with density 0 makes Math.Log return
        /// negative infinity, so the result is positive infinity.
        /// </summary>
        public double NegativeLogLikelihood_Significant(double alpha, double beta)
        {
            double loglik = 0;

            foreach (double d in pValues_Sig.Data)
            {
                loglik += Math.Log(Beta.PDF(alpha, beta, d));
            }

            return -loglik;
        }

        public double ObjectiveFct_Significant(int n, double[] x, bool isXFeasible)
        {
            double alpha = x[0];
            double beta = x[1];

            return NegativeLogLikelihood_Significant(alpha, beta);
        }


        /// <summary>
        /// Example: alpha = 2, beta = 2, phi = {0.2, 0.3} and d = 0.5 give 0.2 * 1 + 0.3 + 0.5 * 1
        /// = 1, which adds log 1 = 0.
        /// </summary>
        public double NegativeLogLikelihood_NotSignificant(double alpha, double beta, double[] phi)
        {
            double loglik = 0;

            double phi_sig = phi[0];
            double phi_unif = phi[1];
            // The third weight is the remainder, so the three weights sum to 1.
            double phi_notsig = 1 - phi_sig - phi_unif;

            foreach (double d in pValues_NotSig.Data)
            {
                // The uniform part adds phi_unif with no density factor, because the Beta(1,1)
                // density is 1 on (0,1).
                loglik += Math.Log(phi_sig * Beta.PDF(1, beta, d) + phi_unif + phi_notsig * Beta.PDF(alpha, 1, d));
            }

            return -loglik;
        }


        /// <summary>
        /// x is {alpha, beta, phi_sig, phi_unif}, so it needs at least four entries.
        /// </summary>
        public double ObjectiveFct_NotSignificant(int n, double[] x, bool isXFeasible)
        {
            double alpha = x[0];
            double beta = x[1];
            double[] phi = new double[2] { x[2], x[3] };

            return NegativeLogLikelihood_NotSignificant(alpha, beta, phi);
        }

        /// <summary>
        /// Counts for the three not-significant parts are rounded separately, so the array length
        /// can differ from sampleSize_sig + sampleSize_notSig. For example, sampleSize_notSig = 3
        /// with phi_notSig = {0.5, 0.5} gives 2, 2 and 0, for 4 values. The parts fill the array as
        /// consecutive blocks, significant first.
        /// </summary>
        public double[] SampleDist(double alpha_sig, double beta_sig, double alpha_notSig, double beta_notSig, double[] phi_notSig, int sampleSize_sig, int sampleSize_notSig)
        {
            Beta betaSig = new Beta(alpha_sig, beta_sig);
            Beta betaU = new Beta(1, beta_notSig);
            //Cannot use zero, so we remove the first part of the distribution before zero
            int sampleSizeBetaU = (int)Math.Round(phi_notSig[0] * sampleSize_notSig);

            ContinuousUniform uniformL = new ContinuousUniform(0.05, 1);
            int sampleSizeUnif = (int)Math.Round(phi_notSig[1] * sampleSize_notSig);

            Beta betaAlpha = new Beta(alpha_notSig, 1);
            int sampleSizeBetaAlpha = (int)Math.Round((1 - phi_notSig[0] - phi_notSig[1]) * sampleSize_notSig);

            double[] sample = new double[sampleSize_sig + sampleSizeBetaU + sampleSizeBetaAlpha + sampleSizeUnif];

            int c = 0;
            //significant beta
            for (int i = 0; i < sampleSize_sig; i++)
            {
                sample[c] = betaSig.Sample();
                c++;
            }

            //not significant beta uniform
            for (int i = 0; i < sampleSizeBetaU; i++)
            {
                double p = betaU.Sample();
                // Draws below 0.05 are redrawn, so this part, like the uniform part, only yields
                // values from 0.05 up.
                while (p < 0.05)
                {
                    p = betaU.Sample();
                }

                sample[c] = p;
                c++;
            }

            //not significant uniform
            for (int i = 0; i < sampleSizeUnif; i++)
            {
                sample[c] = uniformL.Sample();
                c++;
            }

            //not significant beta alpha
            for (int i = 0; i < sampleSizeBetaAlpha; i++)
            {
                // Same redraw below 0.05 as the Beta(1, beta) part.
                double p = betaAlpha.Sample();
                while (p < 0.05)
                {
                    p = betaAlpha.Sample();
                }

                sample[c] = p;
                c++;
            }

            return sample;

        }
    }
}
