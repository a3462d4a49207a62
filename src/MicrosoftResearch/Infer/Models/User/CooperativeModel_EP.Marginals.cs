#pragma warning disable 1634, 1691
using System;
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Collections;
using MicrosoftResearch.Infer.Models;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer.Maths;
using MicrosoftResearch.Infer.Factors;
using MicrosoftResearch.Infer.Utils;

namespace MicrosoftResearch.Infer.Models.User
{
  /// <summary>
  /// Generated algorithm for performing inference.
  /// </summary>
  public partial class CooperativeModel_EP : IGeneratedAlgorithm
  {
    #region Marginal methods

    /// <summary>
    /// Gets the marginal distribution of 'evidence'.
    /// </summary>
    /// <returns>The marginal distribution.</returns>
    public Bernoulli EvidenceMarginal()
    {
      // These getters return the stored objects directly, so a caller that changes the result also
      // changes the value later getters see.
      return evidence_marginal_F;
    }

    /// <summary>
    /// Gets the marginal distribution of 'terms'.
    /// </summary>
    /// <returns>The marginal distribution.</returns>
    public DistributionStructArray<Bernoulli,bool> TermsMarginal()
    {
      return terms_marginal_F;
    }

    /// <summary>
    /// Gets the marginal distribution of 'hprot'.
    /// </summary>
    /// <returns>The marginal distribution.</returns>
    public DistributionStructArray<Bernoulli,bool> HprotMarginal()
    {
      return hprot_marginal_F;
    }

    /// <summary>
    /// Gets the marginal distribution of 'alphaFirst'.
    /// </summary>
    /// <returns>The marginal distribution.</returns>
    public Beta AlphaFirstMarginal()
    {
      return alphaFirst_marginal_F;
    }

    /// <summary>
    /// Gets the marginal distribution of 'betaFirst'.
    /// </summary>
    /// <returns>The marginal distribution.</returns>
    public Beta BetaFirstMarginal()
    {
      return betaFirst_marginal_F;
    }

    /// <summary>
    /// Gets the marginal distribution of 'alphaSecond'.
    /// </summary>
    /// <returns>The marginal distribution.</returns>
    public Beta AlphaSecondMarginal()
    {
      return alphaSecond_marginal_F;
    }

    /// <summary>
    /// Gets the marginal distribution of 'betaSecond'.
    /// </summary>
    /// <returns>The marginal distribution.</returns>
    public Beta BetaSecondMarginal()
    {
      return betaSecond_marginal_F;
    }

    /// <summary>
    /// Gets the marginal distribution of '_vbool__0'.
    /// </summary>
    /// <returns>The marginal distribution.</returns>
    public DistributionRefArray<DistributionStructArray<Bernoulli,bool>,bool[]> Vbool____0Marginal()
    {
      // One Bernoulli array per outer index, so inner lengths can differ between entries.
      return vbool____0_marginal_F;
    }

    // Declarations for special methods relating to handling missing data.

    /// <summary>
    /// Sets the marginals of 'oprot' and 'omrna' to the observed values.
    /// </summary>
    public void Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210()
    {
      // Runs at most once: the flag set below stays at 1 until other code resets it, so repeat
      // calls keep the marginals already built.
      if (Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone == 1)
      {
        return;
      }
      // Each of the NGenes entries starts uniform so that SetPoint below has a correctly sized
      // array to overwrite; Oprot is expected to hold NGenes values.
      this.oprot_marginal = new DistributionStructArray<Bernoulli,bool>(NGenes, (int index1) => ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli)));
      // SetPoint turns the observed on/off values into point masses, so these marginals report the
      // observations themselves rather than inferred beliefs.
      this.oprot_marginal = Distribution.SetPoint<DistributionStructArray<Bernoulli,bool>, bool[]>(this.oprot_marginal, Oprot);
      this.omrna_marginal = new DistributionStructArray<Bernoulli,bool>(NGenes, (int index1) => ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli)));
      this.omrna_marginal = Distribution.SetPoint<DistributionStructArray<Bernoulli,bool>, bool[]>(this.omrna_marginal, Omrna);
      // Setting the flag only after both arrays are rebuilt means an exception from SetPoint
      // leaves it at 0, so the next call retries.
      this.Changed_nGenes_nTerms_pInit_oprot_omrna_missing_alpha11_alpha12_alpha21_alpha22_beta11_beta12_beta210_iterationsDone = 1;
      return;
    }

    /// <summary>
    /// Gets the marginal distribution of 'oprot'.
    /// </summary>
    /// <returns>The marginal distribution.</returns>
    public DistributionStructArray<Bernoulli,bool> OprotMarginal()
    {
      // Holds nothing until the Changed method has run; the setup above fills it.
      return oprot_marginal;
    }

    /// <summary>
    /// Gets the marginal distribution of 'omrna'.
    /// </summary>
    /// <returns>The marginal distribution.</returns>
    public DistributionStructArray<Bernoulli,bool> OmrnaMarginal()
    {
      return omrna_marginal;
    }

    #endregion

    #region ProgressChangedEvent

    /// <summary>
    /// Event triggered every time inference makes progress.
    /// </summary>
    public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

    #endregion
  }
}
