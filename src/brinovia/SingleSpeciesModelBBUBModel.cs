using System;
using System.Linq;
using MathNet.Numerics;
using MicrosoftResearch.Infer.Models;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Maths;
using MicrosoftResearch.Infer.Factors;
using System.Reflection;
using MiviVio;
using Range = MicrosoftResearch.Infer.Models.Range;

namespace brinovia
{
    /// <summary>
    /// Builds and runs an Infer.NET model that infers which terms are active. The emission
    /// parameters come from a fitted BBUBModelParameters object.
    /// </summary>
    class SingleSpeciesModelBBUBModel : BrinoviaModel
    {

        private FileHandler2 handler;
        private ParameterSet parameters;
        public object pinit;

        private BBUBModelParameters bbubParameters;

        public SingleSpeciesModelBBUBModel(FileHandler2 handler, ParameterSet parameters, BBUBModelParameters bbubParameters)
        {
            this.handler = handler;
            this.parameters = parameters;
            this.bbubParameters = bbubParameters;

        }

        public Bernoulli[] Run()
        {
            // Data
            // the number of genes in the M x N relationship matrix
            var nGenes = Variable.Observed(handler.nGenes).Named("nGenes");
            // the number of terms in the gene sets
            var nTerms = Variable.Observed(handler.nTerms).Named("nTerms");
            // rages for the number of terms and number of genes
            var jRange = new Range(nTerms);
            var iRange = new Range(nGenes);
            // terms prob. distribution
            var terms = Variable.Array<bool>(jRange).Named("terms");
            // Approximating deterministic condition check, h_prot now depends only on p, and the genes
            terms.SetSparsity(Sparsity.ApproximateWithTolerance(1E-3));
            // prot prob. distribution
            var h_prot = Variable.Array<bool>(iRange).Named("hprot");
            // inactive prob. distribution
            var h_inactive = Variable.Array<bool>(iRange).Named("hinactive2");
            // observed genes
            // Data loader - with the PValues.
            var oMrna = Variable.Observed(handler.PValues.Data, iRange).Named("omrna");


            // Missing data parameters

            var missingPValuesarray = new bool[nGenes.ObservedValue];

            // bool[] in VariableArray form to accomodate new model ifs
            for (int i = 0; i < nGenes.ObservedValue; i++)
            {
                missingPValuesarray[i] = false;
            }

            VariableArray<bool> missing = Variable.Observed(missingPValuesarray, iRange).Named("missing");

            var pInit1 = Variable.Observed((double)parameters.p.Item1).Named("pInit1");
            var pInit2 = Variable.Observed((double)parameters.p.Item2).Named("pInit2");
            var pInit = Variable.Beta(pInit1, pInit2).Named("pInit");
            // assignment of genes to each terms
            var assign = Variable.Array<int>(iRange).Named("assign");
            // Each gene's inner range length equals its assign entry. ass_jagged must therefore
            // hold exactly assign[i] term indices for gene i.
            var assRange = new Range(assign[iRange]);
            var ass_jagged = Variable.Array(Variable.Array<int>(assRange), iRange).Named("assJagged");

            // terms prob, for each j in terms, terms_j is sampled from a confidence value (p)
            using (Variable.ForEach(jRange))
            {
                terms[jRange].SetTo(Variable.Bernoulli(pInit));
            }

            // If all of the terms are true, then h_prot is true
            h_prot[iRange] = Variable.AllTrue(Variable.Subarray(terms, ass_jagged[iRange]));

            // This is the share of W3 in W2 + W3 among active genes. For example, W2 = 1 and W3 =
            // 3 give 0.75. A zero sum gives NaN.
            Variable<double> pUniformBetaProb = Variable.Observed(bbubParameters.W3 / (bbubParameters.W2 + bbubParameters.W3)).Named("pUniformBetaProb");
            using (Variable.ForEach(iRange))
            {
                h_inactive[iRange].SetTo(Variable.Bernoulli(pUniformBetaProb));
            }

            using (Variable.ForEach(iRange))
            {
                using (Variable.IfNot(missing[iRange]))
                {
                    // If the gene is not significant
                    using (Variable.IfNot(h_prot[iRange]))
                    {
                        // Sample from beta significant
                        oMrna[iRange].SetTo(Variable.Beta(bbubParameters.Alpha_sig, bbubParameters.Beta_sig));
                    }

                    //if the gene is important
                    using (Variable.If(h_prot[iRange]))
                    {
                        //if inactive - Sample from beta not significant alpha
                        using (Variable.If(h_inactive[iRange]))
                        {
                            // Active genes use either Beta(Alpha_notSig, 1) or the uniform Beta(1,
                            // 1), chosen by h_inactive.
                            oMrna[iRange].SetTo(Variable.Beta(bbubParameters.Alpha_notSig, 1));
                        }

                        ////if not inactive - Sample from uniform
                        using (Variable.IfNot(h_inactive[iRange]))
                        {
                            oMrna[iRange].SetTo(Variable.Beta(1, 1));
                        }

                    }
                }

                using (Variable.If(missing[iRange]))
                {
                    // If the gene is not significant
                    using (Variable.IfNot(h_prot[iRange]))
                    {
                        // Sample from beta significant
                        oMrna[iRange].SetTo(Variable.Beta(bbubParameters.Alpha_sig, bbubParameters.Beta_sig));
                    }

                    //if the gene is important
                    using (Variable.If(h_prot[iRange]))
                    {
                        //if inactive - Sample from beta not significant alpha
                        using (Variable.If(h_inactive[iRange]))
                        {
                            oMrna[iRange].SetTo(Variable.Beta(bbubParameters.Alpha_notSig, 1));
                        }

                        //if not inactive - Sample from uniform
                        using (Variable.IfNot(h_inactive[iRange]))
                        {
                            oMrna[iRange].SetTo(Variable.Beta(1, 1));
                        }

                    }
                }
            }

            // Observed values are set after the model is built but before inference. Their sizes
            // must match nGenes.
            assign.ObservedValue = handler.assign;
            ass_jagged.ObservedValue = handler.ass_jagged;

            // The resulting array is never passed to the engine, so it does not affect the result.
            Bernoulli[] bernoulliArray = new Bernoulli[nTerms.ObservedValue];
            for (int i = 0; i < nTerms.ObservedValue; i++)
            {
                int dist = Rand.Binomial(1, 0.9);
                bernoulliArray[i] = Bernoulli.PointMass(dist == 1);
            }

            // Inference
            InferenceEngine engine = new InferenceEngine();
            engine.NumberOfIterations = parameters.iterations;
            // Gives the IsPositive factor operator priority when the inference code is compiled.
            engine.Compiler.GivePriorityTo(typeof(IsPositiveOp));
            // Sequential schedules over both ranges update elements one at a time within each
            // iteration. This usually speeds convergence.
            iRange.AddAttribute(new Sequential());
            jRange.AddAttribute(new Sequential());

            engine.ModelName = "SingleSpeciesModel";
            engine.Compiler.WriteSourceFiles = false;


            // Returns one Bernoulli posterior per term. The pInit posterior is kept in the public
            // pinit field.
            object p = engine.Infer(terms);
            Bernoulli[] hinf = Distribution.ToArray<Bernoulli[]>(p);

            pinit = engine.Infer(pInit);

            Console.WriteLine("");
            Console.WriteLine("pInit=" + pinit);
            Console.WriteLine("");

            return hinf;

        }

    }
}
