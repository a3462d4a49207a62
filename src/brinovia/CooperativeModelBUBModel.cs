/*
 * Builds and runs an Infer.NET model that scores gene-set terms from continuous per-gene values,
 * one layer per entry of handler.PValues.DataArray. Terms are switched on with a Beta-distributed
 * probability pInit, and a gene is covered when every term assigned to it is on. Each gene also
 * gets a hidden flag h_inacts whose prior probability comes from w2[0] and w3[0]. Each layer's
 * observed value is scored under a Beta density chosen by the covered and h_inacts states, using
 * the per-layer alpha and beta arrays taken from the program object. Run returns one Bernoulli
 * posterior per term.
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

    /// <summary>
    /// alpha, beta, w2 and w3 come from the program object at construction, and Run reads them when
    /// it builds the model.
    /// </summary>
    class CooperativeModelBUBModel : BrinoviaModel
    {
        private FileHandler2 handler;
        private ParameterSet parameters;
        public object alphafirst;
        public object betafirst;
        public object pinit;
        private double[] alpha;
        private double[] beta;
        private double[] w2;
        private double[] w3;

        private MiviVio.Program program;
        /// <summary>
        /// The setters only replace the array reference, so an array set before Run changes the
        /// densities that Run uses.
        /// </summary>
        public double[] Alpha { get { return alpha; } set { if (alpha != value) { alpha = value; } } }
        public double[] Beta { get { return beta; } set { if (beta != value) { beta = value; } } }
        public double[] W2 { get { return w2; } set { if (w2 != value) { w2 = value; } } }
        public double[] W3 { get { return w3; } set { if (w3 != value) { w3 = value; } } }


        /// <summary>
        /// Stores references to the program's arrays, not copies, so element changes made through
        /// program are seen by Run.
        /// </summary>
        public CooperativeModelBUBModel(FileHandler2 handler, ParameterSet parameters, MiviVio.Program program)
        {
            this.handler = handler;
            this.parameters = parameters;
            this.alpha = program.alphaCoop;
            this.beta = program.betaCoop;
            this.w2 = program.w2Coop;
            this.w3 = program.w3Coop;
            this.program = program;
        }
        public Bernoulli[] Run()
        {
            Variable<int> nGenes = Variable.Observed(handler.nGenes).Named("nGenes");
            Variable<int> nTerms = Variable.Observed(handler.nTerms).Named("nTerms");
            Range terms = new Range(nTerms);
            Range genes = new Range(nGenes);
            VariableArray<bool> gene_set_terms = Variable.Array<bool>(terms).Named("terms");
            gene_set_terms.SetSparsity(Sparsity.ApproximateWithTolerance(1e-3));
            VariableArray<bool> h_prots = Variable.Array<bool>(genes).Named("hprot");
            // One extra hidden boolean per gene; it only matters for covered genes.
            VariableArray<bool> h_inacts = Variable.Array<bool>(genes).Named("hinactive");

            List<LayerCont> layers = new List<LayerCont>();

            // Each DataArray entry must be a double array with nGenes values, since it is observed
            // over the genes range.
            for (int i = 0; i < handler.PValues.DataArray.Count; i++)
            {
                layers.Add(new LayerCont(i + 1));
            }
            Console.WriteLine("Number layers: " + layers.Count);
            Console.WriteLine("number active gene sets: " + handler.PValues.DataArray.Count);
            for (int i = 0; i < handler.PValues.DataArray.Count; i++)
            {
                layers[i].observed = Variable.Observed(handler.PValues.DataArray[i], genes).Named("observed" + (i + 1));
            }

            var p1 = Variable.Observed<double>(parameters.p.Item1).Named("pInit1");
            var p2 = Variable.Observed<double>(parameters.p.Item2).Named("pInit2");
            var pInit = Variable.Beta(p1, p2).Named("pInit");

            VariableArray<int> assign = Variable.Array<int>(genes).Named("assign");
            Range inner = new Range(assign[genes]);
            VariableArray<VariableArray<int>, int[][]> ass_jagged = Variable.Array(Variable.Array<int>(inner), genes).Named("assJagged");


            using (Variable.ForEach(terms))
            {
                gene_set_terms[terms].SetTo(Variable.Bernoulli(pInit));
            }
            h_prots[genes] = Variable.AllTrue(Variable.Subarray(gene_set_terms, ass_jagged[genes]));


            List<bool[]> missingGenes = handler.missing_genes;
            for (int i = 0; i < missingGenes.Count; i++)
            {
                // Shifted by one, so missing_genes[0] belongs to layer 1 and layer 0 has no flags;
                // missing_genes must hold exactly layers.Count - 1 arrays, as the loop below reads
                // missing for every later layer.
                layers[i + 1].missing = Variable.Observed(missingGenes[i], genes).Named("missing" + (i + 1));
            }

            // With w2[0] = 1 and w3[0] = 3, each gene's h_inacts prior is 3 / 4 = 0.75; if both
            // are zero the division gives NaN.
            var probability = Variable.Observed(w3[0] / (w2[0] + w3[0])).Named("pUniformProb");

            using (Variable.ForEach(genes))
            {
                h_inacts[genes].SetTo(Variable.Bernoulli(probability));
            }

            

            using (Variable.ForEach(genes))
            {
                // Layer 0 has no missing flags, so its observation is scored once for every gene.
                using (Variable.IfNot(h_prots[genes]))
                {
                    // An uncovered gene's value follows Beta(1, beta[i]), density
                    // beta·(1−x)^(beta−1); with beta = 2 that is 2 at x = 0, falling to 0 at x =
                    // 1.
                    layers[0].observed[genes].SetTo(Variable.Beta(1.0, beta[0]));
                }
                using (Variable.If(h_prots[genes]))
                {
                    using (Variable.If(h_inacts[genes]))
                    {
                        // A covered gene with h_inacts true follows Beta(alpha[i], 1), density
                        // alpha·x^(alpha−1); with alpha = 0.5 the density at x = 0.01 is 5,
                        // against 1 under the uniform branch.
                        layers[0].observed[genes].SetTo(Variable.Beta(alpha[0], 1.0));
                    }
                    using (Variable.IfNot(h_inacts[genes]))
                    {
                        // Beta(1, 1) is the uniform density on [0, 1].
                        layers[0].observed[genes].SetTo(Variable.Beta(1.0, 1.0));
                    }
                }
                // Starts at 1 because layer 0 is scored above.
                for (int i = 1; i < layers.Count; i++)
                {
                    // Every layer from 1 on needs its missing array, or this read fails; alpha and
                    // beta must cover every layer index.
                    using (Variable.IfNot(layers[i].missing[genes]))
                    {
                        using (Variable.IfNot(h_prots[genes]))
                        {
                            
                            layers[i].observed[genes].SetTo(Variable.Beta(1.0, beta[i]));
                        }
                        using (Variable.If(h_prots[genes]))
                        {
                            using (Variable.If(h_inacts[genes]))
                            {
                                layers[i].observed[genes].SetTo(Variable.Beta(alpha[i], 1.0));
                            }
                            using (Variable.IfNot(h_inacts[genes]))
                            {
                                layers[i].observed[genes].SetTo(Variable.Beta(1.0, 1.0));
                            }
                        }
                        
                        
                    }
                }
                
            }


            assign.ObservedValue = handler.assign;
            // Attached before inference; ass_jagged[g] must hold exactly assign[g] term indices.
            ass_jagged.ObservedValue = handler.ass_jagged;

            Bernoulli[] init_pos_value = new Bernoulli[nTerms.ObservedValue];
            for (int i = 0; i < nTerms.ObservedValue; i++)
            {
                var val = Rand.Binomial(1, 0.6);
                init_pos_value[i] = Bernoulli.PointMass(val == 1);
            }
            
            
            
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
            // One Bernoulli per term, in term index order.
            Bernoulli[] termPosteriors = Distribution.ToArray<Bernoulli[]>(posterior);


            Console.WriteLine("");
            Console.WriteLine("pInit=" + engine.Infer(pInit));
            Console.WriteLine("");


            return termPosteriors;

        }
    }

    /// <summary>
    /// Holds one layer's model variables; Run sets observed for every layer and missing for layers
    /// from the second on.
    /// </summary>
    public class LayerCont
    {
        public int number_layer;
        public string name_layer;
        public Variable<double> alpha_a;
        public Variable<double> alpha_b;
        public Variable<double> beta_a;
        public Variable<double> beta_b;
        public Variable<double> alpha_distribution;
        public Variable<double> beta_distribution;
        public VariableArray<double> observed;
        public VariableArray<bool> missing;


        /// <summary>
        /// number is 1-based, as Run passes i + 1.
        /// </summary>
        public LayerCont(int number)
        {
            this.number_layer = number;
            map_number_layer();
        }

        /// <summary>
        /// Only numbers 1 to 3 get a name; any other number leaves name_layer null.
        /// </summary>
        private void map_number_layer()
        {
            if (this.number_layer == 1)
            {
                this.name_layer = "First";
            }
            else if (this.number_layer == 2)
            {
                this.name_layer = "Second";
            }
            else if (this.number_layer == 3)
            {
                this.name_layer = "Third";
            }
        }
    }
}
