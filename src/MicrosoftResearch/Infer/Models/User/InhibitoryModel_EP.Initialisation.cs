/*
 * Sets up the message state for an expectation propagation run over NGenes genes. It allocates the
 * per-gene arrays, fills the Beta messages from AlphaInitialiser and BetaInitialiser, sets the
 * Bernoulli messages to uniform, and builds a jagged array whose row lengths come from Assign.
 * Each method is guarded by its own iterationsDone flag, so repeated calls do nothing until that
 * flag is cleared. On finishing, a method sets its own flag and clears the flags of the steps that
 * consume its output. Changed_nGenes must run first because it allocates the fixed arrays the
 * other methods write into, and Changed_nGenes_assign must run before the _inh7 initialiser, which
 * fills the rows it creates.
 */
namespace MicrosoftResearch.Infer.Models.User
{
    using MicrosoftResearch.Infer;
    using MicrosoftResearch.Infer.Distributions;
    using MicrosoftResearch.Infer.Collections;
    using MicrosoftResearch.Infer.Factors;
    public partial class InhibitoryModel_EP : IGeneratedAlgorithm
    {
        /// <summary>
        /// Allocates every per-gene array at length NGenes and sets each hidden gene message to
        /// uniform. The Beta arrays created here hold only default values until the alpha and beta
        /// initialiser methods fill them. While its flag is 1, the method returns without doing
        /// anything.
        /// </summary>
        public void Changed_nGenes() {
            if (this.Changed_nGenes_iterationsDone== 1) {
                return ;
            }
            this.hiddenGene_F = new DistributionStructArray<Bernoulli, bool>(this.NGenes);
            for (int gene = 0; gene < this.NGenes; gene++) {
                this.hiddenGene_F[gene] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
            }
            // Only the outer array is built here, one slot per gene. The rows are created later by
            // Changed_nGenes_assign, because their lengths depend on Assign.
            this.terms_assJagged_F = new DistributionRefArray<DistributionStructArray<Bernoulli, bool>, bool[]>(this.NGenes);
            this.hiddenGene_index1__selector_uses_F_marginal = new Bernoulli[this.NGenes];
            this.alphaGene_cond_hiddenGene_index1__1_F = new Beta[this.NGenes];
            this.alphaGene_cond_hiddenGene_index1__0_F = new Beta[this.NGenes];
            this.alphaGene_cond_hiddenGene_index1__0_cond_hiddenInh_index1__0_F = new Beta[this.NGenes];
            this.alphaInh_cond_hiddenGene_index1__1_F = new Beta[this.NGenes];
            this.alphaInh_cond_hiddenGene_index1__0_F = new Beta[this.NGenes];
            this.alphaInh_cond_hiddenGene_index1__0_cond_hiddenInh_index1__0_F = new Beta[this.NGenes];
            this.betaGene_cond_hiddenGene_index1__0_F = new Beta[this.NGenes];
            this.betaGene_cond_hiddenGene_index1__0_cond_hiddenInh_index1__1_F = new Beta[this.NGenes];
            this.betaInh_cond_hiddenGene_index1__1_F = new Beta[this.NGenes];
            this.betaInh_cond_hiddenGene_index1__0_F = new Beta[this.NGenes];
            this.betaInh_cond_hiddenGene_index1__0_cond_hiddenInh_index1__1_F = new Beta[this.NGenes];
            this.betaGene_cond_hiddenGene_index1__1_F = new Beta[this.NGenes];
            this.betaGene_cond_hiddenGene_index1__1_cond_hiddenInh_index1__0_F = new Beta[this.NGenes];
            this.alphaInh_cond_hiddenGene_index1__1_cond_hiddenInh_index1__0_F = new Beta[this.NGenes];
            this.alphaGene_cond_hiddenGene_index1__1_cond_hiddenInh_index1__1_F = new Beta[this.NGenes];
            this.betaInh_cond_hiddenGene_index1__1_cond_hiddenInh_index1__1_F = new Beta[this.NGenes];
            // Marks this step done and clears the flags of the steps that read the arrays just
            // allocated. Each of those then reruns and fills the new arrays instead of leaving
            // their entries at default values.
            this.Changed_nGenes_iterationsDone = 1;
            this.Changed_nGenes_assign_iterationsDone = 0;
            this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_iterationsDone = 0;
            this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_iterationsDone = 0;
            this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_iterationsDone = 0;
            this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
        }

        /// <summary>
        /// Fills the beta-side Beta message arrays from BetaInitialiser and creates the two
        /// replicate arrays betaInh_rep_F and betaGene_rep_F. The fixed arrays indexed here must
        /// already have been allocated by Changed_nGenes.
        /// </summary>
        public void Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11(bool initialise) {
            // When iterationsDone is 0 the method always runs. When it is 1, it runs again only if
            // initialise is true and isInitialised is false; so initialise=false after a completed
            // run is a no-op.
            if (((this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_iterationsDone== 1 && (!initialise || this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised)))) {
                return ;
            }
            for (int gene = 0; gene < this.NGenes; gene++) {
                this.betaGene_cond_hiddenGene_index1__0_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)this.BetaInitialiser);
                this.betaGene_cond_hiddenGene_index1__0_cond_hiddenInh_index1__1_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)this.BetaInitialiser);
                this.betaInh_cond_hiddenGene_index1__1_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)this.BetaInitialiser);
            }
            // The delegate is called once per index, so each replicate entry gets its own MakeCopy
            // result of the initialiser. With NGenes = 0 the array is empty and the delegate is
            // never called.
            this.betaInh_rep_F = new DistributionStructArray<Beta, double>(this.NGenes, delegate (int index1) {
                return ArrayHelper.MakeCopy<Beta>((Beta)this.BetaInitialiser);
            }
            );
            // Loops over NGenes as well, covering the same index range as the gene loops above.
            for (int inh = 0; inh < this.NGenes; inh++) {
                this.betaInh_cond_hiddenGene_index1__0_F[inh] = ArrayHelper.MakeCopy<Beta>((Beta)this.BetaInitialiser);
                this.betaInh_cond_hiddenGene_index1__0_cond_hiddenInh_index1__1_F[inh] = ArrayHelper.MakeCopy<Beta>((Beta)this.BetaInitialiser);
            }
            this.betaGene_rep_F = new DistributionStructArray<Beta, double>(this.NGenes, delegate (int index1) {
                return ArrayHelper.MakeCopy<Beta>((Beta)this.BetaInitialiser);
            }
            );
            for (int gene = 0; gene < this.NGenes; gene++) {
                this.betaGene_cond_hiddenGene_index1__1_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)this.BetaInitialiser);
                this.betaGene_cond_hiddenGene_index1__1_cond_hiddenInh_index1__0_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)this.BetaInitialiser);
                this.betaInh_cond_hiddenGene_index1__1_cond_hiddenInh_index1__1_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)this.BetaInitialiser);
            }
            // Records completion and clears the flag of the _inhInitialiser_1 step, so that step
            // runs again against the freshly set Beta values.
            this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_iterationsDone = 1;
            this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = true;
            this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
        }

        /// <summary>
        /// Mirrors the beta initialiser: fills the alpha-side Beta message arrays and creates
        /// alphaGene_rep_F and alphaInh_rep_F, all from AlphaInitialiser. The per-gene arrays must
        /// already be allocated by Changed_nGenes.
        /// </summary>
        public void Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9(bool initialise) {
            // Uses the same guard as the beta initialiser. A completed step reruns only when
            // initialise is true and isInitialised is still false.
            if (((this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_iterationsDone== 1 && (!initialise || this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised)))) {
                return ;
            }
            for (int gene = 0; gene < this.NGenes; gene++) {
                this.alphaGene_cond_hiddenGene_index1__1_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)this.AlphaInitialiser);
            }
            // Each element comes from its own delegate call, so every replicate entry receives a
            // separate MakeCopy result.
            this.alphaGene_rep_F = new DistributionStructArray<Beta, double>(this.NGenes, delegate (int index1) {
                return ArrayHelper.MakeCopy<Beta>((Beta)this.AlphaInitialiser);
            }
            );
            for (int gene = 0; gene < this.NGenes; gene++) {
                this.alphaGene_cond_hiddenGene_index1__0_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)this.AlphaInitialiser);
                this.alphaGene_cond_hiddenGene_index1__0_cond_hiddenInh_index1__0_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)this.AlphaInitialiser);
                this.alphaInh_cond_hiddenGene_index1__1_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)this.AlphaInitialiser);
            }
            this.alphaInh_rep_F = new DistributionStructArray<Beta, double>(this.NGenes, delegate (int index1) {
                return ArrayHelper.MakeCopy<Beta>((Beta)this.AlphaInitialiser);
            }
            );
            for (int gene = 0; gene < this.NGenes; gene++) {
                this.alphaInh_cond_hiddenGene_index1__0_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)this.AlphaInitialiser);
                this.alphaInh_cond_hiddenGene_index1__0_cond_hiddenInh_index1__0_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)this.AlphaInitialiser);
                this.alphaInh_cond_hiddenGene_index1__1_cond_hiddenInh_index1__0_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)this.AlphaInitialiser);
                this.alphaGene_cond_hiddenGene_index1__1_cond_hiddenInh_index1__1_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)this.AlphaInitialiser);
            }
            // Sets this step's flags and clears the downstream _inhInitialiser_1 flag, so that
            // step sees the new alpha values.
            this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_iterationsDone = 1;
            this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = true;
            this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
        }

        /// <summary>
        /// Seeds each gene's selector-uses marginal from the matching hiddenGene_F message through
        /// ReplicateOp_Divide.MarginalInit. It therefore depends on Changed_nGenes having allocated
        /// and filled hiddenGene_F, as well as the marginal array.
        /// </summary>
        public void Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8(bool initialise) {
            if (((this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_iterationsDone== 1 && (!initialise || this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised)))) {
                return ;
            }
            for (int gene = 0; gene < this.NGenes; gene++) {
                // Runs for each gene index 0 to NGenes-1, reading the uniform message
                // Changed_nGenes stored at the same index.
                this.hiddenGene_index1__selector_uses_F_marginal[gene] = ReplicateOp_Divide.MarginalInit<Bernoulli>(this.hiddenGene_F[gene]);
            }
            // Like the other initialisers, it marks itself done and initialised, then clears the
            // _inhInitialiser_1 flag.
            this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_iterationsDone = 1;
            this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = true;
            this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
        }

        /// <summary>
        /// Builds the rows of the jagged array, giving row gene Assign[gene] elements, so Assign
        /// needs an entry for each of the NGenes genes. For example, Assign = {2, 0, 1} gives rows
        /// of length 2, 0 and 1, with the middle row empty.
        /// </summary>
        public void Changed_nGenes_assign() {
            if (this.Changed_nGenes_assign_iterationsDone== 1) {
                return ;
            }
            for (int gene = 0; gene < this.NGenes; gene++) {
                // This write needs the outer array allocated by Changed_nGenes; without it there
                // is no slot to store the row in.
                this.terms_assJagged_F[gene] = new DistributionStructArray<Bernoulli, bool>(this.Assign[gene]);
            }
            this.Changed_nGenes_assign_iterationsDone = 1;
            // Clears the flag of the matching _inh7 initialiser so the newly created rows are
            // filled with uniform messages.
            this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_iterationsDone = 0;
        }

        /// <summary>
        /// Sets every element of every row to a uniform Bernoulli. It depends on
        /// Changed_nGenes_assign having created rows whose lengths match Assign.
        /// </summary>
        public void Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7(bool initialise) {
            if (((this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_iterationsDone== 1 && (!initialise || this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised)))) {
                return ;
            }
            for (int gene = 0; gene < this.NGenes; gene++) {
                // The inner bound is Assign[gene], the same length used to build the row, so the
                // index stays in range. A row of length 0 is skipped entirely.
                for (int inh = 0; inh < this.Assign[gene]; inh++) {
                    this.terms_assJagged_F[gene][inh] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                }
            }
            this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_iterationsDone = 1;
            this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = true;
            // Completing this fill clears the _inhInitialiser_1 flag, as every initialiser in this
            // set does.
            this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
        }
    }
}
