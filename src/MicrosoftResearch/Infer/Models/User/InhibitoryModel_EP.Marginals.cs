using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Distributions;
using System;

namespace MicrosoftResearch.Infer.Models.User
{
    public partial class InhibitoryModel_EP : IGeneratedAlgorithm
    {
        #region Accessors
        // Get marginal for parameter terms
        public DistributionStructArray<Bernoulli,bool> TermsMarginal()
        {
            return this.terms_marginal_F;
        }

        // Get marginal for parameter hiddenGene
        public DistributionStructArray<Bernoulli,bool> HiddenGeneMarginal()
        {
            return this.hiddenGene_marginal_F;
        }

        // Get marginal for parameter hiddenInh
        public DistributionStructArray<Bernoulli,bool> HiddenInhMarginal()
        {
            return this.hiddenInh_marginal_F;
        }

        // Get marginal for parameter pInit
        public Beta PInitMarginal()
        {
            return this.pInit_marginal_F;
        }

        // Get marginal for parameter inhInit
        public Beta InhInitMarginal()
        {
            return this.inhInit_marginal_F;
        }

        // Get marginal for parameter alphaGene
        public Beta AlphaGeneMarginal()
        {
            return this.alphaGene_marginal_F;
        }

        // Get marginal for parameter betaGene
        public Beta BetaGeneMarginal()
        {
            return this.betaGene_marginal_F;
        }

        // Get marginal for parameter alphaInh
        public Beta AlphaInhMarginal()
        {
            return this.alphaInh_marginal_F;
        }

        // Get marginal for parameter betaInh
        public Beta BetaInhMarginal()
        {
            return this.betaInh_marginal_F;
        }

        // Get marginal for array vbool____0 (hiddenInh)
        public DistributionRefArray<DistributionStructArray<Bernoulli,bool>, bool[]> Vbool____0Marginal()
        {
            // One Bernoulli array per element of hiddenInh, held as a jagged structure.
            return this.vbool____0_marginal_F;
        }
        #endregion

        /// <summary>
        /// Recomputes the point-mass marginals of the observed gene and inhibition arrays. The name
        /// lists every input whose change should invalidate this step; the iterationsDone flag
        /// records that it has already run for the current values.
        /// </summary>
        public void Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0()
        {
            // Returns early once the flag is 1, so repeated calls rebuild nothing until something
            // resets the flag to 0.
            if (this.Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone == 1) return;

            // Builds an NGenes-long array of uniform Bernoullis only to give SetPoint a container
            // of the right shape. ObservedInh is expected to hold NGenes entries to match.
            this.observedInh_marginal = new DistributionStructArray<Bernoulli,bool>(NGenes, (int index1) => 
                                {
                                    return MicrosoftResearch.Infer.Collections.ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                                });
            // SetPoint turns each element into a point mass on the observed bool, so this marginal
            // reports the data itself rather than an estimate.
            this.observedInh_marginal = Distribution.SetPoint<DistributionStructArray<Bernoulli,bool>, bool[]>(this.observedInh_marginal, ObservedInh);
            this.observedGene_marginal = new DistributionStructArray<Bernoulli,bool>(NGenes, (int index1) => 
                                {
                                    return MicrosoftResearch.Infer.Collections.ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
                                });
            // Same as for ObservedInh: ObservedGene is fixed as point masses over an array of
            // length NGenes.
            this.observedGene_marginal = Distribution.SetPoint<DistributionStructArray<Bernoulli,bool>, bool[]>(this.observedGene_marginal, ObservedGene);
            // Set only after both marginals are assigned, so a call that throws part way will redo
            // the whole step next time.
            this.Changed_nGenes_nTerms_observedInh_observedGene_pInit1_pInit2_inhInit1_inhInit2_alpha11_alpha12_alpha0_iterationsDone = 1;
        }

        // Get marginal for parameter observedInh
        public DistributionStructArray<Bernoulli,bool> ObservedInhMarginal()
        {
            return this.observedInh_marginal;
        }

        // Get marginal for parameter observedGene
        public DistributionStructArray<Bernoulli,bool> ObservedGeneMarginal()
        {
            return this.observedGene_marginal;
        }

        #region Events
        // Event that is raised when the progress of inference computation changes
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        #endregion
    }
}
