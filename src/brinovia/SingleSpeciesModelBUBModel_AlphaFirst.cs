/*
 * Builds and runs an Infer.NET model that links each gene's observed p-value to hidden on/off
 * states of its terms. Terms are Bernoulli draws with a shared rate pInit under a Beta prior. A
 * gene's h_prot is true only when all its terms are true, and h_prot together with a per-gene
 * h_inactive coin picks which Beta density the p-value comes from. Run returns the posterior of
 * each term and keeps pInit's posterior in pinit; LikelihoodInf scores p-values under a uniform
 * and Beta(1, beta) mixture.
 */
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
    class SingleSpeciesModelBUBModel_AlphaFirst : BrinoviaModel
    {

        /// <summary>
        /// Run bakes these constants into the model. The constructor replaces the NaN starting
        /// values with the program's values, and the properties can change them before Run is
        /// called.
        /// </summary>
        private double alpha = double.NaN;
        private double alpha_first = double.NaN;
        private double beta = double.NaN;
        private double w2 = double.NaN;
        private double w3 = double.NaN;
        private FileHandler2 handler;
        private ParameterSet parameters;
        public object alphafirst;
        public object betafirst;
        public object pinit;

        public double Alpha
        {
            get { return alpha; }
            set
            {
                if (alpha != value)
                {
                    alpha = value;
                }
            }
        }

        public double Alpha_first
        {
            get { return alpha_first; }
            set
            {
                if (alpha_first != value)
                {
                    alpha_first = value;
                }
            }
        }

        public double Beta
        {
            get { return beta; }
            set
            {
                if (beta != value)
                {
                    beta = value;
                }
            }
        }

        public double W2
        {
            get { return w2; }
            set
            {
                if (w2 != value)
                {
                    w2 = value;
                }
            }
        }

        public double W3
        {
            get { return w3; }
            set
            {
                if (w3 != value)
                {
                    w3 = value;
                }
            }
        }

        public SingleSpeciesModelBUBModel_AlphaFirst(FileHandler2 handler, ParameterSet parameters, Program program)
        {
            this.handler = handler;
            this.parameters = parameters;
            this.alpha = program.alpha;
            this.alpha_first = program.alpha_first;
            this.beta = program.beta;
            this.w2 = program.w2;
            this.w3 = program.w3;
        }

        /// <summary>
        /// Builds fresh model variables and a fresh engine on each call.
        /// </summary>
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
            var h_inactive = Variable.Array<bool>(iRange).Named("hinactive");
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

            // Every entry is false, so each gene takes the IfNot(missing) branch.
            VariableArray<bool> missing = Variable.Observed(missingPValuesarray, iRange).Named("missing");

            // These give the rate a Beta(p.Item1, p.Item2) prior; (1, 1) would make all rates in
            // [0, 1] equally likely.
            var pInit1 = Variable.Observed((double)parameters.p.Item1).Named("pInit1");
            var pInit2 = Variable.Observed((double)parameters.p.Item2).Named("pInit2");
            var pInit = Variable.Beta(pInit1, pInit2).Named("pInit");
            // assignment of genes to each terms
            var assign = Variable.Array<int>(iRange).Named("assign");
            // Gene i's inner range has assign[i] elements, so ass_jagged[i] must hold exactly that
            // many term indices, each in [0, nTerms).
            var assRange = new Range(assign[iRange]);
            var ass_jagged = Variable.Array(Variable.Array<int>(assRange), iRange).Named("assJagged");

            // terms prob, for each j in terms, terms_j is sampled from a confidence value (p)
            using (Variable.ForEach(jRange))
            {
                // With the AllTrue line below, a gene with k distinct terms has prior h_prot
                // probability pInit^k, e.g. 0.9 * 0.9 = 0.81 for two terms.
                terms[jRange].SetTo(Variable.Bernoulli(pInit));
            }

            // If all of the terms are true, then h_prot is true
            h_prot[iRange] = Variable.AllTrue(Variable.Subarray(terms, ass_jagged[iRange]));

            // Prior chance that an h_prot gene takes Beta(alpha, 1) over the uniform case: w2 = 1
            // and w3 = 3 give 0.75, while w2 = w3 = 0 gives NaN.
            Variable<double> pUniformProb = Variable.Observed(w3 / (w2 + w3)).Named("pUniformProb");
            using (Variable.ForEach(iRange))
            {
                h_inactive[iRange].SetTo(Variable.Bernoulli(pUniformProb));
            }

            using (Variable.ForEach(iRange))
            {
                // One case sets each p-value: h_prot false gives Beta(alpha_first, beta), h_prot
                // with h_inactive gives Beta(alpha, 1), and otherwise Beta(1, 1).
                using (Variable.IfNot(missing[iRange]))
                {
                    // If the gene is not significant
                    using (Variable.IfNot(h_prot[iRange]))
                    {
                        // Sample from beta 
                        oMrna[iRange].SetTo(Variable.Beta(alpha_first, beta));
                    }

                    //if the gene is important
                    using (Variable.If(h_prot[iRange]))
                    {
                        //if inactive
                        using (Variable.If(h_inactive[iRange]))
                        {
                            oMrna[iRange].SetTo(Variable.Beta(alpha, 1));
                        }

                        //if not inactive
                        using (Variable.IfNot(h_inactive[iRange]))
                        {
                            // Beta(1, 1) has density 1 on (0, 1), so this case gives every p-value
                            // the same likelihood.
                            oMrna[iRange].SetTo(Variable.Beta(1, 1));
                        }

                    }
                }

                // Same three cases as above, so a gene marked missing is modelled the same way.
                using (Variable.If(missing[iRange]))
                {
                    // If the gene is not significant
                    using (Variable.IfNot(h_prot[iRange]))
                    {
                        // Sample from beta 
                        oMrna[iRange].SetTo(Variable.Beta(alpha_first, beta));
                    }

                    //if the gene is important
                    using (Variable.If(h_prot[iRange]))
                    {
                        //if inactive
                        using (Variable.If(h_inactive[iRange]))
                        {
                            oMrna[iRange].SetTo(Variable.Beta(alpha, 1));
                        }

                        //if not inactive
                        using (Variable.IfNot(h_inactive[iRange]))
                        {
                            oMrna[iRange].SetTo(Variable.Beta(1, 1));
                        }

                    }
                }
            }

            // These must be set before the first Infer call below, which compiles the model
            // against them.
            assign.ObservedValue = handler.assign;
            ass_jagged.ObservedValue = handler.ass_jagged;

            Bernoulli[] bernoulliArray = new Bernoulli[nTerms.ObservedValue];
            for (int i = 0; i < nTerms.ObservedValue; i++)
            {
                int dist = Rand.Binomial(1, 0.9);
                bernoulliArray[i] = Bernoulli.PointMass(dist == 1);
            }

            // Inference
            InferenceEngine engine = new InferenceEngine();
            engine.NumberOfIterations = parameters.iterations;
            engine.Compiler.GivePriorityTo(typeof(IsPositiveOp));
            // Sequential ranges make each iteration update genes, and terms, one element at a time
            // in order.
            iRange.AddAttribute(new Sequential());
            jRange.AddAttribute(new Sequential());

            engine.ModelName = "SingleSpeciesModel";
            engine.Compiler.WriteSourceFiles = false;


            // ToArray turns the posterior over terms into one Bernoulli per term index.
            object p = engine.Infer(terms);
            Bernoulli[] hinf = Distribution.ToArray<Bernoulli[]>(p);

            // Posterior over the rate, kept as object; it is a Beta because pInit was declared
            // with Variable.Beta.
            pinit = engine.Infer(pInit);

            Console.WriteLine("");
            Console.WriteLine("pInit=" + pinit);
            Console.WriteLine("");

            return hinf;

        }

        /// <summary>
        /// Sums the log of a two-part density at each pvalues[i]: weight GetProbTrue() goes on
        /// density 1, and the rest on Beta(1, beta) with the stored beta. pvalues must be
        /// index-aligned with hiddenInf and at least as long.
        /// </summary>
        public double LikelihoodInf(Bernoulli[] hiddenInf, double[] pvalues)
        {
            double loglikelihood = 0;

            for (int i = 0; i < hiddenInf.Length; i++)
            {
                // Gamma(1 + beta) / Gamma(beta) equals beta. Example: probability 0.5, beta = 2
                // and p = 0.5 give 0.5 + 0.5 * 2 * 0.5 = 1, which adds 0.
                loglikelihood += Math.Log(hiddenInf[i].GetProbTrue() + (1 - hiddenInf[i].GetProbTrue()) * (SpecialFunctions.Gamma(1 + beta) / SpecialFunctions.Gamma(beta)) * Math.Pow(1 - pvalues[i], beta - 1));
            }

            return loglikelihood;
        }

    }
}
