/*
 * Builds and runs an Infer.NET model that infers which terms are active from two layers of
 * per-gene boolean observations, and returns one posterior Bernoulli per term. Every term is drawn
 * from a Bernoulli whose rate has a Beta prior, and a gene's hidden product is true only when all
 * the terms listed for it in the jagged assignment are true. Each observed layer is a noisy view
 * of that product, with one Beta-distributed rate when the product is false and another when it is
 * true. The second layer drops out for genes flagged as missing. The handler supplies counts,
 * observations and assignments, and the parameter set supplies the Beta hyperparameters and the
 * iteration count.
 */
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer.Factors;
using MicrosoftResearch.Infer.Maths;
using MicrosoftResearch.Infer.Models;
using System;
using System.Linq;
using Range = MicrosoftResearch.Infer.Models.Range;

namespace brinovia
{
    class CooperativeModel : BrinoviaModel
    {
        // dependencies
        private FileHandler2 handler;
        private ParameterSet parameters;

        // constructor
        public CooperativeModel(FileHandler2 handler, ParameterSet parameters)
        {
            // Both dependencies are only stored here, and nothing is read from them until Run
            // builds the model.
            this.handler = handler;
            this.parameters = parameters;
        }

        // methods
        public Bernoulli[] Run()
        {
            #region --- SETUP ---
            // number of genes and terms
            var nGenes = Variable.Observed(handler.nGenes).Named("nGenes");
            // The term and gene ranges are sized from these observed counts, so every per-term or
            // per-gene array below must have exactly nTerms or nGenes entries.
            var nTerms = Variable.Observed(handler.nTerms).Named("nTerms");

            // gene and term ranges
            var term = new Range(nTerms);
            var gene = new Range(nGenes);

            // priors
            var terms = Variable.Array<bool>(term).Named("terms");
            // Messages for the term array are stored sparsely, and entries within 0.001 of a
            // common value are treated as that value, which suits many terms sharing one prior.
            terms.SetSparsity(Sparsity.ApproximateWithTolerance(0.001));
            // Each hyperparameter pair becomes the two shape arguments of a Beta prior below; for
            // example p = (1, 9) gives pInit a prior mean of 1 / (1 + 9) = 0.1.
            var pInit1 = Variable.Observed((double)parameters.p.Item1).Named("pInit1");
            var pInit2 = Variable.Observed((double)parameters.p.Item2).Named("pInit2");
            var alpha11 = Variable.Observed((double)parameters.alpha1.Item1).Named("alpha11");
            var alpha12 = Variable.Observed((double)parameters.alpha1.Item2).Named("alpha12");
            var alpha21 = Variable.Observed((double)parameters.alpha2.Item1).Named("alpha21");
            var alpha22 = Variable.Observed((double)parameters.alpha2.Item2).Named("alpha22");
            var beta11 = Variable.Observed((double)parameters.beta1.Item1).Named("beta11");
            var beta12 = Variable.Observed((double)parameters.beta1.Item2).Named("beta12");
            var beta21 = Variable.Observed((double)parameters.beta2.Item1).Named("beta21");
            var beta22 = Variable.Observed((double)parameters.beta2.Item2).Named("beta22");
            var pInit = Variable.Beta(pInit1, pInit2).Named("pInit");
            var alphaFirst = Variable.Beta(alpha11, alpha12).Named("alphaFirst");
            var betaFirst = Variable.Beta(beta11, beta12).Named("betaFirst");
            var alphaSecond = Variable.Beta(alpha21, alpha22).Named("alphaSecond");
            var betaSecond = Variable.Beta(beta21, beta22).Named("betaSecond");

            // gene set
            var observedSecond = Variable.Observed((bool[])handler.activeGenes["second"], gene).Named("oprot");
            var observedFirst = Variable.Observed((bool[])handler.activeGenes["first"], gene).Named("omrna");
            var missingSecond = Variable.Observed((bool[])handler.activeGenes["missSecond"], gene).Named("missSecond");
            // Hidden per-gene product, fully determined by the terms assigned to that gene.
            var product = Variable.Array<bool>(gene).Named("hprot");

            // assignment
            var assignment = Variable.Array<int>(gene).Named("assign");
            // Each gene gets its own inner range whose length is assignment[gene], so genes can have
            // differing numbers of terms.
            var assignRange = new Range(assignment[gene]);
            // For example, assign = [2, 1] with ass_jagged = [[0, 3], [1]] gives gene 0 the terms
            // 0 and 3 and gene 1 the term 1, and every index must lie in 0..nTerms-1.
            var ass_jagged = Variable.Array(Variable.Array<int>(assignRange), gene).Named("assJagged");

            //parameters and observed variables
            using (Variable.ForEach(term))
                terms[term].SetTo(Variable.Bernoulli(pInit));
            // Continuing the example, product[0] is true only when both terms[0] and terms[3] are
            // true.
            product[gene] = Variable.AllTrue(Variable.Subarray(terms, ass_jagged[gene]));

            using (Variable.ForEach(gene))
            {
                // When the second layer is present for a gene, both observations depend on
                // product; when it is missing, only observedFirst is tied to the model.
                using (Variable.IfNot(missingSecond[gene]))
                {
                    // The alpha rates are the chance of a true observation when the product is
                    // false, and the beta rates take that role when it is true.
                    using (Variable.IfNot(product[gene]))
                    {
                        observedSecond[gene].SetTo(Variable.Bernoulli(alphaSecond));
                        observedFirst[gene].SetTo(Variable.Bernoulli(alphaFirst));
                    }
                    using (Variable.If(product[gene]))
                    {
                        observedSecond[gene].SetTo(Variable.Bernoulli(betaSecond));
                        observedFirst[gene].SetTo(Variable.Bernoulli(betaFirst));
                    }
                }
                // These are the same two branches with the second layer left out, so a flagged
                // gene's observedSecond value carries no weight.
                using (Variable.If(missingSecond[gene]))
                {
                    using (Variable.IfNot(product[gene]))
                    {
                        observedFirst[gene].SetTo(Variable.Bernoulli(alphaFirst));
                    }
                    using (Variable.If(product[gene]))
                    {
                        observedFirst[gene].SetTo(Variable.Bernoulli(betaFirst));
                    }
                }
            }
            #endregion
            #region --- SET OBSERVED VARIABLES ---
            // These observed values must be set before Infer runs, and assignment[gene] must equal
            // the length of ass_jagged[gene].
            assignment.ObservedValue = handler.assign; // set observed value of assignment to handler.assign
            ass_jagged.ObservedValue = handler.ass_jagged;
            #endregion
            #region --- INFER ---
            // initialisation
            Bernoulli[] initialTerm = new Bernoulli[nTerms.ObservedValue];
            // initialTerm is built but never passed to the engine, so the random draws have no
            // effect on inference.
            for (int i = 0; i < nTerms.ObservedValue; i++)
            {
                int tmp = Rand.Binomial(1, 0.6);
                initialTerm[i] = Bernoulli.PointMass(tmp == 1);
            }
            // The four rates start from point masses supplied through observed variables rather
            // than from their priors, with both alpha rates sharing one initialiser and both beta
            // rates the other.
            var alphaInitialiser = Variable.New<IDistribution<double>>().Named("alphaInitialiser");
            var betaInitialiser = Variable.New<IDistribution<double>>().Named("betaInitialiser");
            alphaSecond.InitialiseTo(alphaInitialiser);
            betaSecond.InitialiseTo(betaInitialiser);
            alphaFirst.InitialiseTo(alphaInitialiser);
            betaFirst.InitialiseTo(betaInitialiser);
            // Rates used when the product is false start at 0.9 and those used when it is true
            // start at 0.1, and both are set after InitialiseTo and before Infer.
            alphaInitialiser.ObservedValue = Beta.PointMass(0.9);
            betaInitialiser.ObservedValue = Beta.PointMass(0.1);

            // inference
            InferenceEngine engine = new InferenceEngine();
            engine.NumberOfIterations = parameters.iterations;
            // This tells the compiler to prefer the IsPositiveOp operators where they can serve a
            // factor.
            engine.Compiler.GivePriorityTo(typeof(IsPositiveOp));
            // With serial schedules on, genes and terms are updated one at a time within each
            // iteration.
            gene.AddAttribute(new Sequential());
            engine.Compiler.UseSerialSchedules = true;
            term.AddAttribute(new Sequential());
            engine.ModelName = "CooperativeModel";
            // Only the term posteriors are returned, and the rates and pInit are inferred
            // afterwards just to be printed.
            var decision = engine.Infer(terms);
            var inferred = Distribution.ToArray<Bernoulli[]>(decision);
            Console.WriteLine("");
            Console.WriteLine("1-alpha, FN (I)="+engine.Infer(alphaFirst));
            Console.WriteLine("beta, FP (I)="+engine.Infer(betaFirst));
            Console.WriteLine("1-alpha, FN (II)="+engine.Infer(alphaSecond));
            Console.WriteLine("beta, FP (II)="+engine.Infer(betaSecond));
            Console.WriteLine("pInit=" + engine.Infer(pInit));
            Console.WriteLine("");
            #endregion
            // This holds one Bernoulli per term, in term order, giving the posterior probability
            // that the term is active.
            return inferred;
        }
    } 
}
