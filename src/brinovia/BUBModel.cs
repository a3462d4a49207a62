/*
 * Fits and simulates a three-part mixture model on values in [0, 1]: a Beta(1, beta) part, a
 * uniform part and a Beta(alpha, 1) part, weighted by proportions that sum to one.
 * NegativeLogLikelihood scores a parameter set against the stored PValues data. The ObjectiveFct
 * overloads unpack a flat vector into that call so it can be minimised. The SampleDist methods
 * work the other way, drawing synthetic values from given parameters.
 */
using System;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.LinearAlgebra;

namespace brinovia
{
    class BUBModel
    {
        PValues pvalues;
        public PValues PValues
        {
            get
            {
                return this.pvalues;
            }
            set
            {
                if (this.pvalues != value)
                {
                    this.pvalues = value;
                }
            }
        }

        /// <summary>
        /// Alpha and beta start as NaN, and only the three-argument constructor or the setters
        /// replace them; ObjectiveFct_ExactBetaAlpha reads these fields directly.
        /// </summary>
        double alpha = System.Double.NaN;
        public double Alpha
        {
            get
            {
                return this.alpha;
            }
            set
            {
                if (this.alpha != value)
                {
                    this.alpha = value;
                }
            }
        }

        double beta = System.Double.NaN;
        public double Beta
        {
            get
            {
                return this.beta;
            }
            set
            {
                if (this.beta != value)
                {
                    this.beta = value;
                }
            }
        }     

        /// <summary>
        /// Leaves alpha and beta as NaN, so this instance suits objectives that take alpha and beta
        /// from their vector.
        /// </summary>
        public BUBModel(PValues pvalues)
        {
            this.pvalues = pvalues;
        }

        public BUBModel(PValues pvalues, double alpha, double beta)
        {
            this.alpha = alpha;
            this.beta = beta;
            this.pvalues = pvalues;
        }

        /// <summary>
        /// Sums the log of the mixture density over every value in pvalues.Data and negates it, so
        /// smaller results mean a better fit; an empty data set gives 0.
        /// </summary>
        public double NegativeLogLikelihood(double alpha, double beta, double[] phi)
        {
            double logLikelihood = 0;
            double weight_sign = phi[0];
            double weight_unif = phi[1];
            // The third weight is whatever phi leaves over; if the combined density at some p is
            // zero or negative, Math.Log yields -infinity or NaN and so does the total.
            double weight_insign = 1 - weight_sign - weight_unif;

            foreach (double p in pvalues.Data)
            {
                logLikelihood += Math.Log(weight_sign * MathNet.Numerics.Distributions.Beta.PDF(1, beta, p) +
                    weight_unif + weight_insign * MathNet.Numerics.Distributions.Beta.PDF(alpha, 1, p));
            }
            return -logLikelihood;
        }

        /// <summary>
        /// Expects x as [alpha, beta, weight of the Beta(1, beta) part, weight of the uniform
        /// part].
        /// </summary>
        public double ObjectiveFct(int n, double[] x)
        {
            double alpha = x[0];
            double beta = x[1];
            double[] phi = { x[2], x[3] };

            return NegativeLogLikelihood(alpha, beta, phi);
        }

        public double ObjectiveFct(int n, double[] x, bool isXFeasible)
        {
            double alpha = x[0];
            double beta = x[1];
            double[] phi = { x[2], x[3] };

            return NegativeLogLikelihood(alpha, beta, phi);
        }

        /// <summary>
        /// Keeps alpha and beta fixed at the stored fields, so x carries only the two weights.
        /// </summary>
        public double ObjectiveFct_ExactBetaAlpha(int n, double[] x, bool isXFeasible)
        {
            double[] phi = { x[0], x[1] };
            return NegativeLogLikelihood(this.alpha, this.beta, phi);
        }

        /// <summary>
        /// Labels each position by the flags: active gives Beta(1, beta), otherwise inactive gives
        /// Beta(alpha, 1), otherwise uniform; inactive must be at least as long as active.
        /// </summary>
        public static double[] SampleDistInference(double alpha, double beta, bool[] active, bool[] inactive)
        {
            double[] sample = new double[active.Length];

            Beta beta_density = new Beta(1, beta);
            Beta alpha_density = new Beta(alpha, 1);
            ContinuousUniform uniform_density = new ContinuousUniform();
            for (int i = 0; i < active.Length; i++)
            {
                if(active[i])
                {
                    sample[i] = beta_density.Sample();
                }
                else
                {
                    if (inactive[i])
                    {
                        sample[i] = alpha_density.Sample();
                    }
                    else
                    {
                        sample[i] = uniform_density.Sample();
                    }
                }    
            }
            return sample;
        }


        /// <summary>
        /// Output is grouped rather than shuffled: Beta(1, beta) draws first, then uniform, then
        /// Beta(alpha, 1).
        /// </summary>
        public double[] SampleDist(double alpha, double beta, double w1, double w2, double w3, int sampleSize)
        {
            double[] sample = new double[sampleSize];


            Beta beta_density = new Beta(1, beta);
            int sampleSize_beta = Convert.ToInt32(Math.Floor(sampleSize * w1));

            Beta alpha_density = new Beta(alpha, 1);
            int sampleSize_alpha = Convert.ToInt32(Math.Floor(sampleSize * w3));
            ContinuousUniform uniform_density = new ContinuousUniform();
            // The uniform part takes the remainder, so the array is always full; e.g. sampleSize
            // 10, w1 0.25, w3 0.35 gives floor 2.5 = 2, floor 3.5 = 3 and uniform 5.
            int sampleSize_uniform = sampleSize - sampleSize_beta - sampleSize_alpha;


            int count_index = 0;
            for (int i = 0; i < sampleSize_beta; i++)
            {
                sample[count_index] = beta_density.Sample();
                count_index++;
            }

            for (int i = 0; i < sampleSize_uniform; i++)
            {
                sample[count_index] = uniform_density.Sample();
                count_index++;
            }
            for (int i = 0; i < sampleSize_alpha; i++)
            {
                sample[count_index] = alpha_density.Sample();
                count_index++;
            }
            return sample;
        }

        /// <summary>
        /// Beta(1, 1) here is the uniform part. Each count is rounded on its own, so the array
        /// length can differ from sampleSize.
        /// </summary>
        public double[] SampleDist(double alpha, double beta, double[] phi, int sampleSize)
        {
        
            Beta beta_density = new Beta(1, beta);
            int sampleSize_beta = (int)Math.Round(phi[0] * sampleSize);

            Beta uniform_density = new Beta(1, 1);
            int sampleSize_uniform = (int)Math.Round(phi[1] * sampleSize);

            Beta alpha_density = new Beta(alpha, 1);
            int sampleSize_alpha = (int)Math.Round((1 - phi[0] - phi[1]) * sampleSize);

            // e.g. sampleSize 10 and phi {0.25, 0.25}: Math.Round rounds 2.5 to even, giving 2 and
            // 2, and the third count is 5, so the array holds 9 values.
            double[] sample = new double[sampleSize_beta + sampleSize_alpha + sampleSize_uniform];

            Console.WriteLine("Sample size significant = " + sampleSize_beta);
            Console.WriteLine("Sample size uniform = " + sampleSize_uniform);
            Console.WriteLine("Sample size not significant beta = " + sampleSize_alpha);
            Console.WriteLine("Array size sample = " + sample.Length);

            int count_index = 0;
            for (int i = 0; i < sampleSize_beta; i++)
            {
                sample[count_index] = beta_density.Sample();
                count_index++;
            }

            for (int i = 0; i < sampleSize_uniform; i++)
            {
                sample[count_index] = uniform_density.Sample();
                count_index++;
            }
            for (int i = 0; i < sampleSize_alpha; i++)
            {
                sample[count_index] = alpha_density.Sample();
                count_index++;
            }

            return sample;
        }
    }
}
