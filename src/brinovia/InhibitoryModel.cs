/*
 * Builds and runs an Infer.NET model that explains two boolean gene observations by latent term
 * states and a latent per-gene inhibitor. Each term is active with a Beta-distributed probability
 * pInit, a gene is hidden-active only when all of its assigned terms are, and each gene's
 * inhibitor is active with probability inhInit. Run needs a handler whose counts, assignment
 * arrays and "first" and "second" entries are already filled, and it reads the Beta prior counts
 * and iteration count from the ParameterSet. It prints the parameter posteriors and returns the
 * term posteriors.
 */
using System;
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer.Models;
using MicrosoftResearch.Infer.Maths;
using Range = MicrosoftResearch.Infer.Models.Range;

namespace brinovia
{
    /*
     * Model that incorporates an inhibitory variable
     */
    class InhibitoryModel : BrinoviaModel
    {
        FileHandler2 handler;
        ParameterSet parameters;


        public InhibitoryModel(FileHandler2 handler, ParameterSet parameters)
        {
            this.handler = handler;
            this.parameters = parameters;
        }

        public Bernoulli[] Run()
        {
            Variable<int> nGenes = Variable.Observed(handler.nGenes).Named("nGenes");
            Variable<int> nTerms = Variable.Observed(handler.nTerms).Named("nTerms");
            Range term = new Range(nTerms);
            Range gene = new Range(nGenes);

            VariableArray<bool> terms = Variable.Array<bool>(term).Named("terms");
            // setting sparsity
            terms.SetSparsity(Sparsity.ApproximateWithTolerance(0.001));
            VariableArray<bool> hiddenGene = Variable.Array<bool>(gene).Named("hiddenGene");
            VariableArray<bool> hiddenInh = Variable.Array<bool>(gene).Named("hiddenInh");

            // biomarker
            VariableArray<bool> observedInh = Variable.Observed((bool[])handler.activeGenes["second"], gene).Named("observedInh");
            VariableArray<bool> observedGene = Variable.Observed((bool[])handler.activeGenes["first"], gene).Named("observedGene");

            Variable<double> pInit1 = Variable.Observed((double)parameters.p.Item1).Named("pInit1");
            Variable<double> pInit2 = Variable.Observed((double)parameters.p.Item2).Named("pInit2");

            // The inhibitor prior counts come from parameters.p, the same pair used for pInit.
            Variable<double> inhInit1 = Variable.Observed((double)parameters.p.Item1).Named("inhInit1");
            Variable<double> inhInit2 = Variable.Observed((double)parameters.p.Item2).Named("inhInit2");

            Variable<double> alpha11 = Variable.Observed((double)parameters.alpha1.Item1).Named("alpha11");
            Variable<double> alpha12 = Variable.Observed((double)parameters.alpha1.Item2).Named("alpha12");

            Variable<double> alpha21 = Variable.Observed((double)parameters.alpha2.Item1).Named("alpha21");
            Variable<double> alpha22 = Variable.Observed((double)parameters.alpha2.Item2).Named("alpha22");

            Variable<double> beta11 = Variable.Observed((double)parameters.beta1.Item1).Named("beta11");
            Variable<double> beta12 = Variable.Observed((double)parameters.beta1.Item2).Named("beta12");

            Variable<double> beta21 = Variable.Observed((double)parameters.beta2.Item1).Named("beta21");
            Variable<double> beta22 = Variable.Observed((double)parameters.beta2.Item2).Named("beta22");

            Variable<double> pInit = Variable.Beta(pInit1, pInit2).Named("pInit");
            Variable<double> inhInit = Variable.Beta(inhInit1, inhInit2).Named("inhInit");


            Variable<double> alphaGene = Variable.Beta(alpha11, alpha12).Named("alphaGene");
            Variable<double> betaGene = Variable.Beta(beta11, beta12).Named("betaGene");
            Variable<double> alphaInh = Variable.Beta(alpha21, alpha22).Named("alphaInh");
            Variable<double> betaInh = Variable.Beta(beta21, beta22).Named("betaInh");



            // assign holds each gene's term count and sizes assignRange, so assJagged is jagged,
            // with row g holding assign[g] indices. Both get their values only at the
            // ObservedValue lines further down, before inference.
            VariableArray<int> assign = Variable.Array<int>(gene).Named("assign");
            Range assignRange = new Range(assign[gene]);

            VariableArray<VariableArray<int>, int[][]> assJagged = Variable.Array(Variable.Array<int>(assignRange), gene).Named("assJagged");

            using (Variable.ForEach(term))
            {
                terms[term].SetTo(Variable.Bernoulli(pInit));
            }

            using (Variable.ForEach(gene))
            {
                hiddenInh[gene].SetTo(Variable.Bernoulli(inhInit));
            }

            // Subarray picks the terms listed for this gene, and AllTrue is true only when each
            // picked term is true.
            hiddenGene[gene] = Variable.AllTrue(Variable.Subarray(terms, assJagged[gene]));

            // Read across the four branches, observedInh uses alphaInh when the inhibitor is on
            // and betaInh when it is off, whatever hiddenGene is. observedGene uses alphaGene when
            // hiddenGene and hiddenInh agree and betaGene when they differ; for example, an active
            // gene with an active inhibitor draws the gene observation from alphaGene.
            using (Variable.ForEach(gene))
            {
                using (Variable.IfNot(hiddenGene[gene]))
                {
                    using (Variable.If(hiddenInh[gene]))
                    {
                        observedGene[gene].SetTo(Variable.Bernoulli(betaGene));
                        observedInh[gene].SetTo(Variable.Bernoulli(alphaInh));
                    }
                    using (Variable.IfNot(hiddenInh[gene]))
                    {
                        observedGene[gene].SetTo(Variable.Bernoulli(alphaGene));
                        observedInh[gene].SetTo(Variable.Bernoulli(betaInh));
                    }
                }

                using (Variable.If(hiddenGene[gene]))
                {
                    using (Variable.If(hiddenInh[gene]))
                    {
                        observedGene[gene].SetTo(Variable.Bernoulli(alphaGene));
                        observedInh[gene].SetTo(Variable.Bernoulli(alphaInh));
                    }
                    using (Variable.IfNot(hiddenInh[gene]))
                    {
                        observedInh[gene].SetTo(Variable.Bernoulli(betaInh));
                        observedGene[gene].SetTo(Variable.Bernoulli(betaGene));

                    }
                }
            }

            assign.ObservedValue = handler.assign;
            assJagged.ObservedValue = handler.ass_jagged;

            // These random point masses are built but never passed to the engine. Rand.Binomial
            // still consumes random draws.
            Bernoulli[] initTerm = new Bernoulli[nTerms.ObservedValue];
            for (int i = 0; i < nTerms.ObservedValue; i++)
            {
                int result = Rand.Binomial(1, 0.6);
                initTerm[i] = Bernoulli.PointMass(result == 1);
            }

            // These initialisers only set starting values for the iterative inference: 0.7 for
            // both alpha rates, 0.3 for both beta rates and 0.1 for inhInit. The alphas share one
            // initialiser and the betas another, and pInit gets none.
            Variable<IDistribution<double>> alphaInitialiser = Variable.New<IDistribution<double>>().Named("alphaInitialiser");
            Variable<IDistribution<double>> betaInitialiser = Variable.New<IDistribution<double>>().Named("betaInitialiser");
            Variable<IDistribution<double>> inhInitialiser = Variable.New<IDistribution<double>>().Named("inhInitialiser");

            alphaInh.InitialiseTo(alphaInitialiser);
            betaInh.InitialiseTo(betaInitialiser);
            alphaGene.InitialiseTo(alphaInitialiser);
            betaGene.InitialiseTo(betaInitialiser);
            inhInit.InitialiseTo(inhInitialiser);


            alphaInitialiser.ObservedValue = Beta.PointMass(0.7);
            betaInitialiser.ObservedValue = Beta.PointMass(0.3);
            inhInitialiser.ObservedValue = Beta.PointMass(0.1);


            InferenceEngine engine = new InferenceEngine();
            engine.Compiler.GivePriorityTo(typeof(MicrosoftResearch.Infer.Factors.IsPositiveOp));
            engine.Compiler.UseSerialSchedules = true;
            engine.Compiler.WriteSourceFiles = false;
            engine.ModelName = "InhibitoryModel";
            // Each run performs parameters.iterations passes of the schedule.
            engine.NumberOfIterations = parameters.iterations;

            // The first Infer call compiles and runs the model; the later calls on the same engine
            // with unchanged observations take their results from that run.
            var pInitPosterior = engine.Infer<Beta>(pInit);
            var posterior = engine.Infer(terms);
            Bernoulli[] output = Distribution.ToArray<Bernoulli[]>(posterior);
            Console.WriteLine("");

            Console.WriteLine("1-alpha (inhibitor) = " + engine.Infer(alphaInh));
            Console.WriteLine("beta (inhibitor) = " + engine.Infer(betaInh));
            Console.WriteLine("1-alpha (gene) = " + engine.Infer(alphaGene));
            Console.WriteLine("beta (gene) = " + engine.Infer(betaGene));
            Console.WriteLine("pInh = " + engine.Infer(inhInit));
            Console.WriteLine("pGene =" + pInitPosterior);
            Console.WriteLine("");
            return output;
        }
    }
}
