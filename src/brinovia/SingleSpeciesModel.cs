/*
 * Infers which terms are active from one layer of observed 0/1 gene values, using an Infer.NET
 * model. Each term is active with a shared rate pInit, which has a Beta prior. A gene's hidden
 * state h_prot is true only when every term assigned to it is active. The gene's observed value is
 * then drawn at rate alphaFirst when that state is false and at rate betaFirst when it is true.
 * FileHandler2 supplies the counts, the observed array stored under "first" and the gene-to-term
 * assignment, while ParameterSet supplies the prior shapes and the iteration count. Run returns
 * each term's posterior and leaves the posterior of pInit in pinit.
 */
using System;
using MicrosoftResearch.Infer.Models;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Maths;
using MicrosoftResearch.Infer.Factors;
using Range = MicrosoftResearch.Infer.Models.Range;

namespace brinovia
{
    /// <summary>
    /// Builds and runs an Infer.NET model that infers which terms are active from one layer of 0/1
    /// gene data: a gene whose product is false is observed on at the rate alphaFirst, one whose
    /// product is true at the rate betaFirst.
    /// </summary>
    class SingleSpeciesModel : BrinoviaModel
    {

        private FileHandler2 handler;
        private ParameterSet parameters;
        /// <summary>
        /// Holds the engine's posterior for pInit; it stays null until Run has inferred it.
        /// </summary>
        public object pinit;

        public SingleSpeciesModel(FileHandler2 handler, ParameterSet parameters)
        {
            this.handler = handler;
            this.parameters = parameters;
        }

        public Bernoulli[] Run()
        {
            // Data
            var nGenes = Variable.Observed(handler.nGenes).Named("nGenes");
            var nTerms = Variable.Observed(handler.nTerms).Named("nTerms");
            var jRange = new Range(nTerms);
            var iRange = new Range(nGenes);
            var terms = Variable.Array<bool>(jRange).Named("terms");
            // Term messages are stored sparsely: values within 1e-3 of a common value are treated
            // as equal, which saves work when most terms share one posterior.
            terms.SetSparsity(Sparsity.ApproximateWithTolerance(1E-3));
            var h_prot = Variable.Array<bool>(iRange).Named("hprot");
            // The array must hold nGenes entries, one per gene in iRange order.
            var oMrna = Variable.Observed((bool[])handler.activeGenes["first"], iRange).Named("omrna");

            // No gene of the single layer is missing.
            var missingArray = new bool[nGenes.ObservedValue];
            VariableArray<bool> missing = Variable.Observed(missingArray, iRange).Named("missing");

            var pInit1 = Variable.Observed((double)parameters.p.Item1).Named("pInit1");
            var pInit2 = Variable.Observed((double)parameters.p.Item2).Named("pInit2");
            // One activation rate shared by all terms, learned from the data under its Beta prior
            // from parameters.p.
            var pInit = Variable.Beta(pInit1, pInit2).Named("pInit");
            var alpha11 = Variable.Observed((double)parameters.alpha1.Item1).Named("alpha11");
            var alpha12 = Variable.Observed((double)parameters.alpha1.Item2).Named("alpha12");
            var beta11 = Variable.Observed((double)parameters.beta1.Item1).Named("beta11");
            var beta12 = Variable.Observed((double)parameters.beta1.Item2).Named("beta12");
            var alphaFirst = Variable.Beta(alpha11, alpha12).Named("alphaFirst");
            var betaFirst = Variable.Beta(beta11, beta12).Named("betaFirst");

            // assignment of genes to each terms
            var assign = Variable.Array<int>(iRange).Named("assign");
            // Each gene's inner range has assign[i] elements, so assign holds the number of terms
            // per gene and ass_jagged their indices; for example, assign[i] = 2 with ass_jagged[i]
            // = {0, 3} makes h_prot[i] true only when terms 0 and 3 are both true.
            var assRange = new Range(assign[iRange]);
            var ass_jagged = Variable.Array(Variable.Array<int>(assRange), iRange).Named("assJagged");

            using (Variable.ForEach(jRange))
            {
                terms[jRange].SetTo(Variable.Bernoulli(pInit));
            }

            // If all of the terms are true, then h_prot is true
            h_prot[iRange] = Variable.AllTrue(Variable.Subarray(terms, ass_jagged[iRange]));

            using (Variable.ForEach(iRange))
            {
                using (Variable.IfNot(missing[iRange]))
                {
                    using (Variable.IfNot(h_prot[iRange]))
                    {
                        oMrna[iRange].SetTo(Variable.Bernoulli(alphaFirst));
                    }
                    using (Variable.If(h_prot[iRange]))
                    {
                        oMrna[iRange].SetTo(Variable.Bernoulli(betaFirst));
                    }
                }

                using (Variable.If(missing[iRange]))
                {
                    using (Variable.IfNot(h_prot[iRange]))
                    {
                        oMrna[iRange].SetTo(Variable.Bernoulli(alphaFirst));
                    }
                    using (Variable.If(h_prot[iRange]))
                    {
                        oMrna[iRange].SetTo(Variable.Bernoulli(betaFirst));
                    }
                }
            }

            // Observed values are attached after the model is defined but before the first Infer
            // call, which compiles and runs it.
            assign.ObservedValue = handler.assign;
            ass_jagged.ObservedValue = handler.ass_jagged;

            var alphaInitialiser = Variable.New<IDistribution<double>>().Named("alphaInitialiser");
            var betaInitialiser = Variable.New<IDistribution<double>>().Named("betaInitialiser");
            alphaFirst.InitialiseTo(alphaInitialiser);
            betaFirst.InitialiseTo(betaInitialiser);
            // These point masses only seed message passing, starting alphaFirst near 0.9 and
            // betaFirst near 0.1; the priors remain the Beta variables above.
            alphaInitialiser.ObservedValue = Beta.PointMass(0.9);
            betaInitialiser.ObservedValue = Beta.PointMass(0.1);

            // Inference
            InferenceEngine engine = new InferenceEngine();
            engine.NumberOfIterations = parameters.iterations;
            engine.Compiler.GivePriorityTo(typeof(IsPositiveOp));
            // Within each iteration, genes and terms are updated one after another rather than all
            // in parallel.
            iRange.AddAttribute(new Sequential());
            jRange.AddAttribute(new Sequential());

            engine.ModelName = "SingleSpeciesModel";
            engine.Compiler.WriteSourceFiles = false;

            object p = engine.Infer(terms);
            Bernoulli[] hinf = Distribution.ToArray<Bernoulli[]>(p);

            pinit = engine.Infer(pInit);

            Console.WriteLine("");
            Console.WriteLine("1-alpha, FN (I)=" + engine.Infer(alphaFirst));
            Console.WriteLine("beta, FP (I)=" + engine.Infer(betaFirst));
            Console.WriteLine("pInit=" + pinit);
            Console.WriteLine("");

            // One Bernoulli per term in term index order; its probability of true is the posterior
            // chance that the term is active.
            return hinf;
        }
    }
}
