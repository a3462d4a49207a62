// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System;
using System.Collections.Generic;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer.Maths;

namespace MicrosoftResearch.Infer.Factors
{
    /// <summary>
    /// The Cases factor of a gate on a bool selector: case 0 is selector true (If), case 1 is
    /// selector false (IfNot). Each case's message holds, as its log odds, the log evidence of
    /// everything inside that case.
    /// </summary>
    public static class CasesOp
    {
        /// <summary>
        /// The message to the selector: P(true) / P(false) = exp(L0) / exp(L1), where Lc is the log
        /// evidence of case c.
        /// </summary>
        public static Bernoulli BAverageConditional(IList<Bernoulli> cases) =>
            Bernoulli.FromLogOdds(cases[0].LogOdds - cases[1].LogOdds);

        /// <summary>
        /// The log evidence of the gate: log(P(true) exp(L0) + P(false) exp(L1)), with P from the
        /// selector's forward message <paramref name="b"/>.
        /// </summary>
        public static double LogEvidenceRatio(IList<Bernoulli> cases, Bernoulli b) =>
            LogMath.LogSumExp(Term(LogMath.LogLogistic(b.LogOdds), cases[0].LogOdds), Term(LogMath.LogLogistic(-b.LogOdds), cases[1].LogOdds));

        // log P(c) + Lc, where a case of probability zero adds nothing whatever its evidence.
        private static double Term(double logProb, double logEvidence) =>
            double.IsNegativeInfinity(logProb) ? double.NegativeInfinity : logProb + logEvidence;
    }

    /// <summary>
    /// Entering a variable into some cases of a gate, each case getting its own copy.
    /// </summary>
    /// <typeparam name="T">The domain of the variable.</typeparam>
    public static class GateEnterPartialOp<T>
    {
        /// <summary>
        /// The message to the variable outside the gate. <paramref name="enterPartial"/>[j] is the
        /// message from the copy in case <paramref name="indices"/>[j]; cases not listed do not use
        /// the variable. The variable's belief is the mixture over cases, weighted by the
        /// selector's message (which already carries each case's evidence), of the variable's
        /// message <paramref name="value"/> times that case's message normalised to a
        /// distribution; the message is that mixture (projected onto a Beta by matching moments
        /// for a Beta variable) divided by <paramref name="value"/>.
        /// </summary>
        public static TDist ValueAverageConditional<TDist>(IList<TDist> enterPartial, Bernoulli selector, TDist value, int[] indices, TDist result)
        {
            double[] weights = { selector.GetProbTrue(), selector.GetProbFalse() };
            Func<int, int> slotOf = c => Array.IndexOf(indices, c);
            switch (value)
            {
                case Beta beta:
                    return (TDist)(object)ToBeta(i => (Beta)(object)enterPartial[i], weights, beta, slotOf);
                case Bernoulli bernoulli:
                    return (TDist)(object)ToBernoulli(i => (Bernoulli)(object)enterPartial[i], weights, bernoulli, slotOf);
                default:
                    throw new NotSupportedException("GateEnterPartialOp for " + typeof(TDist).Name);
            }
        }

        private static Beta ToBeta(Func<int, Beta> partial, double[] weights, Beta value, Func<int, int> slotOf)
        {
            // A point-mass message (an initialiser) gives no shape to project against: use a uniform one.
            Beta context = value.IsPointMass ? Beta.Uniform() : value.ForceProper();
            double mean = 0, second = 0, informative = 0;
            for (int c = 0; c < weights.Length; c++)
            {
                if (weights[c] == 0)
                {
                    continue;
                }
                Beta posterior = context;
                int slot = slotOf(c);
                if (slot >= 0)
                {
                    Beta product = Msg.Product(context, partial(slot));
                    if (product.IsProper)
                    {
                        posterior = product;
                        informative += weights[c];
                    }
                }
                mean += weights[c] * posterior.GetMean();
                second += weights[c] * posterior.GetSecondMoment();
            }
            if (informative == 0)
            {
                return Beta.Uniform();
            }
            return Beta.MessageFromMoments(mean, second, context);
        }

        private static Bernoulli ToBernoulli(Func<int, Bernoulli> partial, double[] weights, Bernoulli value, Func<int, int> slotOf)
        {
            double v = value.GetProbTrue();
            double toTrue = 0, toFalse = 0;
            for (int c = 0; c < weights.Length; c++)
            {
                int slot = slotOf(c);
                if (slot < 0)
                {
                    // Unused in this case: the constant function 1, whose evidence is 1.
                    toTrue += weights[c];
                    toFalse += weights[c];
                    continue;
                }
                double r = partial(slot).GetProbTrue();
                double evidence = v * r + (1 - v) * (1 - r);
                if (evidence > 0)
                {
                    toTrue += weights[c] * r / evidence;
                    toFalse += weights[c] * (1 - r) / evidence;
                }
            }
            return Bernoulli.FromLogOdds(Math.Log(toTrue) - Math.Log(toFalse));
        }
    }
}
