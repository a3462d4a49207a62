/*
 * Generalises the two-layer cooperative model to any number of observed gene sets, each wrapped in
 * a Layer with its own pair of noise rates. Terms share a Beta-distributed activation rate, and a
 * gene's hidden product is true only when all the terms assigned to it are true. Layer 0 observes
 * every gene, while each later layer is masked per gene by a missing set and adds nothing for a
 * masked gene. After inference it prints each layer's inferred rates and pInit, then returns one
 * posterior Bernoulli per term.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Models;
using MicrosoftResearch.Infer.Maths;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer.Factors;
using Range = MicrosoftResearch.Infer.Models.Range;

namespace brinovia
{
    class CooperativeModel2 : BrinoviaModel
    {
        // dependencies
        private FileHandler2 handler;
        private ParameterSet parameters;

        // constructor
        public CooperativeModel2(FileHandler2 handler, ParameterSet parameters)
        {
            this.handler = handler;
            this.parameters = parameters;
        }

        // methods
        public Bernoulli[] Run()
        {
            #region --- SETUP ---
            // number of genes and terms
            var nGenes = Variable.Observed(handler.nGenes).Named("nGenes");
            var nTerms = Variable.Observed(handler.nTerms).Named("nTerms");

            // gene and term ranges
            var term = new Range(nTerms);
            var gene = new Range(nGenes);

            // layers of rules
            var terms = Variable.Array<bool>(term).Named("terms");
            terms.SetSparsity(Sparsity.ApproximateWithTolerance(0.001));
            var products = Variable.Array<bool>(gene).Named("hprot");

            // There is one layer per active gene set, numbered from 1, so names such as observed1
            // follow the set order.
            List<Layer> layers = new List<Layer>();
            for (int i = 0; i < handler.active_genes.Count; i++)
            {
                layers.Add(new Layer(i + 1));
            }
            Console.WriteLine("Number layers: " + layers.Count);
            Console.WriteLine("number active gene sets: " + handler.active_genes.Count);
            for (int i = 0; i < handler.active_genes.Count; i++)
            {
                // Each active gene set is observed over the gene range, so it needs exactly one
                // entry per gene.
                layers[i].observed = Variable.Observed(handler.active_genes[i], gene).Named("observed"+(i+1));
            }
            
            // priors
            var pInit1 = Variable.Observed((double)parameters.p.Item1).Named("pInit1");
            var pInit2 = Variable.Observed((double)parameters.p.Item2).Named("pInit2");
            var pInit = Variable.Beta(pInit1, pInit2).Named("pInit");
            for (int i = 0; i < layers.Count; i++)
            {
                // parameters.alphas and parameters.betas are indexed by layer, so each needs at
                // least as many entries as there are active gene sets.
                layers[i].setParameters(parameters.alphas[i], parameters.betas[i]);
            }

            // assignment
            var assignment = Variable.Array<int>(gene).Named("assign");
            var assignRange = new Range(assignment[gene]);
            // As in the two-layer model, assign[g] is the number of terms for gene g and
            // ass_jagged[g] lists their indices.
            var ass_jagged = Variable.Array(Variable.Array<int>(assignRange), gene).Named("assJagged");

            //parameters and observed variables
            using (Variable.ForEach(term))
                terms[term].SetTo(Variable.Bernoulli(pInit));
            // products[g] is the AND of the terms listed for gene g.
            products[gene] = Variable.AllTrue(Variable.Subarray(terms, ass_jagged[gene]));

            // missing gene sets
            var missings = handler.missing_genes;
            for (int i = 0; i < missings.Count; i++)
            {
                // missing_genes[i] masks layer i + 1 and never layer 0, so with three active sets
                // two missing sets cover layers 1 and 2, while more than layers.Count - 1 would
                // index past the list.
                layers[i + 1].missing = Variable.Observed(missings[i], gene).Named("missing" + (i + 1));
            }

            using (Variable.ForEach(gene))
            {
                // The reference layer has no missing mask and is tied to products once per gene.
                using (Variable.IfNot(products[gene]))
                {
                    // The alpha rate is the chance of a true observation when the product is
                    // false, and the beta rate is that chance when it is true.
                    layers[0].observed[gene].SetTo(Variable.Bernoulli(layers[0].alpha_distribution));
                }
                using (Variable.If(products[gene]))
                {
                    layers[0].observed[gene].SetTo(Variable.Bernoulli(layers[0].beta_distribution));
                }
                // Starts at 1 because layer 0 is tied in above.
                for (int i = 1; i < layers.Count; i++)
                {
                    // Every layer from 1 upward reads missing[gene], so each of them needs a mask.
                    // When layer i is missing for a gene, it adds no evidence.
                    using (Variable.IfNot(layers[i].missing[gene]))
                    {
                        using (Variable.IfNot(products[gene]))
                        {
                            layers[i].observed[gene].SetTo(Variable.Bernoulli(layers[i].alpha_distribution));
                        }
                        using (Variable.If(products[gene]))
                        {
                            layers[i].observed[gene].SetTo(Variable.Bernoulli(layers[i].beta_distribution));
                        }
                    }
                }
            }

            #endregion
            #region --- SET OBSERVED VARIABLES ---
            assignment.ObservedValue = handler.assign; // set observed value of assignment to handler.assign
            ass_jagged.ObservedValue = handler.ass_jagged;
            #endregion
            #region --- INFER ---
            // initialisation
            Bernoulli[] initialTerm = new Bernoulli[nTerms.ObservedValue];
            for (int i = 0; i < nTerms.ObservedValue; i++)
            {
                int tmp = Rand.Binomial(1, 0.6);
                initialTerm[i] = Bernoulli.PointMass(tmp == 1);
            }
            var alphaInitialiser = Variable.New<IDistribution<double>>().Named("alphaInitialiser");
            var betaInitialiser = Variable.New<IDistribution<double>>().Named("betaInitialiser");
            for(int i = 0; i < layers.Count; i++){
                // Every layer's rates start from the same two point-mass initialisers.
                layers[i].initiateAlphaBeta(alphaInitialiser, betaInitialiser);
            }
            
            // These are set after the layers are wired to the initialisers and before Infer runs.
            alphaInitialiser.ObservedValue = Beta.PointMass(0.9);
            betaInitialiser.ObservedValue = Beta.PointMass(0.1);

            // inference
            InferenceEngine engine = new InferenceEngine();
            engine.NumberOfIterations = parameters.iterations;
            engine.Compiler.GivePriorityTo(typeof(IsPositiveOp));
            // With serial schedules on, genes and terms are updated one at a time within each
            // iteration.
            gene.AddAttribute(new Sequential());
            engine.Compiler.UseSerialSchedules = true;
            term.AddAttribute(new Sequential());
            engine.ModelName = "CooperativeModel";
            // Only the term posteriors are returned, while the layer rates and pInit are printed
            // from the same engine.
            var decision = engine.Infer(terms);
            var inferred = Distribution.ToArray<Bernoulli[]>(decision);
            Console.WriteLine("");
            for (int i = 0; i < layers.Count; i++)
            {
                // Printed labels count layers from 1, matching their variable names.
                Console.WriteLine("alpha, FN ("+(i+1)+")="+engine.Infer(layers[i].alpha_distribution));
                Console.WriteLine("beta,  FP ("+(i+1)+")="+engine.Infer(layers[i].beta_distribution));
            }
            Console.WriteLine("pInit=" + engine.Infer(pInit));
            Console.WriteLine("");
            #endregion
            return inferred;
        }
    }
}
