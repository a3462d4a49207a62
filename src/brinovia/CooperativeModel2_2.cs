/*
 * Builds and runs an Infer.NET factor graph that scores terms from per-layer gene observations.
 * Every term gets a Bernoulli switch drawn from one shared Beta-distributed rate pInit. An
 * entity's hidden state hprot is true only when every term listed for it in the assignment lists
 * is true. Each of the first two layers' observations is then drawn from that layer's
 * alpha_distribution or beta_distribution, depending on this state, and is skipped where the layer
 * marks the entity missing. Run returns the posterior of every term switch and prints the layer
 * and rate posteriors.
 */
using MathNet.Numerics.LinearAlgebra.Double;
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer.Factors;
using MicrosoftResearch.Infer.Maths;
using MicrosoftResearch.Infer.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Range = MicrosoftResearch.Infer.Models.Range;

namespace brinovia
{
    class CooperativeModel2_2 : BrinoviaModel
    {
        private FileHandler2 handler;
        private ParameterSet parameters;

        public CooperativeModel2_2(FileHandler2 handler, ParameterSet parameters)
        {
            this.handler = handler;
            this.parameters = parameters;
        }
     
        /// <summary>
        /// All sizes and observed arrays come from handler, so it must already be parsed.
        /// parameters.alphas and parameters.betas need at least as many entries as there are active
        /// gene sets.
        /// </summary>
        public MicrosoftResearch.Infer.Distributions.Bernoulli[] Run()
        {
           
            Variable<int> numberEntities = Variable.Observed(handler.nGenes).Named("nGenes");
            Variable<int> numberTerms = Variable.Observed(handler.nTerms).Named("nTerms");
            Range term = new Range(numberTerms);
            Range entity = new Range(numberEntities);
            VariableArray<bool> terms = Variable.Array<bool>(term).Named("terms");
            // Lets messages on the term array be stored sparsely, approximating values that lie
            // within 1e-3 of a common value.
            terms.SetSparsity(Sparsity.ApproximateWithTolerance(1e-3));
            VariableArray<bool> hprot = Variable.Array<bool>(entity).Named("hprot");
            List<Layer> layers = new List<Layer>();

            for (int i = 0; i < handler.active_genes.Count; i++)
			{
                layers.Add(new Layer(i+1));
            }
            Console.WriteLine("Number layers: " + layers.Count);
            Console.WriteLine("number active gene sets: " + handler.active_genes.Count );
            for (int i = 0; i < handler.active_genes.Count; i++)
			{
			    // Each observed array is sized by the entity range, so every active_genes[i] must
			    // hold nGenes values.
			    layers[i].observed = Variable.Observed(handler.active_genes[i],entity).Named("observed" + (i+1));
			}
            Variable<double> pInit1 = Variable.Observed((double)parameters.p.Item1).Named("pInit1");
            Variable<double> pInit2 = Variable.Observed((double)parameters.p.Item2).Named("pInit2");
            // pInit is the prior probability shared by all term switches; with p = (31, 2) its
            // mean is 31 / 33 ≈ 0.94.
            Variable<double> pInit = Variable.Beta(pInit1, pInit2).Named("pInit");
            for (int i = 0; i < layers.Count; i++)
            {
                layers[i].setParameters(parameters.alphas[i], parameters.betas[i]);
            }


            VariableArray<int> assign = Variable.Array<int>(entity).Named("assign");
            // assignRange has a different size for each entity, taken from assign[entity], so
            // ass_jagged[entity] must hold exactly that many term indices.
            Range assignRange = new Range(assign[entity]);
            VariableArray<VariableArray<int>, int[][]> ass_jagged = Variable.Array(Variable.Array<int>(assignRange), entity).Named("assJagged");
            using (Variable.ForEach(term))
            {
                terms[term].SetTo(Variable.Bernoulli(pInit));
            }

            // Example: if ass_jagged[e] is {0, 3}, hprot[e] is true only when terms[0] and
            // terms[3] are both true; Subarray requires the indices for one entity to be distinct.
            hprot[entity] = Variable.AllTrue(Variable.Subarray(terms, ass_jagged[entity]));
            var missingGenes = handler.missing_genes; //get boolean missing values

            // Flags are set only for as many layers as missing_genes holds. layers[0] and
            // layers[1] must both get one, because the block below reads both.
            for (int i = 0; i < missingGenes.Count; i++)//set missing values to layers
            {
                layers[i].missing = Variable.Observed(missingGenes[i], entity).Named("missing" + (i+1));

            }
            

            using (Variable.ForEach(entity))
            {
                
                // When hprot is false, an observation is a Bernoulli draw with probability
                // alpha_distribution; when it is true, the probability is beta_distribution. Where
                // missing is true the observed value is not connected, so it adds no evidence.
                using (Variable.IfNot(hprot[entity]))
                {
                    using (Variable.IfNot(layers[0].missing[entity]))
		            {
		                layers[0].observed[entity].SetTo(Variable.Bernoulli(layers[0].alpha_distribution));
		            }
                    using (Variable.IfNot(layers[1].missing[entity]))
		            {
		                layers[1].observed[entity].SetTo(Variable.Bernoulli(layers[1].alpha_distribution)); 
		            }
                }
                using (Variable.If(hprot[entity]))
                {
                    using (Variable.IfNot(layers[0].missing[entity]))
                    {
                        layers[0].observed[entity].SetTo(Variable.Bernoulli(layers[0].beta_distribution));
                    }
                    using (Variable.IfNot(layers[1].missing[entity]))
                    {
                        layers[1].observed[entity].SetTo(Variable.Bernoulli(layers[1].beta_distribution));
                    }
                }

            }
            
            // Observed values may be attached after the graph is built, but they must be in place
            // before engine.Infer compiles and runs the model.
            assign.ObservedValue = handler.assign;
            ass_jagged.ObservedValue = handler.ass_jagged;

            //PRIOR
            MicrosoftResearch.Infer.Distributions.Bernoulli[] priorGammas = new MicrosoftResearch.Infer.Distributions.Bernoulli[numberTerms.ObservedValue];

            for (int i = 0; i < numberTerms.ObservedValue; i++)
            {
                int coin1 = Rand.Binomial(1, 0.6);
                priorGammas[i] = Bernoulli.PointMass(coin1 == 1);
            }
            // These are handed to every layer before their point-mass values are set; observed
            // values are read only when inference runs.
            Variable<IDistribution<double>> alphaInitialiser = Variable.New<IDistribution<double>>().Named("alphaInitialiser");
            Variable<IDistribution<double>> betaInitialiser = Variable.New<IDistribution<double>>().Named("betaInitialiser");
            for (int i = 0; i < layers.Count; i++)
            {
                layers[i].initiateAlphaBeta(alphaInitialiser, betaInitialiser);
            }
            alphaInitialiser.ObservedValue = Beta.PointMass(0.9);
            betaInitialiser.ObservedValue = Beta.PointMass(0.1);

            InferenceEngine engine = new InferenceEngine();
            engine.NumberOfIterations = parameters.iterations;
            // Makes the compiler prefer IsPositiveOp when it chooses operator implementations.
            engine.Compiler.GivePriorityTo(typeof(IsPositiveOp));
            // Sequential on both ranges, together with serial schedules, makes each iteration
            // update entities one after another and terms one after another, instead of all at
            // once.
            entity.AddAttribute(new Sequential());
            engine.Compiler.UseSerialSchedules = true;
            term.AddAttribute(new Sequential());
            engine.ModelName = "CooperativeModel";
            // Infer returns one distribution over the whole terms array; ToArray splits it into
            // one Bernoulli per term, in term index order, which callers pair with handler.terms.
            object posterior = engine.Infer(terms);
            Bernoulli[] termPosteriors = Distribution.ToArray<Bernoulli[]>(posterior);
            Console.WriteLine("");
            // Layer and pInit posteriors are only printed; the caller receives the term posteriors
            // alone.
            for (int i = 0; i < layers.Count; i++)
            {
                Console.WriteLine("alpha, FN (" + (i + 1) + ")=" + engine.Infer(layers[i].alpha_distribution));
                Console.WriteLine("beta,  FP (" + (i + 1) + ")=" + engine.Infer(layers[i].beta_distribution));
            }
            Console.WriteLine("pInit=" + engine.Infer(pInit));
            Console.WriteLine("");
            return termPosteriors;
        }
    }
}
