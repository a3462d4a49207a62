/*
 * Builds and runs an Infer.NET model that scores gene-set terms. Each term is switched on with a
 * shared probability pInit drawn from a Beta prior, and a gene counts as covered only when every
 * term assigned to it is on. Binary gene observations from the handler's active gene sets are
 * explained by per-layer Bernoulli rates: one rate for uncovered genes, another for covered ones,
 * with genes flagged missing left out. Run builds the graph, attaches the observed term
 * assignments, runs inference and returns one Bernoulli posterior per term, printing the layer
 * rates and pInit on the way.
 */
namespace brinovia
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MicrosoftResearch.Infer;
    using MicrosoftResearch.Infer.Distributions;
    using MicrosoftResearch.Infer.Factors;
    using MicrosoftResearch.Infer.Maths;
    using MicrosoftResearch.Infer.Models;
    using Range = MicrosoftResearch.Infer.Models.Range;

    class CooperativeModel3 : BrinoviaModel
    {
        private FileHandler2 handler;
        private ParameterSet parameters;
        public CooperativeModel3(FileHandler2 handler, ParameterSet parameters)
        {
            this.handler = handler;
            this.parameters = parameters;
        }

        /// <summary>
        /// Needs at least three entries in both handler.active_genes and handler.missing_genes,
        /// each with nGenes values, because the gene loop below always reads layers 0 to 2.
        /// </summary>
        public Bernoulli[] Run()
        {
            Variable<int> nGenes = Variable.Observed(handler.nGenes).Named("nGenes");
            Variable<int> nTerms = Variable.Observed(handler.nTerms).Named("nTerms");
            Range terms = new Range(nTerms);
            Range genes = new Range(nGenes);
            VariableArray<bool> gene_set_terms = Variable.Array<bool>(terms).Named("terms");
            // Lets Infer.NET store term messages sparsely, treating values within 1e-3 of the
            // common value as equal.
            gene_set_terms.SetSparsity(Sparsity.ApproximateWithTolerance(1e-3));
            VariableArray<bool> h_prots = Variable.Array<bool>(genes).Named("hprot");

            List<Layer> layers = new List<Layer>();
            // One layer per active gene set, numbered from 1.
            for (int i = 0; i < handler.active_genes.Count; i++)
            {
                layers.Add(new Layer(i + 1));
            }
            Console.WriteLine("Number layers: " + layers.Count);
            Console.WriteLine("number active gene sets: " + handler.active_genes.Count);
            for (int i = 0; i < handler.active_genes.Count; i++)
            {
                layers[i].observed = Variable.Observed(handler.active_genes[i], genes).Named("observed" + (i + 1));
            }
            
            var p1 = Variable.Observed<double>(parameters.p.Item1).Named("pInit1");
            var p2 = Variable.Observed<double>(parameters.p.Item2).Named("pInit2");
            var pInit = Variable.Beta(p1, p2).Named("pInit");


            for (int i = 0; i < layers.Count; i++)
            {
                // alphas and betas are indexed by layer position, so each needs at least
                // layers.Count entries.
                layers[i].setParameters(parameters.alphas[i], parameters.betas[i]);
            }

            

            VariableArray<int> assign = Variable.Array<int>(genes).Named("assign");
            // assign[g] is how many terms gene g has and ass_jagged[g] lists their term indices,
            // so the inner range varies in size per gene.
            Range inner = new Range(assign[genes]);
            VariableArray<VariableArray<int>, int[][]> ass_jagged = Variable.Array(Variable.Array<int>(inner), genes).Named("assJagged");

            using (Variable.ForEach(terms))
            {
                gene_set_terms[terms].SetTo(Variable.Bernoulli(pInit));
            }
            // For a gene listed with terms 2 and 5, h_prots is true only if gene_set_terms[2] and
            // [5] are both true.
            h_prots[genes] = Variable.AllTrue(Variable.Subarray(gene_set_terms, ass_jagged[genes]));


            List<bool[]> missingGenes = handler.missing_genes;
            for (int i = 0; i < missingGenes.Count; i++)
            {
                // A true flag drops that gene's observation in the matching layer; more missing
                // arrays than layers would index past the list.
                layers[i].missing = Variable.Observed(missingGenes[i], genes).Named("missing" + (i + 1));
            }

            using (Variable.ForEach(genes))
            {                
                // Uncovered genes draw each non-missing observation from the layer's alpha rate,
                // covered genes from its beta rate; the printout below labels these FN and FP.
                using (Variable.IfNot(h_prots[genes]))
                {
                    using (Variable.IfNot(layers[0].missing[genes]))
                    {
                        layers[0].observed[genes].SetTo(Variable.Bernoulli(layers[0].alpha_distribution));
                    }
                    using (Variable.IfNot(layers[1].missing[genes]))
                    {
                        layers[1].observed[genes].SetTo(Variable.Bernoulli(layers[1].alpha_distribution));
                    }
                    using (Variable.IfNot(layers[2].missing[genes]))
                    {
                        layers[2].observed[genes].SetTo(Variable.Bernoulli(layers[2].alpha_distribution));
                    }
                }
                using (Variable.If(h_prots[genes]))
                {
                    using (Variable.IfNot(layers[0].missing[genes]))
                    {
                        layers[0].observed[genes].SetTo(Variable.Bernoulli(layers[0].beta_distribution));
                    }
                    using (Variable.IfNot(layers[1].missing[genes]))
                    {
                        layers[1].observed[genes].SetTo(Variable.Bernoulli(layers[1].beta_distribution));
                    }
                    using (Variable.IfNot(layers[2].missing[genes]))
                    {
                        layers[2].observed[genes].SetTo(Variable.Bernoulli(layers[2].beta_distribution));
                    }
                }
            }


            // Attached after the graph is built but before inference; ass_jagged[g] must hold
            // exactly assign[g] indices.
            assign.ObservedValue = handler.assign;
            ass_jagged.ObservedValue = handler.ass_jagged;

            Bernoulli[] init_pos_value = new Bernoulli[nTerms.ObservedValue];
            for (int i = 0; i < nTerms.ObservedValue; i++)
            {
                var val = Rand.Binomial(1, 0.6);
                init_pos_value[i] = Bernoulli.PointMass(val == 1);
            }

            var alphaInitialiser = Variable.New<IDistribution<double>>().Named("alphaInitialiser");
            var betaInitialiser = Variable.New<IDistribution<double>>().Named("betaInitialiser");

            for (int i = 0; i < layers.Count; i++)
            {
                layers[i].initiateAlphaBeta(alphaInitialiser, betaInitialiser);
            }
            // Set after the layers receive these variables; Infer.NET reads observed values when
            // inference runs, so this order still works.
            alphaInitialiser.ObservedValue = Beta.PointMass(0.9);
            betaInitialiser.ObservedValue = Beta.PointMass(0.1);

            InferenceEngine engine = new InferenceEngine();
            engine.NumberOfIterations = parameters.iterations;
            engine.Compiler.GivePriorityTo(typeof(IsPositiveOp));
            // Sequential attributes make the genes and terms loops update in index order within
            // each iteration.
            genes.AddAttribute(new Sequential());
            engine.Compiler.UseSerialSchedules = true;
            terms.AddAttribute(new Sequential());
            
            engine.ModelName = "CooperativeModel";
            object posterior = engine.Infer(gene_set_terms);
            // One Bernoulli per term, in term index order; this is what Run returns.
            Bernoulli[] termPosteriors = Distribution.ToArray<Bernoulli[]>(posterior);


            Console.WriteLine("");
            for (int i = 0; i < layers.Count; i++)
            {
                // Prints the posteriors of each layer's two rates and of pInit; they do not change
                // the returned array.
                Console.WriteLine("alpha, FN (" + (i + 1) + ")=" + engine.Infer(layers[i].alpha_distribution));
                Console.WriteLine("beta,  FP (" + (i + 1) + ")=" + engine.Infer(layers[i].beta_distribution));
            }
            Console.WriteLine("pInit=" + engine.Infer(pInit));
            Console.WriteLine("");


            return termPosteriors;
            
        }

    }
}
