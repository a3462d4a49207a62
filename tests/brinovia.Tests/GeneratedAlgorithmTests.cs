/*
 * Runs three generated EP classes on one eight-gene, three-term data set and checks the term
 * marginals they produce. Run first sets the sizes, the gene-to-term lists and the four
 * first-layer shape priors that all models share. It then sets each model's own values and
 * executes 20 iterations. CheckTermsAndRates calls its factory twice: it logs and checks the
 * marginals of the first run, then requires the second run to reproduce the term log odds exactly.
 */
using System;
using System.Linq;
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer.Models.User;
using Xunit;
using Xunit.Abstractions;

namespace brinovia.Tests
{
    /// <summary>
    /// Each generated class used as its header says: create, set observed values, Execute, read
    /// marginals. Eight genes, three terms: term 0's genes (0-2) are all observed on, term 1's
    /// (3-5) all off, term 2 has genes 2, 6 (on) and 7 (off). Gene 2 belongs to terms 0 and 2.
    /// </summary>
    public class GeneratedAlgorithmTests
    {
        /// <summary>
        /// Indexed by gene, in the same order as Terms and Missing.
        /// </summary>
        private static readonly bool[] On = { true, true, true, false, false, false, true, false };
        /// <summary>
        /// Terms[g] lists the terms of gene g; Run derives assign from the row lengths, here 1, 1,
        /// 2, 1, 1, 1, 1, 1.
        /// </summary>
        private static readonly int[][] Terms = { new[] { 0 }, new[] { 0 }, new[] { 0, 2 }, new[] { 1 }, new[] { 1 }, new[] { 1 }, new[] { 2 }, new[] { 2 } };
        /// <summary>
        /// Only gene 5 is flagged.
        /// </summary>
        private static readonly bool[] Missing = { false, false, false, false, false, true, false, false };

        private readonly ITestOutputHelper output;

        public GeneratedAlgorithmTests(ITestOutputHelper output)
        {
            this.output = output;
        }

        [Fact]
        public void SingleSpeciesModelSeparatesTermsOfOnAndOffGenes()
        {
            // A factory rather than one instance, so CheckTermsAndRates can build and run a fresh
            // algorithm twice.
            Func<IGeneratedAlgorithm> run = () => Run(new SingleSpeciesModel_EP(), ("pInit1", 9.0), ("pInit2", 1.0),
                ("omrna", On), ("missing", Missing), ("alphaInitialiser", Beta.PointMass(0.9)), ("betaInitialiser", Beta.PointMass(0.1)));
            CheckTermsAndRates(run, "alphaFirst", "betaFirst", "pInit", "hprot");
        }

        private static CooperativeModel_EP RunCooperativeModel() => (CooperativeModel_EP)Run(new CooperativeModel_EP(), ("pInit", 0.9),
            ("omrna", On), ("oprot", On), ("missing", Missing), ("alpha21", 5.0), ("alpha22", 1.0), ("beta21", 1.0), ("beta22", 5.0),
            ("alphaInitialiser", Beta.PointMass(0.9)), ("betaInitialiser", Beta.PointMass(0.1)));

        [Fact]
        public void CooperativeModelSeparatesTermsOfOnAndOffGenes()
        {
            CheckTermsAndRates(RunCooperativeModel, "alphaFirst", "betaFirst", "alphaSecond", "betaSecond", "hprot", "evidence");
        }

        [Fact]
        public void CooperativeModelSecondLayerRatesTakeTheLastSweepsMessages()
        {
            CooperativeModel_EP algorithm = RunCooperativeModel();
            // One further sweep after the 20 iterations done in Run.
            algorithm.Execute(1);

            // The Beta(5, 1) prior times each gene's message as that one sweep left it.
            Beta marginal = algorithm.Marginal<Beta>("alphaSecond");
            // Multiplying Beta densities adds their counts less one: a prior TrueCount of 5 with
            // messages of TrueCount 2 and 3 gives 5 + 1 + 2 = 8.
            Assert.Equal(5 + algorithm.alphaSecond_rep_B.Sum(m => m.TrueCount - 1), marginal.TrueCount, 10);
            Assert.Equal(1 + algorithm.alphaSecond_rep_B.Sum(m => m.FalseCount - 1), marginal.FalseCount, 10);
        }

        [Fact]
        public void InhibitoryModelSeparatesTermsOfOnAndOffGenes()
        {
            Func<IGeneratedAlgorithm> run = () => Run(new InhibitoryModel_EP(), ("pInit1", 9.0), ("pInit2", 1.0), ("inhInit1", 1.0), ("inhInit2", 9.0),
                ("observedGene", On), ("observedInh", new bool[On.Length]), ("alpha21", 5.0), ("alpha22", 1.0), ("beta21", 1.0), ("beta22", 5.0),
                ("alphaInitialiser", Beta.PointMass(0.7)), ("betaInitialiser", Beta.PointMass(0.3)), ("inhInitialiser", Beta.PointMass(0.1)));
            CheckTermsAndRates(run, "alphaGene", "betaGene", "alphaInh", "betaInh", "pInit", "inhInit", "hiddenGene", "hiddenInh");
        }

        private static IGeneratedAlgorithm Run(IGeneratedAlgorithm algorithm, params (string Name, object Value)[] values)
        {
            algorithm.SetObservedValue("nGenes", On.Length);
            algorithm.SetObservedValue("nTerms", 3);
            algorithm.SetObservedValue("assign", Terms.Select(t => t.Length).ToArray());
            algorithm.SetObservedValue("assJagged", Terms);
            // The four shape priors alpha11 to beta12 are set for every model, before the model's
            // own values.
            foreach (var (name, value) in new (string, object)[] { ("alpha11", 5.0), ("alpha12", 1.0), ("beta11", 1.0), ("beta12", 5.0) }.Concat(values))
            {
                algorithm.SetObservedValue(name, value);
            }
            algorithm.Execute(20);
            return algorithm;
        }

        private void CheckTermsAndRates(Func<IGeneratedAlgorithm> run, params string[] others)
        {
            IGeneratedAlgorithm algorithm = run();
            // Marginal returns an untyped object; ToArray converts it to one Bernoulli per term.
            Bernoulli[] terms = Distribution.ToArray<Bernoulli[]>(algorithm.Marginal("terms"));
            output.WriteLine("terms P(false): " + string.Join(", ", terms.Select(t => t.GetProbFalse().ToString("0.####"))));
            foreach (string name in others)
            {
                output.WriteLine(name + ": " + algorithm.Marginal(name).ToString().Replace(Environment.NewLine, "; "));
            }
            Assert.All(terms, t => Assert.InRange(t.GetProbFalse(), 0, 1));
            Assert.True(terms[0].GetProbFalse() > terms[1].GetProbFalse() + 0.3, "term of on genes should be the likelier false");
            // Only marginals that are Beta distributions get the finite-mean check; the others are
            // only logged.
            foreach (string name in others.Where(n => algorithm.Marginal(n) is Beta))
            {
                Assert.True(double.IsFinite(algorithm.Marginal<Beta>(name).GetMean()), name + " mean");
            }
            // A fresh instance given the same inputs must give identical log odds, with no
            // tolerance.
            Bernoulli[] again = Distribution.ToArray<Bernoulli[]>(run().Marginal("terms"));
            Assert.Equal(terms.Select(t => t.LogOdds), again.Select(t => t.LogOdds));
        }
    }
}
