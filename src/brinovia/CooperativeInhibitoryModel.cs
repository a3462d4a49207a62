/*
 * Builds and runs an Infer.NET Bayesian network that estimates which terms are active from three
 * boolean observations per gene. Each term is on with probability pInit, and a gene's hidden state
 * is on only when every term assigned to it is on; each gene also has a hidden inhibitor flag. The
 * three observations are Bernoulli draws whose rates depend on the gene and inhibitor states, and
 * the second observation is skipped where the data are marked missing. Run prints the fitted rates
 * and returns the posterior Bernoulli of each term.
 */
using System;
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer.Factors;
using MicrosoftResearch.Infer.Maths;
using MicrosoftResearch.Infer.Models;
using Range = MicrosoftResearch.Infer.Models.Range;


namespace brinovia
{
    class CooperativeInhibitoryModel : BrinoviaModel
    {

        private FileHandler2 handler;
        private ParameterSet parameters;


        public CooperativeInhibitoryModel(FileHandler2 handler, ParameterSet parameters)
        {
            this.handler = handler;
            this.parameters = parameters;

        }

        public Bernoulli[] Run()
        {
            // Sizes come from the handler; the observed bool arrays and the handler's assign and
            // ass_jagged must each have nGenes entries.
            Variable<int> nGenes = Variable.Observed<int>(this.handler.nGenes).Named("nGenes");
            Variable<int> nTerms = Variable.Observed<int>(this.handler.nTerms).Named("nTerms");

            Range t = new Range(nTerms);
            Range i = new Range(nGenes); 
            VariableArray<Boolean> terms = Variable.Array<bool>(t).Named("terms");
            // Lets Infer.NET approximate term messages as sparse, treating values within 0.001 of
            // a common value as equal, which saves work when there are many terms.
            terms.SetSparsity(Sparsity.ApproximateWithTolerance(0.001));
            VariableArray<Boolean> hiddenGene = Variable.Array<bool>(i).Named("hiddenGene");
            VariableArray<Boolean> hiddenInh = Variable.Array<bool>(i).Named("hiddenInh");

            // activeGenes is read with the keys first, second, third and missSecond, and each
            // value is cast to bool[].
            VariableArray<Boolean> omrna = Variable.Observed<bool>((bool[])this.handler.activeGenes["first"], i).Named("omrna");
            VariableArray<Boolean> ometh = Variable.Observed<bool>((bool[])this.handler.activeGenes["second"], i).Named("ometh");
            VariableArray<Boolean> omirna = Variable.Observed<bool>((bool[])this.handler.activeGenes["third"], i).Named("omirna");
            VariableArray<Boolean> missing = Variable.Observed<bool>((bool[])this.handler.activeGenes["missSecond"], i).Named("missing");

            // define model prior parameters
            Variable<double> pInit1 = Variable.Observed<double>(parameters.p.Item1).Named("pInit1");
            Variable<double> pInit2 = Variable.Observed<double>(parameters.p.Item2).Named("pInit2");
            // The inhibitor prior takes the same p pair as pInit, so both start from the same Beta
            // prior.
            Variable<double> inhInit1 = Variable.Observed<double>(parameters.p.Item1).Named("inhInit1");
            Variable<double> inhInit2 = Variable.Observed<double>(parameters.p.Item2).Named("inhInit2");
            Variable<double> alpha11 = Variable.Observed<double>(parameters.alpha1.Item1).Named("alpha11");
            Variable<double> beta11 = Variable.Observed<double>(parameters.beta1.Item1).Named("beta11");
            Variable<double> alpha12 = Variable.Observed<double>(parameters.alpha1.Item2).Named("alpha12");
            Variable<double> beta12 = Variable.Observed<double>(parameters.beta1.Item2).Named("beta12");
            Variable<double> alpha21 = Variable.Observed<double>(parameters.alpha2.Item1).Named("alpha21");
            Variable<double> alpha22 = Variable.Observed<double>(parameters.alpha2.Item2).Named("alpha22");
            Variable<double> beta21 = Variable.Observed<double>(parameters.beta2.Item1).Named("beta21");
            Variable<double> beta22 = Variable.Observed<double>(parameters.beta2.Item2).Named("beta22");
            Variable<double> alpha31 = Variable.Observed<double>(parameters.alpha3.Item1).Named("alpha31");
            Variable<double> alpha32 = Variable.Observed<double>(parameters.alpha3.Item2).Named("alpha32");
            Variable<double> beta31 = Variable.Observed<double>(parameters.beta3.Item1).Named("beta31");
            Variable<double> beta32 = Variable.Observed<double>(parameters.beta3.Item2).Named("beta32");

            Variable<double> pInit = Variable.Beta(pInit1, pInit2).Named("pInit");
            Variable<double> inhInit = Variable.Beta(inhInit1, inhInit2).Named("inhInit");
            Variable<double> alphaFirst = Variable.Beta(alpha11, alpha12).Named("alphaFirst");
            Variable<double> betaFirst = Variable.Beta(beta11, beta12).Named("betaFirst");
            Variable<double> alphaSecond = Variable.Beta(alpha21, alpha22).Named("alphaSecond");
            Variable<double> betaSecond = Variable.Beta(beta21, beta22).Named("betaSecond");
            Variable<double> alphaThird = Variable.Beta(alpha31, alpha32).Named("alphaThird");
            Variable<double> betaThird = Variable.Beta(beta31, beta32).Named("betaThird");

            VariableArray<Int32> assign = Variable.Array<int>(i).Named("assign");

            // jagged assignment array
            Range assignRange = new Range(assign[i]); 
            // assignRange has the per-gene length assign[i], so handler.assign[g] must equal the
            // length of ass_jagged[g] for every gene g.
            VariableArray<VariableArray<Int32>, Int32[][]> assJagged = Variable.Array<int>(Variable.Array<int>(assignRange), i).Named("assJagged");

            using (Variable.ForEach(t))
            {
                terms[t].SetTo(Variable.Bernoulli(pInit));
            }

            using (Variable.ForEach(i))
            {
                hiddenInh[i].SetTo(Variable.Bernoulli(inhInit));
            }

            // AllTrue over the gene's terms makes the gene on only if all of them are on; for
            // example, terms {0, 3} with term 3 off leave the gene off. Subarray needs the indices
            // within one gene to be distinct.
            hiddenGene[i] = Variable.AllTrue(Variable.Subarray(terms, assJagged[i]));

            // Across the branches, omrna uses betaFirst exactly when the gene and inhibitor states
            // differ and alphaFirst when they agree. omirna depends only on the inhibitor, using
            // alphaThird when it is on and betaThird when it is off. ometh uses alphaSecond for an
            // off gene and betaSecond for an on one.
            using (Variable.ForEach(i))
            {
                //  NOT hidden gene
                using (Variable.IfNot(hiddenGene[i]))
                {
                    //  NOT missing
                    using (Variable.IfNot(missing[i]))
                    {
                        ometh[i].SetTo(Variable.Bernoulli(alphaSecond));
                    }
                    // A missing gene adds no ometh factor, so its stored ometh value has no effect
                    // on inference.
                    using (Variable.If(missing[i]))
                    {
                        // missing => no changes
                    }
                    // omrna is conditioned once per gene, in the inhibitor branches below.
                    using (Variable.If(hiddenInh[i]))
                    {
                        omrna[i].SetTo(Variable.Bernoulli(betaFirst));
                        omirna[i].SetTo(Variable.Bernoulli(alphaThird));
                    }
                    using (Variable.IfNot(hiddenInh[i]))
                    {
                        omrna[i].SetTo(Variable.Bernoulli(alphaFirst));
                        omirna[i].SetTo(Variable.Bernoulli(betaThird));
                    }
                }
                using (Variable.If(hiddenGene[i]))
                {
                    using (Variable.IfNot(missing[i]))
                    {
                        ometh[i].SetTo(Variable.Bernoulli(betaSecond));
                    }
                    using (Variable.If(missing[i]))
                    {
                        // missing => no changes
                    }
                    using (Variable.If(hiddenInh[i]))
                    {
                        omrna[i].SetTo(Variable.Bernoulli(alphaFirst));
                        omirna[i].SetTo(Variable.Bernoulli(alphaThird));
                    }
                    using (Variable.IfNot(hiddenInh[i]))
                    {
                        omrna[i].SetTo(Variable.Bernoulli(betaFirst));
                        omirna[i].SetTo(Variable.Bernoulli(betaThird));
                    }
                }
            }

            // Observed values are read when inference runs, so setting them after the model is
            // declared is enough.
            assign.ObservedValue = this.handler.assign;
            assJagged.ObservedValue = this.handler.ass_jagged;

            Bernoulli[] postTerms = new Bernoulli[nTerms.ObservedValue];
            for (int term = 0; term < nTerms.ObservedValue; term++)
            {
                // Each term gets a point mass drawn true with probability 0.6; Rand is not seeded
                // here, so the draws vary between runs.
                int est = Rand.Binomial(1, 0.6);
                postTerms[term] = Bernoulli.PointMass(est == 1);
            }

            Variable<IDistribution<double>> alphaInitialiser = Variable.New<IDistribution<double>>().Named("alphaInitialiser");
            Variable<IDistribution<double>> betaInitialiser = Variable.New<IDistribution<double>>().Named("betaInitialiser");
            Variable<IDistribution<double>> inhInitialiser = Variable.New<IDistribution<double>>().Named("inhInitialiser");
            // These set the starting messages for the iterative schedule: both alpha rates start
            // at 0.7, both beta rates at 0.3 and the inhibitor rate at 0.1, so alpha and beta
            // rates begin apart. alphaThird and betaThird get no initialiser.
            alphaSecond.InitialiseTo(alphaInitialiser);
            betaSecond.InitialiseTo(betaInitialiser);
            alphaFirst.InitialiseTo(alphaInitialiser);
            betaFirst.InitialiseTo(betaInitialiser);
            inhInit.InitialiseTo(inhInitialiser);

            alphaInitialiser.ObservedValue = Beta.PointMass(0.7);
            betaInitialiser.ObservedValue = Beta.PointMass(0.3);
            inhInitialiser.ObservedValue = Beta.PointMass(0.1);

            // The iteration count comes from parameters, and IsPositiveOp is preferred when the
            // compiler picks operators. Serial schedules are turned on, and ModelName names the
            // generated inference code.
            InferenceEngine engine = new InferenceEngine();
            engine.NumberOfIterations = parameters.iterations;
            engine.Compiler.GivePriorityTo(typeof(IsPositiveOp));
            engine.Compiler.UseSerialSchedules = true;
            engine.ModelName = "CooperativeInhibitoryModel"; // circumbvent file name unspecified


            // termPost holds one Bernoulli per term, indexed like the term range; the printout
            // that follows makes further Infer calls on the same engine.
            Beta pInitPosterior = engine.Infer<Beta>(pInit);
            object termObject = engine.Infer(terms);
            Bernoulli[] termPost = Distribution.ToArray<Bernoulli[]>(termObject);


            Console.WriteLine("");
            Console.WriteLine("1-alpha (inhibitor) = " + engine.Infer(alphaThird));
            Console.WriteLine("beta (inhibitor) = " + engine.Infer(betaThird));
            Console.WriteLine("1-alpha, FN (I)=" + engine.Infer(alphaFirst));
            Console.WriteLine("beta, FP (I)=" + engine.Infer(betaFirst));
            Console.WriteLine("1-alpha, FN (II)=" + engine.Infer(alphaSecond));
            Console.WriteLine("beta, FP (II)=" + engine.Infer(betaSecond));
            Console.WriteLine("pInit=" + engine.Infer(pInit));
            Console.WriteLine("pInh = " + engine.Infer(inhInit));
            Console.WriteLine("");

            return termPost;


        }
    }
}
