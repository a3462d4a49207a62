using System;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer.Factors;
using Xunit;

namespace brinovia.Tests
{
    /// <summary>
    /// The message operators whose mistakes would change a posterior, each against values worked
    /// out by hand. Case 0 of a gate is selector true, case 1 selector false.
    /// </summary>
    public class OperatorTests
    {
        private static void Near(double expected, double actual) => Assert.Equal(expected, actual, 9);

        [Fact]
        public void BernoulliFromBetaProjectsTheMixtureOntoABeta()
        {
            // Certain samples give the exact likelihood x or 1 - x; an even sample gives nothing.
            Beta context = new Beta(1, 9);
            NearCounts(2.0, 1.0, BernoulliFromBetaOp.ProbTrueAverageConditional(Bernoulli.PointMass(true), context));
            NearCounts(1.0, 1.0, BernoulliFromBetaOp.ProbTrueAverageConditional(new Bernoulli(0.5), context));

            // Uniform context, P(true) = 0.8: posterior 0.2 + 0.6x has mean 0.6 and E[x^2] = 13/30,
            // so moment matching gives Beta(15/11, 10/11). Its false exponent -1/11 is negative,
            // so the message keeps the mean with false exponent 0: Beta(1.5, 1), mean 1.5/2.5 = 0.6.
            Beta message = BernoulliFromBetaOp.ProbTrueAverageConditional(new Bernoulli(0.8), Beta.Uniform());
            Near(1.5, message.TrueCount);
            Near(1, message.FalseCount);

            // Context Beta(1,9), P(true) = 0.8: Z = 0.8 * 0.1 + 0.2 * 0.9 = 0.26, posterior mean
            // (0.8 E[x^2] + 0.2 E[x(1-x)]) / Z = (0.8 * 2/110 + 0.2 * 9/110) / 0.26 = 3.4 / 28.6.
            // Beta(1 + t, 9) has that mean for 1 + t = 9 * 3.4 / 25.2 = 17/14.
            message = BernoulliFromBetaOp.ProbTrueAverageConditional(new Bernoulli(0.8), context);
            Near(17.0 / 14, message.TrueCount);
            Near(1, message.FalseCount);
            Near(3.4 / 28.6, new Beta(context.TrueCount + message.TrueCount - 1, context.FalseCount + message.FalseCount - 1).GetMean());
        }

        [Fact]
        public void AllTrueIsTheProductOfTheElementsAndSendsEachTheRest()
        {
            var array = new DistributionStructArray<Bernoulli, bool>(2, i => new Bernoulli(i == 0 ? 0.9 : 0.8));
            Near(0.72, AllTrueOp.AllTrueAverageConditional(array).GetProbTrue());
            Assert.True(AllTrueOp.AllTrueAverageConditional(new DistributionStructArray<Bernoulli, bool>(0)).IsPointMass);

            // B(true) = 0.2. Element 0 (the other true w.p. 0.8): m(true) = 0.2 * 0.8 + 0.8 * 0.2
            // = 0.32, m(false) = 0.8, P = 0.32 / 1.12 = 2/7. Element 1 (other 0.9): m(true) = 0.18
            // + 0.08 = 0.26, P = 0.26 / 1.06 = 13/53.
            var result = AllTrueOp.ArrayAverageConditional(new Bernoulli(0.2), array, new DistributionStructArray<Bernoulli, bool>(2));
            Near(2.0 / 7, result[0].GetProbTrue());
            Near(13.0 / 53, result[1].GetProbTrue());
        }

        [Fact]
        public void GatesWeightEachBranchByItsEvidence()
        {
            // Case evidences 0.6 (true) and 0.2 (false): P(true) = 0.6 / 0.8; with selector prior
            // P(true) = 0.3 the gate's evidence is 0.3 * 0.6 + 0.7 * 0.2 = 0.32.
            var cases = new DistributionStructArray<Bernoulli, bool>(2, c => Bernoulli.FromLogOdds(Math.Log(c == 0 ? 0.6 : 0.2)));
            Near(0.75, CasesOp.BAverageConditional(cases).GetProbTrue());
            Near(Math.Log(0.32), CasesOp.LogEvidenceRatio(cases, new Bernoulli(0.3)));

            // Nested gate: the selector is replicated (def P(true) = 0.3) into the cases and four
            // unused uses; the Replicate and Cases ratios must add up to log 0.32 as well.
            Bernoulli def = new Bernoulli(0.3), toCases = CasesOp.BAverageConditional(cases);
            Bernoulli[] usesB = { toCases, default, default, default, default };
            Bernoulli marginal = new Bernoulli(0.3 * 0.75 / (0.3 * 0.75 + 0.7 * 0.25));
            Bernoulli[] usesF = { def, marginal, marginal, marginal, marginal };
            Near(Math.Log(0.32), ReplicateOp.LogEvidenceRatio(usesB, def, usesF) + CasesOp.LogEvidenceRatio(cases, usesF[0]));

            // Beta entered in case 1 only, observed true there (message x); P(case 1) = 0.75,
            // uniform value: belief 0.75 Beta(2,1) + 0.25 Beta(1,1), mean 0.625; kept with false
            // exponent 0: Beta(5/3, 1), mean (5/3) / (8/3) = 0.625.
            var partial = new DistributionStructArray<Beta, double>(1, j => new Beta(2, 1));
            Beta toValue = GateEnterPartialOp<double>.ValueAverageConditional(partial, new Bernoulli(0.25), Beta.Uniform(), new[] { 1 }, default(Beta));
            Near(5.0 / 3, toValue.TrueCount);
            Near(1, toValue.FalseCount);
            NearCounts(2.0, 1.0, GateEnterPartialOp<double>.ValueAverageConditional(partial, Bernoulli.PointMass(false), Beta.Uniform(), new[] { 1 }, default(Beta)));
            NearCounts(1.0, 1.0, GateEnterPartialOp<double>.ValueAverageConditional(partial, Bernoulli.PointMass(true), Beta.Uniform(), new[] { 1 }, default(Beta)));

            // Bool entered in both cases, slots mapped { 1, 0 }: slot 0 (Bernoulli(0.8)) is case 1,
            // slot 1 (Bernoulli(0.2)) case 0. Value P(true) = 0.6, selector P(true) = 0.25: belief
            // P(true) = 0.75 * 0.48/0.56 + 0.25 * 0.12/0.44; the message is that divided by the value.
            var bools = new DistributionStructArray<Bernoulli, bool>(2, j => new Bernoulli(j == 0 ? 0.8 : 0.2));
            Bernoulli value = new Bernoulli(0.6);
            Bernoulli toBool = GateEnterPartialOp<bool>.ValueAverageConditional(bools, new Bernoulli(0.25), value, new[] { 1, 0 }, default(Bernoulli));
            double belief = 0.75 * 0.48 / 0.56 + 0.25 * 0.12 / 0.44;
            Near(Math.Log(belief / (1 - belief)) - value.LogOdds, toBool.LogOdds);
        }

        private static void NearCounts(double trueCount, double falseCount, Beta beta)
        {
            Near(trueCount, beta.TrueCount);
            Near(falseCount, beta.FalseCount);
        }
    }
}
