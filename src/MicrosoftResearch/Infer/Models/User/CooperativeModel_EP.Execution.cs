/*
 * Runs an iterative message-passing schedule over Beta and Bernoulli messages, and gives access by
 * string name to the observed inputs and to the inferred marginals. The public Execute, Update and
 * Reset methods all call the private Execute, which runs a fixed sequence of Changed_* steps in
 * dependency order: it copies the initialisers, allocates the per-gene and per-term arrays, runs
 * the Init steps that fill those arrays with starting messages, and finally runs the iteration
 * step. The preparation steps guard themselves with an iterationsDone field that is set to 1 when
 * they finish, and the Init steps also check an isInitialised flag, so repeated calls only redo
 * work whose inputs were invalidated. A finishing step clears the done fields of the steps that
 * depend on it, and setting betaInitialiser clears them directly; this is how a changed input
 * spreads down the chain.
 */
namespace MicrosoftResearch.Infer.Models.User
{
    using System;
    using MicrosoftResearch.Infer.Distributions;
    using MicrosoftResearch.Infer.Maths;
    using MicrosoftResearch.Infer.Collections;

    /// <summary>
    /// Generated algorithm for performing inference.
    /// </summary>
    /// <remarks>
    /// This class contains methods for initialising and updating marginal distributions.
    /// </remarks>
    public partial class CooperativeModel_EP : global::MicrosoftResearch.Infer.IGeneratedAlgorithm
    {
        /// <summary>
        /// Wraps BetaInitialiser so that assigning a new prior also invalidates every cached step
        /// that was derived from it.
        /// </summary>
        public MicrosoftResearch.Infer.Distributions.IDistribution<double> betaInitialiser
        {
            get
            {
                return this.BetaInitialiser;
            }

            // Setting the value only resets the done markers and computes nothing; the work
            // happens on the next Execute or Update. numberOfIterationsDone is zeroed, so a
            // following Update(5) becomes Execute(5, false) instead of adding 5 to the old count.
            set
            {
                // The value is stored first so that the copies made on the next run use the new
                // prior.
                this.BetaInitialiser = value;
                this.numberOfIterationsDone = 0;
                // Clearing this marker makes Changed_betaInitialiser rebuild betaSecond_use_F and
                // betaFirst_use_uses_F from the new value.
                this.Changed_betaInitialiser_iterationsDone = 0;
                // Zeroing this done field lets the beta Init step run again even when Update
                // passes initialise as false, because that step skips only while its done field is
                // 1.
                this.Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_iterationsDone =
                    0;
                // The other Init steps only lose their isInitialised flag, so they rerun under
                // Execute but are skipped under Update as long as their done field is still 1.
                this.Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised =
                    false;
                this.Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised =
                    false;
                this.Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised =
                    false;
                this.Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised =
                    false;
                // With this counter at 0, the private Execute finds a mismatch for any nonzero
                // total and clears the isInitialised flags again; only Execute(0) matches it.
                this.Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone =
                    0;
                this.Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone =
                    0;
            }
        }

        #region Methods to set and get observed values and get marginals

        /// <summary>
        /// Get the observed value of the specified variable.
        /// </summary>
        /// <param name="variableName">Name of the variable in generated code</param>
        /// <returns>The observed value of the variable.</returns>
        public object GetObservedValue(string variableName)
        {
            // Names are compared with ordinal, case-sensitive string equality, so "NGenes" does
            // not match "nGenes" and falls through to the exception below; a null name also
            // matches nothing.
            if (variableName == "nGenes")
            {
                return this.nGenes;
            }

            if (variableName == "nTerms")
            {
                return this.nTerms;
            }

            if (variableName == "pInit")
            {
                return this.pInit;
            }

            if (variableName == "oprot")
            {
                return this.oprot;
            }

            if (variableName == "omrna")
            {
                return this.omrna;
            }

            if (variableName == "missing")
            {
                return this.missing;
            }

            if (variableName == "alpha11")
            {
                return this.alpha11;
            }

            if (variableName == "alpha12")
            {
                return this.alpha12;
            }

            if (variableName == "alpha21")
            {
                return this.alpha21;
            }

            if (variableName == "alpha22")
            {
                return this.alpha22;
            }

            if (variableName == "beta11")
            {
                return this.beta11;
            }

            if (variableName == "beta12")
            {
                return this.beta12;
            }

            if (variableName == "beta21")
            {
                return this.beta21;
            }

            if (variableName == "beta22")
            {
                return this.beta22;
            }

            if (variableName == "assign")
            {
                return this.assign;
            }

            if (variableName == "assJagged")
            {
                return this.assJagged;
            }

            if (variableName == "alphaInitialiser")
            {
                return this.alphaInitialiser;
            }

            // Returns the initialiser object itself rather than a marginal; this read goes through
            // the property above, which returns BetaInitialiser.
            if (variableName == "betaInitialiser")
            {
                return this.betaInitialiser;
            }

            // Reached for any name not listed above, including names such as "hprot" that Marginal
            // accepts, since those are inferred rather than observed.
            throw new ArgumentException("Not an observed variable name: " + variableName);
        }

        /// <summary>
        /// Set the observed value of the specified variable.
        /// </summary>
        /// <param name="variableName">Name of the variable in generated code</param>
        /// <param name="value">Observed value to set</param>
        public void SetObservedValue(string variableName, object value)
        {
            // Each branch unboxes or casts value to the exact type of its target, so the boxed
            // type must match. Passing a boxed int for "pInit" throws InvalidCastException because
            // an int cannot be unboxed as double, and passing null for "nGenes" throws
            // NullReferenceException; null is accepted for the array-typed names.
            if (variableName == "nGenes")
            {
                this.nGenes = (int)value;
            }
            else if (variableName == "nTerms")
            {
                this.nTerms = (int)value;
            }
            else if (variableName == "pInit")
            {
                this.pInit = (double)value;
            }
            else if (variableName == "oprot")
            {
                this.oprot = (bool[])value;
            }
            else if (variableName == "omrna")
            {
                this.omrna = (bool[])value;
            }
            else if (variableName == "missing")
            {
                this.missing = (bool[])value;
            }
            else if (variableName == "alpha11")
            {
                this.alpha11 = (double)value;
            }
            else if (variableName == "alpha12")
            {
                this.alpha12 = (double)value;
            }
            else if (variableName == "alpha21")
            {
                this.alpha21 = (double)value;
            }
            else if (variableName == "alpha22")
            {
                this.alpha22 = (double)value;
            }
            else if (variableName == "beta11")
            {
                this.beta11 = (double)value;
            }
            else if (variableName == "beta12")
            {
                this.beta12 = (double)value;
            }
            else if (variableName == "beta21")
            {
                this.beta21 = (double)value;
            }
            else if (variableName == "beta22")
            {
                this.beta22 = (double)value;
            }
            else if (variableName == "assign")
            {
                this.assign = (int[])value;
            }
            else if (variableName == "assJagged")
            {
                // The cast requires a jagged int[][]; a rectangular int[,] throws
                // InvalidCastException.
                this.assJagged = (int[][])value;
            }
            else if (variableName == "alphaInitialiser")
            {
                this.alphaInitialiser = (IDistribution<double>)value;
            }
            else if (variableName == "betaInitialiser")
            {
                // Goes through the betaInitialiser setter, so setting it here also resets the
                // cached steps and the iteration count as that setter describes.
                this.betaInitialiser = (IDistribution<double>)value;
            }
            else
            {
                // Unknown names throw rather than being ignored, and the value is stored nowhere.
                throw new ArgumentException("Not an observed variable name: " + variableName);
            }
        }

        /// <summary>
        /// Get the marginal distribution of the specified variable.
        /// </summary>
        /// <param name="variableName">Name of the variable in generated code</param>
        /// <returns>The marginal distribution of the variable.</returns>
        public object Marginal(string variableName)
        {
            // Dispatches on the exact name to a dedicated accessor for each inferred variable.
            // Observed inputs such as "nGenes" are not accepted here, except "oprot" and "omrna",
            // which have both an observed value and a marginal.
            if (variableName == "evidence")
            {
                return this.EvidenceMarginal();
            }

            if (variableName == "terms")
            {
                return this.TermsMarginal();
            }

            if (variableName == "hprot")
            {
                return this.HprotMarginal();
            }

            if (variableName == "alphaFirst")
            {
                return this.AlphaFirstMarginal();
            }

            if (variableName == "betaFirst")
            {
                return this.BetaFirstMarginal();
            }

            if (variableName == "alphaSecond")
            {
                return this.AlphaSecondMarginal();
            }

            if (variableName == "betaSecond")
            {
                return this.BetaSecondMarginal();
            }

            if (variableName == "vbool____0")
            {
                return this.Vbool____0Marginal();
            }

            if (variableName == "oprot")
            {
                return this.OprotMarginal();
            }

            if (variableName == "omrna")
            {
                return this.OmrnaMarginal();
            }

            // Any other name, null included, throws ArgumentException and returns no partial
            // result.
            throw new ArgumentException("This class was not built to infer " + variableName);
        }

        /// <summary>
        /// Get the marginal distribution of the specified variable, converted to type <c><![CDATA[T]]></c>.
        /// </summary>
        /// <param name="variableName">Name of the variable in generated code</param>
        /// <typeparam name="T">The distribution type, such as <see cref="MicrosoftResearch.Infer.Distributions.Gaussian"/> or <see cref="MicrosoftResearch.Infer.Distributions.Dirichlet"/></typeparam>
        /// <returns>The marginal distribution of the variable, converted to the type <c><![CDATA[T]]></c>.</returns>
        public T Marginal<T>(string variableName)
        {
            // Distribution.ChangeType converts the untyped marginal to T; an unknown name still
            // fails inside Marginal before any conversion is tried.
            return Distribution.ChangeType<T>(this.Marginal(variableName));
        }

        /// <summary>
        /// Get the marginal distribution of the specified variable, with a different query type.
        /// </summary>
        /// <param name="variableName">Name of the variable in generated code</param>
        /// <param name="query">Query type of the desired marginal.
        /// Standard query types such as <see cref="QueryTypes.Marginal"/>, <see cref="QueryTypes.MarginalDividedByPrior"/>,
        /// and <see cref="QueryTypes.MarginalDividedByPost"/> are defined in class <see cref="QueryTypes"/>.</param>
        /// <returns>The marginal distribution of the variable with the specified query type.</returns>
        public object Marginal(string variableName, string query)
        {
            // Only the plain "Marginal" query is supported. For example, "MarginalDividedByPrior"
            // throws for any variable name, even one that Marginal(string) accepts.
            if (query == "Marginal")
            {
                return this.Marginal(variableName);
            }

            throw new ArgumentException(
                "This class was not built to infer '" + variableName + "' with query '" + query + "'");
        }

        /// <summary>
        /// Get the marginal distribution of the specified variable, with a different query type.
        /// </summary>
        /// <param name="variableName">Name of the variable in generated code</param>
        /// <param name="query">Query type of the desired marginal.
        /// Standard query types such as <see cref="QueryTypes.Marginal"/>, <see cref="QueryTypes.MarginalDividedByPrior"/>,
        /// and <see cref="QueryTypes.MarginalDividedByPost"/> are defined in class <see cref="QueryTypes"/>.</param>
        /// <typeparam name="T">The distribution type, such as <see cref="MicrosoftResearch.Infer.Distributions.Gaussian"/> or <see cref="MicrosoftResearch.Infer.Distributions.Dirichlet"/></typeparam>
        /// <returns>The marginal distribution of the variable with the specified query type.</returns>
        public T Marginal<T>(string variableName, string query)
        {
            // The two-argument Marginal checks both the name and the query before ChangeType runs.
            return Distribution.ChangeType<T>(this.Marginal(variableName, query));
        }

        /// <summary>
        /// Get the computed output message for a predicted variable.
        /// </summary>
        /// <param name="variableName">Name of the variable in generated code</param>
        /// <returns>Computed output message for the variable</returns>
        public object GetOutputMessage(string variableName)
        {
            // Every call throws, whatever the name, because no variable here is set up to produce
            // an output message.
            throw new ArgumentException(
                "This class was not built to compute an output message for " + variableName);
        }
        #endregion

        #region Execution methods

        /// <summary>
        /// Runs the whole schedule. numberOfIterations is the total count to reach, and initialise
        /// chooses whether the Init steps may reset messages that are already in place.
        /// </summary>
        private void Execute(int numberOfIterations, bool initialise)
        {
            // A change in the requested total clears all five isInitialised flags, so when
            // initialise is true every Init step reruns and starts from fresh messages. Example:
            // if the counter holds 10, Execute(20) reinitialises, while Update(10) after a run of
            // 10 reaches the same mismatch with initialise false, so Init steps whose done field
            // is 1 are still skipped and the existing messages are kept.
            if (numberOfIterations != this.Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone)
            {
                this.Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised =
                    false;
                this.Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised =
                    false;
                this.Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised =
                    false;
                this.Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised =
                    false;
                this.Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised =
                    false;
                this.Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone =
                    0;
            }

            // The order below follows data dependencies. The two initialiser steps must run before
            // their Init steps, which read betaSecond_use_F and alphaSecond_use_F. Constant runs
            // before the nGenes and nTerms steps so that on its first call it can clear their done
            // fields in time for this pass.
            this.Changed_betaInitialiser();
            this.Changed_alphaInitialiser();
            this.Constant();
            this.Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9(
                initialise);
            this.Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7(
                initialise);
            // Changed_nGenes allocates the per-gene outer arrays and Changed_nGenes_assign then
            // creates each inner Bernoulli array. The two Init steps below write into those
            // arrays, so on a first run they must come after both.
            this.Changed_nGenes();
            this.Changed_nGenes_assign();
            this.Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11(
                initialise);
            this.Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6(
                initialise);
            // terms_F must exist before the nTerms Init step passes it to
            // JaggedSubarrayOp.MarginalInit.
            this.Changed_nTerms();
            this.Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12(
                initialise);
            // The iteration step receives the total count, not the additional count, so the sum
            // that Update computes reaches it unchanged.
            this.Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1(
                numberOfIterations);
            this.Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210();
            // Recording the total here is what lets Update compute its next target; an exception
            // in any earlier step leaves the previous count in place.
            this.numberOfIterationsDone = numberOfIterations;
        }

        /// <summary>
        /// Perform message passing and update all marginals accordingly.
        /// </summary>
        /// <param name="numberOfIterations">The number of iterations to perform.</param>
        /// <remarks>
        /// 	<para>If the previous call was <see cref="Execute(int)"/> with the same value of <paramref name="numberOfIterations"/>, this method does nothing and returns immediately.  Calling <see cref="Execute(int)"/>
        /// and <see cref="Update(int)"/> with the same argument can serve as a convenient way to check the stability of the iterative algorithm, by analysing the difference between calling the two methods.</para>
        /// </remarks>
        public void Execute(int numberOfIterations)
        {
            // Public runs pass initialise as true, so every Init step whose isInitialised flag was
            // cleared resets its messages before iterating.
            this.Execute(numberOfIterations, true);
        }

        /// <summary>
        /// Perform additional iterations of the message passing algorithm.
        /// </summary>
        /// <param name="additionalIterations">The number of additional iterations to perform.</param>
        /// <remarks>
        /// 	<para>The difference between <see cref="Update(int)"/> and <see cref="Execute(int)"/> is that
        /// <see cref="Update(int)"/> performs an additional number of iterations as requested.
        /// If <see cref="Execute(int)"/> has been performed once, then <see cref="Update(int)"/> will perform
        /// additional iterations but leaving existing messages unchanged.  If
        /// <see cref="Execute(int)"/> has not been performed, then <see cref="Update(int)"/> is
        /// equivalent to a single call of <see cref="Execute(int)"/>.  It is also possible to specify
        /// initial messages before the first call of <see cref="Update(int)"/>.</para>
        /// </remarks>
        public void Update(int additionalIterations)
        {
            // Adds to the recorded count and passes initialise as false, so Init steps that have
            // already run keep their messages. Example: after Execute(10), Update(5) calls
            // Execute(15, false); right after betaInitialiser is set, numberOfIterationsDone is 0,
            // so Update(5) calls Execute(5, false).
            this.Execute((this.numberOfIterationsDone + additionalIterations), false);
        }

        /// <summary>
        /// The handler is copied to a local before the null test, so a subscriber removed between
        /// the test and the call cannot make the invocation hit null.
        /// </summary>
        private void OnProgressChanged(ProgressChangedEventArgs e)
        {
            System.EventHandler<ProgressChangedEventArgs> handler;
            handler = this.ProgressChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Reset all messages to their initial values.  Sets number of iterations done to 0.
        /// </summary>
        public void Reset()
        {
            // Resetting relies on 0 differing from the stored counter. When the counter is
            // nonzero, the mismatch clears the isInitialised flags and the Init steps rerun with
            // initialise true. numberOfIterationsDone ends at 0 either way.
            this.Execute(0);
        }

        /// <summary>
        /// Builds the beta starting messages from BetaInitialiser, then skips on later calls while
        /// its done field is 1, until the betaInitialiser setter clears that field.
        /// </summary>
        public void Changed_betaInitialiser()
        {
            if (this.Changed_betaInitialiser_iterationsDone == 1)
            {
                return;
            }

            // The cast requires BetaInitialiser to hold a Beta. Any other IDistribution<double>
            // throws InvalidCastException and null throws NullReferenceException here, on the next
            // run, not at the moment the value was set.
            this.betaSecond_use_F = MicrosoftResearch.Infer.Collections.ArrayHelper.MakeCopy(
                (MicrosoftResearch.Infer.Distributions.Beta)this.BetaInitialiser);
            // Two entries, each built by its own MakeCopy call from the same prior.
            this.betaFirst_use_uses_F = MicrosoftResearch.Infer.Utils.Util.ArrayInit(
                2,
                (int _ind) => MicrosoftResearch.Infer.Collections.ArrayHelper.MakeCopy(
                    (MicrosoftResearch.Infer.Distributions.Beta)this.BetaInitialiser));
            // Marking itself done and zeroing the beta Init done field forces that Init step to
            // rebuild from the new copies, even under Update; the iteration counter is zeroed as
            // well.
            this.Changed_betaInitialiser_iterationsDone = 1;
            this.Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone =
                0;
            this.Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_iterationsDone =
                0;
        }

        /// <summary>
        /// Follows the same pattern as Changed_betaInitialiser, using AlphaInitialiser, with the
        /// same requirement that the value be a Beta.
        /// </summary>
        public void Changed_alphaInitialiser()
        {
            if (this.Changed_alphaInitialiser_iterationsDone == 1)
            {
                return;
            }

            this.alphaSecond_use_F = MicrosoftResearch.Infer.Collections.ArrayHelper.MakeCopy(
                (MicrosoftResearch.Infer.Distributions.Beta)this.AlphaInitialiser);
            this.alphaFirst_use_uses_F = MicrosoftResearch.Infer.Utils.Util.ArrayInit(
                2,
                (int _ind) => MicrosoftResearch.Infer.Collections.ArrayHelper.MakeCopy(
                    (MicrosoftResearch.Infer.Distributions.Beta)this.AlphaInitialiser));
            // Clearing the alpha Init done field makes that step rerun on the new copies, even
            // when initialise is false.
            this.Changed_alphaInitialiser_iterationsDone = 1;
            this.Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone =
                0;
            this.Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_iterationsDone =
                0;
        }

        /// <summary>
        /// Returns immediately once its done field is 1. On its first call it clears the done
        /// fields of Changed_nGenes, Changed_nTerms and the alpha, beta and nTerms Init steps, so
        /// all of them run in the same pass.
        /// </summary>
        public void Constant()
        {
            if (this.Constant_iterationsDone == 1)
            {
                return;
            }

            this.Constant_iterationsDone = 1;
            this.Changed_nTerms_iterationsDone = 0;
            this.Changed_nGenes_iterationsDone = 0;
            this.Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_iterationsDone =
                0;
            this.Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_iterationsDone =
                0;
            this.Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_iterationsDone =
                0;
        }

        /// <summary>
        /// Skips only when its done field is 1 and either initialise is false or isInitialised is
        /// still true. Example: with done at 1, initialise true and isInitialised false, it runs;
        /// with initialise false it is skipped whatever the flag says.
        /// </summary>
        public void Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9(
            bool initialise)
        {
            if ((this.Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_iterationsDone
                        == 1)
                        && ((!initialise)
                            || this.Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised))
            {
                return;
            }

            // ToDefInit and MarginalInit derive the starting backward and marginal messages from
            // betaSecond_use_F, so Changed_betaInitialiser must have filled it first.
            this.betaSecond_rep_B_toDef = MicrosoftResearch.Infer.Factors.ReplicateOp_Divide.ToDefInit(this.betaSecond_use_F);
            this.betaSecond_rep_F_marginal = MicrosoftResearch.Infer.Factors.ReplicateOp_Divide.MarginalInit(
                this.betaSecond_use_F);
            // The array is rebuilt from BetaInitialiser so that this step starts again from the
            // prior rather than from whatever the array held before.
            this.betaFirst_use_uses_F = MicrosoftResearch.Infer.Utils.Util.ArrayInit(
                2,
                (int _ind) => MicrosoftResearch.Infer.Collections.ArrayHelper.MakeCopy(
                    (MicrosoftResearch.Infer.Distributions.Beta)this.BetaInitialiser));
            // Index 0 feeds the rep messages and index 1 feeds the rep2 messages.
            this.betaFirst_rep_B_toDef = MicrosoftResearch.Infer.Factors.ReplicateOp_Divide.ToDefInit(this.betaFirst_use_uses_F[0]);
            this.betaFirst_rep2_B_toDef = MicrosoftResearch.Infer.Factors.ReplicateOp_Divide.ToDefInit(this.betaFirst_use_uses_F[1]);
            this.betaFirst_rep2_F_marginal = MicrosoftResearch.Infer.Factors.ReplicateOp_Divide.MarginalInit(
                this.betaFirst_use_uses_F[1]);
            this.betaFirst_rep_F_marginal = MicrosoftResearch.Infer.Factors.ReplicateOp_Divide.MarginalInit(this.betaFirst_use_uses_F[0]);
            // Setting both flags lets later Execute calls skip this step while isInitialised stays
            // true; zeroing the iteration counter marks the later iteration work as stale.
            this.Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_iterationsDone =
                1;
            this.Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised =
                true;
            this.Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone =
                0;
        }

        /// <summary>
        /// Uses the same skip rule and structure as the beta Init step, applied to the alpha
        /// messages; Changed_alphaInitialiser must already have set alphaSecond_use_F.
        /// </summary>
        public void Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7(
            bool initialise)
        {
            if ((this.Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_iterationsDone
                        == 1)
                        && ((!initialise)
                            || this.Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised))
            {
                return;
            }

            this.alphaSecond_rep_B_toDef = MicrosoftResearch.Infer.Factors.ReplicateOp_Divide.ToDefInit(this.alphaSecond_use_F);
            this.alphaSecond_rep_F_marginal = MicrosoftResearch.Infer.Factors.ReplicateOp_Divide.MarginalInit(
                this.alphaSecond_use_F);
            this.alphaFirst_use_uses_F = MicrosoftResearch.Infer.Utils.Util.ArrayInit(
                2,
                (int _ind) => MicrosoftResearch.Infer.Collections.ArrayHelper.MakeCopy(
                    (MicrosoftResearch.Infer.Distributions.Beta)this.AlphaInitialiser));
            // As in the beta step, index 0 gives the rep messages and index 1 gives the rep2
            // messages.
            this.alphaFirst_rep_F_marginal = MicrosoftResearch.Infer.Factors.ReplicateOp_Divide.MarginalInit(this.alphaFirst_use_uses_F[0]);
            this.alphaFirst_rep2_B_toDef = MicrosoftResearch.Infer.Factors.ReplicateOp_Divide.ToDefInit(this.alphaFirst_use_uses_F[1]);
            this.alphaFirst_rep2_F_marginal = MicrosoftResearch.Infer.Factors.ReplicateOp_Divide.MarginalInit(this.alphaFirst_use_uses_F[1]);
            this.alphaFirst_rep_B_toDef = MicrosoftResearch.Infer.Factors.ReplicateOp_Divide.ToDefInit(this.alphaFirst_use_uses_F[0]);
            this.Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_iterationsDone =
                1;
            this.Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised =
                true;
            this.Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone =
                0;
        }

        /// <summary>
        /// Allocates every per-gene outer array with length NGenes; Changed_nGenes_assign and the
        /// nGenes Init steps fill them later, so this step must run first. An NGenes of 0 gives
        /// empty arrays, and the later loops then do nothing.
        /// </summary>
        public void Changed_nGenes()
        {
            if (this.Changed_nGenes_iterationsDone == 1)
            {
                return;
            }

            this.alphaSecond_rep_B = new MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta, double>(this.NGenes);
            this.alphaFirst_rep_B = new MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta, double>(this.NGenes);
            this.betaSecond_rep_B = new MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta, double>(this.NGenes);
            this.betaFirst_rep_B = new MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta, double>(this.NGenes);
            this.alphaFirst_rep2_B = new MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta, double>(this.NGenes);
            this.betaFirst_rep2_B = new MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta, double>(this.NGenes);
            // These two are arrays of arrays, with one entry per gene; each entry is later set to
            // a Bernoulli array whose length comes from Assign.
            this.vbool____0_use_B = new MicrosoftResearch.Infer.Distributions.DistributionRefArray<MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Bernoulli, bool>, bool[]>(this.NGenes);
            this.terms_assJagged_F = new MicrosoftResearch.Infer.Distributions.DistributionRefArray<MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Bernoulli, bool>, bool[]>(this.NGenes);
            this.Changed_nGenes_iterationsDone = 1;
            // Clearing these forces the six Beta arrays to be reset to uniform and the inner
            // Bernoulli arrays to be rebuilt, since both depend on the new size.
            this.Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_iterationsDone =
                0;
            this.Changed_nGenes_assign_iterationsDone = 0;
        }

        /// <summary>
        /// Gives gene i an inner array of Assign[i] Bernoulli messages in both vbool____0_use_B and
        /// terms_assJagged_F. Example: NGenes 2 with Assign {3, 1} gives inner lengths 3 and 1.
        /// Assign must supply an entry for every index below NGenes.
        /// </summary>
        public void Changed_nGenes_assign()
        {
            if (this.Changed_nGenes_assign_iterationsDone == 1)
            {
                return;
            }

            for (int _ind = 0; _ind < this.NGenes; _ind++)
            {
                // A gene whose Assign entry is 0 gets an empty inner array and adds nothing to the
                // loops of the following Init step.
                this.vbool____0_use_B[_ind] = new MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Bernoulli, bool>(this.Assign[_ind]);
                this.terms_assJagged_F[_ind] = new MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Bernoulli, bool>(this.Assign[_ind]);
            }

            this.Changed_nGenes_assign_iterationsDone = 1;
            // Clearing the Init done field makes the next step fill the newly created inner
            // arrays, even under Update.
            this.Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_iterationsDone =
                0;
        }

        /// <summary>
        /// Sets every Bernoulli message in both jagged arrays to uniform, visiting Assign[i]
        /// entries for gene i; with Assign {3, 1} that is four entries in each array, eight in all.
        /// </summary>
        public void Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11(
            bool initialise)
        {
            if ((this.Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_iterationsDone
                        == 1)
                        && ((!initialise)
                            || this.Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised))
            {
                return;
            }

            for (int _ind = 0; _ind < this.NGenes; _ind++)
            {
                for (int _ind0 = 0; _ind0 < this.Assign[_ind]; _ind0++)
                {
                    // MakeUniform is applied to default(Bernoulli), not to the slot, so the result
                    // does not depend on the slot's earlier value.
                    this.vbool____0_use_B[_ind][_ind0] = MicrosoftResearch.Infer.Collections.ArrayHelper.MakeUniform<MicrosoftResearch.Infer.Distributions.Bernoulli>(default(MicrosoftResearch.Infer.Distributions.Bernoulli));
                }

                for (int _ind0 = 0; _ind0 < this.Assign[_ind]; _ind0++)
                {
                    this.terms_assJagged_F[_ind][_ind0] = MicrosoftResearch.Infer.Collections.ArrayHelper.MakeUniform<MicrosoftResearch.Infer.Distributions.Bernoulli>(default(MicrosoftResearch.Infer.Distributions.Bernoulli));
                }
            }

            this.Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_iterationsDone =
                1;
            this.Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised =
                true;
            this.Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone =
                0;
        }

        /// <summary>
        /// Resets the six per-gene Beta message arrays to uniform for each gene, under the same
        /// skip rule as the other Init steps.
        /// </summary>
        public void Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6(
            bool initialise)
        {
            if ((this.Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_iterationsDone
                        == 1)
                        && ((!initialise)
                            || this.Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised))
            {
                return;
            }

            // Each slot gets MakeUniform of Beta.Uniform(), so earlier messages are replaced
            // whatever their values.
            for (int _ind = 0; _ind < this.NGenes; _ind++)
            {
                this.alphaSecond_rep_B[_ind] = MicrosoftResearch.Infer.Collections.ArrayHelper.MakeUniform<MicrosoftResearch.Infer.Distributions.Beta>(MicrosoftResearch.Infer.Distributions.Beta.Uniform());
                this.alphaFirst_rep_B[_ind] = MicrosoftResearch.Infer.Collections.ArrayHelper.MakeUniform<MicrosoftResearch.Infer.Distributions.Beta>(MicrosoftResearch.Infer.Distributions.Beta.Uniform());
                this.betaSecond_rep_B[_ind] = MicrosoftResearch.Infer.Collections.ArrayHelper.MakeUniform<MicrosoftResearch.Infer.Distributions.Beta>(MicrosoftResearch.Infer.Distributions.Beta.Uniform());
                this.betaFirst_rep_B[_ind] = MicrosoftResearch.Infer.Collections.ArrayHelper.MakeUniform<MicrosoftResearch.Infer.Distributions.Beta>(MicrosoftResearch.Infer.Distributions.Beta.Uniform());
                this.alphaFirst_rep2_B[_ind] = MicrosoftResearch.Infer.Collections.ArrayHelper.MakeUniform<MicrosoftResearch.Infer.Distributions.Beta>(MicrosoftResearch.Infer.Distributions.Beta.Uniform());
                this.betaFirst_rep2_B[_ind] = MicrosoftResearch.Infer.Collections.ArrayHelper.MakeUniform<MicrosoftResearch.Infer.Distributions.Beta>(MicrosoftResearch.Infer.Distributions.Beta.Uniform());
            }

            this.Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_iterationsDone =
                1;
            this.Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised =
                true;
            this.Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone =
                0;
        }

        /// <summary>
        /// Allocates terms_F with NTerms entries and fills each with a uniform Bernoulli; an NTerms
        /// of 0 gives an empty array.
        /// </summary>
        public void Changed_nTerms()
        {
            if (this.Changed_nTerms_iterationsDone == 1)
            {
                return;
            }

            this.terms_F = new MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Bernoulli, bool>(this.NTerms);
            for (int _ind = 0; _ind < this.NTerms; _ind++)
            {
                this.terms_F[_ind] = MicrosoftResearch.Infer.Collections.ArrayHelper.MakeUniform<MicrosoftResearch.Infer.Distributions.Bernoulli>(default(MicrosoftResearch.Infer.Distributions.Bernoulli));
            }

            this.Changed_nTerms_iterationsDone = 1;
            // Clearing the nTerms Init done field makes that step rebuild terms_use_F_marginal
            // from the new terms_F, even under Update.
            this.Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone =
                0;
            this.Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_iterationsDone =
                0;
        }

        /// <summary>
        /// Derives terms_use_F_marginal from terms_F through JaggedSubarrayOp.MarginalInit, so
        /// Changed_nTerms must have allocated terms_F first; the skip rule is the same as in the
        /// other Init steps.
        /// </summary>
        public void Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12(
            bool initialise)
        {
            if ((this.Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_iterationsDone
                        == 1)
                        && ((!initialise)
                            || this.Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised))
            {
                return;
            }

            this.terms_use_F_marginal = MicrosoftResearch.Infer.Factors.JaggedSubarrayOp<bool>.MarginalInit<MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Bernoulli, bool>>(
                this.terms_F);
            this.Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_iterationsDone =
                1;
            this.Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised =
                true;
            // Zeroing the iteration counter means the next Execute finds a mismatch with any
            // nonzero total.
            this.Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone =
                0;
        }
        #endregion
    }
}
