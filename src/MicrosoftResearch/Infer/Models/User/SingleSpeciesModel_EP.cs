/*
 * Runs iterative message passing for a model in which NTerms boolean terms share one
 * Beta-distributed probability pInit, each gene's hprot is the AND of the terms that assJagged
 * lists for it, and hprot selects whether the gene's observed omrna is tied to the Beta variable
 * alphaFirst or to betaFirst. Callers set inputs through properties, call Execute or Update, then
 * read marginals by name. Each setter zeroes counters or clears flags of the stages that depend on
 * it. Execute calls the stages in a fixed order, and each stage skips itself unless its counter or
 * flag marks it stale. One main stage does all the updates and resumes its loop from the
 * iterations it has already applied.
 */
using System;
 using MicrosoftResearch.Infer;
 using MicrosoftResearch.Infer.Utils;
 using MicrosoftResearch.Infer.Factors;
 using MicrosoftResearch.Infer.Collections;
 using MicrosoftResearch.Infer.Distributions;
 using MicrosoftResearch.Infer.Distributions.Kernels;
 using MicrosoftResearch.Infer.Maths;
 using MicrosoftResearch.Infer.Models;

namespace MicrosoftResearch.Infer.Models.User {
    /// <summary>
    /// All state lives in instance fields. The public message fields carry starting and
    /// intermediate messages from one run to the next, and the result fields are replaced at the
    /// end of each main-stage run, so what the marginal accessors return always reflects the most
    /// recent Execute or Update that reached the main stage.
    /// </summary>
    public class SingleSpeciesModel_EP : IGeneratedAlgorithm {
        
        /// <summary>
        /// Count reported by NumberOfIterationsDone. Execute sets it only after every stage has
        /// finished, and each property setter zeroes it, so Update after a change counts from zero.
        /// </summary>
        private int numberOfIterationsDone;
        
        /// <summary>
        /// Required length of omrna, missing, assign, assJagged and of every per-gene message
        /// container.
        /// </summary>
        private int NGenes;
        
        /// <summary>
        /// Number of terms, and therefore the length of terms_F, pInit_rep_B and the pInit
        /// replicate; the index values in AssJagged are looked up against this range by the
        /// jagged-subarray operations.
        /// </summary>
        private int NTerms;
        
        /// <summary>
        /// Observed value per gene. The main stage reads it for genes with Missing true as well as
        /// false, and it is the point value of omrna_marginal.
        /// </summary>
        private bool[] Omrna;
        
        /// <summary>
        /// Per-gene switch between two parallel message sets in the main stage; every gene takes
        /// exactly one of the two branches.
        /// </summary>
        private bool[] Missing;
        
        /// <summary>
        /// First pseudo-count of the pInit prior; the main stage builds Beta(PInit1, PInit2) from
        /// it and PInit2.
        /// </summary>
        private double PInit1;
        
        private double PInit2;
        
        /// <summary>
        /// First pseudo-count of the alphaFirst prior, paired with Alpha12 as Beta(Alpha11,
        /// Alpha12).
        /// </summary>
        private double Alpha11;
        
        private double Alpha12;
        
        /// <summary>
        /// First pseudo-count of the betaFirst prior, paired with Beta12 as Beta(Beta11, Beta12).
        /// </summary>
        private double Beta11;
        
        private double Beta12;
        
        /// <summary>
        /// Length of each gene's inner message arrays; Changed_nGenes_assign and the final
        /// vbool____0 marginal size their per-gene arrays from these entries.
        /// </summary>
        private int[] Assign;
        
        /// <summary>
        /// Per-gene term index lists passed to every JaggedSubarrayOp call in the main stage.
        /// </summary>
        private int[][] AssJagged;
        
        /// <summary>
        /// Starting distribution for alphaFirst messages. Every read casts it to Beta, so a value
        /// of any other distribution type fails that cast when a stage runs.
        /// </summary>
        private IDistribution<double> AlphaInitialiser;
        
        /// <summary>
        /// Starting distribution for betaFirst messages, cast to Beta at every read in the same way
        /// as AlphaInitialiser.
        /// </summary>
        private IDistribution<double> BetaInitialiser;
        
        /// <summary>
        /// Set to 1 once omrna_marginal has been built. Every property setter zeroes it, so the
        /// next Execute rebuilds the point mass from the current Omrna whatever input changed.
        /// </summary>
        public int Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0_iterationsDone;
        
        /// <summary>
        /// Set to 1 after Constant has run. No code here sets it back to 0, so Constant's work
        /// happens only on the first Execute of an instance.
        /// </summary>
        public int Constant_iterationsDone;
        
        /// <summary>
        /// Set to 1 while terms_F and pInit_rep_B are allocated for the current NTerms; the nTerms
        /// setter and Constant zero it to force reallocation.
        /// </summary>
        public int Changed_nTerms_iterationsDone;
        
        /// <summary>
        /// Counter of the stage that fills terms_F and pInit_rep_B with uniform messages. Zero
        /// forces the stage to run on any call; with the counter at 1, the stage runs again only
        /// when initialisation is requested and its flag below is false.
        /// </summary>
        public int Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_iterationsDone;
        
        /// <summary>
        /// Cleared by setters whose change should reset these term messages on Execute, while
        /// Update, which asks for no initialisation, keeps them.
        /// </summary>
        public bool Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_isInitialised;
        
        /// <summary>
        /// Number of loop iterations the main stage has already applied to the persistent messages.
        /// Setters, every initialisation stage and Constant zero it, and Execute zeroes it when
        /// fewer iterations are requested than it holds; in all other cases the loop resumes from
        /// this value.
        /// </summary>
        public int Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone;
        
        /// <summary>
        /// Counter of the stage that starts the pInit replicate marginal and toDef message from
        /// pInit_F.
        /// </summary>
        public int Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_iterationsDone;
        
        /// <summary>
        /// Initialisation flag for the pInit starting messages, with the same skip rule as the
        /// other flags.
        /// </summary>
        public bool Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised;
        
        /// <summary>
        /// Set to 1 while the per-gene containers match NGenes. Only the nGenes setter and Constant
        /// zero it.
        /// </summary>
        public int Changed_nGenes_iterationsDone;
        
        /// <summary>
        /// Set to 1 while the inner arrays of terms_assJagged_F and vbool____0_use_B match Assign.
        /// It is zeroed by the nGenes and assign setters and by Changed_nGenes, because all three
        /// make the old inner arrays unusable.
        /// </summary>
        public int Changed_nGenes_assign_iterationsDone;
        
        /// <summary>
        /// Counter of the stage that fills the Assign-sized inner arrays with uniform Bernoulli
        /// messages.
        /// </summary>
        public int Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_iterationsDone;
        
        /// <summary>
        /// Initialisation flag of that fill stage.
        /// </summary>
        public bool Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_isInitialised;
        
        /// <summary>
        /// Counter of the stage that resets every gene's Beta backward messages for alphaFirst and
        /// betaFirst to uniform. The nGenes and missing setters zero it, so those messages are
        /// reset even under Update.
        /// </summary>
        public int Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_iterationsDone;
        
        /// <summary>
        /// Initialisation flag of the per-gene Beta reset stage.
        /// </summary>
        public bool Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_isInitialised;
        
        /// <summary>
        /// Set to 1 after the alphaFirst forward messages have been rebuilt from the current
        /// AlphaInitialiser; only the alphaInitialiser setter zeroes it.
        /// </summary>
        public int Changed_alphaInitialiser_iterationsDone;
        
        /// <summary>
        /// Counter of the alphaFirst initialisation stage. Both the alphaInitialiser setter and
        /// Changed_alphaInitialiser zero it, so a new initialiser is applied even under Update.
        /// </summary>
        public int Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_iterationsDone;
        
        /// <summary>
        /// Initialisation flag of the alphaFirst starting messages.
        /// </summary>
        public bool Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_isInitialised;
        
        /// <summary>
        /// Set to 1 after the betaFirst forward messages have been rebuilt from the current
        /// BetaInitialiser.
        /// </summary>
        public int Changed_betaInitialiser_iterationsDone;
        
        /// <summary>
        /// Counter of the betaFirst initialisation stage; the betaInitialiser setter and
        /// Changed_betaInitialiser zero it.
        /// </summary>
        public int Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_iterationsDone;
        
        /// <summary>
        /// Initialisation flag of the betaFirst starting messages.
        /// </summary>
        public bool Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_isInitialised;
        
        /// <summary>
        /// Two forward messages for betaFirst, one per replicate group. Entry 0 feeds the genes
        /// with Missing false (betaFirst_rep_*), entry 1 the genes with Missing true
        /// (betaFirst_rep2_*). Both are refreshed at the end of every loop iteration.
        /// </summary>
        public Beta[] betaFirst_use_uses_F;
        
        /// <summary>
        /// Two forward messages for alphaFirst with the same layout: entry 0 for the rep group,
        /// entry 1 for the rep2 group.
        /// </summary>
        public Beta[] alphaFirst_use_uses_F;
        
        /// <summary>
        /// Forward message of each term. It starts uniform and is set from that term's pInit
        /// replicate message at the start of every loop iteration.
        /// </summary>
        public DistributionStructArray<Bernoulli,bool> terms_F;
        
        /// <summary>
        /// Forward message of pInit. It starts uniform in Constant, and the main stage replaces it
        /// with Beta(PInit1, PInit2) before any update reads it.
        /// </summary>
        public Beta pInit_F;
        
        /// <summary>
        /// Running product of pInit_F and all NTerms backward messages. It is refreshed from the
        /// toDef message, then updated term by term with MarginalIncrement.
        /// </summary>
        public Beta pInit_rep_F_marginal;
        
        /// <summary>
        /// Backward message to pInit from each term, produced by BernoulliFromBetaOp from the
        /// term's backward message.
        /// </summary>
        public DistributionStructArray<Beta,double> pInit_rep_B;
        
        /// <summary>
        /// Running marginal over terms that the jagged-subarray operations keep while genes are
        /// visited one by one.
        /// </summary>
        public DistributionStructArray<Bernoulli,bool> terms_use_F_marginal;
        
        /// <summary>
        /// Per gene, forward messages for the terms picked by AssJagged[i]; each inner array holds
        /// Assign[i] entries.
        /// </summary>
        public DistributionRefArray<DistributionStructArray<Bernoulli,bool>,bool[]> terms_assJagged_F;
        
        /// <summary>
        /// Per gene, backward messages from the AllTrue factor to the picked terms, with the same
        /// shape as terms_assJagged_F.
        /// </summary>
        public DistributionRefArray<DistributionStructArray<Bernoulli,bool>,bool[]> vbool____0_use_B;
        
        /// <summary>
        /// Backward message to alphaFirst from each gene of the rep group. Only the Missing false
        /// branch writes it, so entries for genes with Missing true stay uniform.
        /// </summary>
        public DistributionStructArray<Beta,double> alphaFirst_rep_B;
        
        /// <summary>
        /// Product of all alphaFirst_rep_B entries. It refreshes the rep-group marginal and becomes
        /// that group's backward message on use 0 of alphaFirst.
        /// </summary>
        public Beta alphaFirst_rep_B_toDef;
        
        /// <summary>
        /// Product of all alphaFirst_rep2_B entries, sent back on use 1 of alphaFirst.
        /// </summary>
        public Beta alphaFirst_rep2_B_toDef;
        
        /// <summary>
        /// Running marginal of the rep2 group's alphaFirst replicate, kept up to date gene by gene
        /// within a sweep.
        /// </summary>
        public Beta alphaFirst_rep2_F_marginal;
        
        /// <summary>
        /// Backward message to alphaFirst from each gene with Missing true; entries for other genes
        /// stay uniform.
        /// </summary>
        public DistributionStructArray<Beta,double> alphaFirst_rep2_B;
        
        /// <summary>
        /// Product of all betaFirst_rep_B entries, the rep group's backward message on use 0 of
        /// betaFirst.
        /// </summary>
        public Beta betaFirst_rep_B_toDef;
        
        /// <summary>
        /// Running marginal of the rep group's betaFirst replicate.
        /// </summary>
        public Beta betaFirst_rep_F_marginal;
        
        /// <summary>
        /// Backward message to betaFirst from each gene with Missing false.
        /// </summary>
        public DistributionStructArray<Beta,double> betaFirst_rep_B;
        
        /// <summary>
        /// Backward message to betaFirst from each gene with Missing true.
        /// </summary>
        public DistributionStructArray<Beta,double> betaFirst_rep2_B;
        
        /// <summary>
        /// Product of all betaFirst_rep2_B entries, sent back on use 1 of betaFirst.
        /// </summary>
        public Beta betaFirst_rep2_B_toDef;
        
        /// <summary>
        /// Running marginal of the rep2 group's betaFirst replicate.
        /// </summary>
        public Beta betaFirst_rep2_F_marginal;
        
        /// <summary>
        /// Running marginal of the rep group's alphaFirst replicate.
        /// </summary>
        public Beta alphaFirst_rep_F_marginal;
        
        /// <summary>
        /// Product of all pInit_rep_B entries. It refreshes pInit_rep_F_marginal and supplies the
        /// pInit result.
        /// </summary>
        public Beta pInit_rep_B_toDef;
        
        /// <summary>
        /// Result fields from here on are assigned only at the end of the main stage, so they keep
        /// their default values until one loop run has finished.
        /// </summary>
        public Beta pInit_marginal_F;
        
        public Beta alphaFirst_marginal_F;
        
        public Beta betaFirst_marginal_F;
        
        public DistributionStructArray<Bernoulli,bool> terms_marginal_F;
        
        /// <summary>
        /// Per-gene result for vbool____0, built afresh from Assign on each run.
        /// </summary>
        public DistributionRefArray<DistributionStructArray<Bernoulli,bool>,bool[]> vbool____0_marginal_F;

        /// <summary>
        /// Per-gene result for hprot.
        /// </summary>
        public DistributionStructArray<Bernoulli, bool> hprot_marginal_F;

        /// <summary>
        /// Point-mass distribution at the observed omrna, built outside the main stage so it is
        /// available even when the loop did not run.
        /// </summary>
        public DistributionStructArray<Bernoulli, bool> omrna_marginal;

        /// <summary>Gets the number of iterations done.  Note: If you modify constants or data, make sure to call Reset(), otherwise this value may be incorrect.</summary>
        public int NumberOfIterationsDone {
            get {
                return this.numberOfIterationsDone;
            }
        }
        
        /// <summary>
        /// When the value changes, the setter zeroes the counters of the allocation stages and
        /// their fill stages, so they rebuild even under Update, and clears the initialisation
        /// flags of the rest. Set this first: the array setters check length against the value held
        /// at that moment, and a later change here does not recheck arrays already stored.
        /// </summary>
        public int nGenes {
            get {
                return this.NGenes;
            }
            set {
                // Assigning the value already held returns without touching any counter or flag,
                // so earlier results and the iteration count stay as they were.
                if ((this.NGenes != value)) {
                    this.NGenes = value;
                    this.numberOfIterationsDone = 0;
                    this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_isInitialised = false;
                    this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_isInitialised = false;
                    this.Changed_nGenes_iterationsDone = 0;
                    this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_iterationsDone = 0;
                    this.Changed_nGenes_assign_iterationsDone = 0;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_iterationsDone = 0;
                    this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised = false;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_isInitialised = false;
                    this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0_iterationsDone = 0;
                }
            }
        }
        
        /// <summary>
        /// When the value changes, the setter zeroes Changed_nTerms and its fill stage so terms_F
        /// and pInit_rep_B are reallocated at the new length. Gene-level stages only lose their
        /// initialisation flag, so Update keeps their messages.
        /// </summary>
        public int nTerms {
            get {
                return this.NTerms;
            }
            set {
                if ((this.NTerms != value)) {
                    this.NTerms = value;
                    this.numberOfIterationsDone = 0;
                    this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_isInitialised = false;
                    this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_isInitialised = false;
                    this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_isInitialised = false;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_isInitialised = false;
                    this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised = false;
                    this.Changed_nTerms_iterationsDone = 0;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_iterationsDone = 0;
                    this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0_iterationsDone = 0;
                }
            }
        }
        
        /// <summary>
        /// The setter checks only the length and accepts null. It stores the reference without
        /// comparing contents, so every assignment invalidates; changing elements of the stored
        /// array in place goes around this setter and leaves all counters as they were.
        /// </summary>
        public bool[] omrna {
            get {
                return this.Omrna;
            }
            set {
                // Example: with nGenes 3, an array of length 4 throws ArgumentException whose
                // message names omrna and both lengths.
                if (((value != null) 
                            && (value.Length != this.NGenes))) {
                    throw new ArgumentException(((("Provided array of length " 
                                    + (value.Length + (" when length " + (this.NGenes + " was expected for variable \'omrna\'")))))));
                }
                this.Omrna = value;
                this.numberOfIterationsDone = 0;
                this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_isInitialised = false;
                this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_isInitialised = false;
                this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_isInitialised = false;
                this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_isInitialised = false;
                this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised = false;
                this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_isInitialised = false;
                this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
                this.Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0_iterationsDone = 0;
            }
        }
        
        /// <summary>
        /// False routes a gene through hprot_rep_*, case0/case1 and the rep replicates of
        /// alphaFirst and betaFirst; true routes it through missingHprot_rep_*,
        /// missingCase0/missingCase1 and the rep2 replicates. Unlike omrna, this setter zeroes the
        /// counter of the per-gene Beta reset stage, so those backward messages return to uniform
        /// even under Update.
        /// </summary>
        public bool[] missing {
            get {
                return this.Missing;
            }
            set {
                if (((value != null) 
                            && (value.Length != this.NGenes))) {
                    throw new ArgumentException(((("Provided array of length " 
                                    + (value.Length + (" when length " + (this.NGenes + " was expected for variable \'missing\'")))))));
                }
                this.Missing = value;
                this.numberOfIterationsDone = 0;
                this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_isInitialised = false;
                this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_isInitialised = false;
                this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_iterationsDone = 0;
                this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_isInitialised = false;
                this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised = false;
                this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_isInitialised = false;
                this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
                this.Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0_iterationsDone = 0;
            }
        }
        
        /// <summary>
        /// With pInit2 it forms the prior Beta(pInit1, pInit2); for example 2 and 3 give a prior
        /// mean of 0.4. A change clears initialisation flags and zeroes the loop counter, so
        /// Execute restarts from fresh messages, while Update(k) runs k iterations from zero on the
        /// kept messages.
        /// </summary>
        public double pInit1 {
            get {
                return this.PInit1;
            }
            set {
                if ((this.PInit1 != value)) {
                    this.PInit1 = value;
                    this.numberOfIterationsDone = 0;
                    this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_isInitialised = false;
                    this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_isInitialised = false;
                    this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_isInitialised = false;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_isInitialised = false;
                    this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised = false;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_isInitialised = false;
                    this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0_iterationsDone = 0;
                }
            }
        }
        
        /// <summary>
        /// Second pseudo-count of the pInit prior; changes invalidate exactly as pInit1 does.
        /// </summary>
        public double pInit2 {
            get {
                return this.PInit2;
            }
            set {
                if ((this.PInit2 != value)) {
                    this.PInit2 = value;
                    this.numberOfIterationsDone = 0;
                    this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_isInitialised = false;
                    this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_isInitialised = false;
                    this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_isInitialised = false;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_isInitialised = false;
                    this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised = false;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_isInitialised = false;
                    this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0_iterationsDone = 0;
                }
            }
        }
        
        /// <summary>
        /// With alpha12 it forms alphaFirst's prior Beta(alpha11, alpha12), which the main stage
        /// rebuilds on every run; changes invalidate as pInit1 does.
        /// </summary>
        public double alpha11 {
            get {
                return this.Alpha11;
            }
            set {
                if ((this.Alpha11 != value)) {
                    this.Alpha11 = value;
                    this.numberOfIterationsDone = 0;
                    this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_isInitialised = false;
                    this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_isInitialised = false;
                    this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_isInitialised = false;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_isInitialised = false;
                    this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised = false;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_isInitialised = false;
                    this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0_iterationsDone = 0;
                }
            }
        }
        
        /// <summary>
        /// Second pseudo-count of alphaFirst's prior.
        /// </summary>
        public double alpha12 {
            get {
                return this.Alpha12;
            }
            set {
                if ((this.Alpha12 != value)) {
                    this.Alpha12 = value;
                    this.numberOfIterationsDone = 0;
                    this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_isInitialised = false;
                    this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_isInitialised = false;
                    this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_isInitialised = false;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_isInitialised = false;
                    this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised = false;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_isInitialised = false;
                    this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0_iterationsDone = 0;
                }
            }
        }
        
        /// <summary>
        /// With beta12 it forms betaFirst's prior Beta(beta11, beta12), rebuilt on every main-stage
        /// run.
        /// </summary>
        public double beta11 {
            get {
                return this.Beta11;
            }
            set {
                if ((this.Beta11 != value)) {
                    this.Beta11 = value;
                    this.numberOfIterationsDone = 0;
                    this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_isInitialised = false;
                    this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_isInitialised = false;
                    this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_isInitialised = false;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_isInitialised = false;
                    this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised = false;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_isInitialised = false;
                    this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0_iterationsDone = 0;
                }
            }
        }
        
        /// <summary>
        /// Second pseudo-count of betaFirst's prior.
        /// </summary>
        public double beta12 {
            get {
                return this.Beta12;
            }
            set {
                if ((this.Beta12 != value)) {
                    this.Beta12 = value;
                    this.numberOfIterationsDone = 0;
                    this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_isInitialised = false;
                    this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_isInitialised = false;
                    this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_isInitialised = false;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_isInitialised = false;
                    this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised = false;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_isInitialised = false;
                    this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0_iterationsDone = 0;
                }
            }
        }
        
        /// <summary>
        /// Changed_nGenes_assign sizes each gene's inner arrays from Assign[i], so Assign = {2, 0,
        /// 3} gives inner arrays of lengths 2, 0 and 3. This setter zeroes both assign-dependent
        /// counters, forcing reallocation and refill even under Update.
        /// </summary>
        public int[] assign {
            get {
                return this.Assign;
            }
            set {
                if (((value != null) 
                            && (value.Length != this.NGenes))) {
                    throw new ArgumentException(((("Provided array of length " 
                                    + (value.Length + (" when length " + (this.NGenes + " was expected for variable \'assign\'")))))));
                }
                this.Assign = value;
                this.numberOfIterationsDone = 0;
                this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_isInitialised = false;
                this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_isInitialised = false;
                this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_isInitialised = false;
                this.Changed_nGenes_assign_iterationsDone = 0;
                this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_iterationsDone = 0;
                this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised = false;
                this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_isInitialised = false;
                this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
                this.Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0_iterationsDone = 0;
            }
        }
        
        /// <summary>
        /// The JaggedSubarrayOp calls pair AssJagged[i] with the Assign[i]-long arrays of gene i
        /// and look its entries up in terms_F, whose length is NTerms. This setter checks only the
        /// outer length.
        /// </summary>
        public int[][] assJagged {
            get {
                return this.AssJagged;
            }
            set {
                if (((value != null) 
                            && (value.Length != this.NGenes))) {
                    throw new ArgumentException(((("Provided array of length " 
                                    + (value.Length + (" when length " + (this.NGenes + " was expected for variable \'assJagged\'")))))));
                }
                this.AssJagged = value;
                this.numberOfIterationsDone = 0;
                this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_isInitialised = false;
                this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_isInitialised = false;
                this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_isInitialised = false;
                this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_isInitialised = false;
                this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised = false;
                this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_isInitialised = false;
                this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
                this.Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0_iterationsDone = 0;
            }
        }
        
        /// <summary>
        /// No equality check is made, so assigning even the same object zeroes
        /// Changed_alphaInitialiser and its initialisation stage; the forward messages are then
        /// rebuilt from it on the next Execute or Update.
        /// </summary>
        public IDistribution<double> alphaInitialiser {
            get {
                return this.AlphaInitialiser;
            }
            set {
                this.AlphaInitialiser = value;
                this.numberOfIterationsDone = 0;
                this.Changed_alphaInitialiser_iterationsDone = 0;
                this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_isInitialised = false;
                this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_iterationsDone = 0;
                this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_isInitialised = false;
                this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_isInitialised = false;
                this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised = false;
                this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_isInitialised = false;
                this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
                this.Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0_iterationsDone = 0;
            }
        }
        
        /// <summary>
        /// Same behaviour for betaFirst; any assignment forces the betaFirst forward messages and
        /// replicate starts to be rebuilt.
        /// </summary>
        public IDistribution<double> betaInitialiser {
            get {
                return this.BetaInitialiser;
            }
            set {
                this.BetaInitialiser = value;
                this.numberOfIterationsDone = 0;
                this.Changed_betaInitialiser_iterationsDone = 0;
                this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_iterationsDone = 0;
                this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_isInitialised = false;
                this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_isInitialised = false;
                this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_isInitialised = false;
                this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised = false;
                this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_isInitialised = false;
                this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
                this.Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0_iterationsDone = 0;
            }
        }
        
        /// <summary>Get the value of an observed variable (by name)</summary>
        public object GetObservedValue(string variableName) {
            // Names are compared with C# string equality, which is exact and case-sensitive. The
            // value comes back boxed as object. Any other name, including a random variable such
            // as terms, throws ArgumentException.
            if (variableName=="nGenes") {
                return this.nGenes;
            }
            if (variableName=="nTerms") {
                return this.nTerms;
            }
            if (variableName=="omrna") {
                return this.omrna;
            }
            if (variableName=="missing") {
                return this.missing;
            }
            if (variableName=="pInit1") {
                return this.pInit1;
            }
            if (variableName=="pInit2") {
                return this.pInit2;
            }
            if (variableName=="alpha11") {
                return this.alpha11;
            }
            if (variableName=="alpha12") {
                return this.alpha12;
            }
            if (variableName=="beta11") {
                return this.beta11;
            }
            if (variableName=="beta12") {
                return this.beta12;
            }
            if (variableName=="assign") {
                return this.assign;
            }
            if (variableName=="assJagged") {
                return this.assJagged;
            }
            if (variableName=="alphaInitialiser") {
                return this.alphaInitialiser;
            }
            if (variableName=="betaInitialiser") {
                return this.betaInitialiser;
            }
            throw new ArgumentException(("Not an observed variable name: " + variableName));
        }
        
        /// <summary>Set the value of an observed variable (by name)</summary>
        public void SetObservedValue(string variableName, object value) {
            // Each branch calls the matching property setter, so length checks and invalidation
            // apply. The casts unbox or cast references, so the boxed type must match exactly: a
            // long given for nGenes or a float given for pInit1 throws InvalidCastException rather
            // than converting.
            if (variableName=="nGenes") {
                this.nGenes = ((int)(value));
                return;
            }
            if (variableName=="nTerms") {
                this.nTerms = ((int)(value));
                return;
            }
            if (variableName=="omrna") {
                this.omrna = ((bool[])(value));
                return;
            }
            if (variableName=="missing") {
                this.missing = ((bool[])(value));
                return;
            }
            if (variableName=="pInit1") {
                this.pInit1 = ((double)(value));
                return;
            }
            if (variableName=="pInit2") {
                this.pInit2 = ((double)(value));
                return;
            }
            if (variableName=="alpha11") {
                this.alpha11 = ((double)(value));
                return;
            }
            if (variableName=="alpha12") {
                this.alpha12 = ((double)(value));
                return;
            }
            if (variableName=="beta11") {
                this.beta11 = ((double)(value));
                return;
            }
            if (variableName=="beta12") {
                this.beta12 = ((double)(value));
                return;
            }
            if (variableName=="assign") {
                this.assign = ((int[])(value));
                return;
            }
            if (variableName=="assJagged") {
                this.assJagged = ((int[][])(value));
                return;
            }
            if (variableName=="alphaInitialiser") {
                this.alphaInitialiser = ((IDistribution<double>)(value));
                return;
            }
            if (variableName=="betaInitialiser") {
                this.betaInitialiser = ((IDistribution<double>)(value));
                return;
            }
            throw new ArgumentException(("Not an observed variable name: " + variableName));
        }
        
        /// <summary>Get the marginal distribution of a random variable (by name)</summary>
        public object Marginal(string variableName) {
            // Returns the stored result field without running inference, so Execute has to run
            // first. Before the main stage has completed once, the fields hold their default
            // values.
            if (variableName=="terms") {
                return this.TermsMarginal();
            }
            if (variableName=="hprot") {
                return this.HprotMarginal();
            }
            if (variableName=="pInit") {
                return this.PInitMarginal();
            }
            if (variableName=="alphaFirst") {
                return this.AlphaFirstMarginal();
            }
            if (variableName=="betaFirst") {
                return this.BetaFirstMarginal();
            }
            if (variableName=="vbool____0") {
                return this.Vbool____0Marginal();
            }
            if (variableName=="omrna") {
                return this.OmrnaMarginal();
            }
            throw new ArgumentException(("This class was not built to infer " + variableName));
        }
        
        /// <summary>Get the marginal distribution of a random variable (by name)</summary>
        public T Marginal<T>(string variableName) {
            // Uses the untyped lookup first, so an unknown name throws before any type conversion
            // is attempted.
            return Distribution.ChangeType<T>(this.Marginal(variableName));
        }
        
        /// <summary>Get the marginal distribution of a random variable (by name) using a named query</summary>
        public object Marginal(string variableName, string query) {
            // Only the query string "Marginal" is supported; any other query throws even for a
            // name that Marginal(string) accepts.
            if ((query=="Marginal")) {
                return this.Marginal(variableName);
            }
            throw new ArgumentException(((("This class was not built to infer \'" 
                            + (variableName + ("\' with query \'" + (query + "\'")))))));
        }
        
        /// <summary>Get the marginal distribution of a random variable (by name) using a named query</summary>
        public T Marginal<T>(string variableName, string query) {
            return Distribution.ChangeType<T>(this.Marginal(variableName, query));
        }
        
        public object GetOutputMessage(string variableName) {
            // No output messages are exposed for any name, so this always throws.
            throw new ArgumentException(("This class was not built to compute an output message for " + variableName));
        }
        
        /// <summary>
        /// Brings every stage up to date, then lets the main stage reach numberOfIterations applied
        /// iterations. With initialise true, stages whose flag was cleared rebuild their starting
        /// messages. With false, any stage whose counter is 1 keeps its messages even when its flag
        /// is cleared, which is how Update continues from the last state.
        /// </summary>
        private void Execute(int numberOfIterations, bool initialise) {
            // Fewer iterations than already applied cannot be reached by continuing, so all
            // initialisation flags are cleared and the loop counter is zeroed. Example: after
            // Execute(50), Execute(20) reinitialises and runs 20 iterations from the start.
            if ((numberOfIterations < this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone)) {
                this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_isInitialised = false;
                this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_isInitialised = false;
                this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_isInitialised = false;
                this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_isInitialised = false;
                this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised = false;
                this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_isInitialised = false;
                this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
            }
            // Allocation stages run before the stages that fill what they allocate, Constant sets
            // pInit_F before the pInit initialisation reads it, and the main stage runs after all
            // of them. A stage that runs zeroes the counters of the stages that depend on it, so
            // the later calls in this list run as well.
            this.Changed_betaInitialiser();
            this.Changed_alphaInitialiser();
            this.Constant();
            this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13(initialise);
            this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11(initialise);
            this.Changed_nGenes();
            this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9(initialise);
            this.Changed_nGenes_assign();
            this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8(initialise);
            this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5(initialise);
            this.Changed_nTerms();
            this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3(initialise);
            this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4(numberOfIterations);
            this.Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0();
            // Stored only after every stage returns, so an exception part way through leaves the
            // earlier count in place.
            this.numberOfIterationsDone = numberOfIterations;
        }
        
        public void Execute(int numberOfIterations) {
            // Always asks for initialisation, so every stage whose flag a setter cleared rebuilds
            // its starting messages before the loop runs.
            this.Execute(numberOfIterations, true);
        }
        
        public void Update(int additionalIterations) {
            // After Execute(50), Update(10) calls Execute(60, false), and the loop applies
            // iterations 50 to 59 to the kept messages, after the main stage's one pre-loop sweep.
            // After a setter has zeroed the count, Update(10) runs the loop from zero but still
            // reuses every message whose stage counter is 1.
            this.Execute(this.numberOfIterationsDone + additionalIterations, false);
        }
        
        /// <summary>Sends an event saying that progress has been made.</summary>
        private void OnProgressChanged(ProgressChangedEventArgs e) {
            // The delegate is copied to a local first, so the null test and the call use the same
            // delegate even if handlers change in between.
            EventHandler<ProgressChangedEventArgs> handler = this.ProgressChanged;
            if ((handler != null)) {
                handler(this, e);
            }
        }
        /// <summary>
        /// Raised synchronously once per loop iteration with the iteration index, which continues
        /// across Update calls: after Execute(50), Update(10) reports 50 to 59.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        
        /// <summary>Flush all messages so that subsequent Execute restarts from a clean state.</summary>
        public void Reset() {
            // Runs Execute(0). If iterations had been applied, this clears the flags and rebuilds
            // starting messages. The main stage then returns at once because its counter equals
            // zero, so result fields keep their previous contents until a later Execute with a
            // positive count.
            this.Execute(0);
        }
        
        public void Changed_betaInitialiser() {
            // Runs once per assignment of betaInitialiser. It builds the two betaFirst forward
            // messages from the initialiser and zeroes the betaFirst initialisation counter, so
            // that stage also runs and derives the replicate starting messages.
            if ((this.Changed_betaInitialiser_iterationsDone == 1)) {
                return;
            }
            // Two entries, one for each replicate group that Missing selects; the cast requires
            // BetaInitialiser to hold a Beta.
            this.betaFirst_use_uses_F = MicrosoftResearch.Infer.Utils.Util.ArrayInit<Beta>(2, (_ind) => ArrayHelper.MakeCopy<Beta>(((Beta)(this.BetaInitialiser))));
            this.Changed_betaInitialiser_iterationsDone = 1;
            this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_iterationsDone = 0;
        }
        
        /// <summary>
        /// Counterpart for alphaFirst: it rebuilds both forward messages and zeroes the alphaFirst
        /// initialisation counter.
        /// </summary>
        public void Changed_alphaInitialiser() {
            if ((this.Changed_alphaInitialiser_iterationsDone == 1)) {
                return;
            }
            this.alphaFirst_use_uses_F = MicrosoftResearch.Infer.Utils.Util.ArrayInit<Beta>(2, (_ind) => ArrayHelper.MakeCopy<Beta>(((Beta)(this.AlphaInitialiser))));
            this.Changed_alphaInitialiser_iterationsDone = 1;
            this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_iterationsDone = 0;
        }
        
        public void Constant() {
            // Because its own counter is never reset, this runs on the first Execute only. It
            // stores a uniform pInit_F and zeroes the counters of the allocation and
            // initialisation stages. Those counters already start at zero on a new instance, and
            // the remaining stages are zeroed in turn by Changed_nGenes and Changed_nGenes_assign.
            if ((this.Constant_iterationsDone == 1)) {
                return;
            }
            // Uniform starting value; the pInit initialisation stage reads it before the main
            // stage overwrites pInit_F with the prior.
            this.pInit_F = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
            this.Constant_iterationsDone = 1;
            this.Changed_nTerms_iterationsDone = 0;
            this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
            this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_iterationsDone = 0;
            this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_iterationsDone = 0;
            this.Changed_nGenes_iterationsDone = 0;
            this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_iterationsDone = 0;
            this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_iterationsDone = 0;
        }
        
        public void Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13(bool initialise) {
            // Skips only when the stage has run (counter 1) and either no initialisation was
            // requested or its flag is still set. Example: after pInit1 changes the flag is false,
            // so Execute rebuilds here while Update keeps the existing betaFirst messages. Every
            // initialisation stage below uses this rule.
            if (((this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_iterationsDone == 1) 
                        && ((!initialise || this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_isInitialised)))) {
                return;
            }
            // Rebuilds the forward messages from the initialiser, then derives each group's toDef
            // and marginal starting values: entry 0 for betaFirst_rep_*, entry 1 for
            // betaFirst_rep2_*.
            this.betaFirst_use_uses_F = MicrosoftResearch.Infer.Utils.Util.ArrayInit<Beta>(2, (_ind) => ArrayHelper.MakeCopy<Beta>(((Beta)(this.BetaInitialiser))));
            this.betaFirst_rep_B_toDef = ReplicateOp_Divide.ToDefInit<Beta>(this.betaFirst_use_uses_F[0]);
            this.betaFirst_rep_F_marginal = ReplicateOp_Divide.MarginalInit<Beta>(this.betaFirst_use_uses_F[0]);
            this.betaFirst_rep2_B_toDef = ReplicateOp_Divide.ToDefInit<Beta>(this.betaFirst_use_uses_F[1]);
            this.betaFirst_rep2_F_marginal = ReplicateOp_Divide.MarginalInit<Beta>(this.betaFirst_use_uses_F[1]);
            this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_iterationsDone = 1;
            this.Changed_betaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alpha13_isInitialised = true;
            // A rebuild here makes the loop's earlier progress meaningless, so the next main-stage
            // call starts its loop from zero.
            this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
        }
        
        public void Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11(bool initialise) {
            // Same skip rule as the betaFirst initialisation stage, applied to the alphaFirst
            // flags.
            if (((this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_iterationsDone == 1) 
                        && ((!initialise || this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_isInitialised)))) {
                return;
            }
            // Same rebuild for alphaFirst: entry 0 starts the rep group's toDef and marginal,
            // entry 1 the rep2 group's.
            this.alphaFirst_use_uses_F = MicrosoftResearch.Infer.Utils.Util.ArrayInit<Beta>(2, (_ind) => ArrayHelper.MakeCopy<Beta>(((Beta)(this.AlphaInitialiser))));
            this.alphaFirst_rep_B_toDef = ReplicateOp_Divide.ToDefInit<Beta>(this.alphaFirst_use_uses_F[0]);
            this.alphaFirst_rep2_B_toDef = ReplicateOp_Divide.ToDefInit<Beta>(this.alphaFirst_use_uses_F[1]);
            this.alphaFirst_rep2_F_marginal = ReplicateOp_Divide.MarginalInit<Beta>(this.alphaFirst_use_uses_F[1]);
            this.alphaFirst_rep_F_marginal = ReplicateOp_Divide.MarginalInit<Beta>(this.alphaFirst_use_uses_F[0]);
            this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_iterationsDone = 1;
            this.Changed_alphaInitialiser_Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_beta11_isInitialised = true;
            this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
        }
        
        public void Changed_nGenes() {
            // Allocates the per-gene containers sized NGenes. Their elements are filled by later
            // stages, and zeroing those stages' counters here makes a refill follow every
            // reallocation, even under Update.
            if ((this.Changed_nGenes_iterationsDone == 1)) {
                return;
            }
            this.terms_assJagged_F = new DistributionRefArray<DistributionStructArray<Bernoulli,bool>,bool[]>(this.NGenes);
            this.vbool____0_use_B = new DistributionRefArray<DistributionStructArray<Bernoulli,bool>,bool[]>(this.NGenes);
            this.alphaFirst_rep_B = new DistributionStructArray<Beta,double>(this.NGenes);
            this.alphaFirst_rep2_B = new DistributionStructArray<Beta,double>(this.NGenes);
            this.betaFirst_rep_B = new DistributionStructArray<Beta,double>(this.NGenes);
            this.betaFirst_rep2_B = new DistributionStructArray<Beta,double>(this.NGenes);
            this.Changed_nGenes_iterationsDone = 1;
            this.Changed_nGenes_assign_iterationsDone = 0;
            this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_iterationsDone = 0;
        }
        
        public void Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9(bool initialise) {
            // Same skip rule; this stage runs again after nGenes or missing change even under
            // Update, because those setters zero its counter.
            if (((this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_iterationsDone == 1) 
                        && ((!initialise || this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_isInitialised)))) {
                return;
            }
            // Resets every gene's backward Beta messages for both replicate groups to uniform.
            // Entries for genes outside a group stay uniform for the whole run, because only that
            // group's branch writes them.
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                this.alphaFirst_rep_B[_bounds_index0] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
                this.alphaFirst_rep2_B[_bounds_index0] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
                this.betaFirst_rep_B[_bounds_index0] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
                this.betaFirst_rep2_B[_bounds_index0] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
            }
            this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_iterationsDone = 1;
            this.Changed_nGenes_missing_Init_numberOfIterationsDecreased_nTerms_assJagged_omrna_alphaInitialiser_beta9_isInitialised = true;
            this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
        }
        
        public void Changed_nGenes_assign() {
            // Runs again whenever NGenes or Assign changes, since both setters and Changed_nGenes
            // zero its counter.
            if ((this.Changed_nGenes_assign_iterationsDone == 1)) {
                return;
            }
            // Assign must already hold NGenes entries here; each gene's inner arrays receive
            // Assign[i] slots, to be filled with uniform messages by the next stage.
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                this.terms_assJagged_F[_bounds_index0] = new DistributionStructArray<Bernoulli,bool>(this.Assign[_bounds_index0]);
                this.vbool____0_use_B[_bounds_index0] = new DistributionStructArray<Bernoulli,bool>(this.Assign[_bounds_index0]);
            }
            this.Changed_nGenes_assign_iterationsDone = 1;
            this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_iterationsDone = 0;
        }
        
        public void Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8(bool initialise) {
            if (((this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_iterationsDone == 1) 
                        && ((!initialise || this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_isInitialised)))) {
                return;
            }
            // Fills the Assign-sized inner arrays with uniform Bernoulli messages; a gene with
            // Assign[i] equal to zero has nothing to fill.
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                for (int _bounds_index1 = 0; (_bounds_index1 < this.Assign[_bounds_index0]); _bounds_index1++) {
                    this.terms_assJagged_F[_bounds_index0][_bounds_index1] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                }
                for (int _bounds_index1 = 0; (_bounds_index1 < this.Assign[_bounds_index0]); _bounds_index1++) {
                    this.vbool____0_use_B[_bounds_index0][_bounds_index1] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                }
            }
            this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_iterationsDone = 1;
            this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_nTerms_assJagged_missing_omrna_alphaInitialis8_isInitialised = true;
            this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
        }
        
        public void Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5(bool initialise) {
            if (((this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_iterationsDone == 1) 
                        && ((!initialise || this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised)))) {
                return;
            }
            // Starts the pInit replicate marginal and toDef message from pInit_F, which Constant
            // has set to uniform before this stage runs.
            this.pInit_rep_F_marginal = ReplicateOp_Divide.MarginalInit<Beta>(this.pInit_F);
            this.pInit_rep_B_toDef = ReplicateOp_Divide.ToDefInit<Beta>(this.pInit_F);
            this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_iterationsDone = 1;
            this.Init_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaInitiali5_isInitialised = true;
            this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
        }
        
        public void Changed_nTerms() {
            // Allocation only. The elements are filled by the next stage, whose counter is zeroed
            // here so a resize is always followed by a refill.
            if ((this.Changed_nTerms_iterationsDone == 1)) {
                return;
            }
            this.terms_F = new DistributionStructArray<Bernoulli,bool>(this.NTerms);
            this.pInit_rep_B = new DistributionStructArray<Beta,double>(this.NTerms);
            this.Changed_nTerms_iterationsDone = 1;
            this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_iterationsDone = 0;
        }
        
        public void Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3(bool initialise) {
            if (((this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_iterationsDone == 1) 
                        && ((!initialise || this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_isInitialised)))) {
                return;
            }
            // Gives each term uniform starts for its forward message and its pInit backward
            // message, then builds the jagged-subarray marginal from terms_F.
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NTerms); _bounds_index0++) {
                this.terms_F[_bounds_index0] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                this.pInit_rep_B[_bounds_index0] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
            }
            this.terms_use_F_marginal = JaggedSubarrayOp<bool>.MarginalInit<DistributionStructArray<Bernoulli,bool>>(this.terms_F);
            this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_iterationsDone = 1;
            this.Changed_nTerms_Init_numberOfIterationsDecreased_assJagged_nGenes_missing_omrna_alphaInitialiser_beta3_isInitialised = true;
            this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = 0;
        }
        
        public void Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4(int numberOfIterations) {
            // Main stage. It returns at once when its counter already equals the requested count.
            // Otherwise it rebuilds every local message buffer, runs one full sweep, loops from
            // the counter up to numberOfIterations and recomputes every result field. Local
            // buffers such as hprot_F, pInit_rep_F and the case messages are recreated on each
            // call, while the public fields carry messages between calls.
            if ((this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone == numberOfIterations)) {
                return;
            }
            DistributionStructArray<Bernoulli,bool> hprot_F = null;
            // Forward message to each gene's hprot; it stays uniform until the first sweep sets it
            // from the AllTrue of the gene's picked terms.
            hprot_F = new DistributionStructArray<Bernoulli,bool>(this.NGenes);
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                hprot_F[_bounds_index0] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
            }
            // Prior for pInit from the two pseudo-counts: pInit1 = 2 and pInit2 = 3 give Beta(2,
            // 3). It overwrites Constant's uniform value and is read whenever the pInit replicate
            // marginal is refreshed.
            this.pInit_F = BetaFromTrueAndFalseCountsOp.SampleAverageConditional(this.PInit1, this.PInit2);
            DistributionStructArray<Beta,double> pInit_rep_F = null;
            // Forward message from the pInit replicate to each term. It is recreated uniform on
            // each call and refreshed from the running marginal during every pInit sweep.
            pInit_rep_F = new DistributionStructArray<Beta,double>(this.NTerms);
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NTerms); _bounds_index0++) {
                pInit_rep_F[_bounds_index0] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
            }
            // Replicate of hprot with three uses for each gene with Missing false: use 0 carries
            // the combined message of the two cases, use 1 feeds the alphaFirst gate and use 2 the
            // betaFirst gate. Rows for genes with Missing true stay null and are never indexed.
            Bernoulli[][] hprot_rep_B = new Bernoulli[this.NGenes][];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    hprot_rep_B[_bounds_index0] = new Bernoulli[3];
                    for (int _bounds_index1 = 0; (_bounds_index1 < 3); _bounds_index1++) {
                        hprot_rep_B[_bounds_index0][_bounds_index1] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                    }
                }
            }
            // Three-use replicate of case 1's condition for each gene with Missing false. Only use
            // 2 receives omrna evidence; DefAverageConditional combines all three uses into
            // case1_B.
            Bernoulli[][] case1_rep_B = new Bernoulli[this.NGenes][];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    case1_rep_B[_bounds_index0] = new Bernoulli[3];
                    for (int _bounds_index1 = 0; (_bounds_index1 < 3); _bounds_index1++) {
                        case1_rep_B[_bounds_index0][_bounds_index1] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                    }
                }
            }
            // Prior for alphaFirst, Beta(Alpha11, Alpha12); it is also the forward factor in the
            // final alphaFirst marginal.
            Beta alphaFirst_F = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
            alphaFirst_F = BetaFromTrueAndFalseCountsOp.SampleAverageConditional(this.Alpha11, this.Alpha12);
            // Starts from the initialiser and is then set to the prior. It seeds the use-level
            // toDef and marginal and enters every later use-level marginal refresh.
            Beta alphaFirst_use_F = ArrayHelper.MakeCopy<Beta>(((Beta)(this.AlphaInitialiser)));
            alphaFirst_use_F = ArrayHelper.SetTo<Beta>(alphaFirst_use_F, alphaFirst_F);
            // For each gene with Missing false, the marginal of its hprot replicate, started from
            // the still-uniform hprot_F.
            Bernoulli[] hprot_rep_F_marginal = new Bernoulli[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    hprot_rep_F_marginal[_bounds_index0] = ReplicateOp_Divide.MarginalInit<Bernoulli>(hprot_F[_bounds_index0]);
                }
            }
            // Every hprot_rep_B row starts uniform and only entry 0 is updated later, so entry 1
            // of the first gene with Missing false serves all genes as the use-1 backward message.
            // When no gene has Missing false it stays default(Bernoulli).
            Bernoulli hprot_rep_B_1 = default(Bernoulli);
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    hprot_rep_B_1 = ArrayHelper.CopyStorage<Bernoulli>(hprot_rep_B[_bounds_index0][1]);
                    break;
                }
            }
            // Forward messages from each gene's hprot replicate to its three uses; only uses 1 and
            // 2 are recomputed, for the two gates.
            Bernoulli[][] hprot_rep_F = new Bernoulli[this.NGenes][];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    hprot_rep_F[_bounds_index0] = new Bernoulli[3];
                    for (int _bounds_index1 = 0; (_bounds_index1 < 3); _bounds_index1++) {
                        hprot_rep_F[_bounds_index0][_bounds_index1] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                    }
                }
            }
            // Backward message to alphaFirst implied by the observed omrna of each gene with
            // Missing false. It depends only on Omrna, so it is computed once here and the loop
            // does not change it.
            Beta[] alphaFirst_cond_use_B = new Beta[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    alphaFirst_cond_use_B[_bounds_index0] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
                    alphaFirst_cond_use_B[_bounds_index0] = BernoulliFromBetaOp.ProbTrueAverageConditional(this.Omrna[_bounds_index0]);
                }
            }
            // Wraps that message as the single entry of the partial array that GateEnterPartialOp
            // reads for the gene.
            DistributionStructArray<Beta,double>[] alphaFirst_cond_partial_B = new DistributionStructArray<Beta,double>[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    alphaFirst_cond_partial_B[_bounds_index0] = new DistributionStructArray<Beta,double>(1);
                    for (int _bounds_index1 = 0; (_bounds_index1 < 1); _bounds_index1++) {
                        alphaFirst_cond_partial_B[_bounds_index0][_bounds_index1] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
                    }
                    alphaFirst_cond_partial_B[_bounds_index0][0] = ArrayHelper.SetTo<Beta>(alphaFirst_cond_partial_B[_bounds_index0][0], alphaFirst_cond_use_B[_bounds_index0]);
                }
            }
            // Gate output for alphaFirst per gene; each sweep copies it into alphaFirst_rep_B[i].
            Beta[] alphaFirst_cond_B = new Beta[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    alphaFirst_cond_B[_bounds_index0] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
                }
            }
            // Backward messages on alphaFirst's two uses, one per replicate group. Each loop
            // iteration sets them from the groups' toDef messages.
            Beta[] alphaFirst_use_uses_B = null;
            alphaFirst_use_uses_B = new Beta[2];
            for (int _bounds_index0 = 0; (_bounds_index0 < 2); _bounds_index0++) {
                alphaFirst_use_uses_B[_bounds_index0] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
            }
            // The missing* buffers mirror the non-missing ones for genes with Missing true; rows
            // for every other gene stay null.
            Bernoulli[][] missingHprot_rep_B = new Bernoulli[this.NGenes][];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    missingHprot_rep_B[_bounds_index0] = new Bernoulli[3];
                    for (int _bounds_index1 = 0; (_bounds_index1 < 3); _bounds_index1++) {
                        missingHprot_rep_B[_bounds_index0][_bounds_index1] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                    }
                }
            }
            Bernoulli[][] missingCase1_rep_B = new Bernoulli[this.NGenes][];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    missingCase1_rep_B[_bounds_index0] = new Bernoulli[3];
                    for (int _bounds_index1 = 0; (_bounds_index1 < 3); _bounds_index1++) {
                        missingCase1_rep_B[_bounds_index0][_bounds_index1] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                    }
                }
            }
            // Forward messages from the rep2 replicate of alphaFirst to each gene. They are seeded
            // from the initialiser for every gene and overwritten gene by gene in each sweep.
            DistributionStructArray<Beta,double> alphaFirst_rep2_F = new DistributionStructArray<Beta,double>(this.NGenes, (int index1) => ArrayHelper.MakeCopy<Beta>(((Beta)(this.AlphaInitialiser))));
            alphaFirst_rep2_F = new DistributionStructArray<Beta,double>(this.NGenes, (int index1) => ArrayHelper.MakeCopy<Beta>(((Beta)(this.AlphaInitialiser))));
            // Current alphaFirst value inside the gate for each gene with Missing true, copied
            // from the gene's rep2 forward message in each sweep.
            Beta[] alphaFirst_cond2_F = new Beta[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    alphaFirst_cond2_F[_bounds_index0] = ArrayHelper.MakeCopy<Beta>(((Beta)(this.AlphaInitialiser)));
                }
            }
            Beta[] alphaFirst_cond2_use_F = new Beta[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    alphaFirst_cond2_use_F[_bounds_index0] = ArrayHelper.MakeCopy<Beta>(((Beta)(this.AlphaInitialiser)));
                }
            }
            // Message to the case-1 condition for genes with Missing true, recomputed from the
            // evidence every sweep.
            Bernoulli[] missingCase1_B = new Bernoulli[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    missingCase1_B[_bounds_index0] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                }
            }
            // Two case messages per gene with Missing true: index 0 from the betaFirst branch and
            // index 1 from the alphaFirst branch, combined by CasesOp.
            DistributionStructArray<Bernoulli,bool>[] missingCases_B = new DistributionStructArray<Bernoulli,bool>[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    missingCases_B[_bounds_index0] = new DistributionStructArray<Bernoulli,bool>(2);
                    for (int _bounds_index1 = 0; (_bounds_index1 < 2); _bounds_index1++) {
                        missingCases_B[_bounds_index0][_bounds_index1] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                    }
                }
            }
            Bernoulli[][] missingCase0_rep_B = new Bernoulli[this.NGenes][];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    missingCase0_rep_B[_bounds_index0] = new Bernoulli[3];
                    for (int _bounds_index1 = 0; (_bounds_index1 < 3); _bounds_index1++) {
                        missingCase0_rep_B[_bounds_index0][_bounds_index1] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                    }
                }
            }
            // Prior for betaFirst, Beta(Beta11, Beta12), used the same way as alphaFirst_F.
            Beta betaFirst_F = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
            betaFirst_F = BetaFromTrueAndFalseCountsOp.SampleAverageConditional(this.Beta11, this.Beta12);
            Beta betaFirst_use_F = ArrayHelper.MakeCopy<Beta>(((Beta)(this.BetaInitialiser)));
            betaFirst_use_F = ArrayHelper.SetTo<Beta>(betaFirst_use_F, betaFirst_F);
            // Same shortcut as for use 1: entry 2 of every hprot_rep_B row stays uniform, so one
            // copy serves all genes for the betaFirst gate.
            Bernoulli hprot_rep_B_2 = default(Bernoulli);
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    hprot_rep_B_2 = ArrayHelper.CopyStorage<Bernoulli>(hprot_rep_B[_bounds_index0][2]);
                    break;
                }
            }
            DistributionStructArray<Beta,double> betaFirst_rep_F = new DistributionStructArray<Beta,double>(this.NGenes, (int index1) => ArrayHelper.MakeCopy<Beta>(((Beta)(this.BetaInitialiser))));
            betaFirst_rep_F = new DistributionStructArray<Beta,double>(this.NGenes, (int index1) => ArrayHelper.MakeCopy<Beta>(((Beta)(this.BetaInitialiser))));
            Beta[] betaFirst_cond_F = new Beta[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    betaFirst_cond_F[_bounds_index0] = ArrayHelper.MakeCopy<Beta>(((Beta)(this.BetaInitialiser)));
                }
            }
            // Omrna-implied backward message to betaFirst for each gene with Missing false; like
            // the alphaFirst version it is fixed for the whole call.
            Beta[] betaFirst_cond_use_B = new Beta[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    betaFirst_cond_use_B[_bounds_index0] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
                    betaFirst_cond_use_B[_bounds_index0] = BernoulliFromBetaOp.ProbTrueAverageConditional(this.Omrna[_bounds_index0]);
                }
            }
            DistributionStructArray<Beta,double>[] betaFirst_cond_partial_B = new DistributionStructArray<Beta,double>[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    betaFirst_cond_partial_B[_bounds_index0] = new DistributionStructArray<Beta,double>(1);
                    for (int _bounds_index1 = 0; (_bounds_index1 < 1); _bounds_index1++) {
                        betaFirst_cond_partial_B[_bounds_index0][_bounds_index1] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
                    }
                    betaFirst_cond_partial_B[_bounds_index0][0] = ArrayHelper.SetTo<Beta>(betaFirst_cond_partial_B[_bounds_index0][0], betaFirst_cond_use_B[_bounds_index0]);
                }
            }
            Beta[] betaFirst_cond_B = new Beta[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    betaFirst_cond_B[_bounds_index0] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
                }
            }
            Beta[] betaFirst_use_uses_B = null;
            betaFirst_use_uses_B = new Beta[2];
            for (int _bounds_index0 = 0; (_bounds_index0 < 2); _bounds_index0++) {
                betaFirst_use_uses_B[_bounds_index0] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
            }
            Bernoulli[][] missingHprot_rep_F = new Bernoulli[this.NGenes][];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    missingHprot_rep_F[_bounds_index0] = new Bernoulli[3];
                    for (int _bounds_index1 = 0; (_bounds_index1 < 3); _bounds_index1++) {
                        missingHprot_rep_F[_bounds_index0][_bounds_index1] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                    }
                }
            }
            // Shared use-2 backward message for genes with Missing true, relying on the fact that
            // only entry 0 of each missingHprot_rep_B row is ever updated.
            Bernoulli missingHprot_rep_B_2 = default(Bernoulli);
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    missingHprot_rep_B_2 = ArrayHelper.CopyStorage<Bernoulli>(missingHprot_rep_B[_bounds_index0][2]);
                    break;
                }
            }
            Beta[] betaFirst_cond2_use_B = new Beta[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    betaFirst_cond2_use_B[_bounds_index0] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
                    betaFirst_cond2_use_B[_bounds_index0] = BernoulliFromBetaOp.ProbTrueAverageConditional(this.Omrna[_bounds_index0]);
                }
            }
            DistributionStructArray<Beta,double>[] betaFirst_cond2_partial_B = new DistributionStructArray<Beta,double>[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    betaFirst_cond2_partial_B[_bounds_index0] = new DistributionStructArray<Beta,double>(1);
                    for (int _bounds_index1 = 0; (_bounds_index1 < 1); _bounds_index1++) {
                        betaFirst_cond2_partial_B[_bounds_index0][_bounds_index1] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
                    }
                    betaFirst_cond2_partial_B[_bounds_index0][0] = ArrayHelper.SetTo<Beta>(betaFirst_cond2_partial_B[_bounds_index0][0], betaFirst_cond2_use_B[_bounds_index0]);
                }
            }
            Beta[] betaFirst_cond2_B = new Beta[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    betaFirst_cond2_B[_bounds_index0] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
                }
            }
            // Use-level messages for betaFirst: toDef is the product of the two groups' backward
            // messages, and the marginal is that product times betaFirst_use_F.
            Beta betaFirst_use_uses_B_toDef = default(Beta);
            betaFirst_use_uses_B_toDef = ReplicateOp_Divide.ToDefInit<Beta>(betaFirst_use_F);
            Beta betaFirst_use_uses_F_marginal = default(Beta);
            betaFirst_use_uses_F_marginal = ReplicateOp_Divide.MarginalInit<Beta>(betaFirst_use_F);
            DistributionStructArray<Beta,double> betaFirst_rep2_F = new DistributionStructArray<Beta,double>(this.NGenes, (int index1) => ArrayHelper.MakeCopy<Beta>(((Beta)(this.BetaInitialiser))));
            betaFirst_rep2_F = new DistributionStructArray<Beta,double>(this.NGenes, (int index1) => ArrayHelper.MakeCopy<Beta>(((Beta)(this.BetaInitialiser))));
            Beta[] betaFirst_cond2_F = new Beta[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    betaFirst_cond2_F[_bounds_index0] = ArrayHelper.MakeCopy<Beta>(((Beta)(this.BetaInitialiser)));
                }
            }
            Beta[] betaFirst_cond2_use_F = new Beta[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    betaFirst_cond2_use_F[_bounds_index0] = ArrayHelper.MakeCopy<Beta>(((Beta)(this.BetaInitialiser)));
                }
            }
            Bernoulli[] missingCase0_B = new Bernoulli[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    missingCase0_B[_bounds_index0] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                }
            }
            // toDef and marginal of each missing gene's hprot replicate, both started from
            // hprot_F, which is still uniform at this point.
            Bernoulli[] missingHprot_rep_B_toDef = new Bernoulli[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    missingHprot_rep_B_toDef[_bounds_index0] = ReplicateOp_Divide.ToDefInit<Bernoulli>(hprot_F[_bounds_index0]);
                }
            }
            Bernoulli[] missingHprot_rep_F_marginal = new Bernoulli[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    missingHprot_rep_F_marginal[_bounds_index0] = ReplicateOp_Divide.MarginalInit<Bernoulli>(hprot_F[_bounds_index0]);
                }
            }
            Bernoulli missingHprot_rep_B_1 = default(Bernoulli);
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    missingHprot_rep_B_1 = ArrayHelper.CopyStorage<Bernoulli>(missingHprot_rep_B[_bounds_index0][1]);
                    break;
                }
            }
            Beta[] alphaFirst_cond2_use_B = new Beta[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    alphaFirst_cond2_use_B[_bounds_index0] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
                    alphaFirst_cond2_use_B[_bounds_index0] = BernoulliFromBetaOp.ProbTrueAverageConditional(this.Omrna[_bounds_index0]);
                }
            }
            DistributionStructArray<Beta,double>[] alphaFirst_cond2_partial_B = new DistributionStructArray<Beta,double>[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    alphaFirst_cond2_partial_B[_bounds_index0] = new DistributionStructArray<Beta,double>(1);
                    for (int _bounds_index1 = 0; (_bounds_index1 < 1); _bounds_index1++) {
                        alphaFirst_cond2_partial_B[_bounds_index0][_bounds_index1] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
                    }
                    alphaFirst_cond2_partial_B[_bounds_index0][0] = ArrayHelper.SetTo<Beta>(alphaFirst_cond2_partial_B[_bounds_index0][0], alphaFirst_cond2_use_B[_bounds_index0]);
                }
            }
            Beta[] alphaFirst_cond2_B = new Beta[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == true)) {
                    alphaFirst_cond2_B[_bounds_index0] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
                }
            }
            Beta alphaFirst_use_uses_B_toDef = default(Beta);
            alphaFirst_use_uses_B_toDef = ReplicateOp_Divide.ToDefInit<Beta>(alphaFirst_use_F);
            Beta alphaFirst_use_uses_F_marginal = default(Beta);
            alphaFirst_use_uses_F_marginal = ReplicateOp_Divide.MarginalInit<Beta>(alphaFirst_use_F);
            DistributionStructArray<Beta,double> alphaFirst_rep_F = new DistributionStructArray<Beta,double>(this.NGenes, (int index1) => ArrayHelper.MakeCopy<Beta>(((Beta)(this.AlphaInitialiser))));
            alphaFirst_rep_F = new DistributionStructArray<Beta,double>(this.NGenes, (int index1) => ArrayHelper.MakeCopy<Beta>(((Beta)(this.AlphaInitialiser))));
            Beta[] alphaFirst_cond_F = new Beta[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    alphaFirst_cond_F[_bounds_index0] = ArrayHelper.MakeCopy<Beta>(((Beta)(this.AlphaInitialiser)));
                }
            }
            Beta[] alphaFirst_cond_use_F = new Beta[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    alphaFirst_cond_use_F[_bounds_index0] = ArrayHelper.MakeCopy<Beta>(((Beta)(this.AlphaInitialiser)));
                }
            }
            Bernoulli[] case1_B = new Bernoulli[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    case1_B[_bounds_index0] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                }
            }
            DistributionStructArray<Bernoulli,bool>[] cases_B = new DistributionStructArray<Bernoulli,bool>[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    cases_B[_bounds_index0] = new DistributionStructArray<Bernoulli,bool>(2);
                    for (int _bounds_index1 = 0; (_bounds_index1 < 2); _bounds_index1++) {
                        cases_B[_bounds_index0][_bounds_index1] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                    }
                }
            }
            Bernoulli[][] case0_rep_B = new Bernoulli[this.NGenes][];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    case0_rep_B[_bounds_index0] = new Bernoulli[3];
                    for (int _bounds_index1 = 0; (_bounds_index1 < 3); _bounds_index1++) {
                        case0_rep_B[_bounds_index0][_bounds_index1] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                    }
                }
            }
            Beta[] betaFirst_cond_use_F = new Beta[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    betaFirst_cond_use_F[_bounds_index0] = ArrayHelper.MakeCopy<Beta>(((Beta)(this.BetaInitialiser)));
                }
            }
            Bernoulli[] case0_B = new Bernoulli[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    case0_B[_bounds_index0] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                }
            }
            Bernoulli[] hprot_rep_B_toDef = new Bernoulli[this.NGenes];
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                if ((this.Missing[_bounds_index0] == false)) {
                    hprot_rep_B_toDef[_bounds_index0] = ReplicateOp_Divide.ToDefInit<Bernoulli>(hprot_F[_bounds_index0]);
                }
            }
            // Backward message from each gene's hprot replicate to the AllTrue factor. It is
            // filled from the toDef of whichever replicate the gene uses and read when messages
            // are sent back to the gene's terms.
            DistributionStructArray<Bernoulli,bool> hprot_use_B = null;
            hprot_use_B = new DistributionStructArray<Bernoulli,bool>(this.NGenes);
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NGenes); _bounds_index0++) {
                hprot_use_B[_bounds_index0] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
            }
            // Backward message to each term, gathered from every gene that picks it; at the end it
            // is combined with terms_F into the terms result.
            DistributionStructArray<Bernoulli,bool> terms_B = null;
            terms_B = new DistributionStructArray<Bernoulli,bool>(this.NTerms);
            for (int _bounds_index0 = 0; (_bounds_index0 < this.NTerms); _bounds_index0++) {
                terms_B[_bounds_index0] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
            }
            // Pre-loop sweep, first for the rep2 groups: the running marginals are refreshed from
            // the stored toDef and current use messages, then genes are visited in index order.
            this.betaFirst_rep2_F_marginal = ReplicateOp_Divide.Marginal<Beta>(this.betaFirst_rep2_B_toDef, this.betaFirst_use_uses_F[1], this.betaFirst_rep2_F_marginal);
            this.alphaFirst_rep2_F_marginal = ReplicateOp_Divide.Marginal<Beta>(this.alphaFirst_rep2_B_toDef, this.alphaFirst_use_uses_F[1], this.alphaFirst_rep2_F_marginal);
            for (int index0 = 0; (index0 < this.NGenes); index0++) {
                // hprot_F for every gene comes from AllTrueOp over the gene's picked terms, so
                // hprot is treated as the AND of those terms.
                hprot_F[index0] = AllTrueOp.AllTrueAverageConditional(this.terms_assJagged_F[index0]);
                // The message to gene i is the running marginal with that gene's own backward
                // message divided out. MarginalIncrement further down folds in the updated
                // backward message, so each later gene in the sweep already sees it.
                alphaFirst_rep2_F[index0] = ReplicateOp_Divide.UsesAverageConditional<Beta>(this.alphaFirst_rep2_B[index0], this.alphaFirst_rep2_F_marginal, index0, alphaFirst_rep2_F[index0]);
                if ((this.Missing[index0] == true)) {
                    alphaFirst_cond2_F[index0] = ArrayHelper.SetTo<Beta>(alphaFirst_cond2_F[index0], alphaFirst_rep2_F[index0]);
                    alphaFirst_cond2_use_F[index0] = ArrayHelper.SetTo<Beta>(alphaFirst_cond2_use_F[index0], alphaFirst_cond2_F[index0]);
                    // Evidence for the observed omrna under the current alphaFirst message, turned
                    // into a Bernoulli whose log odds equal the log evidence ratio: a ratio of 0
                    // gives probability 0.5, and a positive ratio favours case 1.
                    missingCase1_rep_B[index0][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(this.Omrna[index0], alphaFirst_cond2_use_F[index0]));
                    // Combines the three uses of the case replicate; only use 2 has evidence and
                    // the other two stay uniform.
                    missingCase1_B[index0] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(missingCase1_rep_B[index0], missingCase1_B[index0]);
                    missingCases_B[index0][1] = ArrayHelper.SetTo<Bernoulli>(missingCases_B[index0][1], missingCase1_B[index0]);
                }
                betaFirst_rep2_F[index0] = ReplicateOp_Divide.UsesAverageConditional<Beta>(this.betaFirst_rep2_B[index0], this.betaFirst_rep2_F_marginal, index0, betaFirst_rep2_F[index0]);
                if ((this.Missing[index0] == true)) {
                    betaFirst_cond2_F[index0] = ArrayHelper.SetTo<Beta>(betaFirst_cond2_F[index0], betaFirst_rep2_F[index0]);
                    betaFirst_cond2_use_F[index0] = ArrayHelper.SetTo<Beta>(betaFirst_cond2_use_F[index0], betaFirst_cond2_F[index0]);
                    missingCase0_rep_B[index0][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(this.Omrna[index0], betaFirst_cond2_use_F[index0]));
                    missingCase0_B[index0] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(missingCase0_rep_B[index0], missingCase0_B[index0]);
                    missingCases_B[index0][0] = ArrayHelper.SetTo<Bernoulli>(missingCases_B[index0][0], missingCase0_B[index0]);
                    // CasesOp merges case 0 (betaFirst branch) and case 1 (alphaFirst branch) into
                    // the message on hprot's use 0.
                    missingHprot_rep_B[index0][0] = CasesOp.BAverageConditional(missingCases_B[index0]);
                    // toDef multiplies the gene's three hprot use messages; the replicate marginal
                    // is that product times hprot_F, and use 1's forward message is taken from it.
                    missingHprot_rep_B_toDef[index0] = ReplicateOp_Divide.ToDef<Bernoulli>(missingHprot_rep_B[index0], missingHprot_rep_B_toDef[index0]);
                    missingHprot_rep_F_marginal[index0] = ReplicateOp_Divide.Marginal<Bernoulli>(missingHprot_rep_B_toDef[index0], hprot_F[index0], missingHprot_rep_F_marginal[index0]);
                    missingHprot_rep_F[index0][1] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(missingHprot_rep_B_1, missingHprot_rep_F_marginal[index0], 1, missingHprot_rep_F[index0][1]);
                    // Sends the omrna-derived partial message back to alphaFirst through the gate
                    // for case index 1, with use 1 of hprot as the selector and alphaFirst_cond2_F
                    // as the current value.
                    alphaFirst_cond2_B[index0] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(alphaFirst_cond2_partial_B[index0], missingHprot_rep_F[index0][1], alphaFirst_cond2_F[index0], new int[] {
                                1}, alphaFirst_cond2_B[index0]);
                    this.alphaFirst_rep2_B[index0] = ArrayHelper.SetTo<Beta>(this.alphaFirst_rep2_B[index0], alphaFirst_cond2_B[index0]);
                }
                // Folds gene i's new backward message into the running marginal before the next
                // gene is visited.
                this.alphaFirst_rep2_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(this.alphaFirst_rep2_F_marginal, alphaFirst_rep2_F[index0], this.alphaFirst_rep2_B[index0]);
                if ((this.Missing[index0] == true)) {
                    // Use 2 of hprot selects case index 0 for the betaFirst gate, mirroring the
                    // alphaFirst step above.
                    missingHprot_rep_F[index0][2] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(missingHprot_rep_B_2, missingHprot_rep_F_marginal[index0], 2, missingHprot_rep_F[index0][2]);
                    betaFirst_cond2_B[index0] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(betaFirst_cond2_partial_B[index0], missingHprot_rep_F[index0][2], betaFirst_cond2_F[index0], new int[] {
                                0}, betaFirst_cond2_B[index0]);
                    this.betaFirst_rep2_B[index0] = ArrayHelper.SetTo<Beta>(this.betaFirst_rep2_B[index0], betaFirst_cond2_B[index0]);
                }
                this.betaFirst_rep2_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(this.betaFirst_rep2_F_marginal, betaFirst_rep2_F[index0], this.betaFirst_rep2_B[index0]);
                if ((this.Missing[index0] == true)) {
                    // In the pre-loop sweep hprot_use_B is filled gene by gene here; inside the
                    // loop it is gathered after the pInit sweep instead.
                    hprot_use_B[index0] = ArrayHelper.SetTo<Bernoulli>(hprot_use_B[index0], missingHprot_rep_B_toDef[index0]);
                }
            }
            // Same sweep for genes with Missing false using the rep groups. It runs after the rep2
            // sweep, by which point hprot_F has been set for every gene.
            this.alphaFirst_rep_F_marginal = ReplicateOp_Divide.Marginal<Beta>(this.alphaFirst_rep_B_toDef, this.alphaFirst_use_uses_F[0], this.alphaFirst_rep_F_marginal);
            this.betaFirst_rep_F_marginal = ReplicateOp_Divide.Marginal<Beta>(this.betaFirst_rep_B_toDef, this.betaFirst_use_uses_F[0], this.betaFirst_rep_F_marginal);
            for (int index0 = 0; (index0 < this.NGenes); index0++) {
                alphaFirst_rep_F[index0] = ReplicateOp_Divide.UsesAverageConditional<Beta>(this.alphaFirst_rep_B[index0], this.alphaFirst_rep_F_marginal, index0, alphaFirst_rep_F[index0]);
                if ((this.Missing[index0] == false)) {
                    alphaFirst_cond_F[index0] = ArrayHelper.SetTo<Beta>(alphaFirst_cond_F[index0], alphaFirst_rep_F[index0]);
                    alphaFirst_cond_use_F[index0] = ArrayHelper.SetTo<Beta>(alphaFirst_cond_use_F[index0], alphaFirst_cond_F[index0]);
                    case1_rep_B[index0][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(this.Omrna[index0], alphaFirst_cond_use_F[index0]));
                    case1_B[index0] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(case1_rep_B[index0], case1_B[index0]);
                    cases_B[index0][1] = ArrayHelper.SetTo<Bernoulli>(cases_B[index0][1], case1_B[index0]);
                }
                betaFirst_rep_F[index0] = ReplicateOp_Divide.UsesAverageConditional<Beta>(this.betaFirst_rep_B[index0], this.betaFirst_rep_F_marginal, index0, betaFirst_rep_F[index0]);
                if ((this.Missing[index0] == false)) {
                    betaFirst_cond_F[index0] = ArrayHelper.SetTo<Beta>(betaFirst_cond_F[index0], betaFirst_rep_F[index0]);
                    betaFirst_cond_use_F[index0] = ArrayHelper.SetTo<Beta>(betaFirst_cond_use_F[index0], betaFirst_cond_F[index0]);
                    case0_rep_B[index0][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(this.Omrna[index0], betaFirst_cond_use_F[index0]));
                    case0_B[index0] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(case0_rep_B[index0], case0_B[index0]);
                    cases_B[index0][0] = ArrayHelper.SetTo<Bernoulli>(cases_B[index0][0], case0_B[index0]);
                    // Same case merge for genes with Missing false, feeding hprot_rep_B[i][0], the
                    // only entry of the row that changes.
                    hprot_rep_B[index0][0] = CasesOp.BAverageConditional(cases_B[index0]);
                    hprot_rep_B_toDef[index0] = ReplicateOp_Divide.ToDef<Bernoulli>(hprot_rep_B[index0], hprot_rep_B_toDef[index0]);
                    hprot_rep_F_marginal[index0] = ReplicateOp_Divide.Marginal<Bernoulli>(hprot_rep_B_toDef[index0], hprot_F[index0], hprot_rep_F_marginal[index0]);
                    hprot_rep_F[index0][1] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hprot_rep_B_1, hprot_rep_F_marginal[index0], 1, hprot_rep_F[index0][1]);
                    alphaFirst_cond_B[index0] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(alphaFirst_cond_partial_B[index0], hprot_rep_F[index0][1], alphaFirst_cond_F[index0], new int[] {
                                1}, alphaFirst_cond_B[index0]);
                    this.alphaFirst_rep_B[index0] = ArrayHelper.SetTo<Beta>(this.alphaFirst_rep_B[index0], alphaFirst_cond_B[index0]);
                }
                this.alphaFirst_rep_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(this.alphaFirst_rep_F_marginal, alphaFirst_rep_F[index0], this.alphaFirst_rep_B[index0]);
                if ((this.Missing[index0] == false)) {
                    hprot_rep_F[index0][2] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hprot_rep_B_2, hprot_rep_F_marginal[index0], 2, hprot_rep_F[index0][2]);
                    betaFirst_cond_B[index0] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(betaFirst_cond_partial_B[index0], hprot_rep_F[index0][2], betaFirst_cond_F[index0], new int[] {
                                0}, betaFirst_cond_B[index0]);
                    this.betaFirst_rep_B[index0] = ArrayHelper.SetTo<Beta>(this.betaFirst_rep_B[index0], betaFirst_cond_B[index0]);
                }
                this.betaFirst_rep_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(this.betaFirst_rep_F_marginal, betaFirst_rep_F[index0], this.betaFirst_rep_B[index0]);
                if ((this.Missing[index0] == false)) {
                    hprot_use_B[index0] = ArrayHelper.SetTo<Bernoulli>(hprot_use_B[index0], hprot_rep_B_toDef[index0]);
                }
            }
            // Terms sweep: the running marginal over terms is refreshed, then for each gene the
            // forward messages of its picked terms are taken, AllTrue's backward message to them
            // is computed from hprot_use_B[i], and that message is folded back in so later genes
            // see it.
            this.terms_use_F_marginal = JaggedSubarrayOp<bool>.Marginal<DistributionStructArray<Bernoulli,bool>,Bernoulli,object,DistributionStructArray<Bernoulli,bool>>(this.terms_F, this.vbool____0_use_B, this.AssJagged, this.terms_use_F_marginal);
            for (int index0 = 0; (index0 < this.NGenes); index0++) {
                this.terms_assJagged_F[index0] = JaggedSubarrayOp<bool>.ItemsAverageConditional<DistributionStructArray<Bernoulli,bool>,Bernoulli,DistributionStructArray<Bernoulli,bool>>(this.vbool____0_use_B[index0], this.terms_F, this.terms_use_F_marginal, this.AssJagged, index0, this.terms_assJagged_F[index0]);
                this.vbool____0_use_B[index0] = AllTrueOp.ArrayAverageConditional<DistributionStructArray<Bernoulli,bool>>(hprot_use_B[index0], this.terms_assJagged_F[index0], this.vbool____0_use_B[index0]);
                this.terms_use_F_marginal = JaggedSubarrayOp<bool>.MarginalIncrement<DistributionStructArray<Bernoulli,bool>,Bernoulli,DistributionStructArray<Bernoulli,bool>>(this.terms_use_F_marginal, this.terms_assJagged_F[index0], this.vbool____0_use_B[index0], this.AssJagged, index0);
            }
            // Collects every gene's backward messages on picked terms into one backward message
            // per term.
            terms_B = JaggedSubarrayOp<bool>.ArrayAverageConditional<Bernoulli,DistributionStructArray<Bernoulli,bool>,DistributionStructArray<Bernoulli,bool>>(this.vbool____0_use_B, this.AssJagged, terms_B);
            // pInit sweep: each term's forward message excludes its own contribution to the
            // marginal, and BernoulliFromBetaOp turns the term's backward message into a new
            // backward message on pInit.
            this.pInit_rep_F_marginal = ReplicateOp_Divide.Marginal<Beta>(this.pInit_rep_B_toDef, this.pInit_F, this.pInit_rep_F_marginal);
            for (int index0 = 0; (index0 < this.NTerms); index0++) {
                pInit_rep_F[index0] = ReplicateOp_Divide.UsesAverageConditional<Beta>(this.pInit_rep_B[index0], this.pInit_rep_F_marginal, index0, pInit_rep_F[index0]);
                this.pInit_rep_B[index0] = BernoulliFromBetaOp.ProbTrueAverageConditional(terms_B[index0], pInit_rep_F[index0]);
                this.pInit_rep_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(this.pInit_rep_F_marginal, pInit_rep_F[index0], this.pInit_rep_B[index0]);
            }
            // toDef messages are products of all backward messages in each replicate. They refresh
            // the marginals at the next sweep and, for pInit, give the final result.
            this.pInit_rep_B_toDef = ReplicateOp_Divide.ToDef<Beta>(this.pInit_rep_B, this.pInit_rep_B_toDef);
            this.alphaFirst_rep2_B_toDef = ReplicateOp_Divide.ToDef<Beta>(this.alphaFirst_rep2_B, this.alphaFirst_rep2_B_toDef);
            this.alphaFirst_rep_B_toDef = ReplicateOp_Divide.ToDef<Beta>(this.alphaFirst_rep_B, this.alphaFirst_rep_B_toDef);
            this.betaFirst_rep2_B_toDef = ReplicateOp_Divide.ToDef<Beta>(this.betaFirst_rep2_B, this.betaFirst_rep2_B_toDef);
            this.betaFirst_rep_B_toDef = ReplicateOp_Divide.ToDef<Beta>(this.betaFirst_rep_B, this.betaFirst_rep_B_toDef);
            // Main loop, resuming at the stored counter. One iteration runs terms forward from
            // pInit, the terms and genes sweep, the rep2 and rep sweeps, terms backward and the
            // pInit sweep, gathers hprot_use_B, then updates the use-level messages of alphaFirst
            // and betaFirst. For a non-negative count the counter is below it whenever this line
            // is reached, so at least one iteration runs.
            for (int iteration = this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone; (iteration < numberOfIterations); iteration++) {
                for (int index0 = 0; (index0 < this.NTerms); index0++) {
                    // Each term's forward message is derived from its current pInit replicate
                    // message.
                    this.terms_F[index0] = BernoulliFromBetaOp.SampleAverageConditional(pInit_rep_F[index0]);
                }
                this.terms_use_F_marginal = JaggedSubarrayOp<bool>.Marginal<DistributionStructArray<Bernoulli,bool>,Bernoulli,object,DistributionStructArray<Bernoulli,bool>>(this.terms_F, this.vbool____0_use_B, this.AssJagged, this.terms_use_F_marginal);
                for (int index0 = 0; (index0 < this.NGenes); index0++) {
                    this.terms_assJagged_F[index0] = JaggedSubarrayOp<bool>.ItemsAverageConditional<DistributionStructArray<Bernoulli,bool>,Bernoulli,DistributionStructArray<Bernoulli,bool>>(this.vbool____0_use_B[index0], this.terms_F, this.terms_use_F_marginal, this.AssJagged, index0, this.terms_assJagged_F[index0]);
                    this.vbool____0_use_B[index0] = AllTrueOp.ArrayAverageConditional<DistributionStructArray<Bernoulli,bool>>(hprot_use_B[index0], this.terms_assJagged_F[index0], this.vbool____0_use_B[index0]);
                    this.terms_use_F_marginal = JaggedSubarrayOp<bool>.MarginalIncrement<DistributionStructArray<Bernoulli,bool>,Bernoulli,DistributionStructArray<Bernoulli,bool>>(this.terms_use_F_marginal, this.terms_assJagged_F[index0], this.vbool____0_use_B[index0], this.AssJagged, index0);
                }
                this.betaFirst_rep2_F_marginal = ReplicateOp_Divide.Marginal<Beta>(this.betaFirst_rep2_B_toDef, this.betaFirst_use_uses_F[1], this.betaFirst_rep2_F_marginal);
                this.alphaFirst_rep2_F_marginal = ReplicateOp_Divide.Marginal<Beta>(this.alphaFirst_rep2_B_toDef, this.alphaFirst_use_uses_F[1], this.alphaFirst_rep2_F_marginal);
                for (int index0 = 0; (index0 < this.NGenes); index0++) {
                    // hprot_F is recomputed from the term messages of the sweep just done, so the
                    // gene sweeps below use this iteration's terms.
                    hprot_F[index0] = AllTrueOp.AllTrueAverageConditional(this.terms_assJagged_F[index0]);
                    alphaFirst_rep2_F[index0] = ReplicateOp_Divide.UsesAverageConditional<Beta>(this.alphaFirst_rep2_B[index0], this.alphaFirst_rep2_F_marginal, index0, alphaFirst_rep2_F[index0]);
                    if ((this.Missing[index0] == true)) {
                        alphaFirst_cond2_F[index0] = ArrayHelper.SetTo<Beta>(alphaFirst_cond2_F[index0], alphaFirst_rep2_F[index0]);
                        alphaFirst_cond2_use_F[index0] = ArrayHelper.SetTo<Beta>(alphaFirst_cond2_use_F[index0], alphaFirst_cond2_F[index0]);
                        missingCase1_rep_B[index0][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(this.Omrna[index0], alphaFirst_cond2_use_F[index0]));
                        missingCase1_B[index0] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(missingCase1_rep_B[index0], missingCase1_B[index0]);
                        missingCases_B[index0][1] = ArrayHelper.SetTo<Bernoulli>(missingCases_B[index0][1], missingCase1_B[index0]);
                    }
                    betaFirst_rep2_F[index0] = ReplicateOp_Divide.UsesAverageConditional<Beta>(this.betaFirst_rep2_B[index0], this.betaFirst_rep2_F_marginal, index0, betaFirst_rep2_F[index0]);
                    if ((this.Missing[index0] == true)) {
                        betaFirst_cond2_F[index0] = ArrayHelper.SetTo<Beta>(betaFirst_cond2_F[index0], betaFirst_rep2_F[index0]);
                        betaFirst_cond2_use_F[index0] = ArrayHelper.SetTo<Beta>(betaFirst_cond2_use_F[index0], betaFirst_cond2_F[index0]);
                        missingCase0_rep_B[index0][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(this.Omrna[index0], betaFirst_cond2_use_F[index0]));
                        missingCase0_B[index0] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(missingCase0_rep_B[index0], missingCase0_B[index0]);
                        missingCases_B[index0][0] = ArrayHelper.SetTo<Bernoulli>(missingCases_B[index0][0], missingCase0_B[index0]);
                        missingHprot_rep_B[index0][0] = CasesOp.BAverageConditional(missingCases_B[index0]);
                        missingHprot_rep_B_toDef[index0] = ReplicateOp_Divide.ToDef<Bernoulli>(missingHprot_rep_B[index0], missingHprot_rep_B_toDef[index0]);
                        missingHprot_rep_F_marginal[index0] = ReplicateOp_Divide.Marginal<Bernoulli>(missingHprot_rep_B_toDef[index0], hprot_F[index0], missingHprot_rep_F_marginal[index0]);
                        missingHprot_rep_F[index0][1] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(missingHprot_rep_B_1, missingHprot_rep_F_marginal[index0], 1, missingHprot_rep_F[index0][1]);
                        alphaFirst_cond2_B[index0] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(alphaFirst_cond2_partial_B[index0], missingHprot_rep_F[index0][1], alphaFirst_cond2_F[index0], new int[] {
                                    1}, alphaFirst_cond2_B[index0]);
                        this.alphaFirst_rep2_B[index0] = ArrayHelper.SetTo<Beta>(this.alphaFirst_rep2_B[index0], alphaFirst_cond2_B[index0]);
                    }
                    this.alphaFirst_rep2_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(this.alphaFirst_rep2_F_marginal, alphaFirst_rep2_F[index0], this.alphaFirst_rep2_B[index0]);
                    if ((this.Missing[index0] == true)) {
                        missingHprot_rep_F[index0][2] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(missingHprot_rep_B_2, missingHprot_rep_F_marginal[index0], 2, missingHprot_rep_F[index0][2]);
                        betaFirst_cond2_B[index0] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(betaFirst_cond2_partial_B[index0], missingHprot_rep_F[index0][2], betaFirst_cond2_F[index0], new int[] {
                                    0}, betaFirst_cond2_B[index0]);
                        this.betaFirst_rep2_B[index0] = ArrayHelper.SetTo<Beta>(this.betaFirst_rep2_B[index0], betaFirst_cond2_B[index0]);
                    }
                    this.betaFirst_rep2_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(this.betaFirst_rep2_F_marginal, betaFirst_rep2_F[index0], this.betaFirst_rep2_B[index0]);
                }
                this.alphaFirst_rep_F_marginal = ReplicateOp_Divide.Marginal<Beta>(this.alphaFirst_rep_B_toDef, this.alphaFirst_use_uses_F[0], this.alphaFirst_rep_F_marginal);
                this.betaFirst_rep_F_marginal = ReplicateOp_Divide.Marginal<Beta>(this.betaFirst_rep_B_toDef, this.betaFirst_use_uses_F[0], this.betaFirst_rep_F_marginal);
                for (int index0 = 0; (index0 < this.NGenes); index0++) {
                    alphaFirst_rep_F[index0] = ReplicateOp_Divide.UsesAverageConditional<Beta>(this.alphaFirst_rep_B[index0], this.alphaFirst_rep_F_marginal, index0, alphaFirst_rep_F[index0]);
                    if ((this.Missing[index0] == false)) {
                        alphaFirst_cond_F[index0] = ArrayHelper.SetTo<Beta>(alphaFirst_cond_F[index0], alphaFirst_rep_F[index0]);
                        alphaFirst_cond_use_F[index0] = ArrayHelper.SetTo<Beta>(alphaFirst_cond_use_F[index0], alphaFirst_cond_F[index0]);
                        case1_rep_B[index0][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(this.Omrna[index0], alphaFirst_cond_use_F[index0]));
                        case1_B[index0] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(case1_rep_B[index0], case1_B[index0]);
                        cases_B[index0][1] = ArrayHelper.SetTo<Bernoulli>(cases_B[index0][1], case1_B[index0]);
                    }
                    betaFirst_rep_F[index0] = ReplicateOp_Divide.UsesAverageConditional<Beta>(this.betaFirst_rep_B[index0], this.betaFirst_rep_F_marginal, index0, betaFirst_rep_F[index0]);
                    if ((this.Missing[index0] == false)) {
                        betaFirst_cond_F[index0] = ArrayHelper.SetTo<Beta>(betaFirst_cond_F[index0], betaFirst_rep_F[index0]);
                        betaFirst_cond_use_F[index0] = ArrayHelper.SetTo<Beta>(betaFirst_cond_use_F[index0], betaFirst_cond_F[index0]);
                        case0_rep_B[index0][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(this.Omrna[index0], betaFirst_cond_use_F[index0]));
                        case0_B[index0] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(case0_rep_B[index0], case0_B[index0]);
                        cases_B[index0][0] = ArrayHelper.SetTo<Bernoulli>(cases_B[index0][0], case0_B[index0]);
                        hprot_rep_B[index0][0] = CasesOp.BAverageConditional(cases_B[index0]);
                        hprot_rep_B_toDef[index0] = ReplicateOp_Divide.ToDef<Bernoulli>(hprot_rep_B[index0], hprot_rep_B_toDef[index0]);
                        hprot_rep_F_marginal[index0] = ReplicateOp_Divide.Marginal<Bernoulli>(hprot_rep_B_toDef[index0], hprot_F[index0], hprot_rep_F_marginal[index0]);
                        hprot_rep_F[index0][1] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hprot_rep_B_1, hprot_rep_F_marginal[index0], 1, hprot_rep_F[index0][1]);
                        alphaFirst_cond_B[index0] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(alphaFirst_cond_partial_B[index0], hprot_rep_F[index0][1], alphaFirst_cond_F[index0], new int[] {
                                    1}, alphaFirst_cond_B[index0]);
                        this.alphaFirst_rep_B[index0] = ArrayHelper.SetTo<Beta>(this.alphaFirst_rep_B[index0], alphaFirst_cond_B[index0]);
                    }
                    this.alphaFirst_rep_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(this.alphaFirst_rep_F_marginal, alphaFirst_rep_F[index0], this.alphaFirst_rep_B[index0]);
                    if ((this.Missing[index0] == false)) {
                        hprot_rep_F[index0][2] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hprot_rep_B_2, hprot_rep_F_marginal[index0], 2, hprot_rep_F[index0][2]);
                        betaFirst_cond_B[index0] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(betaFirst_cond_partial_B[index0], hprot_rep_F[index0][2], betaFirst_cond_F[index0], new int[] {
                                    0}, betaFirst_cond_B[index0]);
                        this.betaFirst_rep_B[index0] = ArrayHelper.SetTo<Beta>(this.betaFirst_rep_B[index0], betaFirst_cond_B[index0]);
                    }
                    this.betaFirst_rep_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(this.betaFirst_rep_F_marginal, betaFirst_rep_F[index0], this.betaFirst_rep_B[index0]);
                }
                terms_B = JaggedSubarrayOp<bool>.ArrayAverageConditional<Bernoulli,DistributionStructArray<Bernoulli,bool>,DistributionStructArray<Bernoulli,bool>>(this.vbool____0_use_B, this.AssJagged, terms_B);
                this.pInit_rep_F_marginal = ReplicateOp_Divide.Marginal<Beta>(this.pInit_rep_B_toDef, this.pInit_F, this.pInit_rep_F_marginal);
                for (int index0 = 0; (index0 < this.NTerms); index0++) {
                    pInit_rep_F[index0] = ReplicateOp_Divide.UsesAverageConditional<Beta>(this.pInit_rep_B[index0], this.pInit_rep_F_marginal, index0, pInit_rep_F[index0]);
                    this.pInit_rep_B[index0] = BernoulliFromBetaOp.ProbTrueAverageConditional(terms_B[index0], pInit_rep_F[index0]);
                    this.pInit_rep_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(this.pInit_rep_F_marginal, pInit_rep_F[index0], this.pInit_rep_B[index0]);
                }
                this.pInit_rep_B_toDef = ReplicateOp_Divide.ToDef<Beta>(this.pInit_rep_B, this.pInit_rep_B_toDef);
                // Gathered after all gene sweeps, so the next iteration's terms sweep uses these
                // values; every gene takes exactly one of the two branches.
                for (int index0 = 0; (index0 < this.NGenes); index0++) {
                    if ((this.Missing[index0] == true)) {
                        hprot_use_B[index0] = ArrayHelper.SetTo<Bernoulli>(hprot_use_B[index0], missingHprot_rep_B_toDef[index0]);
                    }
                    if ((this.Missing[index0] == false)) {
                        hprot_use_B[index0] = ArrayHelper.SetTo<Bernoulli>(hprot_use_B[index0], hprot_rep_B_toDef[index0]);
                    }
                }
                // Use-level update for alphaFirst: each group's toDef becomes that group's
                // backward message on alphaFirst, the product of both with the prior gives the use
                // marginal, and each group's forward message excludes its own contribution.
                this.alphaFirst_rep2_B_toDef = ReplicateOp_Divide.ToDef<Beta>(this.alphaFirst_rep2_B, this.alphaFirst_rep2_B_toDef);
                alphaFirst_use_uses_B[1] = ArrayHelper.SetTo<Beta>(alphaFirst_use_uses_B[1], this.alphaFirst_rep2_B_toDef);
                this.alphaFirst_rep_B_toDef = ReplicateOp_Divide.ToDef<Beta>(this.alphaFirst_rep_B, this.alphaFirst_rep_B_toDef);
                alphaFirst_use_uses_B[0] = ArrayHelper.SetTo<Beta>(alphaFirst_use_uses_B[0], this.alphaFirst_rep_B_toDef);
                alphaFirst_use_uses_B_toDef = ReplicateOp_Divide.ToDef<Beta>(alphaFirst_use_uses_B, alphaFirst_use_uses_B_toDef);
                alphaFirst_use_uses_F_marginal = ReplicateOp_Divide.Marginal<Beta>(alphaFirst_use_uses_B_toDef, alphaFirst_use_F, alphaFirst_use_uses_F_marginal);
                // Use 0 is refreshed here and use 1 only after the betaFirst update, so both are
                // done before the next iteration's rep and rep2 sweeps read them.
                this.alphaFirst_use_uses_F[0] = ReplicateOp_Divide.UsesAverageConditional<Beta>(this.alphaFirst_rep_B_toDef, alphaFirst_use_uses_F_marginal, 0, this.alphaFirst_use_uses_F[0]);
                // Same use-level update for betaFirst, with use 1 for the rep2 group and use 0 for
                // the rep group.
                this.betaFirst_rep2_B_toDef = ReplicateOp_Divide.ToDef<Beta>(this.betaFirst_rep2_B, this.betaFirst_rep2_B_toDef);
                betaFirst_use_uses_B[1] = ArrayHelper.SetTo<Beta>(betaFirst_use_uses_B[1], this.betaFirst_rep2_B_toDef);
                this.betaFirst_rep_B_toDef = ReplicateOp_Divide.ToDef<Beta>(this.betaFirst_rep_B, this.betaFirst_rep_B_toDef);
                betaFirst_use_uses_B[0] = ArrayHelper.SetTo<Beta>(betaFirst_use_uses_B[0], this.betaFirst_rep_B_toDef);
                betaFirst_use_uses_B_toDef = ReplicateOp_Divide.ToDef<Beta>(betaFirst_use_uses_B, betaFirst_use_uses_B_toDef);
                betaFirst_use_uses_F_marginal = ReplicateOp_Divide.Marginal<Beta>(betaFirst_use_uses_B_toDef, betaFirst_use_F, betaFirst_use_uses_F_marginal);
                this.betaFirst_use_uses_F[1] = ReplicateOp_Divide.UsesAverageConditional<Beta>(this.betaFirst_rep2_B_toDef, betaFirst_use_uses_F_marginal, 1, this.betaFirst_use_uses_F[1]);
                this.betaFirst_use_uses_F[0] = ReplicateOp_Divide.UsesAverageConditional<Beta>(this.betaFirst_rep_B_toDef, betaFirst_use_uses_F_marginal, 0, this.betaFirst_use_uses_F[0]);
                this.alphaFirst_use_uses_F[1] = ReplicateOp_Divide.UsesAverageConditional<Beta>(this.alphaFirst_rep2_B_toDef, alphaFirst_use_uses_F_marginal, 1, this.alphaFirst_use_uses_F[1]);
                // Reports the iteration index just completed; it counts from the counter value at
                // entry, not from zero.
                this.OnProgressChanged(new ProgressChangedEventArgs(iteration));
            }
            // Results: each marginal combines the final backward toDef with the forward prior, so
            // the pInit, alphaFirst and betaFirst results are the prior times all replicated
            // evidence.
            this.pInit_marginal_F = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
            this.pInit_marginal_F = VariableOp.MarginalAverageConditional<Beta>(this.pInit_rep_B_toDef, this.pInit_F, this.pInit_marginal_F);
            this.alphaFirst_marginal_F = ArrayHelper.MakeCopy<Beta>(((Beta)(this.AlphaInitialiser)));
            // alphaFirst_use_uses_B_toDef is updated only inside the loop, so this result reflects
            // the last completed iteration.
            this.alphaFirst_marginal_F = VariableOp.MarginalAverageConditional<Beta>(alphaFirst_use_uses_B_toDef, alphaFirst_F, this.alphaFirst_marginal_F);
            this.betaFirst_marginal_F = ArrayHelper.MakeCopy<Beta>(((Beta)(this.BetaInitialiser)));
            this.betaFirst_marginal_F = VariableOp.MarginalAverageConditional<Beta>(betaFirst_use_uses_B_toDef, betaFirst_F, this.betaFirst_marginal_F);
            // Terms result per term: terms_B times terms_F from the last iteration.
            this.terms_marginal_F = new DistributionStructArray<Bernoulli,bool>(this.NTerms);
            for (int index0 = 0; (index0 < this.NTerms); index0++) {
                this.terms_marginal_F[index0] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                this.terms_marginal_F[index0] = VariableOp.MarginalAverageConditional<Bernoulli>(terms_B[index0], this.terms_F[index0], this.terms_marginal_F[index0]);
            }
            // Rebuilt with Assign-sized inner arrays on each run, then set from AllTrue's backward
            // messages and the picked terms' forward messages.
            this.vbool____0_marginal_F = new DistributionRefArray<DistributionStructArray<Bernoulli,bool>,bool[]>(this.NGenes);
            for (int index0 = 0; (index0 < this.NGenes); index0++) {
                this.vbool____0_marginal_F[index0] = new DistributionStructArray<Bernoulli,bool>(this.Assign[index0]);
                for (int _bounds_index1 = 0; (_bounds_index1 < this.Assign[index0]); _bounds_index1++) {
                    this.vbool____0_marginal_F[index0][_bounds_index1] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                }
                this.vbool____0_marginal_F[index0] = DerivedVariableOp.MarginalAverageConditional<DistributionStructArray<Bernoulli,bool>>(this.vbool____0_use_B[index0], this.terms_assJagged_F[index0], this.vbool____0_marginal_F[index0]);
            }
            // hprot result per gene from hprot_use_B and hprot_F as they stand after the last
            // iteration.
            this.hprot_marginal_F = new DistributionStructArray<Bernoulli,bool>(this.NGenes);
            for (int index0 = 0; (index0 < this.NGenes); index0++) {
                this.hprot_marginal_F[index0] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                this.hprot_marginal_F[index0] = DerivedVariableOp.MarginalAverageConditional<Bernoulli>(hprot_use_B[index0], hprot_F[index0], this.hprot_marginal_F[index0]);
            }
            // Stored last, so a later call asking for the same count returns at the top of this
            // method without doing any work.
            this.Changed_numberOfIterationsDecreased_nTerms_assJagged_nGenes_missing_omrna_alphaInitialiser_betaIniti4_iterationsDone = numberOfIterations;
        }
        
        /// <summary>
        /// Returns the field from the most recent main-stage run without recomputing it.
        /// </summary>
        public DistributionStructArray<Bernoulli,bool> TermsMarginal() {
            return this.terms_marginal_F;
        }
        
        public DistributionStructArray<Bernoulli,bool> HprotMarginal() {
            return this.hprot_marginal_F;
        }
        
        public Beta PInitMarginal() {
            return this.pInit_marginal_F;
        }
        
        public Beta AlphaFirstMarginal() {
            return this.alphaFirst_marginal_F;
        }
        
        public Beta BetaFirstMarginal() {
            return this.betaFirst_marginal_F;
        }
        
        public DistributionRefArray<DistributionStructArray<Bernoulli,bool>,bool[]> Vbool____0Marginal() {
            return this.vbool____0_marginal_F;
        }
        
        /// <summary>
        /// Builds the point-mass distribution of the observed omrna. Every setter zeroes its
        /// counter, so it is rebuilt on the next Execute whatever changed, including after Reset,
        /// when the main stage does not run.
        /// </summary>
        public void Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0() {
            if ((this.Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0_iterationsDone == 1)) {
                return;
            }
            // Starts from NGenes uniform entries so the array has the right shape before SetPoint
            // gives it the Omrna values.
            this.omrna_marginal = new DistributionStructArray<Bernoulli,bool>(this.NGenes, (int index1) => ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli)));
            this.omrna_marginal = Distribution.SetPoint<DistributionStructArray<Bernoulli,bool>,bool[]>(this.omrna_marginal, this.Omrna);
            this.Changed_nGenes_nTerms_omrna_missing_pInit1_pInit2_alpha11_alpha12_beta11_beta12_assign_assJagged_alp0_iterationsDone = 1;
        }
        
        /// <summary>
        /// Returns the point mass built from the last Omrna seen by Execute, not a result of the
        /// message passing.
        /// </summary>
        public DistributionStructArray<Bernoulli,bool> OmrnaMarginal() {
            return this.omrna_marginal;
        }
    }
}
