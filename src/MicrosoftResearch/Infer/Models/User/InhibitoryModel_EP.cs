/*
 * Stores the inputs of an inference algorithm and the bookkeeping that records how far inference
 * has got for them. The inputs are two sizes, two boolean observation arrays, double
 * hyperparameters, index arrays and distribution initialisers, and Beta and Bernoulli distribution
 * fields sit beside them. Each input property setter stores the new value and then marks dependent
 * work as stale: it zeroes numberOfIterationsDone, zeroes chosen progress counters and clears
 * chosen isInitialised flags. The observed arrays are checked against the current NGenes when they
 * are assigned, so nGenes must be set before observedInh and observedGene.
 */
#pragma warning disable 1591

namespace MicrosoftResearch.Infer.Models.User
{
    using System;
    using MicrosoftResearch.Infer;
    using MicrosoftResearch.Infer.Collections;
    using MicrosoftResearch.Infer.Distributions;
    
    
    /// <summary>Generated algorithm for performing inference.</summary>
    /// <remarks>
    /// If you wish to use this class directly, you must perform the following steps:
    /// 1) Create an instance of the class.
    /// 2) Set the value of any externally-set properties.
    /// 3) Call the Execute(numberOfIterations) method.
    /// 4) Use the XXXMarginal() methods to retrieve posterior marginals for different variables.
    /// </remarks>
    public partial class InhibitoryModel_EP : IGeneratedAlgorithm
    {
        // Fields
        private int numberOfIterationsDone;
        /// <summary>
        /// NGenes and NTerms are the problem sizes. NGenes is also the length that observedInh and
        /// observedGene must have when they are assigned. Arrays already stored are not checked
        /// again after nGenes changes.
        /// </summary>
        private int NGenes;
        private int NTerms;
        /// <summary>
        /// Raw boolean observations, one entry per gene. Null is accepted by their setters, but a
        /// non-null array must have exactly NGenes entries.
        /// </summary>
        private bool[] ObservedInh;
        private bool[] ObservedGene;
        /// <summary>
        /// Double-valued hyperparameters. The setters shown for pInit1 through beta11 write a new
        /// value only when it differs from the stored one. They then clear the same nine progress
        /// fields that the observed-array setters clear.
        /// </summary>
        private double PInit1;
        private double PInit2;
        private double InhInit1;
        private double InhInit2;
        private double Alpha11;
        private double Alpha12;
        private double Alpha21;
        private double Alpha22;
        private double Beta11;
        private double Beta12;
        private double Beta21;
        private double Beta22;
        /// <summary>
        /// Integer index inputs. AssJagged is a jagged array, so its rows may have different
        /// lengths.
        /// </summary>
        private int[] Assign;
        private int[][] AssJagged;
        /// <summary>
        /// These initialisers are typed only by the IDistribution&lt;double&gt; interface, so any
        /// distribution over doubles that implements it can be stored here.
        /// </summary>
        private IDistribution<double> AlphaInitialiser;
        private IDistribution<double> BetaInitialiser;
        private IDistribution<double> InhInitialiser;
        /// <summary>
        /// Progress counters, paired with isInitialised flags further down. The setters below mark
        /// work as out of date by setting a counter to zero or a flag to false. Which counters and
        /// flags are cleared depends on which input changed.
        /// </summary>
        public int Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone;
        public int Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone;
        /// <summary>
        /// None of the setters here reset Constant_iterationsDone.
        /// </summary>
        public int Constant_iterationsDone;
        /// <summary>
        /// Changed_nGenes_iterationsDone is reset only by the nGenes setter, and
        /// Changed_nTerms_iterationsDone only by the nTerms setter.
        /// </summary>
        public int Changed_nGenes_iterationsDone;
        public int Changed_nTerms_iterationsDone;
        public int Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_iterationsDone;
        /// <summary>
        /// Each flag shares its prefix with a counter. The nGenes setter zeroes several of these
        /// counters but leaves their flags alone. The nTerms, observed-array and hyperparameter
        /// setters clear the flags instead.
        /// </summary>
        public bool Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised;
        public int Changed_nGenes_assign_iterationsDone;
        public int Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_iterationsDone;
        public bool Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised;
        public int Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_iterationsDone;
        public bool Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised;
        public int Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_iterationsDone;
        public bool Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised;
        public int Changed_nGenes_alphaInitialiser_iterationsDone;
        public int Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_iterationsDone;
        public bool Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised;
        public int Changed_nGenes_betaInitialiser_iterationsDone;
        public int Changed_nGenes_inhInitialiser_iterationsDone;
        public int Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_iterationsDone;
        public bool Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised;
        public int Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_iterationsDone;
        public bool Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised;
        /// <summary>
        /// Public distribution state. DistributionStructArray holds one Beta or Bernoulli
        /// distribution per element, and DistributionRefArray holds an array of such arrays. These
        /// are fields, not properties, so assigning them directly triggers none of the resets the
        /// setters perform.
        /// </summary>
        public DistributionStructArray<Beta,double> inhInit_rep_F;
        public DistributionStructArray<Beta,double> betaInh_rep_F;
        public DistributionStructArray<Beta,double> betaGene_rep_F;
        public DistributionStructArray<Beta,double> alphaGene_rep_F;
        public DistributionStructArray<Beta,double> alphaInh_rep_F;
        /// <summary>
        /// Per-element Bernoulli distributions over bools, used next to the Beta arrays over
        /// doubles.
        /// </summary>
        public DistributionStructArray<Bernoulli,bool> hiddenGene_F;
        public Beta pInit_F;
        public DistributionStructArray<Beta,double> pInit_rep_B;
        /// <summary>
        /// Nested Bernoulli arrays: an outer reference array whose elements are arrays of Bernoulli
        /// distributions, one bool[] per outer element.
        /// </summary>
        public DistributionRefArray<DistributionStructArray<Bernoulli,bool>,bool[]> terms_assJagged_F;
        public Beta pInit_rep_B_toDef;
        /// <summary>
        /// Plain .NET arrays rather than distribution arrays, so nothing in their type ties their
        /// length to nGenes.
        /// </summary>
        public Bernoulli[] hiddenGene_index1__selector_uses_F_marginal;
        public Beta[] alphaGene_cond_hiddenGene_index1__1_F;
        public Beta[] alphaGene_cond_hiddenGene_index1__0_F;
        public Beta[] alphaGene_cond_hiddenGene_index1__0_cond_hiddenInh_index1__0_F;
        public Beta[] alphaInh_cond_hiddenGene_index1__1_F;
        public Beta[] alphaInh_cond_hiddenGene_index1__0_F;
        public Beta[] alphaInh_cond_hiddenGene_index1__0_cond_hiddenInh_index1__0_F;
        public Beta[] betaGene_cond_hiddenGene_index1__0_F;
        public Beta[] betaGene_cond_hiddenGene_index1__0_cond_hiddenInh_index1__1_F;
        public Beta[] betaInh_cond_hiddenGene_index1__1_F;
        public Beta[] betaInh_cond_hiddenGene_index1__0_F;
        public Beta[] betaInh_cond_hiddenGene_index1__0_cond_hiddenInh_index1__1_F;
        public Beta[] betaGene_cond_hiddenGene_index1__1_F;
        public Beta[] betaGene_cond_hiddenGene_index1__1_cond_hiddenInh_index1__0_F;
        public Beta[] alphaInh_cond_hiddenGene_index1__1_cond_hiddenInh_index1__0_F;
        public Beta[] alphaGene_cond_hiddenGene_index1__1_cond_hiddenInh_index1__1_F;
        public Beta[] betaInh_cond_hiddenGene_index1__1_cond_hiddenInh_index1__1_F;
        /// <summary>
        /// Single Beta distributions, each covering one scalar probability rather than one per
        /// element.
        /// </summary>
        public Beta pInit_marginal_F;
        public Beta inhInit_marginal_F;
        public Beta alphaGene_marginal_F;
        public Beta betaGene_marginal_F;
        public Beta alphaInh_marginal_F;
        public Beta betaInh_marginal_F;
        /// <summary>
        /// Marginal arrays over bools. vbool____0_marginal_F uses the same nested shape as
        /// terms_assJagged_F.
        /// </summary>
        public DistributionStructArray<Bernoulli,bool> terms_marginal_F;
        public DistributionStructArray<Bernoulli,bool> hiddenInh_marginal_F;
        public DistributionRefArray<DistributionStructArray<Bernoulli,bool>,bool[]> vbool____0_marginal_F;
        public DistributionStructArray<Bernoulli,bool> hiddenGene_marginal_F;
        /// <summary>
        /// The observedInh and observedGene setters store only the raw bool array and do not assign
        /// these distribution fields.
        /// </summary>
        public DistributionStructArray<Bernoulli,bool> observedInh_marginal;
        public DistributionStructArray<Bernoulli,bool> observedGene_marginal;
        /// <summary>Get the number of iterations done from the last call to an infer method.</summary>
        /// <value>The number of iterations.</value>
        /// <remarks>This is reset to zero when any observed or changeable variable is modified.</remarks>
        public int NumberOfIterationsDone
        {
            // Read-only: no setter exists, and every input setter shown here can zero the backing
            // field.
            get
            {
                // Reads 0 straight after any change of input, because each setter that accepts a
                // new value clears numberOfIterationsDone.
                return this.numberOfIterationsDone;
            }
        }
        /// <summary>Gets or sets the value of 'nGenes'.</summary>
        public int nGenes
        {
            // Returns the stored size without side effects.
            get
            {
                return this.NGenes;
            }
            // Changing the gene count invalidates the widest range of progress state of any setter
            // shown.
            set
            {
                // Assigning the same count again, such as 10 when NGenes is already 10, changes
                // nothing, so existing progress is kept.
                if ((this.NGenes != value))
                {
                    // This does not re-validate observedInh or observedGene. An array of the old
                    // length stays stored until it is assigned again.
                    this.NGenes = value;
                    // Clearing the overall count first keeps NumberOfIterationsDone consistent
                    // with the reset of the finer-grained counters that follows.
                    this.numberOfIterationsDone = 0;
                    // Here the counters of the Init groups (nT14, n11, 9, 8, 7) are zeroed, unlike
                    // in the other setters, which clear those groups' isInitialised flags instead.
                    this.Changed_nGenes_inhInitialiser_iterationsDone = 0;
                    this.Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_iterationsDone = 0;
                    this.Changed_nGenes_betaInitialiser_iterationsDone = 0;
                    this.Changed_nGenes_alphaInitialiser_iterationsDone = 0;
                    // Only two flags are cleared by this setter, the bet15 group and the nTerms
                    // inhInitial5 group. The other Init groups keep their flags and lose only
                    // their counters.
                    this.Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false;
                    // This counter is zeroed by no other shown setter, because it is keyed to
                    // nGenes alone.
                    this.Changed_nGenes_iterationsDone = 0;
                    this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_iterationsDone = 0;
                    this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_iterationsDone = 0;
                    this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_iterationsDone = 0;
                    // Both assign-related counters are reset here, although no setter for assign
                    // appears in this class.
                    this.Changed_nGenes_assign_iterationsDone = 0;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_iterationsDone = 0;
                    // These two counters are zeroed by every input setter shown, so any accepted
                    // change of input resets them.
                    this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0;
                }
            }
        }
        /// <summary>Gets or sets the value of 'nTerms'.</summary>
        public int nTerms
        {
            // Returns the stored term count without side effects.
            get
            {
                return this.NTerms;
            }
            // Like nGenes, this setter does nothing when the value is unchanged.
            set
            {
                // Equality uses int comparison, so re-assigning the current count, for example 5
                // over 5, keeps all progress.
                if ((this.NTerms != value))
                {
                    // Nothing here checks stored arrays against the term count, so no exception
                    // can come from this setter.
                    this.NTerms = value;
                    // Zeroed before the per-group resets, matching the pattern of every setter in
                    // this class.
                    this.numberOfIterationsDone = 0;
                    // Unlike nGenes, this setter clears all six isInitialised flags, so every Init
                    // group is treated as needing initialisation again.
                    this.Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false;
                    this.Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false;
                    // Changed_nTerms_iterationsDone is reset only by this setter.
                    this.Changed_nTerms_iterationsDone = 0;
                    // Both the counter and the flag of the inhInitial5 group are reset here: the
                    // flag just above, and this counter.
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_iterationsDone = 0;
                    this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false;
                    this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false;
                    this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false;
                    // The two counters that every input setter resets.
                    this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0;
                }
            }
        }
        /// <summary>Gets or sets the value of 'observedInh'.</summary>
        public bool[] observedInh
        {
            // Returns the stored array reference itself, so a caller that changes its elements
            // bypasses the resets below.
            get
            {
                return this.ObservedInh;
            }
            // No equality check guards this setter. Assigning an array, even the same reference,
            // always resets progress.
            set
            {
                // Null skips the length check and is stored as is. Only a non-null array must
                // match NGenes.
                if (((value != null) 
                            && (value.Length != this.NGenes)))
                {
                    // For example, with NGenes 3 and a four-element array the message reads
                    // "Provided array of length 4 when length 3 was expected for variable
                    // 'observedInh'", and nothing is stored or reset.
                    throw new ArgumentException(((("Provided array of length " + value.Length)
                                    + (" when length " + (this.NGenes + " was expected for variable \'observedInh\'")))));
                }
                // Stores the caller's array reference without copying it.
                this.ObservedInh = value;
                // Resets follow the store, so a rejected array leaves progress intact because the
                // exception leaves the setter before this point.
                this.numberOfIterationsDone = 0;
                // Clears all six isInitialised flags but none of their counters, and leaves the
                // nGenes-only and nTerms-only counters untouched.
                this.Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false;
                this.Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false;
                this.Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false;
                this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false;
                this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false;
                this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false;
                this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false;
                // Ends with the two counters that every input setter zeroes.
                this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
                this.Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0;
            }
        }
        /// <summary>Gets or sets the value of 'observedGene'.</summary>
        public bool[] observedGene
        {
            // Returns the stored reference, so changes made through it go unseen by the reset
            // logic.
            get
            {
                return this.ObservedGene;
            }
            // Same contract as observedInh: validate the length, store, then reset progress on
            // every assignment.
            set
            {
                // The check uses NGenes as it is now, so set nGenes first. Otherwise a correct
                // array can be rejected against the old size.
                if (((value != null) 
                            && (value.Length != this.NGenes)))
                {
                    // With NGenes 0 any non-empty array fails. An empty array passes.
                    throw new ArgumentException(((("Provided array of length " + value.Length)
                                    + (" when length " + (this.NGenes + " was expected for variable \'observedGene\'")))));
                }
                // The reference is kept as given, and null is allowed.
                this.ObservedGene = value;
                // Resets exactly the same fields as the observedInh setter, in the same order.
                this.numberOfIterationsDone = 0;
                this.Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false;
                this.Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false;
                this.Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false;
                this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false;
                this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false;
                this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false;
                this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false;
                this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
                this.Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0;
            }
        }
        /// <summary>Gets or sets the value of 'pInit1'.</summary>
        public double pInit1
        {
            // Returns the stored hyperparameter without side effects.
            get
            {
                return this.PInit1;
            }
            // Each hyperparameter setter from here on follows one pattern: compare, store, then
            // clear the same nine progress fields that the observed-array setters clear.
            set
            {
                // The test is double inequality, so 0.5 over 0.5 does nothing. NaN never equals
                // itself, so assigning NaN always resets progress.
                if ((this.PInit1 != value))
                {
                    // No range check is made, so any double, including negatives, is accepted
                    // here.
                    this.PInit1 = value;
                    // Zeroing happens only for an accepted change, so progress survives a
                    // redundant assignment.
                    this.numberOfIterationsDone = 0;
                    // All six isInitialised flags are cleared, as in the observed-array setters.
                    // Counters tied only to nGenes or nTerms are left alone.
                    this.Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false;
                    this.Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false;
                    this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false;
                    this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false;
                    this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false;
                    // The two counters reset by every input setter close the list.
                    this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0;
                }
            }
        }
        /// <summary>Gets or sets the value of 'pInit2'.</summary>
        public double pInit2
        {
            get
            {
                return this.PInit2;
            }
            // Same compare-store-reset pattern as pInit1.
            set
            {
                // An unchanged value skips all resets.
                if ((this.PInit2 != value))
                {
                    this.PInit2 = value;
                    this.numberOfIterationsDone = 0;
                    this.Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false;
                    this.Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false;
                    this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false;
                    this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false;
                    this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false;
                    this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0;
                }
            }
        }
        /// <summary>Gets or sets the value of 'inhInit1'.</summary>
        public double inhInit1
        {
            get
            {
                return this.InhInit1;
            }
            // Same compare-store-reset pattern, with an identical set of cleared fields.
            set
            {
                // Uses double inequality, so assigning NaN always counts as a change.
                if ((this.InhInit1 != value))
                {
                    this.InhInit1 = value;
                    this.numberOfIterationsDone = 0;
                    this.Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false;
                    this.Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false;
                    this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false;
                    this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false;
                    this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false;
                    this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0;
                }
            }
        }
        /// <summary>Gets or sets the value of 'inhInit2'.</summary>
        public double inhInit2
        {
            get
            {
                return this.InhInit2;
            }
            // Same pattern as inhInit1.
            set
            {
                if ((this.InhInit2 != value))
                {
                    this.InhInit2 = value;
                    this.numberOfIterationsDone = 0;
                    this.Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false;
                    this.Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false;
                    this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false;
                    this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false;
                    this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false;
                    this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0;
                }
            }
        }
        /// <summary>Gets or sets the value of 'alpha11'.</summary>
        public double alpha11
        {
            get
            {
                return this.Alpha11;
            }
            // alpha11 through alpha22 share one pattern: compare, store, then clear the nine
            // shared progress fields.
            set
            {
                // Assigning the current value leaves NumberOfIterationsDone unchanged.
                if ((this.Alpha11 != value))
                {
                    this.Alpha11 = value;
                    this.numberOfIterationsDone = 0;
                    this.Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false;
                    this.Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false;
                    this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false;
                    this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false;
                    this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false;
                    this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0;
                }
            }
        }
        /// <summary>Gets or sets the value of 'alpha12'.</summary>
        public double alpha12
        {
            get
            {
                return this.Alpha12;
            }
            // Identical to alpha11 apart from the backing field.
            set
            {
                if ((this.Alpha12 != value))
                {
                    this.Alpha12 = value;
                    this.numberOfIterationsDone = 0;
                    this.Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false;
                    this.Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false;
                    this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false;
                    this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false;
                    this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false;
                    this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0;
                }
            }
        }
        /// <summary>Gets or sets the value of 'alpha21'.</summary>
        public double alpha21
        {
            get
            {
                return this.Alpha21;
            }
            // Identical to alpha11 apart from the backing field.
            set
            {
                if ((this.Alpha21 != value))
                {
                    this.Alpha21 = value;
                    this.numberOfIterationsDone = 0;
                    this.Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false;
                    this.Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false;
                    this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false;
                    this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false;
                    this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false;
                    this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0;
                }
            }
        }
        /// <summary>Gets or sets the value of 'alpha22'.</summary>
        public double alpha22
        {
            get
            {
                return this.Alpha22;
            }
            // Identical to alpha11 apart from the backing field.
            set
            {
                if ((this.Alpha22 != value))
                {
                    this.Alpha22 = value;
                    this.numberOfIterationsDone = 0;
                    this.Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false;
                    this.Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false;
                    this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false;
                    this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false;
                    this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false;
                    this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0;
                }
            }
        }
        /// <summary>Gets or sets the value of 'beta11'.</summary>
        public double beta11
        {
            get
            {
                return this.Beta11;
            }
            // The beta11 setter resets the same fields as the alpha setters.
            set
            {
                // Double inequality again, so only a different value, or NaN, triggers the resets.
                if ((this.Beta11 != value))
                {
                    // Stored without validation.
                    this.Beta11 = value;
                    // Any accepted change zeroes the overall count first.
                    this.numberOfIterationsDone = 0;
                    this.Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false;
                    this.Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false;
                    this.Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false;
                    this.Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false;
                    this.Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false;
                    this.Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false;
                    this.Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false;
                    // The two counters that every input setter in this class resets.
                    this.Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
                    this.Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0;
                }
            }
        }
    }
}
#pragma warning restore 1591
