// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System;

namespace MicrosoftResearch.Infer.Maths
{
    /// <summary>
    /// Random numbers of the models and of the sampler, all from one generator that Restart
    /// seeds.
    /// </summary>
    public static class Rand
    {
        private static Random random = new Random();

        public static void Restart(int seed)
        {
            random = new Random(seed);
        }

        public static double Double()
        {
            return random.NextDouble();
        }

        /// <summary>
        /// The number of successes in n trials of probability p.
        /// </summary>
        public static int Binomial(int n, double p)
        {
            int successes = 0;
            for (int i = 0; i < n; i++)
            {
                if (random.NextDouble() < p)
                {
                    successes++;
                }
            }
            return successes;
        }

        public static double Beta(double trueCount, double falseCount)
        {
            return MathNet.Numerics.Distributions.Beta.Sample(random, trueCount, falseCount);
        }
    }
}
