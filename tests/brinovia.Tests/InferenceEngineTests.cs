/*
 * Checks InferenceEngine on models recorded through Variable. A SingleSpeciesModel run through the
 * engine must match SingleSpeciesModel_EP driven by hand. Gated Bernoulli observations must update
 * only the Beta their If or IfNot selects, and an AllTrue over a jagged Subarray must give the
 * exact posterior of a two-term model. Each SetTo records a statement with the innermost open
 * range and a copy of the open conditions. Disposing a block pops the last entry of its list, so
 * blocks must close in reverse order of opening, as the using statements ensure.
 */
using System.Collections;
using System.Linq;
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer.Maths;
using MicrosoftResearch.Infer.Models;
using MicrosoftResearch.Infer.Models.User;
using Xunit;
using Range = MicrosoftResearch.Infer.Models.Range;

namespace brinovia.Tests
{
    public class InferenceEngineTests
    {
        [Fact]
        public void ModelWhoseValuesTheCompiledClassTakesRunsThroughIt()
        {
            string dir = ModelCommandTests.writeDataSet();
            // The three files written by ModelCommandTests.writeDataSet are passed to the handler
            // under the keys it parses.
            Hashtable filenames = new Hashtable { { "first", dir + "/first.txt" }, { "assign", dir + "/assign.txt" }, { "terms", dir + "/terms.txt" } };
            FileHandler2 handler = new FileHandler2(filenames);
            handler.parseFiles();
            // The same parameters feed both paths, including the iteration count given to Execute
            // below.
            ParameterSet parameters = new Evaluation(0).Parameters;

            Bernoulli[] byEngine = new SingleSpeciesModel(handler, parameters).Run();

            SingleSpeciesModel_EP direct = new SingleSpeciesModel_EP();
            direct.SetObservedValue("nGenes", handler.nGenes);
            direct.SetObservedValue("nTerms", handler.nTerms);
            direct.SetObservedValue("omrna", handler.activeGenes["first"]);
            direct.SetObservedValue("missing", new bool[handler.nGenes]);
            // The exact comparison at the end passes only if these values match what the engine
            // path feeds to the same class.
            foreach (string prior in new[] { "pInit1", "pInit2", "alpha11", "alpha12", "beta11", "beta12" })
            {
                direct.SetObservedValue(prior, 1.0);
            }
            direct.SetObservedValue("assign", handler.assign);
            direct.SetObservedValue("assJagged", handler.ass_jagged);
            direct.SetObservedValue("alphaInitialiser", Beta.PointMass(0.9));
            direct.SetObservedValue("betaInitialiser", Beta.PointMass(0.1));
            direct.Execute(parameters.iterations);
            Bernoulli[] byClass = Distribution.ToArray<Bernoulli[]>(direct.Marginal("terms"));

            Assert.Equal(byClass.Select(b => b.GetProbTrue()), byEngine.Select(b => b.GetProbTrue()));
        }

        [Fact]
        public void GatedObservationsUpdateTheirBetaOnlyWhereTheFlagHolds()
        {
            // Observed sets ObservedValue, which the Range's count reads back as 4.
            Range i = new Range(Variable.Observed(4).Named("n"));
            VariableArray<bool> x = Variable.Observed(new[] { true, true, true, false }, i).Named("x");
            VariableArray<bool> flag = Variable.Observed(new[] { true, true, false, false }, i).Named("flag");
            Variable<double> on = Variable.Beta(1, 1).Named("on");
            Variable<double> off = Variable.Beta(1, 1).Named("off");
            // ForEach pushes i, and each If or IfNot pushes a condition on flag[i]. Each SetTo
            // inside then stores a statement with plate i and a copy of the open conditions at
            // that moment.
            using (Variable.ForEach(i))
            {
                using (Variable.If(flag[i]))
                {
                    // The indexer getter returns the array's single item variable; SetTo links
                    // that item to the Bernoulli's arguments and to the condition variable.
                    x[i].SetTo(Variable.Bernoulli(on));
                }
                using (Variable.IfNot(flag[i]))
                {
                    x[i].SetTo(Variable.Bernoulli(off));
                }
            }
            InferenceEngine engine = new InferenceEngine();

            Beta onPosterior = engine.Infer<Beta>(on);
            Beta offPosterior = engine.Infer<Beta>(off);

            // Beta(1 + 2 true, 1 + 0 false) and Beta(1 + 1, 1 + 1).
            Assert.Equal(3, onPosterior.TrueCount, 6);
            Assert.Equal(1, onPosterior.FalseCount, 6);
            Assert.Equal(2, offPosterior.TrueCount, 6);
            Assert.Equal(2, offPosterior.FalseCount, 6);
        }

        [Fact]
        public void AllTrueOverAJaggedSubarrayJoinsTheTermsOfEachGene()
        {
            Range t = new Range(Variable.Observed(2).Named("nTerms"));
            Range g = new Range(Variable.Observed(2).Named("nGenes"));
            VariableArray<bool> terms = Variable.Array<bool>(t).Named("terms");
            VariableArray<bool> product = Variable.Array<bool>(g).Named("product");
            VariableArray<bool> observed = Variable.Observed(new[] { false, true }, g).Named("observed");
            VariableArray<int> sizes = Variable.Observed(new[] { 2, 1 }, g).Named("sizes");
            // The inner range is sized by sizes[g], an item of an observed array, so each gene's
            // index list may have its own length.
            var jagged = Variable.Array(Variable.Array<int>(new Range(sizes[g])), g).Named("jagged");
            jagged.ObservedValue = new[] { new[] { 0, 1 }, new[] { 1 } };
            Variable<double> half = Variable.Observed(0.5).Named("half");
            Variable<double> high = Variable.Observed(0.99).Named("high");
            Variable<double> low = Variable.Observed(0.01).Named("low");
            using (Variable.ForEach(t))
            {
                terms[t].SetTo(Variable.Bernoulli(half));
            }
            // This assignment sits outside any ForEach block, so its statement's plate is the
            // item's own index g.
            product[g] = Variable.AllTrue(Variable.Subarray(terms, jagged[g]));
            using (Variable.ForEach(g))
            {
                using (Variable.If(product[g]))
                {
                    observed[g].SetTo(Variable.Bernoulli(high));
                }
                using (Variable.IfNot(product[g]))
                {
                    observed[g].SetTo(Variable.Bernoulli(low));
                }
            }
            // Restarting the random generator with a fixed seed makes the 4000-iteration estimate
            // repeat from run to run; the assertions allow two decimals.
            Rand.Restart(2);
            InferenceEngine engine = new InferenceEngine();
            engine.NumberOfIterations = 4000;

            Bernoulli[] posterior = Distribution.ToArray<Bernoulli[]>(engine.Infer(terms));

            // Gene 1 (term 1 alone) is on, gene 0 (terms 0 and 1) off. Of the four states
            // weighted .0099, .0099, .9801 (term 1 only) and .0099, term 0 is true in two.
            Assert.Equal(2 * 0.0099 / 1.0098, posterior[0].GetProbTrue(), 2);
            Assert.Equal(0.99 / 1.0098, posterior[1].GetProbTrue(), 2);
        }
    }
}
