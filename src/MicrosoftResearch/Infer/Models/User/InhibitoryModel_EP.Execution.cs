/*
 * Keeps cached arrays of Beta messages for a model over genes and terms and updates them through a
 * fixed schedule of steps. Observed inputs are set through properties or SetObservedValue; each
 * setter clears the done and initialised flags of the steps that depend on that input and sets
 * numberOfIterationsDone back to zero. Execute runs every step in one fixed order, and each step
 * returns at once if its flags say its result is still current, so only stale work is redone. The
 * steps share the cached message fields, and a later step reads what an earlier one built.
 * Marginal then returns posteriors by variable name, so it is meaningful only after Execute.
 */
using System;
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Collections;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer.Distributions.Concrete;
using MicrosoftResearch.Infer.Factors;
using MicrosoftResearch.Infer.Maths;
namespace MicrosoftResearch.Infer.Models.User
{
	#pragma warning disable 1591
	public partial class InhibitoryModel_EP : IGeneratedAlgorithm
	{
		// Fields and properties
		public double beta12 { get { return Beta12; } set { if (Beta12 != value) { Beta12 = value; numberOfIterationsDone = 0; Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false; Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false; Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false; Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false; Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false; Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false; Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false; Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0; Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0; } } }
		/// <summary>
		/// The beta12, beta21 and beta22 setters do nothing when the new value equals the stored
		/// one. On a real change they store it and set numberOfIterationsDone to zero. They also
		/// clear the initialised flag of each of the seven initialisation steps, so the next
		/// initialising run rebuilds them. Last, they zero the done counters of the two iterative
		/// steps so both run again. None of them touches the done counters of the Changed_nGenes_*
		/// builders, which do not read these values.
		/// </summary>
		public double beta21 { get { return Beta21; } set { if (Beta21 != value) { Beta21 = value; numberOfIterationsDone = 0; Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false; Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false; Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false; Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false; Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false; Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false; Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false; Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0; Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0; } } }
		public double beta22 { get { return Beta22; } set { if (Beta22 != value) { Beta22 = value; numberOfIterationsDone = 0; Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false; Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false; Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false; Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false; Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false; Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false; Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false; Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0; Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0; } } }
		/// <summary>
		/// A non-null array must have exactly NGenes entries, so with NGenes = 5 a length-4 array
		/// throws ArgumentException before anything is stored. Null passes the check. Unlike the
		/// scalar setters there is no equality test, so assigning the same array again still
		/// invalidates everything. Here the counters of Changed_nGenes_assign and its init step are
		/// zeroed instead of only clearing the init flag, so both rerun even on an Update.
		/// </summary>
		public int[] assign { get { return Assign; } set { if ((value != null) && (value.Length != NGenes)) throw new System.ArgumentException("Provided array of length "+value.Length+" when length "+NGenes+" was expected for variable 'assign'"); Assign = value; numberOfIterationsDone = 0; Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false; Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false; Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false; Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false; Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false; Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false; Changed_nGenes_assign_iterationsDone = 0; Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_iterationsDone = 0; Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0; Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0; } }
		/// <summary>
		/// Only the outer length is checked against NGenes. The inner arrays can have any length,
		/// and null passes the check. The setter always invalidates, with no equality test,
		/// clearing the same seven initialised flags and the same two iterative counters as the
		/// beta setters.
		/// </summary>
		public int[][] assJagged { get { return AssJagged; } set { if ((value != null) && (value.Length != NGenes)) throw new System.ArgumentException("Provided array of length "+value.Length+" when length "+NGenes+" was expected for variable 'assJagged'"); AssJagged = value; numberOfIterationsDone = 0; Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false; Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false; Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false; Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false; Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false; Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false; Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false; Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0; Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0; } }
		/// <summary>
		/// Has no length or equality check. It zeroes Changed_nGenes_alphaInitialiser and its _9
		/// init step so both rebuild the alpha arrays from the new initialiser. It clears the other
		/// init flags and resets both iterative counters.
		/// </summary>
		public MicrosoftResearch.Infer.Distributions.IDistribution<double> alphaInitialiser { get { return AlphaInitialiser; } set { AlphaInitialiser = value; numberOfIterationsDone = 0; Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false; Changed_nGenes_alphaInitialiser_iterationsDone = 0; Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false; Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false; Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false; Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_iterationsDone = 0; Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false; Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false; Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0; Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0; } }
		/// <summary>
		/// Works like the alphaInitialiser setter, but it forces Changed_nGenes_betaInitialiser and
		/// its _n11 init step to rerun. That rebuilds betaInh_rep_F and betaGene_rep_F from the new
		/// value.
		/// </summary>
		public MicrosoftResearch.Infer.Distributions.IDistribution<double> betaInitialiser { get { return BetaInitialiser; } set { BetaInitialiser = value; numberOfIterationsDone = 0; Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false; Changed_nGenes_betaInitialiser_iterationsDone = 0; Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false; Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false; Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_iterationsDone = 0; Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false; Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false; Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false; Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0; Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0; } }
		/// <summary>
		/// Forces both Changed_nGenes_inhInitialiser and its nT14 init step to rerun, so
		/// inhInit_rep_F is rebuilt from the new initialiser. It then clears the remaining init
		/// flags and restarts both iterative counters.
		/// </summary>
		public MicrosoftResearch.Infer.Distributions.IDistribution<double> inhInitialiser { get { return InhInitialiser; } set { InhInitialiser = value; numberOfIterationsDone = 0; Changed_nGenes_inhInitialiser_iterationsDone = 0; Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_iterationsDone = 0; Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false; Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false; Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false; Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false; Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false; Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false; Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0; Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 0; } }
		// Observed variable accessors
		public object GetObservedValue(string variableName)
		{
			// Finds the name by a chain of exact, case-sensitive string compares and returns the
			// current property value, boxed if it is a value type.
			if (variableName=="nGenes") { return nGenes; }
			if (variableName=="nTerms") { return nTerms; }
			if (variableName=="observedInh") { return observedInh; }
			if (variableName=="observedGene") { return observedGene; }
			if (variableName=="pInit1") { return pInit1; }
			if (variableName=="pInit2") { return pInit2; }
			if (variableName=="inhInit1") { return inhInit1; }
			if (variableName=="inhInit2") { return inhInit2; }
			if (variableName=="alpha11") { return alpha11; }
			if (variableName=="alpha12") { return alpha12; }
			if (variableName=="alpha21") { return alpha21; }
			if (variableName=="alpha22") { return alpha22; }
			if (variableName=="beta11") { return beta11; }
			if (variableName=="beta12") { return beta12; }
			if (variableName=="beta21") { return beta21; }
			if (variableName=="beta22") { return beta22; }
			if (variableName=="assign") { return assign; }
			if (variableName=="assJagged") { return assJagged; }
			if (variableName=="alphaInitialiser") { return alphaInitialiser; }
			if (variableName=="betaInitialiser") { return betaInitialiser; }
			if (variableName=="inhInitialiser") { return inhInitialiser; }
			// Any name not matched above, including a wrong-case spelling such as "NGenes", ends
			// here.
			throw new System.ArgumentException("Not an observed variable name: " + variableName);
		}
		public void SetObservedValue(string variableName, object value)
		{
			// Each branch assigns through the matching property, so the same invalidation rules
			// run as for a direct set. The cast is an unboxing or reference cast that must match
			// exactly: boxing 5L or 5.0 for nGenes throws InvalidCastException, not a conversion.
			if (variableName=="nGenes") { this.nGenes = (int)value; return; }
			if (variableName=="nTerms") { this.nTerms = (int)value; return; }
			// Null is accepted by the cast, so bool arrays may be cleared this way. Any length
			// checks belong to the property setters.
			if (variableName=="observedInh") { this.observedInh = (bool[])value; return; }
			if (variableName=="observedGene") { this.observedGene = (bool[])value; return; }
			if (variableName=="pInit1") { this.pInit1 = (double)value; return; }
			if (variableName=="pInit2") { this.pInit2 = (double)value; return; }
			if (variableName=="inhInit1") { this.inhInit1 = (double)value; return; }
			if (variableName=="inhInit2") { this.inhInit2 = (double)value; return; }
			if (variableName=="alpha11") { this.alpha11 = (double)value; return; }
			if (variableName=="alpha12") { this.alpha12 = (double)value; return; }
			if (variableName=="alpha21") { this.alpha21 = (double)value; return; }
			if (variableName=="alpha22") { this.alpha22 = (double)value; return; }
			if (variableName=="beta11") { this.beta11 = (double)value; return; }
			if (variableName=="beta12") { this.beta12 = (double)value; return; }
			if (variableName=="beta21") { this.beta21 = (double)value; return; }
			if (variableName=="beta22") { this.beta22 = (double)value; return; }
			if (variableName=="assign") { this.assign = (int[])value; return; }
			if (variableName=="assJagged") { this.assJagged = (int[][])value; return; }
			if (variableName=="alphaInitialiser") { this.alphaInitialiser = (MicrosoftResearch.Infer.Distributions.IDistribution<double>)value; return; }
			if (variableName=="betaInitialiser") { this.betaInitialiser = (MicrosoftResearch.Infer.Distributions.IDistribution<double>)value; return; }
			if (variableName=="inhInitialiser") { this.inhInitialiser = (MicrosoftResearch.Infer.Distributions.IDistribution<double>)value; return; }
			// Unknown names throw after no field has changed, so a failed call leaves the state as
			// it was.
			throw new System.ArgumentException("Not an observed variable name: " + variableName);
		}
		
		/// <summary>
		/// Each branch calls the accessor for that variable's posterior. The result reflects the
		/// last Execute or Update, and a later run invalidates it.
		/// </summary>
		public object Marginal(string variableName)
		{
			if (variableName=="terms") { return TermsMarginal(); }
			if (variableName=="hiddenGene") { return HiddenGeneMarginal(); }
			if (variableName=="hiddenInh") { return HiddenInhMarginal(); }
			if (variableName=="pInit") { return PInitMarginal(); }
			if (variableName=="inhInit") { return InhInitMarginal(); }
			if (variableName=="alphaGene") { return AlphaGeneMarginal(); }
			if (variableName=="betaGene") { return BetaGeneMarginal(); }
			if (variableName=="alphaInh") { return AlphaInhMarginal(); }
			if (variableName=="betaInh") { return BetaInhMarginal(); }
			if (variableName=="vbool____0") { return Vbool____0Marginal(); }
			if (variableName=="observedInh") { return ObservedInhMarginal(); }
			if (variableName=="observedGene") { return ObservedGeneMarginal(); }
			// Only the twelve names above can be queried. Any other name, even an observed input
			// such as "nGenes", throws.
			throw new System.ArgumentException("This class was not built to infer " + variableName);
		}
		
		public T Marginal<T>(string variableName)
		{
			// Delegates to the untyped overload, then asks Distribution.ChangeType to convert the
			// boxed posterior to T. A T the result cannot be turned into fails in that conversion.
			return Distribution.ChangeType<T>(Marginal(variableName));
		}
		
		public object Marginal(string variableName, string query)
		{
			// "Marginal" is the only query supported. It is the same as calling
			// Marginal(variableName).
			if (query=="Marginal") { return Marginal(variableName); }
			throw new System.ArgumentException("This class was not built to infer '" + variableName + "' with query '" + query + "'");
		}
		
		public T Marginal<T>(string variableName, string query)
		{
			return Distribution.ChangeType<T>(Marginal(variableName, query));
		}
		
		public object GetOutputMessage(string variableName)
		{
			// No variable supports output messages, so every call throws whatever name is passed.
			throw new System.ArgumentException("This class was not built to compute an output message for " + variableName);
		}
		/// <summary>
		/// Executes the generated algorithm
		/// </summary>
		/// <param name="numberOfIterations">The maximum number of iterations to perform.</param>
		/// <remarks>
		/// Running the algorithm invalidates delegates & messages returned by public methods, e.g. 'Marginal'. 
		/// You must fetch a new posterior after each call to Execute.
		/// </remarks>
		
		private void Execute(int numberOfIterations, bool initialise)
		{
			// A request for fewer iterations than the iterative step has already done cannot be
			// met by continuing. For example, after 20 iterations a call with 10 lands here. All
			// seven init flags are cleared and that step's counter goes to zero, so the messages
			// restart from their initial values and run the full 10.
			if(numberOfIterations < Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone) {
				Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = false;
				Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = false;
				Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = false;
				Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_isInitialised = false;
				Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_isInitialised = false;
				Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8_isInitialised = false;
				Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7_isInitialised = false;
				Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
			}
			// The order matters. Each builder comes before the init step that overwrites or reads
			// its array, and Constant comes before the bet15 step that reads pInit_F. Every call
			// is a no-op when its flags say it is current.
			Changed_nGenes_inhInitialiser();
			Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14(initialise);
			Changed_nGenes_betaInitialiser();
			Changed_nGenes_alphaInitialiser();
			// Runs only on the first Execute, because no setter ever zeroes its counter. After
			// that pInit_F stays fixed for the life of the object.
			Constant();
			Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15(initialise);
			Changed_nTerms();
			Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5(initialise);
			Changed_nGenes();
			Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11(initialise);
			Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9(initialise);
			Changed_nGenes_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inhInitial8(initialise);
			Changed_nGenes_assign();
			Changed_nGenes_assign_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nTerms_inh7(initialise);
			// This is the only step given the target count. The steps before it only build or
			// reset starting messages, and this one is where iterations accumulate toward
			// numberOfIterations.
			Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1(numberOfIterations);
			Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0();
			// Records the requested total, not a count of loops run in this call. Update adds to
			// this value, and the setters reset it to zero.
			numberOfIterationsDone = numberOfIterations;
		}
		public void Execute(int numberOfIterations)
		{
			// Passing true makes every init step whose isInitialised flag is false reset its
			// messages, even if its done counter is still 1.
			Execute(numberOfIterations, true);
		}
		public void Update(int additionalIterations)
		{
			// Continues from the recorded total. For example, after Execute(10), Update(5) asks
			// for 15, and since 15 is not below 10 nothing is reset. Passing false makes init
			// steps that are already done skip, so the current messages carry on rather than
			// restarting.
			Execute(numberOfIterationsDone + additionalIterations, false);
		}
		private void OnProgressChanged(ProgressChangedEventArgs e)
		{
			// The handler is copied to a local first, so an unsubscribe on another thread between
			// the null check and the call cannot leave a null delegate to invoke.
			EventHandler<ProgressChangedEventArgs> handler = ProgressChanged;
			if (handler != null)
				handler(this, e);
		}
		public void Reset()
		{
			// Asks for zero iterations with initialisation on. Any positive done count then trips
			// the reset branch in Execute, which puts every init step back to its starting
			// messages.
			Execute(0);
		}
		// Update methods for each schedule component
		public void Changed_nGenes_inhInitialiser()
		{
			// Anytime InhInitialiser or NGenes changes
			if(Changed_nGenes_inhInitialiser_iterationsDone == 1) return;
			// Fills an array of NGenes entries, each from ArrayHelper.MakeCopy of InhInitialiser
			// cast to Beta. An initialiser that is not a Beta throws InvalidCastException here.
			// With NGenes = 0 the array is empty and no cast is done.
			inhInit_rep_F = new MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta,double>(NGenes,(int index1) => ArrayHelper.MakeCopy<MicrosoftResearch.Infer.Distributions.Beta>((MicrosoftResearch.Infer.Distributions.Beta)InhInitialiser));
			Changed_nGenes_inhInitialiser_iterationsDone = 1;
			// Outgoing dependencies
			Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_iterationsDone = 0;
		}
		public void Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14(bool initialise)
		{
			// Anytime InhInitialiser or NGenes changes or on initialisation
			if(Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_iterationsDone == 1 && (!initialise || Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised)) return;
			 {
				// Rebuilds the same array as Changed_nGenes_inhInitialiser, so an initialising run
				// starts the inhibitor messages again from InhInitialiser. It also throws away
				// whatever values the iterative step had written into it.
				inhInit_rep_F = new MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta,double>(NGenes,(int index1) => ArrayHelper.MakeCopy<MicrosoftResearch.Infer.Distributions.Beta>((MicrosoftResearch.Infer.Distributions.Beta)InhInitialiser));
			}
			Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_iterationsDone = 1;
			Changed_nGenes_inhInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_nT14_isInitialised = true;
			// Outgoing dependencies
			Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
		}
		public void Changed_nGenes_betaInitialiser()
		{
			// Anytime BetaInitialiser or NGenes changes
			if(Changed_nGenes_betaInitialiser_iterationsDone == 1) return;
			// Both arrays are filled from the same BetaInitialiser, each slot through its own
			// MakeCopy call. The gene and inhibitor slots start from the same value but are
			// separate entries. The cast to Beta fails for any other distribution type.
			betaInh_rep_F = new MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta,double>(NGenes,(int index1) => ArrayHelper.MakeCopy<MicrosoftResearch.Infer.Distributions.Beta>((MicrosoftResearch.Infer.Distributions.Beta)BetaInitialiser));
			betaGene_rep_F = new MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta,double>(NGenes,(int index1) => ArrayHelper.MakeCopy<MicrosoftResearch.Infer.Distributions.Beta>((MicrosoftResearch.Infer.Distributions.Beta)BetaInitialiser));
			Changed_nGenes_betaInitialiser_iterationsDone = 1;
			// Outgoing dependencies
			Changed_nGenes_betaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_n11_iterationsDone = 0;
		}
		public void Changed_nGenes_alphaInitialiser()
		{
			// Anytime AlphaInitialiser or NGenes changes
			if(Changed_nGenes_alphaInitialiser_iterationsDone == 1) return;
			// Works like the beta builder: alphaGene_rep_F and alphaInh_rep_F each get NGenes
			// entries made from AlphaInitialiser, cast to Beta.
			alphaGene_rep_F = new MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta,double>(NGenes,(int index1) => ArrayHelper.MakeCopy<MicrosoftResearch.Infer.Distributions.Beta>((MicrosoftResearch.Infer.Distributions.Beta)AlphaInitialiser));
			alphaInh_rep_F = new MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta,double>(NGenes,(int index1) => ArrayHelper.MakeCopy<MicrosoftResearch.Infer.Distributions.Beta>((MicrosoftResearch.Infer.Distributions.Beta)AlphaInitialiser));
			Changed_nGenes_alphaInitialiser_iterationsDone = 1;
			// Outgoing dependencies
			Changed_nGenes_alphaInitialiser_Init_numberOfIterationsDecreased_observedInh_observedGene_assJagged_9_iterationsDone = 0;
		}
		public void Constant()
		{
			if(Constant_iterationsDone == 1) return;
			// Sets pInit_F to a uniform Beta. The bet15 step then derives pInit_rep_B_toDef from
			// it.
			pInit_F = ArrayHelper.MakeUniform<MicrosoftResearch.Infer.Distributions.Beta>(Beta.Uniform());
			Constant_iterationsDone = 1;
			// Outgoing dependencies
			Changed_nGenes_iterationsDone = 0;
			// Zeroing these counters makes the steps that read pInit_F run again after it has been
			// built. Changed_nTerms and Changed_nGenes only reallocate, but they are still part of
			// the chain.
			Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
			Changed_nTerms_iterationsDone = 0;
			Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_iterationsDone = 0;
		}
		public void Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15(bool initialise)
		{
			if(Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_iterationsDone == 1 && (!initialise || Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised)) return;
			 {
				// Reads pInit_F, so it depends on Constant having run earlier in the same Execute,
				// which the call order in Execute ensures. When initialise is false and the step
				// is already done, the existing value is kept.
				pInit_rep_B_toDef = ReplicateOp_Divide.ToDefInit(pInit_F);
			}
			Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_iterationsDone = 1;
			Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_bet15_isInitialised = true;
			// Outgoing dependencies
			Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
		}
		public void Changed_nTerms()
		{
			// Anytime NTerms changes
			if(Changed_nTerms_iterationsDone == 1) return;
			// Allocates NTerms entries with default contents. They are not real messages until the
			// inhInitial5 step fills them, so that step must follow this one before anything reads
			// pInit_rep_B.
			pInit_rep_B = new MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta,double>(NTerms);
			Changed_nTerms_iterationsDone = 1;
			// Outgoing dependencies
			Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_iterationsDone = 0;
		}
		public void Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5(bool initialise)
		{
			// Anytime NTerms changes or on initialisation
			if(Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_iterationsDone == 1 && (!initialise || Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised)) return;
			// Sets every one of the NTerms slots to a uniform Beta. With NTerms = 0 the loop body
			// never runs and the array stays empty. Because the loop writes into the array built
			// by Changed_nTerms, an NTerms change must reallocate before this loop runs, or the
			// indices would not match.
			for(int _ah0 = 0; _ah0 < NTerms; _ah0++) {
				pInit_rep_B[_ah0] = ArrayHelper.MakeUniform<MicrosoftResearch.Infer.Distributions.Beta>(Beta.Uniform());
			}
			Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_iterationsDone = 1;
			Changed_nTerms_Init_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_inhInitial5_isInitialised = true;
			// Outgoing dependencies
			Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = 0;
		}
	}
}
#pragma warning restore 1591
