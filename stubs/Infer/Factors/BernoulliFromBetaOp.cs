// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System;
using MicrosoftResearch.Infer.Distributions;

namespace MicrosoftResearch.Infer.Factors
{
    /// <summary>
    /// The factor sample ~ Bernoulli(probTrue), with probTrue a Beta-distributed probability.
    /// </summary>
    public static class BernoulliFromBetaOp
    {
        /// <summary>The message to the sample from a known probability.</summary>
        public static Bernoulli SampleAverageConditional(double probTrue) => new Bernoulli(probTrue);

        /// <summary>The message to the sample: Bernoulli with the mean of the probability's message.</summary>
        public static Bernoulli SampleAverageConditional(Beta probTrue) => new Bernoulli(Context(probTrue).GetMean());

        /// <summary>
        /// The message to the probability from an observed sample: the likelihood x or 1 - x,
        /// that is Beta(2,1) or Beta(1,2).
        /// </summary>
        public static Beta ProbTrueAverageConditional(bool sample) => sample ? new Beta(2, 1) : new Beta(1, 2);

        /// <summary>
        /// The message to the probability from an uncertain sample. With q = P(sample true), the
        /// factor averaged over the sample is q x + (1 - q)(1 - x); times the probability's message
        /// Beta(a,b) that is a mixture of Beta(a+1,b) and Beta(a,b+1), which is projected onto a
        /// Beta by matching mean and variance and then divided by Beta(a,b) (with no negative
        /// exponent, see Beta.MessageFromMoments). A point-mass probability message is replaced
        /// by a uniform one for this projection.
        /// </summary>
        public static Beta ProbTrueAverageConditional(Bernoulli sample, Beta probTrue)
        {
            if (sample.IsPointMass)
            {
                return ProbTrueAverageConditional(sample.Point);
            }
            if (sample.LogOdds == 0)
            {
                return Beta.Uniform();
            }
            Beta context = probTrue.IsPointMass ? Beta.Uniform() : probTrue.ForceProper();
            double a = context.TrueCount;
            double b = context.FalseCount;
            double n = a + b;
            double q = sample.GetProbTrue();
            double zTrue = q * a / n;
            double zFalse = (1 - q) * b / n;
            double wTrue = zTrue / (zTrue + zFalse);
            double wFalse = 1 - wTrue;
            double mean = (wTrue * (a + 1) + wFalse * a) / (n + 1);
            double second = (wTrue * (a + 1) * (a + 2) + wFalse * a * (a + 1)) / ((n + 1) * (n + 2));
            return Beta.MessageFromMoments(mean, second, context);
        }

        /// <summary>
        /// The log evidence of an observed sample: log E[x] if it is true, log E[1 - x] if false,
        /// under the probability's message.
        /// </summary>
        public static double LogEvidenceRatio(bool sample, Beta probTrue)
        {
            double mean = Context(probTrue).GetMean();
            return Math.Log(sample ? mean : 1 - mean);
        }

        /// <summary>A probability message made proper, so that its mean is defined.</summary>
        private static Beta Context(Beta probTrue) => probTrue.ForceProper();
    }

    /// <summary>
    /// The factor x ~ Beta(trueCount, falseCount) with known counts.
    /// </summary>
    public static class BetaFromTrueAndFalseCountsOp
    {
        /// <summary>The message to x: Beta(trueCount, falseCount).</summary>
        public static Beta SampleAverageConditional(double trueCount, double falseCount) => new Beta(trueCount, falseCount);
    }
}
