using System;
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Models;

namespace MicrosoftResearch.Infer.Models.User
{
	using MicrosoftResearch.Infer;
	/// <summary>Generated algorithm for performing inference.</summary>
	/// <remarks>
	/// If you wish to use this class directly, you must perform the following steps:
	/// 1) Create an instance of the class.
	/// 2) Set the value of any externally-set fields e.g. data, priors.
	/// 3) Call the Execute(numberOfIterations) method.
	/// 4) Use the XXXMarginal() methods to retrieve posterior marginals for different variables.
	/// </remarks>
	[Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("CSharp", "")]
	public partial class CooperativeModel_EP : IGeneratedAlgorithm
	{
		#region Fields
		/// <summary>Field backing the NumberOfIterationsDone property</summary>
		[NonSerialized]
		private int numberOfIterationsDone;
		/// <summary>Field backing the nGenes property</summary>
		private int NGenes;
		/// <summary>Field backing the nTerms property</summary>
		private int NTerms;
		/// <summary>Field backing the pInit property</summary>
		private double PInit;
		/// <summary>Field backing the oprot property</summary>
		private bool[] Oprot;
		/// <summary>Field backing the omrna property</summary>
		private bool[] Omrna;
		/// <summary>Field backing the missing property</summary>
		private bool[] Missing;
		/// <summary>Field backing the alpha11 property</summary>
		private double Alpha11;
		/// <summary>Field backing the alpha12 property</summary>
		private double Alpha12;
		/// <summary>Field backing the alpha21 property</summary>
		private double Alpha21;
		/// <summary>Field backing the alpha22 property</summary>
		private double Alpha22;
		/// <summary>Field backing the beta11 property</summary>
		private double Beta11;
		/// <summary>Field backing the beta12 property</summary>
		private double Beta12;
		/// <summary>Field backing the beta21 property</summary>
		private double Beta21;
		/// <summary>Field backing the beta22 property</summary>
		private double Beta22;
		/// <summary>Field backing the assign property</summary>
		private int[] Assign;
		/// <summary>Field backing the assJagged property</summary>
		private int[][] AssJagged;
		/// <summary>Field backing the alphaInitialiser property</summary>
		private MicrosoftResearch.Infer.Distributions.IDistribution<double> AlphaInitialiser;
		/// <summary>Field backing the betaInitialiser property</summary>
		private MicrosoftResearch.Infer.Distributions.IDistribution<double> BetaInitialiser;
		/// <summary>The number of iterations last computed by the inference algorithm.</summary>
		public int NumberOfIterationsDone { get { return numberOfIterationsDone; } }
		/// <summary>Getter for field nGenes</summary>
		public int nGenes
		{
			get { return NGenes; }
			set
			{
				if (!(NGenes == value))
				{
					NGenes = value;
					numberOfIterationsDone = 0;
					Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised = false;
					Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised = false;
					Changed_nGenes_iterationsDone = 0;
					Changed_nGenes_assign_iterationsDone = 0;
					Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_iterationsDone = 0;
					Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_iterationsDone = 0;
					Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised = false;
					Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = 0;
					Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 0;
				}
			}
		}

		/// <summary>Getter for field nTerms</summary>
		public int nTerms
		{
			get { return NTerms; }
			set
			{
				if (!(NTerms == value))
				{
					NTerms = value;
					numberOfIterationsDone = 0;
					Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised = false;
					Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised = false;
					Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised = false;
					Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised = false;
					Changed_nTerms_iterationsDone = 0;
					Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_iterationsDone = 0;
					Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = 0;
					Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 0;
				}
			}
		}

		/// <summary>Getter for field pInit</summary>
		public double pInit
		{
			get { return PInit; }
			set
			{
				if (!(PInit == value))
				{
					PInit = value;
					numberOfIterationsDone = 0;
					Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised = false;
					Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised = false;
					Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised = false;
					Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised = false;
					Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised = false;
					Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = 0;
					Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 0;
				}
			}
		}

		/// <summary>Getter for field oprot</summary>
		public bool[] oprot
		{
			get { return Oprot; }
			set
			{
				if ((value != null) && (value.Length != NGenes)) throw new System.ArgumentException("Provided array of length " + value.Length + " when length " + NGenes + " was expected for variable 'oprot'");
				Oprot = value;
				numberOfIterationsDone = 0;
				Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised = false;
				Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised = false;
				Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised = false;
				Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised = false;
				Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised = false;
				Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = 0;
				Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 0;
			}
		}

		/// <summary>Getter for field omrna</summary>
		public bool[] omrna
		{
			get { return Omrna; }
			set
			{
				if ((value != null) && (value.Length != NGenes)) throw new System.ArgumentException("Provided array of length " + value.Length + " when length " + NGenes + " was expected for variable 'omrna'");
				Omrna = value;
				numberOfIterationsDone = 0;
				Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised = false;
				Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised = false;
				Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised = false;
				Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised = false;
				Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised = false;
				Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = 0;
				Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 0;
			}
		}

		/// <summary>Getter for field missing</summary>
		public bool[] missing
		{
			get { return Missing; }
			set
			{
				if ((value != null) && (value.Length != NGenes)) throw new System.ArgumentException("Provided array of length " + value.Length + " when length " + NGenes + " was expected for variable 'missing'");
				Missing = value;
				numberOfIterationsDone = 0;
				Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised = false;
				Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised = false;
				Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised = false;
				Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_iterationsDone = 0;
				Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised = false;
				Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = 0;
				Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 0;
			}
		}

		/// <summary>Getter for field alpha11</summary>
		public double alpha11
		{
			get { return Alpha11; }
			set
			{
				if (!(Alpha11 == value))
				{
					Alpha11 = value;
					numberOfIterationsDone = 0;
					Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised = false;
					Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised = false;
					Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised = false;
					Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised = false;
					Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised = false;
					Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = 0;
					Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 0;
				}
			}
		}

		/// <summary>Getter for field alpha12</summary>
		public double alpha12
		{
			get { return Alpha12; }
			set
			{
				if (!(Alpha12 == value))
				{
					Alpha12 = value;
					numberOfIterationsDone = 0;
					Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised = false;
					Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised = false;
					Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised = false;
					Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised = false;
					Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised = false;
					Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = 0;
					Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 0;
				}
			}
		}

		/// <summary>Getter for field alpha21</summary>
		public double alpha21
		{
			get { return Alpha21; }
			set
			{
				if (!(Alpha21 == value))
				{
					Alpha21 = value;
					numberOfIterationsDone = 0;
					Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised = false;
					Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised = false;
					Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised = false;
					Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised = false;
					Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised = false;
					Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = 0;
					Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 0;
				}
			}
		}

		/// <summary>Getter for field alpha22</summary>
		public double alpha22
		{
			get { return Alpha22; }
			set
			{
				if (!(Alpha22 == value))
				{
					Alpha22 = value;
					numberOfIterationsDone = 0;
					Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised = false;
					Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised = false;
					Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised = false;
					Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised = false;
					Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised = false;
					Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = 0;
					Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 0;
				}
			}
		}

		/// <summary>Getter for field beta11</summary>
		public double beta11
		{
			get { return Beta11; }
			set
			{
				if (!(Beta11 == value))
				{
					Beta11 = value;
					numberOfIterationsDone = 0;
					Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised = false;
					Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised = false;
					Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised = false;
					Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised = false;
					Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised = false;
					Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = 0;
					Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 0;
				}
			}
		}

		/// <summary>Getter for field beta12</summary>
		public double beta12
		{
			get { return Beta12; }
			set
			{
				if (!(Beta12 == value))
				{
					Beta12 = value;
					numberOfIterationsDone = 0;
					Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised = false;
					Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised = false;
					Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised = false;
					Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised = false;
					Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised = false;
					Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = 0;
					Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 0;
				}
			}
		}

		/// <summary>Getter for field beta21</summary>
		public double beta21
		{
			get { return Beta21; }
			set
			{
				if (!(Beta21 == value))
				{
					Beta21 = value;
					numberOfIterationsDone = 0;
					Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised = false;
					Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised = false;
					Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised = false;
					Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised = false;
					Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised = false;
					Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = 0;
					Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 0;
				}
			}
		}

		/// <summary>Getter for field beta22</summary>
		public double beta22
		{
			get { return Beta22; }
			set
			{
				if (!(Beta22 == value))
				{
					Beta22 = value;
					numberOfIterationsDone = 0;
					Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised = false;
					Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised = false;
					Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised = false;
					Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised = false;
					Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised = false;
					Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = 0;
					Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 0;
				}
			}
		}

		/// <summary>Getter for field assign</summary>
		public int[] assign
		{
			get { return Assign; }
			set
			{
				if ((value != null) && (value.Length != NGenes)) throw new System.ArgumentException("Provided array of length " + value.Length + " when length " + NGenes + " was expected for variable 'assign'");
				Assign = value;
				numberOfIterationsDone = 0;
				Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised = false;
				Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised = false;
				Changed_nGenes_assign_iterationsDone = 0;
				Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_iterationsDone = 0;
				Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised = false;
				Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised = false;
				Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = 0;
				Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 0;
			}
		}

		/// <summary>Getter for field assJagged</summary>
		public int[][] assJagged
		{
			get { return AssJagged; }
			set
			{
				if ((value != null) && (value.Length != NGenes)) throw new System.ArgumentException("Provided array of length " + value.Length + " when length " + NGenes + " was expected for variable 'assJagged'");
				AssJagged = value;
				numberOfIterationsDone = 0;
				Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised = false;
				Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised = false;
				Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised = false;
				Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised = false;
				Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised = false;
				Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = 0;
				Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 0;
			}
		}

		/// <summary>Getter for field alphaInitialiser</summary>
		public MicrosoftResearch.Infer.Distributions.IDistribution<double> alphaInitialiser
		{
			get { return AlphaInitialiser; }
			set
			{
				AlphaInitialiser = value;
				numberOfIterationsDone = 0;
				Changed_alphaInitialiser_iterationsDone = 0;
				Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised = false;
				Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_iterationsDone = 0;
				Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised = false;
				Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised = false;
				Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised = false;
				Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = 0;
				Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 0;
			}
		}

		/// <summary>Field backing the Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone property</summary>
		public int Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone;
		/// <summary>Field backing the Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone property</summary>
		public int Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone;
		/// <summary>Field backing the Constant_iterationsDone property</summary>
		public int Constant_iterationsDone;
		/// <summary>Field backing the Changed_nTerms_iterationsDone property</summary>
		public int Changed_nTerms_iterationsDone;
		/// <summary>Field backing the Changed_alphaInitialiser_iterationsDone property</summary>
		public int Changed_alphaInitialiser_iterationsDone;
		/// <summary>Field backing the Changed_nGenes_iterationsDone property</summary>
		public int Changed_nGenes_iterationsDone;
		/// <summary>Field backing the Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_iterationsDone property</summary>
		public int Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_iterationsDone;
		/// <summary>Field backing the Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised property</summary>
		public bool Changed_nGenes_missing_Init_assJagged_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialise6_isInitialised;
		/// <summary>Field backing the Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_iterationsDone property</summary>
		public int Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_iterationsDone;
		/// <summary>Field backing the Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised property</summary>
		public bool Changed_alphaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_betaInitialise7_isInitialised;
		/// <summary>Field backing the Changed_betaInitialiser_iterationsDone property</summary>
		public int Changed_betaInitialiser_iterationsDone;
		/// <summary>Field backing the Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_iterationsDone property</summary>
		public int Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_iterationsDone;
		/// <summary>Field backing the Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised property</summary>
		public bool Changed_betaInitialiser_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialise9_isInitialised;
		/// <summary>Field backing the Changed_nGenes_assign_iterationsDone property</summary>
		public int Changed_nGenes_assign_iterationsDone;
		/// <summary>Field backing the Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_iterationsDone property</summary>
		public int Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_iterationsDone;
		/// <summary>Field backing the Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised property</summary>
		public bool Changed_nGenes_assign_Init_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni11_isInitialised;
		/// <summary>Field backing the Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_iterationsDone property</summary>
		public int Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_iterationsDone;
		/// <summary>Field backing the Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised property</summary>
		public bool Changed_nTerms_Init_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaIni12_isInitialised;
		/// <summary>Field backing the betaSecond_use property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta betaSecond_use_F;
		/// <summary>Field backing the betaFirst_use_uses property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta[] betaFirst_use_uses_F;
		/// <summary>Field backing the alphaSecond_use property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta alphaSecond_use_F;
		/// <summary>Field backing the alphaFirst_use_uses property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta[] alphaFirst_use_uses_F;
		/// <summary>Field backing the terms property</summary>
		public MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Bernoulli,bool> terms_F;
		/// <summary>Field backing the alphaSecond_rep property</summary>
		public MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta,double> alphaSecond_rep_B;
		/// <summary>Field backing the alphaSecond_rep toDef property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta alphaSecond_rep_B_toDef;
		/// <summary>Field backing the alphaSecond_rep Result property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta alphaSecond_rep_F_marginal;
		/// <summary>Field backing the alphaFirst_rep Result property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta alphaFirst_rep_F_marginal;
		/// <summary>Field backing the alphaFirst_rep property</summary>
		public MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta,double> alphaFirst_rep_B;
		/// <summary>Field backing the betaSecond_rep property</summary>
		public MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta,double> betaSecond_rep_B;
		/// <summary>Field backing the betaSecond_rep toDef property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta betaSecond_rep_B_toDef;
		/// <summary>Field backing the betaSecond_rep Result property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta betaSecond_rep_F_marginal;
		/// <summary>Field backing the betaFirst_rep property</summary>
		public MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta,double> betaFirst_rep_B;
		/// <summary>Field backing the betaFirst_rep toDef property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta betaFirst_rep_B_toDef;
		/// <summary>Field backing the alphaFirst_rep2 toDef property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta alphaFirst_rep2_B_toDef;
		/// <summary>Field backing the alphaFirst_rep2 property</summary>
		public MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta,double> alphaFirst_rep2_B;
		/// <summary>Field backing the alphaFirst_rep2 Result property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta alphaFirst_rep2_F_marginal;
		/// <summary>Field backing the betaFirst_rep2 toDef property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta betaFirst_rep2_B_toDef;
		/// <summary>Field backing the betaFirst_rep2 Result property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta betaFirst_rep2_F_marginal;
		/// <summary>Field backing the betaFirst_rep2 property</summary>
		public MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta,double> betaFirst_rep2_B;
		/// <summary>Field backing the betaFirst_rep Result property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta betaFirst_rep_F_marginal;
		/// <summary>Field backing the vbool#0 property</summary>
		public MicrosoftResearch.Infer.Distributions.DistributionRefArray<MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Bernoulli,bool>,bool[]> vbool____0_use_B;
		/// <summary>Field backing the terms Result property</summary>
		public MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Bernoulli,bool> terms_use_F_marginal;
		/// <summary>Field backing the terms_assJagged property</summary>
		public MicrosoftResearch.Infer.Distributions.DistributionRefArray<MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Bernoulli,bool>,bool[]> terms_assJagged_F;
		/// <summary>Field backing the alphaFirst_rep toDef property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta alphaFirst_rep_B_toDef;
		/// <summary>Field backing the evidence Result property</summary>
		public MicrosoftResearch.Infer.Distributions.Bernoulli evidence_marginal_F;
		/// <summary>Field backing the alphaFirst Result property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta alphaFirst_marginal_F;
		/// <summary>Field backing the betaFirst Result property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta betaFirst_marginal_F;
		/// <summary>Field backing the alphaSecond Result property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta alphaSecond_marginal_F;
		/// <summary>Field backing the betaSecond Result property</summary>
		public MicrosoftResearch.Infer.Distributions.Beta betaSecond_marginal_F;
		/// <summary>Field backing the terms marginal property</summary>
		public MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Bernoulli,bool> terms_marginal_F;
		/// <summary>Field backing the vbool#0 Result property</summary>
		public MicrosoftResearch.Infer.Distributions.DistributionRefArray<MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Bernoulli,bool>,bool[]> vbool____0_marginal_F;
		/// <summary>Field backing the hprot Result property</summary>
		public MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Bernoulli,bool> hprot_marginal_F;
		/// <summary>Field backing the oprot Result property</summary>
		public MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Bernoulli,bool> oprot_marginal;
		/// <summary>Field backing the omrna Result property</summary>
		public MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Bernoulli,bool> omrna_marginal;
		#endregion
	}

}
