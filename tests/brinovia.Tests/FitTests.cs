/*
 * Tests the p-value fitting code. It covers the fit command through Program.Run and Program.Main,
 * the EM fits with Beta and exponential alternatives, parsing of p-value files, the eta estimate,
 * two mixture objectives, the BBUB split of p-values and the KS distance. Random data come from
 * seeded Random instances, so each run sees the same numbers, and files go to temporary paths.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MiviVio;
using Xunit;

namespace brinovia.Tests
{
    public class FitTests
    {
        /// <summary>
        /// Writes 500 p-values: 30 % Beta(1, 20), 40 % uniform, 30 % Beta(4, 1).
        /// </summary>
        private static string writeMixture()
        {
            // One Random feeds both Beta samplers and the uniform draws, so the order of the
            // Concat calls fixes every value.
            Random random = new Random(7);
            double[] p = new MathNet.Numerics.Distributions.Beta(1, 20, random).Samples().Take(150)
                .Concat(Enumerable.Range(0, 200).Select(i => random.NextDouble()))
                .Concat(new MathNet.Numerics.Distributions.Beta(4, 1, random).Samples().Take(150))
                .ToArray();
            string path = Path.GetTempFileName();
            // The "R" format with the invariant culture writes each value so it reads back
            // exactly, with a point as decimal separator, one value per line.
            File.WriteAllText(path, string.Join("\n", p.Select(v => v.ToString("R", System.Globalization.CultureInfo.InvariantCulture))));
            return path;
        }

        [Fact]
        public void FitCommandFillsTheParametersOfTheMixture()
        {
            Program program = new Program();

            Assert.True(program.Run(new[] { "fit", "first=" + writeMixture() }));

            // The ranges bracket 20, the second shape of the first component, and 0.7, the
            // combined share of the uniform and Beta(4, 1) draws.
            Assert.InRange(program.beta, 10, 35);
            Assert.InRange(program.w2 + program.w3, 0.6, 0.8);
            Assert.InRange(program.betaCoop[0], 10, 35);
            Assert.InRange(program.w2Coop[0] + program.w3Coop[0], 0.6, 0.8);
        }

        [Fact]
        public void MissingFileStopsWithItsNameAndAnErrorCode()
        {
            StringWriter error = new StringWriter();
            TextWriter old = Console.Error;
            // Console.Error is swapped for a StringWriter to capture the message, and is put back
            // in finally even when the assertion throws.
            Console.SetError(error);
            try
            {
                Assert.Equal(1, Program.Main(new[] { "fit", "first=/no/such/pvalues.txt" }));
            }
            finally
            {
                Console.SetError(old);
            }
            Assert.Equal("file: /no/such/pvalues.txt does not exist.", error.ToString().Trim());
        }

        /// <summary>
        /// n p-values, every other one uniform, the others drawn from the alternative.
        /// </summary>
        private static double[] halfUniform(int n, Func<Random, double> alternative)
        {
            Random random = new Random(5);
            // Uniform draws and alternative draws share one seeded Random, so they interleave in a
            // fixed order.
            return Enumerable.Range(0, n).Select(i => i % 2 == 0 ? random.NextDouble() : alternative(random)).ToArray();
        }

        [Fact]
        public void EMFitsFindTheAlternativeAndTheUniformShare()
        {
            // Beta(1, 20) needs factorials past 12!; Beta(1, 2) is the first beta the search tries.
            EMAlgorithmBetaUniform beta20 = EMAlgorithmBetaUniform.Run(halfUniform(1000, r => 1 - Math.Pow(r.NextDouble(), 1.0 / 20)), 0.5, 1, 2, 0.001);
            Assert.InRange(beta20.Beta, 17, 23);
            Assert.InRange(beta20.Eta0, 0.45, 0.55);
            EMAlgorithmBetaUniform beta2 = EMAlgorithmBetaUniform.Run(halfUniform(1000, r => 1 - Math.Sqrt(r.NextDouble())), 0.5, 1, 2, 0.001);
            Assert.Equal(2, beta2.Beta);
            Assert.InRange(beta2.Eta0, 0.45, 0.55);

            // Newton steps that lower lambda, from a start above the optimum, go on to it.
            double[] exponential = halfUniform(500, r => -Math.Log(1 - r.NextDouble()) / 20).Where(p => p < 1).ToArray();
            // Starting lambda at 1 and at 30 must reach the same optimum to three decimals.
            Assert.Equal(ExpEtaOptimization.OptimizeLikelihood(exponential, 1, 100, 1e-6).Lambda,
                ExpEtaOptimization.OptimizeLikelihood(exponential, 30, 100, 1e-6).Lambda, 3);
        }

        [Fact]
        public async Task EmptyPValueFileEndsTheExponentialEM()
        {
            // GetTempFileName creates an empty file, so the run sees no p-values at all.
            string path = Path.GetTempFileName();

            // Lambda becomes 0 / 0 there; the EM loop must still end.
            Task run = Task.Run(() => new Continuous(path, 0.5).Run());
            // WhenAny returns the run task only if it ends within 30 seconds; otherwise the delay
            // wins and Assert.Same fails. The run itself is not cancelled.
            Assert.Same(run, await Task.WhenAny(run, Task.Delay(TimeSpan.FromSeconds(30))));
        }

        [Fact]
        public void PValuesAreReadAcrossAnyWhitespaceWithAPointAsDecimalSeparator()
        {
            string first = Path.GetTempFileName();
            string second = Path.GetTempFileName();
            // Spaces, a tab, CRLF and LF all separate values, and the trailing newline adds none.
            File.WriteAllText(first, "0.5 0.25\t\r\n0.125\n");
            File.WriteAllText(second, "1e-3");

            PValues pValues = new PValues(first, second);

            Assert.Equal(new[] { 0.5, 0.25, 0.125 }, pValues.Data);
            Assert.Equal(new[] { 0.001 }, pValues.DataArray[1]);
        }

        [Fact]
        public void EtaIsTheRankWeightedMeanOfTheCappedPValues()
        {
            // The worked example of EstimateEta: (0.8, 0.2) gives 2.0 / 2 / 3 * 2.
            Assert.Equal(2.0 / 3, new BetaEtaOptimization(new[] { 0.8, 0.2 }, 10, 1).Eta, 10);
        }

        [Fact]
        public void MixtureLikelihoodsWeighTheirParts()
        {
            // Half Beta(1, 2), half uniform: at 0.25 the density is 0.5 * 2 * 0.75 + 0.5.
            BUBModel bub = new BUBModel(new PValues(new[] { 0.25 }));
            // With a single p-value the objective is minus the log of the mixture density at it.
            Assert.Equal(-Math.Log(1.25), bub.ObjectiveFct(4, new[] { 3.0, 2.0, 0.5, 0.5 }, true), 10);

            // The Beta(alpha, 1) part takes what the first two weights leave: 0.5 + 0.5 * 3 * 0.25^2.
            BUBModel_AlphaFirst alphaFirst = new BUBModel_AlphaFirst(new PValues(new[] { 0.25 }));
            Assert.Equal(-Math.Log(0.5 + 0.5 * 3 * 0.0625), alphaFirst.ObjectiveFct(5, new[] { 3.0, 1.0, 1.0, 0.0, 0.5 }, true), 10);
        }

        [Fact]
        public void BBUBModelCutsAtOneTenthKeepingTheCutBelow()
        {
            // 0.1 itself lands on the significant side.
            BBUBModel model = new BBUBModel(new PValues(new[] { 0.05, 0.1, 0.5 }));

            Assert.Equal(new[] { 0.05, 0.1 }, model.PValues_Sig.Data);
            Assert.Equal(new[] { 0.5 }, model.PValues_NotSig.Data);
            // 0.2 is 1 - 0.3 - 0.5.
            Assert.Equal(0.2, new BBUBModelParameters(1, 1, 1, 1, 0.3, 0.5).W1, 10);
        }

        [Fact]
        public void KSDistanceIsTheLargestGapOfTheEmpiricalCdfs()
        {
            // First case: the first sample's CDF is already 1 at 0.2, while the second's is still
            // 0 there. Second case: between 0.1 and 0.6 the CDFs are 0.5 and 0.
            Assert.Equal(1.0, KSTest.Run(0.25, new[] { 0.1, 0.2 }, new[] { 0.6, 0.7 }));
            Assert.Equal(0.5, KSTest.Run(0.25, new[] { 0.1, 0.6 }, new[] { 0.6, 0.7 }));
        }
    }
}
