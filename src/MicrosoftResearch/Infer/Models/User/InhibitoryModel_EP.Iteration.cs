/*
 * Runs a resumable number of message-passing sweeps over a Boolean model. Terms are Bernoulli
 * draws from one Beta-distributed rate, pInit. Each gene's hidden flag is the all-true combination
 * of its jagged list of terms. Each gene also has a hidden inhibitor flag drawn from inhInit. The
 * two flags, through nested two-way branches, pick which pair of the four replicated Beta
 * parameters explains the observed gene and inhibitor booleans. Local messages are rebuilt on
 * every call, while field messages persist between calls. Each pass runs the gene sweep, then the
 * term messages, then the inhibitor and four parameter blocks in a fixed order.
 */
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer.Collections;
using MicrosoftResearch.Infer.Factors;
namespace MicrosoftResearch.Infer.Models.User {
  public partial class InhibitoryModel_EP : IGeneratedAlgorithm {
    /// <summary>
    /// Brings the inference state up to numberOfIterations passes and then rewrites every posterior
    /// field: pInit, inhInit, the four alpha/beta parameters, terms, hiddenInh, vbool____0 and
    /// hiddenGene. The loop counter starts at the stored iterationsDone field, so repeated calls
    /// resume rather than restart. Only the locals declared below are reset on each call. Field
    /// messages such as inhInit_rep_F, pInit_rep_B, terms_assJagged_F, hiddenGene_F and the
    /// *_cond_hiddenGene_* copies keep their values from the previous call and seed the first pass.
    /// </summary>
    public void Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1(int numberOfIterations) {
      // A call with the count already reached does nothing at all, so the marginal fields are not
      // recomputed. Example: after 10 passes a call with 10 returns here. A call with 15 rebuilds
      // the locals and runs passes 10 to 14. A call with 5 runs no pass but still runs the priming
      // sweep, recomputes the marginals and stores 5 as the new counter.
      if (Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone == numberOfIterations) {
        return;
      }
      DistributionStructArray<Bernoulli, bool> terms_F = new DistributionStructArray<Bernoulli, bool>(NTerms);
      for (int t = 0; t < NTerms; t++) {
        terms_F[t] = Bernoulli.Uniform();
      }
      DistributionStructArray<Bernoulli, bool> hiddenInh_F = new DistributionStructArray<Bernoulli, bool>(NGenes);
      for (int i = 0; i < NGenes; i++) {
        hiddenInh_F[i] = Bernoulli.Uniform();
      }
      pInit_F = BetaFromTrueAndFalseCountsOp.SampleAverageConditional(PInit1, PInit2);
      Beta pInit_rep_F_marginal = ReplicateOp_Divide.MarginalInit<Beta>(pInit_F);
      DistributionStructArray<Beta, double> pInit_uses_F = new DistributionStructArray<Beta, double>(NTerms);
      for (int t = 0; t < NTerms; t++) {
        pInit_uses_F[t] = Beta.Uniform();
      }
      DistributionStructArray<Bernoulli, bool> terms_jaggedMarginal = JaggedSubarrayOp<bool>.MarginalInit<DistributionStructArray<Bernoulli, bool>>(terms_F);
      DistributionRefArray<DistributionStructArray<Bernoulli, bool>, bool[]> vbool____0_B = new DistributionRefArray<DistributionStructArray<Bernoulli, bool>, bool[]>(NGenes);
      for (int i = 0; i < NGenes; i++) {
        vbool____0_B[i] = new DistributionStructArray<Bernoulli, bool>(Assign[i]);
        for (int j = 0; j < Assign[i]; j++) {
          vbool____0_B[i][j] = Bernoulli.Uniform();
        }
      }
      // Each gene's hidden flag has six use slots. Only column 0, the message from the gene's
      // two-way case block, is written in this method. Columns 1 to 5 are only read through the
      // scalar copies taken below.
      Bernoulli[][] hiddenGene_uses_B = new Bernoulli[NGenes][];
      for (int i = 0; i < NGenes; i++) {
        hiddenGene_uses_B[i] = new Bernoulli[6];
        for (int j = 0; j < 6; j++) {
          hiddenGene_uses_B[i][j] = Bernoulli.Uniform();
        }
      }
      // These are the log-evidence terms for the branch with case index 1 of each gene's hidden
      // flag. Only entries 5 and 6 are written in this method. Every other entry stays uniform,
      // which has log odds zero and so leaves the combined evidence unchanged.
      Bernoulli[][] hiddenGene_case1_logOdds = new Bernoulli[NGenes][];
      for (int i = 0; i < NGenes; i++) {
        hiddenGene_case1_logOdds[i] = new Bernoulli[23];
        for (int j = 0; j < 23; j++) {
          hiddenGene_case1_logOdds[i][j] = Bernoulli.Uniform();
        }
      }
      Beta inhInitPrior_F = BetaFromTrueAndFalseCountsOp.SampleAverageConditional(InhInit1, InhInit2);
      // The definition-side forward message starts as a copy of InhInitialiser. SetTo on the next
      // line then makes it equal to the prior computed above.
      Beta inhInit_def_F = ArrayHelper.MakeCopy<Beta>((Beta)InhInitialiser);
      inhInit_def_F = ArrayHelper.SetTo<Beta>(inhInit_def_F, inhInitPrior_F);
      Bernoulli hiddenGene_uses_B1 = default(Bernoulli);
      // The assignment to i inside the body makes this loop run its body at most once, for i = 0.
      // The scalar therefore comes from gene 0's column 1. If NGenes is 0 it keeps its default
      // value. The same single-pass pattern is used for every *_uses_B1..B5 scalar below.
      for (int i = 0; i < NGenes; i++) {
        hiddenGene_uses_B1 = ArrayHelper.CopyStorage<Bernoulli>(hiddenGene_uses_B[i][1]);
        i = NGenes - 1;
      }
      Bernoulli[][] hiddenGene_uses_F = new Bernoulli[NGenes][];
      for (int i = 0; i < NGenes; i++) {
        hiddenGene_uses_F[i] = new Bernoulli[6];
        for (int j = 0; j < 6; j++) {
          hiddenGene_uses_F[i][j] = Bernoulli.Uniform();
        }
      }
      Bernoulli[][] hiddenInhIn1_uses_B = new Bernoulli[NGenes][];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn1_uses_B[i] = new Bernoulli[5];
        for (int j = 0; j < 5; j++) {
          hiddenInhIn1_uses_B[i][j] = Bernoulli.Uniform();
        }
      }
      Bernoulli[][] hiddenInhIn1_case0_logOdds = new Bernoulli[NGenes][];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn1_case0_logOdds[i] = new Bernoulli[6];
        for (int j = 0; j < 6; j++) {
          hiddenInhIn1_case0_logOdds[i][j] = Bernoulli.Uniform();
        }
      }
      Beta betaGenePrior_F = BetaFromTrueAndFalseCountsOp.SampleAverageConditional(Beta11, Beta12);
      // betaGene and betaInh both start their definition messages from BetaInitialiser. alphaGene
      // and alphaInh both start from AlphaInitialiser. Each is then overwritten with its own
      // prior.
      Beta betaGene_def_F = ArrayHelper.MakeCopy<Beta>((Beta)BetaInitialiser);
      betaGene_def_F = ArrayHelper.SetTo<Beta>(betaGene_def_F, betaGenePrior_F);
      Bernoulli hiddenGene_uses_B2 = default(Bernoulli);
      for (int i = 0; i < NGenes; i++) {
        hiddenGene_uses_B2 = ArrayHelper.CopyStorage<Bernoulli>(hiddenGene_uses_B[i][2]);
        i = NGenes - 1;
      }
      // Per-gene marginal of the inhibitor flag inside the branch where the gene flag's case index
      // is 1. It combines hiddenInh_F with the product of that branch's five use messages, so it
      // must be refreshed whenever a use message changes.
      Bernoulli[] hiddenInhIn1_marginal = new Bernoulli[NGenes];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn1_marginal[i] = ReplicateOp_Divide.MarginalInit<Bernoulli>(hiddenInh_F[i]);
      }
      Bernoulli hiddenInhIn1_uses_B1 = default(Bernoulli);
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn1_uses_B1 = ArrayHelper.CopyStorage<Bernoulli>(hiddenInhIn1_uses_B[i][1]);
        i = NGenes - 1;
      }
      Bernoulli[][] hiddenInhIn1_uses_F = new Bernoulli[NGenes][];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn1_uses_F[i] = new Bernoulli[5];
        for (int j = 0; j < 5; j++) {
          hiddenInhIn1_uses_F[i][j] = Bernoulli.Uniform();
        }
      }
      // Turns each observed gene boolean into a Beta message on the probability parameter. An
      // observed true gives Beta(2,1), with density proportional to p. An observed false gives
      // Beta(1,2), with density proportional to 1 - p.
      Beta[] betaGeneIn1_obs_B = new Beta[NGenes];
      for (int i = 0; i < NGenes; i++) {
        betaGeneIn1_obs_B[i] = BernoulliFromBetaOp.ProbTrueAverageConditional(ObservedGene[i]);
      }
      // Each one-entry conditional array holds the observation message for one branch. These
      // arrays are not written again in this method, so the gate calls read the same observation
      // message on every pass.
      DistributionStructArray<Beta, double>[] betaGeneIn1_cond_B = new DistributionStructArray<Beta, double>[NGenes];
      for (int i = 0; i < NGenes; i++) {
        betaGeneIn1_cond_B[i] = new DistributionStructArray<Beta, double>(1);
        betaGeneIn1_cond_B[i][0] = Beta.Uniform();
        betaGeneIn1_cond_B[i][0] = ArrayHelper.SetTo<Beta>(betaGeneIn1_cond_B[i][0], betaGeneIn1_obs_B[i]);
      }
      Beta[] betaGeneIn1_B = new Beta[NGenes];
      for (int i = 0; i < NGenes; i++) {
        betaGeneIn1_B[i] = Beta.Uniform();
      }
      DistributionStructArray<Beta, double>[] betaGene_cond_B = new DistributionStructArray<Beta, double>[NGenes];
      for (int i = 0; i < NGenes; i++) {
        betaGene_cond_B[i] = new DistributionStructArray<Beta, double>(2);
        for (int j = 0; j < 2; j++) {
          betaGene_cond_B[i][j] = Beta.Uniform();
        }
      }
      Bernoulli[][] hiddenInhIn0_uses_B = new Bernoulli[NGenes][];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn0_uses_B[i] = new Bernoulli[5];
        for (int j = 0; j < 5; j++) {
          hiddenInhIn0_uses_B[i][j] = Bernoulli.Uniform();
        }
      }
      Bernoulli[][] hiddenInhIn0_case0_logOdds = new Bernoulli[NGenes][];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn0_case0_logOdds[i] = new Bernoulli[6];
        for (int j = 0; j < 6; j++) {
          hiddenInhIn0_case0_logOdds[i][j] = Bernoulli.Uniform();
        }
      }
      Beta alphaGenePrior_F = BetaFromTrueAndFalseCountsOp.SampleAverageConditional(Alpha11, Alpha12);
      Beta alphaGene_def_F = ArrayHelper.MakeCopy<Beta>((Beta)AlphaInitialiser);
      alphaGene_def_F = ArrayHelper.SetTo<Beta>(alphaGene_def_F, alphaGenePrior_F);
      Bernoulli hiddenGene_uses_B4 = default(Bernoulli);
      for (int i = 0; i < NGenes; i++) {
        hiddenGene_uses_B4 = ArrayHelper.CopyStorage<Bernoulli>(hiddenGene_uses_B[i][4]);
        i = NGenes - 1;
      }
      Bernoulli hiddenInhIn1_uses_B3 = default(Bernoulli);
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn1_uses_B3 = ArrayHelper.CopyStorage<Bernoulli>(hiddenInhIn1_uses_B[i][3]);
        i = NGenes - 1;
      }
      Beta[] alphaGeneIn1_obs_B = new Beta[NGenes];
      for (int i = 0; i < NGenes; i++) {
        alphaGeneIn1_obs_B[i] = BernoulliFromBetaOp.ProbTrueAverageConditional(ObservedGene[i]);
      }
      DistributionStructArray<Beta, double>[] alphaGeneIn1_cond_B = new DistributionStructArray<Beta, double>[NGenes];
      for (int i = 0; i < NGenes; i++) {
        alphaGeneIn1_cond_B[i] = new DistributionStructArray<Beta, double>(1);
        alphaGeneIn1_cond_B[i][0] = Beta.Uniform();
        alphaGeneIn1_cond_B[i][0] = ArrayHelper.SetTo<Beta>(alphaGeneIn1_cond_B[i][0], alphaGeneIn1_obs_B[i]);
      }
      Beta[] alphaGeneIn1_B = new Beta[NGenes];
      for (int i = 0; i < NGenes; i++) {
        alphaGeneIn1_B[i] = Beta.Uniform();
      }
      DistributionStructArray<Beta, double>[] alphaGene_cond_B = new DistributionStructArray<Beta, double>[NGenes];
      for (int i = 0; i < NGenes; i++) {
        alphaGene_cond_B[i] = new DistributionStructArray<Beta, double>(2);
        for (int j = 0; j < 2; j++) {
          alphaGene_cond_B[i][j] = Beta.Uniform();
        }
      }
      Bernoulli hiddenInhIn0_uses_B1 = default(Bernoulli);
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn0_uses_B1 = ArrayHelper.CopyStorage<Bernoulli>(hiddenInhIn0_uses_B[i][1]);
        i = NGenes - 1;
      }
      Bernoulli[][] hiddenInhIn0_uses_F = new Bernoulli[NGenes][];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn0_uses_F[i] = new Bernoulli[5];
        for (int j = 0; j < 5; j++) {
          hiddenInhIn0_uses_F[i][j] = Bernoulli.Uniform();
        }
      }
      Beta[] alphaGeneIn0_obs_B = new Beta[NGenes];
      for (int i = 0; i < NGenes; i++) {
        alphaGeneIn0_obs_B[i] = BernoulliFromBetaOp.ProbTrueAverageConditional(ObservedGene[i]);
      }
      DistributionStructArray<Beta, double>[] alphaGeneIn0_cond_B = new DistributionStructArray<Beta, double>[NGenes];
      for (int i = 0; i < NGenes; i++) {
        alphaGeneIn0_cond_B[i] = new DistributionStructArray<Beta, double>(1);
        alphaGeneIn0_cond_B[i][0] = Beta.Uniform();
        alphaGeneIn0_cond_B[i][0] = ArrayHelper.SetTo<Beta>(alphaGeneIn0_cond_B[i][0], alphaGeneIn0_obs_B[i]);
      }
      Beta[] alphaGeneIn0_B = new Beta[NGenes];
      for (int i = 0; i < NGenes; i++) {
        alphaGeneIn0_B[i] = Beta.Uniform();
      }
      DistributionStructArray<Beta, double> alphaGene_uses_B = new DistributionStructArray<Beta, double>(NGenes);
      for (int i = 0; i < NGenes; i++) {
        alphaGene_uses_B[i] = Beta.Uniform();
      }
      Beta alphaGene_uses_B_toDef = ReplicateOp_Divide.ToDefInit<Beta>(alphaGene_def_F);
      Beta alphaGene_rep_marginal = ReplicateOp_Divide.MarginalInit<Beta>(alphaGene_def_F);
      Beta alphaInhPrior_F = BetaFromTrueAndFalseCountsOp.SampleAverageConditional(Alpha21, Alpha22);
      Beta alphaInh_def_F = ArrayHelper.MakeCopy<Beta>((Beta)AlphaInitialiser);
      alphaInh_def_F = ArrayHelper.SetTo<Beta>(alphaInh_def_F, alphaInhPrior_F);
      Bernoulli hiddenGene_uses_B3 = default(Bernoulli);
      for (int i = 0; i < NGenes; i++) {
        hiddenGene_uses_B3 = ArrayHelper.CopyStorage<Bernoulli>(hiddenGene_uses_B[i][3]);
        i = NGenes - 1;
      }
      Bernoulli hiddenInhIn1_uses_B2 = default(Bernoulli);
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn1_uses_B2 = ArrayHelper.CopyStorage<Bernoulli>(hiddenInhIn1_uses_B[i][2]);
        i = NGenes - 1;
      }
      Beta[] alphaInhIn1_obs_B = new Beta[NGenes];
      for (int i = 0; i < NGenes; i++) {
        alphaInhIn1_obs_B[i] = BernoulliFromBetaOp.ProbTrueAverageConditional(ObservedInh[i]);
      }
      DistributionStructArray<Beta, double>[] alphaInhIn1_cond_B = new DistributionStructArray<Beta, double>[NGenes];
      for (int i = 0; i < NGenes; i++) {
        alphaInhIn1_cond_B[i] = new DistributionStructArray<Beta, double>(1);
        alphaInhIn1_cond_B[i][0] = Beta.Uniform();
        alphaInhIn1_cond_B[i][0] = ArrayHelper.SetTo<Beta>(alphaInhIn1_cond_B[i][0], alphaInhIn1_obs_B[i]);
      }
      Beta[] alphaInhIn1_B = new Beta[NGenes];
      for (int i = 0; i < NGenes; i++) {
        alphaInhIn1_B[i] = Beta.Uniform();
      }
      DistributionStructArray<Beta, double>[] alphaInh_cond_B = new DistributionStructArray<Beta, double>[NGenes];
      for (int i = 0; i < NGenes; i++) {
        alphaInh_cond_B[i] = new DistributionStructArray<Beta, double>(2);
        for (int j = 0; j < 2; j++) {
          alphaInh_cond_B[i][j] = Beta.Uniform();
        }
      }
      Bernoulli hiddenInhIn0_uses_B2 = default(Bernoulli);
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn0_uses_B2 = ArrayHelper.CopyStorage<Bernoulli>(hiddenInhIn0_uses_B[i][2]);
        i = NGenes - 1;
      }
      Beta[] alphaInhIn0_obs_B = new Beta[NGenes];
      for (int i = 0; i < NGenes; i++) {
        alphaInhIn0_obs_B[i] = BernoulliFromBetaOp.ProbTrueAverageConditional(ObservedInh[i]);
      }
      DistributionStructArray<Beta, double>[] alphaInhIn0_cond_B = new DistributionStructArray<Beta, double>[NGenes];
      for (int i = 0; i < NGenes; i++) {
        alphaInhIn0_cond_B[i] = new DistributionStructArray<Beta, double>(1);
        alphaInhIn0_cond_B[i][0] = Beta.Uniform();
        alphaInhIn0_cond_B[i][0] = ArrayHelper.SetTo<Beta>(alphaInhIn0_cond_B[i][0], alphaInhIn0_obs_B[i]);
      }
      Beta[] alphaInhIn0_B = new Beta[NGenes];
      for (int i = 0; i < NGenes; i++) {
        alphaInhIn0_B[i] = Beta.Uniform();
      }
      DistributionStructArray<Beta, double> alphaInh_uses_B = new DistributionStructArray<Beta, double>(NGenes);
      for (int i = 0; i < NGenes; i++) {
        alphaInh_uses_B[i] = Beta.Uniform();
      }
      Beta alphaInh_uses_B_toDef = ReplicateOp_Divide.ToDefInit<Beta>(alphaInh_def_F);
      Beta alphaInh_rep_marginal = ReplicateOp_Divide.MarginalInit<Beta>(alphaInh_def_F);
      // Combined evidence for case index 0 inside the branch where the gene flag's case index is
      // 0. ReplicateOp_NoDivide multiplies all entries of the matching logOdds row into it, so log
      // odds add. For example, entries with log odds 0.5 and -1.5 give -1.0.
      Bernoulli[] hiddenInhIn0_case0_evidence = new Bernoulli[NGenes];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn0_case0_evidence[i] = Bernoulli.Uniform();
      }
      // Two case messages per gene. Entry 1 holds the case-1 evidence and entry 0 holds the case-0
      // evidence. CasesOp turns the pair into a message to the inhibitor flag and into the log
      // evidence of the whole block.
      DistributionStructArray<Bernoulli, bool>[] hiddenInhIn0_cases = new DistributionStructArray<Bernoulli, bool>[NGenes];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn0_cases[i] = new DistributionStructArray<Bernoulli, bool>(2);
        for (int j = 0; j < 2; j++) {
          hiddenInhIn0_cases[i][j] = Bernoulli.Uniform();
        }
      }
      Bernoulli[][] hiddenInhIn0_case1_logOdds = new Bernoulli[NGenes][];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn0_case1_logOdds[i] = new Bernoulli[6];
        for (int j = 0; j < 6; j++) {
          hiddenInhIn0_case1_logOdds[i][j] = Bernoulli.Uniform();
        }
      }
      Beta betaInhPrior_F = BetaFromTrueAndFalseCountsOp.SampleAverageConditional(Beta21, Beta22);
      Beta betaInh_def_F = ArrayHelper.MakeCopy<Beta>((Beta)BetaInitialiser);
      betaInh_def_F = ArrayHelper.SetTo<Beta>(betaInh_def_F, betaInhPrior_F);
      Bernoulli hiddenGene_uses_B5 = default(Bernoulli);
      for (int i = 0; i < NGenes; i++) {
        hiddenGene_uses_B5 = ArrayHelper.CopyStorage<Bernoulli>(hiddenGene_uses_B[i][5]);
        i = NGenes - 1;
      }
      Bernoulli hiddenInhIn1_uses_B4 = default(Bernoulli);
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn1_uses_B4 = ArrayHelper.CopyStorage<Bernoulli>(hiddenInhIn1_uses_B[i][4]);
        i = NGenes - 1;
      }
      Beta[] betaInhIn1_obs_B = new Beta[NGenes];
      for (int i = 0; i < NGenes; i++) {
        betaInhIn1_obs_B[i] = BernoulliFromBetaOp.ProbTrueAverageConditional(ObservedInh[i]);
      }
      DistributionStructArray<Beta, double>[] betaInhIn1_cond_B = new DistributionStructArray<Beta, double>[NGenes];
      for (int i = 0; i < NGenes; i++) {
        betaInhIn1_cond_B[i] = new DistributionStructArray<Beta, double>(1);
        betaInhIn1_cond_B[i][0] = Beta.Uniform();
        betaInhIn1_cond_B[i][0] = ArrayHelper.SetTo<Beta>(betaInhIn1_cond_B[i][0], betaInhIn1_obs_B[i]);
      }
      Beta[] betaInhIn1_B = new Beta[NGenes];
      for (int i = 0; i < NGenes; i++) {
        betaInhIn1_B[i] = Beta.Uniform();
      }
      DistributionStructArray<Beta, double>[] betaInh_cond_B = new DistributionStructArray<Beta, double>[NGenes];
      for (int i = 0; i < NGenes; i++) {
        betaInh_cond_B[i] = new DistributionStructArray<Beta, double>(2);
        for (int j = 0; j < 2; j++) {
          betaInh_cond_B[i][j] = Beta.Uniform();
        }
      }
      Bernoulli hiddenInhIn0_uses_B4 = default(Bernoulli);
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn0_uses_B4 = ArrayHelper.CopyStorage<Bernoulli>(hiddenInhIn0_uses_B[i][4]);
        i = NGenes - 1;
      }
      Beta[] betaInhIn0_obs_B = new Beta[NGenes];
      for (int i = 0; i < NGenes; i++) {
        betaInhIn0_obs_B[i] = BernoulliFromBetaOp.ProbTrueAverageConditional(ObservedInh[i]);
      }
      DistributionStructArray<Beta, double>[] betaInhIn0_cond_B = new DistributionStructArray<Beta, double>[NGenes];
      for (int i = 0; i < NGenes; i++) {
        betaInhIn0_cond_B[i] = new DistributionStructArray<Beta, double>(1);
        betaInhIn0_cond_B[i][0] = Beta.Uniform();
        betaInhIn0_cond_B[i][0] = ArrayHelper.SetTo<Beta>(betaInhIn0_cond_B[i][0], betaInhIn0_obs_B[i]);
      }
      Beta[] betaInhIn0_B = new Beta[NGenes];
      for (int i = 0; i < NGenes; i++) {
        betaInhIn0_B[i] = Beta.Uniform();
      }
      DistributionStructArray<Beta, double> betaInh_uses_B = new DistributionStructArray<Beta, double>(NGenes);
      for (int i = 0; i < NGenes; i++) {
        betaInh_uses_B[i] = Beta.Uniform();
      }
      Beta betaInh_uses_B_toDef = ReplicateOp_Divide.ToDefInit<Beta>(betaInh_def_F);
      Beta betaInh_rep_marginal = ReplicateOp_Divide.MarginalInit<Beta>(betaInh_def_F);
      Bernoulli[] hiddenInhIn0_case1_evidence = new Bernoulli[NGenes];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn0_case1_evidence[i] = Bernoulli.Uniform();
      }
      Bernoulli[] hiddenInhIn0_uses_B_toDef = new Bernoulli[NGenes];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn0_uses_B_toDef[i] = ReplicateOp_Divide.ToDefInit<Bernoulli>(hiddenInh_F[i]);
      }
      Bernoulli[] hiddenInhIn0_marginal = new Bernoulli[NGenes];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn0_marginal[i] = ReplicateOp_Divide.MarginalInit<Bernoulli>(hiddenInh_F[i]);
      }
      Bernoulli hiddenInhIn0_uses_B3 = default(Bernoulli);
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn0_uses_B3 = ArrayHelper.CopyStorage<Bernoulli>(hiddenInhIn0_uses_B[i][3]);
        i = NGenes - 1;
      }
      Beta[] betaGeneIn0_obs_B = new Beta[NGenes];
      for (int i = 0; i < NGenes; i++) {
        betaGeneIn0_obs_B[i] = BernoulliFromBetaOp.ProbTrueAverageConditional(ObservedGene[i]);
      }
      DistributionStructArray<Beta, double>[] betaGeneIn0_cond_B = new DistributionStructArray<Beta, double>[NGenes];
      for (int i = 0; i < NGenes; i++) {
        betaGeneIn0_cond_B[i] = new DistributionStructArray<Beta, double>(1);
        betaGeneIn0_cond_B[i][0] = Beta.Uniform();
        betaGeneIn0_cond_B[i][0] = ArrayHelper.SetTo<Beta>(betaGeneIn0_cond_B[i][0], betaGeneIn0_obs_B[i]);
      }
      Beta[] betaGeneIn0_B = new Beta[NGenes];
      for (int i = 0; i < NGenes; i++) {
        betaGeneIn0_B[i] = Beta.Uniform();
      }
      DistributionStructArray<Beta, double> betaGene_uses_B = new DistributionStructArray<Beta, double>(NGenes);
      for (int i = 0; i < NGenes; i++) {
        betaGene_uses_B[i] = Beta.Uniform();
      }
      Beta betaGene_uses_B_toDef = ReplicateOp_Divide.ToDefInit<Beta>(betaGene_def_F);
      Beta betaGene_rep_marginal = ReplicateOp_Divide.MarginalInit<Beta>(betaGene_def_F);
      Bernoulli[] hiddenInhIn1_case0_evidence = new Bernoulli[NGenes];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn1_case0_evidence[i] = Bernoulli.Uniform();
      }
      DistributionStructArray<Bernoulli, bool>[] hiddenInhIn1_cases = new DistributionStructArray<Bernoulli, bool>[NGenes];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn1_cases[i] = new DistributionStructArray<Bernoulli, bool>(2);
        for (int j = 0; j < 2; j++) {
          hiddenInhIn1_cases[i][j] = Bernoulli.Uniform();
        }
      }
      Bernoulli[][] hiddenInhIn1_case1_logOdds = new Bernoulli[NGenes][];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn1_case1_logOdds[i] = new Bernoulli[6];
        for (int j = 0; j < 6; j++) {
          hiddenInhIn1_case1_logOdds[i][j] = Bernoulli.Uniform();
        }
      }
      Bernoulli[] hiddenInhIn1_case1_evidence = new Bernoulli[NGenes];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn1_case1_evidence[i] = Bernoulli.Uniform();
      }
      Bernoulli[] hiddenInhIn1_uses_B_toDef = new Bernoulli[NGenes];
      for (int i = 0; i < NGenes; i++) {
        hiddenInhIn1_uses_B_toDef[i] = ReplicateOp_Divide.ToDefInit<Bernoulli>(hiddenInh_F[i]);
      }
      DistributionStructArray<Bernoulli, bool>[] hiddenInh_cond_B = new DistributionStructArray<Bernoulli, bool>[NGenes];
      for (int i = 0; i < NGenes; i++) {
        hiddenInh_cond_B[i] = new DistributionStructArray<Bernoulli, bool>(2);
        for (int j = 0; j < 2; j++) {
          hiddenInh_cond_B[i][j] = Bernoulli.Uniform();
        }
      }
      DistributionStructArray<Bernoulli, bool> hiddenInh_B = new DistributionStructArray<Bernoulli, bool>(NGenes);
      for (int i = 0; i < NGenes; i++) {
        hiddenInh_B[i] = Bernoulli.Uniform();
      }
      DistributionStructArray<Beta, double> inhInit_uses_B = new DistributionStructArray<Beta, double>(NGenes);
      for (int i = 0; i < NGenes; i++) {
        inhInit_uses_B[i] = Beta.Uniform();
      }
      Beta inhInit_uses_B_toDef = ReplicateOp_Divide.ToDefInit<Beta>(inhInit_def_F);
      Beta inhInit_rep_marginal = ReplicateOp_Divide.MarginalInit<Beta>(inhInit_def_F);
      // Per-gene combined evidence of each branch of the gene flag. After each update it is copied
      // into hiddenGene_cases, so hiddenGene_uses_B[i][0] sees the newest value.
      Bernoulli[] hiddenGene_case1_evidence = new Bernoulli[NGenes];
      for (int i = 0; i < NGenes; i++) {
        hiddenGene_case1_evidence[i] = Bernoulli.Uniform();
      }
      DistributionStructArray<Bernoulli, bool>[] hiddenGene_cases = new DistributionStructArray<Bernoulli, bool>[NGenes];
      for (int i = 0; i < NGenes; i++) {
        hiddenGene_cases[i] = new DistributionStructArray<Bernoulli, bool>(2);
        for (int j = 0; j < 2; j++) {
          hiddenGene_cases[i][j] = Bernoulli.Uniform();
        }
      }
      Bernoulli[][] hiddenGene_case0_logOdds = new Bernoulli[NGenes][];
      for (int i = 0; i < NGenes; i++) {
        hiddenGene_case0_logOdds[i] = new Bernoulli[23];
        for (int j = 0; j < 23; j++) {
          hiddenGene_case0_logOdds[i][j] = Bernoulli.Uniform();
        }
      }
      Bernoulli[] hiddenGene_case0_evidence = new Bernoulli[NGenes];
      for (int i = 0; i < NGenes; i++) {
        hiddenGene_case0_evidence[i] = Bernoulli.Uniform();
      }
      Bernoulli[] hiddenGene_uses_B_toDef = new Bernoulli[NGenes];
      for (int i = 0; i < NGenes; i++) {
        hiddenGene_uses_B_toDef[i] = ReplicateOp_Divide.ToDefInit<Bernoulli>(hiddenGene_F[i]);
      }
      DistributionStructArray<Bernoulli, bool> terms_B = new DistributionStructArray<Bernoulli, bool>(NTerms);
      for (int t = 0; t < NTerms; t++) {
        terms_B[t] = Bernoulli.Uniform();
      }
      for (int i = 0; i < NGenes; i++) {
        // Forward message to the inhibitor flag from its Beta parent. It is a Bernoulli whose
        // probability equals the mean of inhInit_rep_F[i], so Beta(3,1) gives 0.75.
        hiddenInh_F[i] = BernoulliFromBetaOp.SampleAverageConditional(inhInit_rep_F[i]);
        // Each observation adds its log evidence under the Beta chosen for this pair of branches.
        // Here the inhibitor uses betaInh and the gene uses betaGene. The other three blocks pair
        // alphaInh/alphaGene, betaInh/alphaGene and alphaInh/betaGene.
        hiddenInhIn0_case1_logOdds[i][5] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedInh[i], betaInh_cond_hiddenGene_index1__0_cond_hiddenInh_index1__1_F[i]));
        hiddenInhIn0_case1_logOdds[i][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedGene[i], betaGene_cond_hiddenGene_index1__0_cond_hiddenInh_index1__1_F[i]));
        // Multiplies the row's Bernoullis, so the block's evidence is the sum of entries 2 and 5.
        // All other entries are uniform and add zero.
        hiddenInhIn0_case1_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenInhIn0_case1_logOdds[i], hiddenInhIn0_case1_evidence[i]);
        hiddenInhIn0_cases[i][1] = ArrayHelper.SetTo<Bernoulli>(hiddenInhIn0_cases[i][1], hiddenInhIn0_case1_evidence[i]);
        hiddenInhIn0_case0_logOdds[i][5] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedInh[i], alphaInh_cond_hiddenGene_index1__0_cond_hiddenInh_index1__0_F[i]));
        hiddenInhIn0_case0_logOdds[i][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedGene[i], alphaGene_cond_hiddenGene_index1__0_cond_hiddenInh_index1__0_F[i]));
        hiddenInhIn0_case0_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenInhIn0_case0_logOdds[i], hiddenInhIn0_case0_evidence[i]);
        hiddenInhIn0_cases[i][0] = ArrayHelper.SetTo<Bernoulli>(hiddenInhIn0_cases[i][0], hiddenInhIn0_case0_evidence[i]);
        // Turns the two cases' evidence into one backward message to the inhibitor flag. That
        // message becomes use 0 of the flag inside this gene-flag branch.
        hiddenInhIn0_uses_B[i][0] = CasesOp.BAverageConditional(hiddenInhIn0_cases[i]);
        hiddenInhIn0_uses_B_toDef[i] = ReplicateOp_Divide.ToDef<Bernoulli>(hiddenInhIn0_uses_B[i], hiddenInhIn0_uses_B_toDef[i]);
        hiddenInhIn0_marginal[i] = ReplicateOp_Divide.Marginal<Bernoulli>(hiddenInhIn0_uses_B_toDef[i], hiddenInh_F[i], hiddenInhIn0_marginal[i]);
        hiddenInhIn0_uses_F[i][0] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn0_uses_B[i][0], hiddenInhIn0_marginal[i], 0, hiddenInhIn0_uses_F[i][0]);
        // Stores the log evidence of the whole inner case block as entry 6 of the outer branch's
        // row. That nests the inhibitor-level evidence inside the gene-level branch evidence.
        hiddenGene_case0_logOdds[i][6] = Bernoulli.FromLogOdds(CasesOp.LogEvidenceRatio(hiddenInhIn0_cases[i], hiddenInhIn0_uses_F[i][0]));
        // Uses 1 to 4 divide by the single-pass scalars copied from gene 0. Those scalars still
        // hold their uniform start, so these forward messages equal the marginal.
        hiddenInhIn0_uses_F[i][3] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn0_uses_B3, hiddenInhIn0_marginal[i], 3, hiddenInhIn0_uses_F[i][3]);
        hiddenInhIn0_uses_F[i][4] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn0_uses_B4, hiddenInhIn0_marginal[i], 4, hiddenInhIn0_uses_F[i][4]);
        hiddenInhIn0_uses_F[i][2] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn0_uses_B2, hiddenInhIn0_marginal[i], 2, hiddenInhIn0_uses_F[i][2]);
        hiddenInhIn0_uses_F[i][1] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn0_uses_B1, hiddenInhIn0_marginal[i], 1, hiddenInhIn0_uses_F[i][1]);
        // Entry 5 of the outer row is the log evidence of replicating the inhibitor flag into its
        // five uses. Together with entry 6 it forms this branch's total evidence.
        hiddenGene_case0_logOdds[i][5] = Bernoulli.FromLogOdds(ReplicateOp.LogEvidenceRatio<Bernoulli>(hiddenInhIn0_uses_B[i], hiddenInh_F[i], hiddenInhIn0_uses_F[i]));
        hiddenGene_case0_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenGene_case0_logOdds[i], hiddenGene_case0_evidence[i]);
        hiddenGene_cases[i][0] = ArrayHelper.SetTo<Bernoulli>(hiddenGene_cases[i][0], hiddenGene_case0_evidence[i]);
        hiddenInhIn1_case1_logOdds[i][5] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedInh[i], betaInh_cond_hiddenGene_index1__1_cond_hiddenInh_index1__1_F[i]));
        hiddenInhIn1_case1_logOdds[i][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedGene[i], alphaGene_cond_hiddenGene_index1__1_cond_hiddenInh_index1__1_F[i]));
        hiddenInhIn1_case1_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenInhIn1_case1_logOdds[i], hiddenInhIn1_case1_evidence[i]);
        hiddenInhIn1_cases[i][1] = ArrayHelper.SetTo<Bernoulli>(hiddenInhIn1_cases[i][1], hiddenInhIn1_case1_evidence[i]);
        hiddenInhIn1_case0_logOdds[i][5] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedInh[i], alphaInh_cond_hiddenGene_index1__1_cond_hiddenInh_index1__0_F[i]));
        hiddenInhIn1_case0_logOdds[i][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedGene[i], betaGene_cond_hiddenGene_index1__1_cond_hiddenInh_index1__0_F[i]));
        hiddenInhIn1_case0_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenInhIn1_case0_logOdds[i], hiddenInhIn1_case0_evidence[i]);
        hiddenInhIn1_cases[i][0] = ArrayHelper.SetTo<Bernoulli>(hiddenInhIn1_cases[i][0], hiddenInhIn1_case0_evidence[i]);
        hiddenInhIn1_uses_B[i][0] = CasesOp.BAverageConditional(hiddenInhIn1_cases[i]);
        hiddenInhIn1_uses_B_toDef[i] = ReplicateOp_Divide.ToDef<Bernoulli>(hiddenInhIn1_uses_B[i], hiddenInhIn1_uses_B_toDef[i]);
        hiddenInhIn1_marginal[i] = ReplicateOp_Divide.Marginal<Bernoulli>(hiddenInhIn1_uses_B_toDef[i], hiddenInh_F[i], hiddenInhIn1_marginal[i]);
        hiddenInhIn1_uses_F[i][0] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B[i][0], hiddenInhIn1_marginal[i], 0, hiddenInhIn1_uses_F[i][0]);
        hiddenGene_case1_logOdds[i][6] = Bernoulli.FromLogOdds(CasesOp.LogEvidenceRatio(hiddenInhIn1_cases[i], hiddenInhIn1_uses_F[i][0]));
        hiddenInhIn1_uses_F[i][4] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B4, hiddenInhIn1_marginal[i], 4, hiddenInhIn1_uses_F[i][4]);
        hiddenInhIn1_uses_F[i][2] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B2, hiddenInhIn1_marginal[i], 2, hiddenInhIn1_uses_F[i][2]);
        hiddenInhIn1_uses_F[i][3] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B3, hiddenInhIn1_marginal[i], 3, hiddenInhIn1_uses_F[i][3]);
        hiddenInhIn1_uses_F[i][1] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B1, hiddenInhIn1_marginal[i], 1, hiddenInhIn1_uses_F[i][1]);
        hiddenGene_case1_logOdds[i][5] = Bernoulli.FromLogOdds(ReplicateOp.LogEvidenceRatio<Bernoulli>(hiddenInhIn1_uses_B[i], hiddenInh_F[i], hiddenInhIn1_uses_F[i]));
        hiddenGene_case1_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenGene_case1_logOdds[i], hiddenGene_case1_evidence[i]);
        hiddenGene_cases[i][1] = ArrayHelper.SetTo<Bernoulli>(hiddenGene_cases[i][1], hiddenGene_case1_evidence[i]);
        // Turns the two branch evidences into the backward message to the gene flag. It is folded
        // into hiddenGene_uses_B_toDef with the five other uses, which are still uniform.
        hiddenGene_uses_B[i][0] = CasesOp.BAverageConditional(hiddenGene_cases[i]);
        hiddenGene_uses_B_toDef[i] = ReplicateOp_Divide.ToDef<Bernoulli>(hiddenGene_uses_B[i], hiddenGene_uses_B_toDef[i]);
        // Sends the all-true factor's message back to each term in this gene's list. It uses the
        // gene flag's combined backward message and the terms' forward messages from the previous
        // call or pass.
        vbool____0_B[i] = AllTrueOp.ArrayAverageConditional<DistributionStructArray<Bernoulli, bool>>(hiddenGene_uses_B_toDef[i], terms_assJagged_F[i], vbool____0_B[i]);
      }
      pInit_rep_F_marginal = ReplicateOp_Divide.Marginal<Beta>(pInit_rep_B_toDef, pInit_F, pInit_rep_F_marginal);
      for (int t = 0; t < NTerms; t++) {
        // Divides term t's own backward message out of the marginal to get pInit's forward message
        // to term t. The term's forward Bernoulli is then the mean of that Beta.
        pInit_uses_F[t] = ReplicateOp_Divide.UsesAverageConditional<Beta>(pInit_rep_B[t], pInit_rep_F_marginal, t, pInit_uses_F[t]);
        terms_F[t] = BernoulliFromBetaOp.SampleAverageConditional(pInit_uses_F[t]);
      }
      // Multiplies the terms' forward messages by the backward messages from every gene row that
      // indexes them through AssJagged. A term listed by several genes collects all their
      // messages.
      terms_jaggedMarginal = JaggedSubarrayOp<bool>.Marginal<DistributionStructArray<Bernoulli, bool>, Bernoulli, object, DistributionStructArray<Bernoulli, bool>>(terms_F, vbool____0_B, AssJagged, terms_jaggedMarginal);
      for (int i = 0; i < NGenes; i++) {
        // Gives each gene the forward messages for its listed terms with that gene's own backward
        // message removed. This avoids echoing a gene's evidence back to itself.
        terms_assJagged_F[i] = JaggedSubarrayOp<bool>.ItemsAverageConditional<DistributionStructArray<Bernoulli, bool>, Bernoulli, DistributionStructArray<Bernoulli, bool>>(vbool____0_B[i], terms_F, terms_jaggedMarginal, AssJagged, i, terms_assJagged_F[i]);
      }
      // The main passes. Each one runs the gene sweep, then the term and pInit messages, then the
      // inhibitor, betaInh, alphaGene, alphaInh and betaGene blocks. Each block reads messages
      // written earlier in the same pass.
      for (int iteration = Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone; iteration < numberOfIterations; iteration++) {
        for (int i = 0; i < NGenes; i++) {
          hiddenInh_F[i] = BernoulliFromBetaOp.SampleAverageConditional(inhInit_rep_F[i]);
          hiddenInhIn0_case1_logOdds[i][5] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedInh[i], betaInh_cond_hiddenGene_index1__0_cond_hiddenInh_index1__1_F[i]));
          hiddenInhIn0_case1_logOdds[i][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedGene[i], betaGene_cond_hiddenGene_index1__0_cond_hiddenInh_index1__1_F[i]));
          hiddenInhIn0_case1_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenInhIn0_case1_logOdds[i], hiddenInhIn0_case1_evidence[i]);
          hiddenInhIn0_cases[i][1] = ArrayHelper.SetTo<Bernoulli>(hiddenInhIn0_cases[i][1], hiddenInhIn0_case1_evidence[i]);
          hiddenInhIn0_case0_logOdds[i][5] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedInh[i], alphaInh_cond_hiddenGene_index1__0_cond_hiddenInh_index1__0_F[i]));
          hiddenInhIn0_case0_logOdds[i][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedGene[i], alphaGene_cond_hiddenGene_index1__0_cond_hiddenInh_index1__0_F[i]));
          hiddenInhIn0_case0_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenInhIn0_case0_logOdds[i], hiddenInhIn0_case0_evidence[i]);
          hiddenInhIn0_cases[i][0] = ArrayHelper.SetTo<Bernoulli>(hiddenInhIn0_cases[i][0], hiddenInhIn0_case0_evidence[i]);
          hiddenInhIn0_uses_B[i][0] = CasesOp.BAverageConditional(hiddenInhIn0_cases[i]);
          hiddenInhIn0_uses_B_toDef[i] = ReplicateOp_Divide.ToDef<Bernoulli>(hiddenInhIn0_uses_B[i], hiddenInhIn0_uses_B_toDef[i]);
          hiddenInhIn0_marginal[i] = ReplicateOp_Divide.Marginal<Bernoulli>(hiddenInhIn0_uses_B_toDef[i], hiddenInh_F[i], hiddenInhIn0_marginal[i]);
          hiddenInhIn0_uses_F[i][0] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn0_uses_B[i][0], hiddenInhIn0_marginal[i], 0, hiddenInhIn0_uses_F[i][0]);
          hiddenGene_case0_logOdds[i][6] = Bernoulli.FromLogOdds(CasesOp.LogEvidenceRatio(hiddenInhIn0_cases[i], hiddenInhIn0_uses_F[i][0]));
          hiddenInhIn0_uses_F[i][3] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn0_uses_B3, hiddenInhIn0_marginal[i], 3, hiddenInhIn0_uses_F[i][3]);
          hiddenInhIn0_uses_F[i][4] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn0_uses_B4, hiddenInhIn0_marginal[i], 4, hiddenInhIn0_uses_F[i][4]);
          hiddenInhIn0_uses_F[i][2] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn0_uses_B2, hiddenInhIn0_marginal[i], 2, hiddenInhIn0_uses_F[i][2]);
          hiddenInhIn0_uses_F[i][1] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn0_uses_B1, hiddenInhIn0_marginal[i], 1, hiddenInhIn0_uses_F[i][1]);
          hiddenGene_case0_logOdds[i][5] = Bernoulli.FromLogOdds(ReplicateOp.LogEvidenceRatio<Bernoulli>(hiddenInhIn0_uses_B[i], hiddenInh_F[i], hiddenInhIn0_uses_F[i]));
          hiddenGene_case0_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenGene_case0_logOdds[i], hiddenGene_case0_evidence[i]);
          hiddenGene_cases[i][0] = ArrayHelper.SetTo<Bernoulli>(hiddenGene_cases[i][0], hiddenGene_case0_evidence[i]);
          hiddenInhIn1_case1_logOdds[i][5] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedInh[i], betaInh_cond_hiddenGene_index1__1_cond_hiddenInh_index1__1_F[i]));
          hiddenInhIn1_case1_logOdds[i][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedGene[i], alphaGene_cond_hiddenGene_index1__1_cond_hiddenInh_index1__1_F[i]));
          hiddenInhIn1_case1_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenInhIn1_case1_logOdds[i], hiddenInhIn1_case1_evidence[i]);
          hiddenInhIn1_cases[i][1] = ArrayHelper.SetTo<Bernoulli>(hiddenInhIn1_cases[i][1], hiddenInhIn1_case1_evidence[i]);
          hiddenInhIn1_case0_logOdds[i][5] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedInh[i], alphaInh_cond_hiddenGene_index1__1_cond_hiddenInh_index1__0_F[i]));
          hiddenInhIn1_case0_logOdds[i][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedGene[i], betaGene_cond_hiddenGene_index1__1_cond_hiddenInh_index1__0_F[i]));
          hiddenInhIn1_case0_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenInhIn1_case0_logOdds[i], hiddenInhIn1_case0_evidence[i]);
          hiddenInhIn1_cases[i][0] = ArrayHelper.SetTo<Bernoulli>(hiddenInhIn1_cases[i][0], hiddenInhIn1_case0_evidence[i]);
          hiddenInhIn1_uses_B[i][0] = CasesOp.BAverageConditional(hiddenInhIn1_cases[i]);
          hiddenInhIn1_uses_B_toDef[i] = ReplicateOp_Divide.ToDef<Bernoulli>(hiddenInhIn1_uses_B[i], hiddenInhIn1_uses_B_toDef[i]);
          hiddenInhIn1_marginal[i] = ReplicateOp_Divide.Marginal<Bernoulli>(hiddenInhIn1_uses_B_toDef[i], hiddenInh_F[i], hiddenInhIn1_marginal[i]);
          hiddenInhIn1_uses_F[i][0] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B[i][0], hiddenInhIn1_marginal[i], 0, hiddenInhIn1_uses_F[i][0]);
          hiddenGene_case1_logOdds[i][6] = Bernoulli.FromLogOdds(CasesOp.LogEvidenceRatio(hiddenInhIn1_cases[i], hiddenInhIn1_uses_F[i][0]));
          hiddenInhIn1_uses_F[i][4] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B4, hiddenInhIn1_marginal[i], 4, hiddenInhIn1_uses_F[i][4]);
          hiddenInhIn1_uses_F[i][2] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B2, hiddenInhIn1_marginal[i], 2, hiddenInhIn1_uses_F[i][2]);
          hiddenInhIn1_uses_F[i][3] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B3, hiddenInhIn1_marginal[i], 3, hiddenInhIn1_uses_F[i][3]);
          hiddenInhIn1_uses_F[i][1] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B1, hiddenInhIn1_marginal[i], 1, hiddenInhIn1_uses_F[i][1]);
          hiddenGene_case1_logOdds[i][5] = Bernoulli.FromLogOdds(ReplicateOp.LogEvidenceRatio<Bernoulli>(hiddenInhIn1_uses_B[i], hiddenInh_F[i], hiddenInhIn1_uses_F[i]));
          hiddenGene_case1_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenGene_case1_logOdds[i], hiddenGene_case1_evidence[i]);
          hiddenGene_cases[i][1] = ArrayHelper.SetTo<Bernoulli>(hiddenGene_cases[i][1], hiddenGene_case1_evidence[i]);
          hiddenGene_uses_B[i][0] = CasesOp.BAverageConditional(hiddenGene_cases[i]);
          hiddenGene_uses_B_toDef[i] = ReplicateOp_Divide.ToDef<Bernoulli>(hiddenGene_uses_B[i], hiddenGene_uses_B_toDef[i]);
          vbool____0_B[i] = AllTrueOp.ArrayAverageConditional<DistributionStructArray<Bernoulli, bool>>(hiddenGene_uses_B_toDef[i], terms_assJagged_F[i], vbool____0_B[i]);
        }
        // Collects every gene row's backward messages onto the flat terms array through the
        // AssJagged indices. Rows that share a term are multiplied together.
        terms_B = JaggedSubarrayOp<bool>.ArrayAverageConditional<Bernoulli, DistributionStructArray<Bernoulli, bool>, DistributionStructArray<Bernoulli, bool>>(vbool____0_B, AssJagged, terms_B);
        for (int t = 0; t < NTerms; t++) {
          // Turns each term's backward Bernoulli into a Beta message on pInit, given the current
          // forward message to that term.
          pInit_rep_B[t] = BernoulliFromBetaOp.ProbTrueAverageConditional(terms_B[t], pInit_uses_F[t]);
        }
        pInit_rep_B_toDef = ReplicateOp_Divide.ToDef<Beta>(pInit_rep_B, pInit_rep_B_toDef);
        for (int i = 0; i < NGenes; i++) {
          hiddenInh_cond_B[i][1] = ArrayHelper.SetTo<Bernoulli>(hiddenInh_cond_B[i][1], hiddenInhIn0_uses_B_toDef[i]);
          hiddenInh_cond_B[i][0] = ArrayHelper.SetTo<Bernoulli>(hiddenInh_cond_B[i][0], hiddenInhIn1_uses_B_toDef[i]);
        }
        pInit_rep_F_marginal = ReplicateOp_Divide.Marginal<Beta>(pInit_rep_B_toDef, pInit_F, pInit_rep_F_marginal);
        for (int t = 0; t < NTerms; t++) {
          pInit_uses_F[t] = ReplicateOp_Divide.UsesAverageConditional<Beta>(pInit_rep_B[t], pInit_rep_F_marginal, t, pInit_uses_F[t]);
          terms_F[t] = BernoulliFromBetaOp.SampleAverageConditional(pInit_uses_F[t]);
        }
        terms_jaggedMarginal = JaggedSubarrayOp<bool>.Marginal<DistributionStructArray<Bernoulli, bool>, Bernoulli, object, DistributionStructArray<Bernoulli, bool>>(terms_F, vbool____0_B, AssJagged, terms_jaggedMarginal);
        for (int i = 0; i < NGenes; i++) {
          terms_assJagged_F[i] = JaggedSubarrayOp<bool>.ItemsAverageConditional<DistributionStructArray<Bernoulli, bool>, Bernoulli, DistributionStructArray<Bernoulli, bool>>(vbool____0_B[i], terms_F, terms_jaggedMarginal, AssJagged, i, terms_assJagged_F[i]);
          // The gene flag's forward message is the probability that all its listed terms are true.
          // Example: terms at 0.9 and 0.5 give 0.45. An empty list gives a flag that is surely
          // true.
          hiddenGene_F[i] = AllTrueOp.AllTrueAverageConditional(terms_assJagged_F[i]);
          hiddenGene_index1__selector_uses_F_marginal[i] = ReplicateOp_Divide.Marginal<Bernoulli>(hiddenGene_uses_B_toDef[i], hiddenGene_F[i], hiddenGene_index1__selector_uses_F_marginal[i]);
          hiddenGene_uses_F[i][1] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenGene_uses_B1, hiddenGene_index1__selector_uses_F_marginal[i], 1, hiddenGene_uses_F[i][1]);
          // Mixes the two branch messages to the inhibitor flag, weighted by the gene flag's
          // forward use 1. The { 1, 0 } array matches each entry of hiddenInh_cond_B[i] to a case
          // index.
          hiddenInh_B[i] = GateEnterPartialOp<bool>.ValueAverageConditional<Bernoulli>(hiddenInh_cond_B[i], hiddenGene_uses_F[i][1], hiddenInh_F[i], new int[] { 1, 0 }, hiddenInh_B[i]);
          // Turns the inhibitor flag's backward message into a Beta message on that gene's copy of
          // inhInit.
          inhInit_uses_B[i] = BernoulliFromBetaOp.ProbTrueAverageConditional(hiddenInh_B[i], inhInit_rep_F[i]);
        }
        inhInit_uses_B_toDef = ReplicateOp_Divide.ToDef<Beta>(inhInit_uses_B, inhInit_uses_B_toDef);
        inhInit_rep_marginal = ReplicateOp_Divide.Marginal<Beta>(inhInit_uses_B_toDef, inhInit_def_F, inhInit_rep_marginal);
        for (int i = 0; i < NGenes; i++) {
          inhInit_rep_F[i] = ReplicateOp_Divide.UsesAverageConditional<Beta>(inhInit_uses_B[i], inhInit_rep_marginal, i, inhInit_rep_F[i]);
          // Sends the fixed observation message for betaInh up to the parameter, gated by the
          // branch flag's use 4. Only the case in the index array contributes, and the entry it
          // fills depends on the branch.
          betaInhIn0_B[i] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(betaInhIn0_cond_B[i], hiddenInhIn0_uses_F[i][4], betaInh_cond_hiddenGene_index1__0_F[i], new int[] { 1 }, betaInhIn0_B[i]);
          betaInh_cond_B[i][1] = ArrayHelper.SetTo<Beta>(betaInh_cond_B[i][1], betaInhIn0_B[i]);
          betaInhIn1_B[i] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(betaInhIn1_cond_B[i], hiddenInhIn1_uses_F[i][4], betaInh_cond_hiddenGene_index1__1_F[i], new int[] { 1 }, betaInhIn1_B[i]);
          betaInh_cond_B[i][0] = ArrayHelper.SetTo<Beta>(betaInh_cond_B[i][0], betaInhIn1_B[i]);
          hiddenGene_uses_F[i][5] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenGene_uses_B5, hiddenGene_index1__selector_uses_F_marginal[i], 5, hiddenGene_uses_F[i][5]);
          betaInh_uses_B[i] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(betaInh_cond_B[i], hiddenGene_uses_F[i][5], betaInh_rep_F[i], new int[] { 1, 0 }, betaInh_uses_B[i]);
        }
        betaInh_uses_B_toDef = ReplicateOp_Divide.ToDef<Beta>(betaInh_uses_B, betaInh_uses_B_toDef);
        betaInh_rep_marginal = ReplicateOp_Divide.Marginal<Beta>(betaInh_uses_B_toDef, betaInh_def_F, betaInh_rep_marginal);
        for (int i = 0; i < NGenes; i++) {
          betaInh_rep_F[i] = ReplicateOp_Divide.UsesAverageConditional<Beta>(betaInh_uses_B[i], betaInh_rep_marginal, i, betaInh_rep_F[i]);
          betaInh_cond_hiddenGene_index1__1_F[i] = ArrayHelper.SetTo<Beta>(betaInh_cond_hiddenGene_index1__1_F[i], betaInh_rep_F[i]);
          betaInh_cond_hiddenGene_index1__1_cond_hiddenInh_index1__1_F[i] = ArrayHelper.SetTo<Beta>(betaInh_cond_hiddenGene_index1__1_cond_hiddenInh_index1__1_F[i], betaInh_cond_hiddenGene_index1__1_F[i]);
          alphaGeneIn0_B[i] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(alphaGeneIn0_cond_B[i], hiddenInhIn0_uses_F[i][1], alphaGene_cond_hiddenGene_index1__0_F[i], new int[] { 0 }, alphaGeneIn0_B[i]);
          alphaGene_cond_B[i][1] = ArrayHelper.SetTo<Beta>(alphaGene_cond_B[i][1], alphaGeneIn0_B[i]);
          hiddenInhIn1_case1_logOdds[i][5] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedInh[i], betaInh_cond_hiddenGene_index1__1_cond_hiddenInh_index1__1_F[i]));
          hiddenInhIn1_case1_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenInhIn1_case1_logOdds[i], hiddenInhIn1_case1_evidence[i]);
          hiddenInhIn1_cases[i][1] = ArrayHelper.SetTo<Bernoulli>(hiddenInhIn1_cases[i][1], hiddenInhIn1_case1_evidence[i]);
          hiddenInhIn1_uses_B[i][0] = CasesOp.BAverageConditional(hiddenInhIn1_cases[i]);
          hiddenInhIn1_uses_B_toDef[i] = ReplicateOp_Divide.ToDef<Bernoulli>(hiddenInhIn1_uses_B[i], hiddenInhIn1_uses_B_toDef[i]);
          hiddenInhIn1_marginal[i] = ReplicateOp_Divide.Marginal<Bernoulli>(hiddenInhIn1_uses_B_toDef[i], hiddenInh_F[i], hiddenInhIn1_marginal[i]);
          hiddenInhIn1_uses_F[i][3] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B3, hiddenInhIn1_marginal[i], 3, hiddenInhIn1_uses_F[i][3]);
          alphaGeneIn1_B[i] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(alphaGeneIn1_cond_B[i], hiddenInhIn1_uses_F[i][3], alphaGene_cond_hiddenGene_index1__1_F[i], new int[] { 1 }, alphaGeneIn1_B[i]);
          alphaGene_cond_B[i][0] = ArrayHelper.SetTo<Beta>(alphaGene_cond_B[i][0], alphaGeneIn1_B[i]);
          hiddenInhIn1_uses_F[i][0] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B[i][0], hiddenInhIn1_marginal[i], 0, hiddenInhIn1_uses_F[i][0]);
          hiddenGene_case1_logOdds[i][6] = Bernoulli.FromLogOdds(CasesOp.LogEvidenceRatio(hiddenInhIn1_cases[i], hiddenInhIn1_uses_F[i][0]));
          hiddenInhIn1_uses_F[i][4] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B4, hiddenInhIn1_marginal[i], 4, hiddenInhIn1_uses_F[i][4]);
          hiddenInhIn1_uses_F[i][2] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B2, hiddenInhIn1_marginal[i], 2, hiddenInhIn1_uses_F[i][2]);
          hiddenInhIn1_uses_F[i][1] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B1, hiddenInhIn1_marginal[i], 1, hiddenInhIn1_uses_F[i][1]);
          hiddenGene_case1_logOdds[i][5] = Bernoulli.FromLogOdds(ReplicateOp.LogEvidenceRatio<Bernoulli>(hiddenInhIn1_uses_B[i], hiddenInh_F[i], hiddenInhIn1_uses_F[i]));
          hiddenGene_case1_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenGene_case1_logOdds[i], hiddenGene_case1_evidence[i]);
          hiddenGene_cases[i][1] = ArrayHelper.SetTo<Bernoulli>(hiddenGene_cases[i][1], hiddenGene_case1_evidence[i]);
          hiddenGene_uses_B[i][0] = CasesOp.BAverageConditional(hiddenGene_cases[i]);
          hiddenGene_uses_B_toDef[i] = ReplicateOp_Divide.ToDef<Bernoulli>(hiddenGene_uses_B[i], hiddenGene_uses_B_toDef[i]);
          hiddenGene_index1__selector_uses_F_marginal[i] = ReplicateOp_Divide.Marginal<Bernoulli>(hiddenGene_uses_B_toDef[i], hiddenGene_F[i], hiddenGene_index1__selector_uses_F_marginal[i]);
          hiddenGene_uses_F[i][4] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenGene_uses_B4, hiddenGene_index1__selector_uses_F_marginal[i], 4, hiddenGene_uses_F[i][4]);
          alphaGene_uses_B[i] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(alphaGene_cond_B[i], hiddenGene_uses_F[i][4], alphaGene_rep_F[i], new int[] { 1, 0 }, alphaGene_uses_B[i]);
        }
        alphaGene_uses_B_toDef = ReplicateOp_Divide.ToDef<Beta>(alphaGene_uses_B, alphaGene_uses_B_toDef);
        alphaGene_rep_marginal = ReplicateOp_Divide.Marginal<Beta>(alphaGene_uses_B_toDef, alphaGene_def_F, alphaGene_rep_marginal);
        for (int i = 0; i < NGenes; i++) {
          alphaGene_rep_F[i] = ReplicateOp_Divide.UsesAverageConditional<Beta>(alphaGene_uses_B[i], alphaGene_rep_marginal, i, alphaGene_rep_F[i]);
          alphaGene_cond_hiddenGene_index1__1_F[i] = ArrayHelper.SetTo<Beta>(alphaGene_cond_hiddenGene_index1__1_F[i], alphaGene_rep_F[i]);
          alphaGene_cond_hiddenGene_index1__1_cond_hiddenInh_index1__1_F[i] = ArrayHelper.SetTo<Beta>(alphaGene_cond_hiddenGene_index1__1_cond_hiddenInh_index1__1_F[i], alphaGene_cond_hiddenGene_index1__1_F[i]);
          alphaInhIn0_B[i] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(alphaInhIn0_cond_B[i], hiddenInhIn0_uses_F[i][2], alphaInh_cond_hiddenGene_index1__0_F[i], new int[] { 0 }, alphaInhIn0_B[i]);
          alphaInh_cond_B[i][1] = ArrayHelper.SetTo<Beta>(alphaInh_cond_B[i][1], alphaInhIn0_B[i]);
          hiddenInhIn1_case1_logOdds[i][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedGene[i], alphaGene_cond_hiddenGene_index1__1_cond_hiddenInh_index1__1_F[i]));
          hiddenInhIn1_case1_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenInhIn1_case1_logOdds[i], hiddenInhIn1_case1_evidence[i]);
          hiddenInhIn1_cases[i][1] = ArrayHelper.SetTo<Bernoulli>(hiddenInhIn1_cases[i][1], hiddenInhIn1_case1_evidence[i]);
          hiddenInhIn1_uses_B[i][0] = CasesOp.BAverageConditional(hiddenInhIn1_cases[i]);
          hiddenInhIn1_uses_B_toDef[i] = ReplicateOp_Divide.ToDef<Bernoulli>(hiddenInhIn1_uses_B[i], hiddenInhIn1_uses_B_toDef[i]);
          hiddenInhIn1_marginal[i] = ReplicateOp_Divide.Marginal<Bernoulli>(hiddenInhIn1_uses_B_toDef[i], hiddenInh_F[i], hiddenInhIn1_marginal[i]);
          hiddenInhIn1_uses_F[i][2] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B2, hiddenInhIn1_marginal[i], 2, hiddenInhIn1_uses_F[i][2]);
          alphaInhIn1_B[i] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(alphaInhIn1_cond_B[i], hiddenInhIn1_uses_F[i][2], alphaInh_cond_hiddenGene_index1__1_F[i], new int[] { 0 }, alphaInhIn1_B[i]);
          alphaInh_cond_B[i][0] = ArrayHelper.SetTo<Beta>(alphaInh_cond_B[i][0], alphaInhIn1_B[i]);
          hiddenInhIn1_uses_F[i][0] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B[i][0], hiddenInhIn1_marginal[i], 0, hiddenInhIn1_uses_F[i][0]);
          hiddenGene_case1_logOdds[i][6] = Bernoulli.FromLogOdds(CasesOp.LogEvidenceRatio(hiddenInhIn1_cases[i], hiddenInhIn1_uses_F[i][0]));
          hiddenInhIn1_uses_F[i][4] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B4, hiddenInhIn1_marginal[i], 4, hiddenInhIn1_uses_F[i][4]);
          hiddenInhIn1_uses_F[i][3] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B3, hiddenInhIn1_marginal[i], 3, hiddenInhIn1_uses_F[i][3]);
          hiddenInhIn1_uses_F[i][1] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B1, hiddenInhIn1_marginal[i], 1, hiddenInhIn1_uses_F[i][1]);
          hiddenGene_case1_logOdds[i][5] = Bernoulli.FromLogOdds(ReplicateOp.LogEvidenceRatio<Bernoulli>(hiddenInhIn1_uses_B[i], hiddenInh_F[i], hiddenInhIn1_uses_F[i]));
          hiddenGene_case1_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenGene_case1_logOdds[i], hiddenGene_case1_evidence[i]);
          hiddenGene_cases[i][1] = ArrayHelper.SetTo<Bernoulli>(hiddenGene_cases[i][1], hiddenGene_case1_evidence[i]);
          hiddenGene_uses_B[i][0] = CasesOp.BAverageConditional(hiddenGene_cases[i]);
          hiddenGene_uses_B_toDef[i] = ReplicateOp_Divide.ToDef<Bernoulli>(hiddenGene_uses_B[i], hiddenGene_uses_B_toDef[i]);
          hiddenGene_index1__selector_uses_F_marginal[i] = ReplicateOp_Divide.Marginal<Bernoulli>(hiddenGene_uses_B_toDef[i], hiddenGene_F[i], hiddenGene_index1__selector_uses_F_marginal[i]);
          hiddenGene_uses_F[i][3] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenGene_uses_B3, hiddenGene_index1__selector_uses_F_marginal[i], 3, hiddenGene_uses_F[i][3]);
          alphaInh_uses_B[i] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(alphaInh_cond_B[i], hiddenGene_uses_F[i][3], alphaInh_rep_F[i], new int[] { 1, 0 }, alphaInh_uses_B[i]);
        }
        alphaInh_uses_B_toDef = ReplicateOp_Divide.ToDef<Beta>(alphaInh_uses_B, alphaInh_uses_B_toDef);
        alphaInh_rep_marginal = ReplicateOp_Divide.Marginal<Beta>(alphaInh_uses_B_toDef, alphaInh_def_F, alphaInh_rep_marginal);
        for (int i = 0; i < NGenes; i++) {
          alphaInh_rep_F[i] = ReplicateOp_Divide.UsesAverageConditional<Beta>(alphaInh_uses_B[i], alphaInh_rep_marginal, i, alphaInh_rep_F[i]);
          alphaInh_cond_hiddenGene_index1__1_F[i] = ArrayHelper.SetTo<Beta>(alphaInh_cond_hiddenGene_index1__1_F[i], alphaInh_rep_F[i]);
          alphaInh_cond_hiddenGene_index1__1_cond_hiddenInh_index1__0_F[i] = ArrayHelper.SetTo<Beta>(alphaInh_cond_hiddenGene_index1__1_cond_hiddenInh_index1__0_F[i], alphaInh_cond_hiddenGene_index1__1_F[i]);
          betaGeneIn0_B[i] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(betaGeneIn0_cond_B[i], hiddenInhIn0_uses_F[i][3], betaGene_cond_hiddenGene_index1__0_F[i], new int[] { 1 }, betaGeneIn0_B[i]);
          betaGene_cond_B[i][1] = ArrayHelper.SetTo<Beta>(betaGene_cond_B[i][1], betaGeneIn0_B[i]);
          hiddenInhIn1_case0_logOdds[i][5] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(ObservedInh[i], alphaInh_cond_hiddenGene_index1__1_cond_hiddenInh_index1__0_F[i]));
          hiddenInhIn1_case0_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenInhIn1_case0_logOdds[i], hiddenInhIn1_case0_evidence[i]);
          hiddenInhIn1_cases[i][0] = ArrayHelper.SetTo<Bernoulli>(hiddenInhIn1_cases[i][0], hiddenInhIn1_case0_evidence[i]);
          hiddenInhIn1_uses_B[i][0] = CasesOp.BAverageConditional(hiddenInhIn1_cases[i]);
          hiddenInhIn1_uses_B_toDef[i] = ReplicateOp_Divide.ToDef<Bernoulli>(hiddenInhIn1_uses_B[i], hiddenInhIn1_uses_B_toDef[i]);
          hiddenInhIn1_marginal[i] = ReplicateOp_Divide.Marginal<Bernoulli>(hiddenInhIn1_uses_B_toDef[i], hiddenInh_F[i], hiddenInhIn1_marginal[i]);
          hiddenInhIn1_uses_F[i][1] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B1, hiddenInhIn1_marginal[i], 1, hiddenInhIn1_uses_F[i][1]);
          betaGeneIn1_B[i] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(betaGeneIn1_cond_B[i], hiddenInhIn1_uses_F[i][1], betaGene_cond_hiddenGene_index1__1_F[i], new int[] { 0 }, betaGeneIn1_B[i]);
          betaGene_cond_B[i][0] = ArrayHelper.SetTo<Beta>(betaGene_cond_B[i][0], betaGeneIn1_B[i]);
          hiddenInhIn1_uses_F[i][0] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B[i][0], hiddenInhIn1_marginal[i], 0, hiddenInhIn1_uses_F[i][0]);
          hiddenGene_case1_logOdds[i][6] = Bernoulli.FromLogOdds(CasesOp.LogEvidenceRatio(hiddenInhIn1_cases[i], hiddenInhIn1_uses_F[i][0]));
          hiddenInhIn1_uses_F[i][4] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B4, hiddenInhIn1_marginal[i], 4, hiddenInhIn1_uses_F[i][4]);
          hiddenInhIn1_uses_F[i][2] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B2, hiddenInhIn1_marginal[i], 2, hiddenInhIn1_uses_F[i][2]);
          hiddenInhIn1_uses_F[i][3] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenInhIn1_uses_B3, hiddenInhIn1_marginal[i], 3, hiddenInhIn1_uses_F[i][3]);
          hiddenGene_case1_logOdds[i][5] = Bernoulli.FromLogOdds(ReplicateOp.LogEvidenceRatio<Bernoulli>(hiddenInhIn1_uses_B[i], hiddenInh_F[i], hiddenInhIn1_uses_F[i]));
          hiddenGene_case1_evidence[i] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(hiddenGene_case1_logOdds[i], hiddenGene_case1_evidence[i]);
          hiddenGene_cases[i][1] = ArrayHelper.SetTo<Bernoulli>(hiddenGene_cases[i][1], hiddenGene_case1_evidence[i]);
          hiddenGene_uses_B[i][0] = CasesOp.BAverageConditional(hiddenGene_cases[i]);
          hiddenGene_uses_B_toDef[i] = ReplicateOp_Divide.ToDef<Bernoulli>(hiddenGene_uses_B[i], hiddenGene_uses_B_toDef[i]);
          hiddenGene_index1__selector_uses_F_marginal[i] = ReplicateOp_Divide.Marginal<Bernoulli>(hiddenGene_uses_B_toDef[i], hiddenGene_F[i], hiddenGene_index1__selector_uses_F_marginal[i]);
          hiddenGene_uses_F[i][2] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(hiddenGene_uses_B2, hiddenGene_index1__selector_uses_F_marginal[i], 2, hiddenGene_uses_F[i][2]);
          betaGene_uses_B[i] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(betaGene_cond_B[i], hiddenGene_uses_F[i][2], betaGene_rep_F[i], new int[] { 1, 0 }, betaGene_uses_B[i]);
        }
        betaGene_uses_B_toDef = ReplicateOp_Divide.ToDef<Beta>(betaGene_uses_B, betaGene_uses_B_toDef);
        betaGene_rep_marginal = ReplicateOp_Divide.Marginal<Beta>(betaGene_uses_B_toDef, betaGene_def_F, betaGene_rep_marginal);
        // After betaGene's forward messages are ready, this loop copies the current parameter
        // messages into every *_cond_hiddenGene_index1__0 field. Those fields are read by the In0
        // block at the start of the next pass or next call.
        for (int i = 0; i < NGenes; i++) {
          betaGene_rep_F[i] = ReplicateOp_Divide.UsesAverageConditional<Beta>(betaGene_uses_B[i], betaGene_rep_marginal, i, betaGene_rep_F[i]);
          betaGene_cond_hiddenGene_index1__1_F[i] = ArrayHelper.SetTo<Beta>(betaGene_cond_hiddenGene_index1__1_F[i], betaGene_rep_F[i]);
          betaGene_cond_hiddenGene_index1__1_cond_hiddenInh_index1__0_F[i] = ArrayHelper.SetTo<Beta>(betaGene_cond_hiddenGene_index1__1_cond_hiddenInh_index1__0_F[i], betaGene_cond_hiddenGene_index1__1_F[i]);
          betaInh_cond_hiddenGene_index1__0_F[i] = ArrayHelper.SetTo<Beta>(betaInh_cond_hiddenGene_index1__0_F[i], betaInh_rep_F[i]);
          betaInh_cond_hiddenGene_index1__0_cond_hiddenInh_index1__1_F[i] = ArrayHelper.SetTo<Beta>(betaInh_cond_hiddenGene_index1__0_cond_hiddenInh_index1__1_F[i], betaInh_cond_hiddenGene_index1__0_F[i]);
          betaGene_cond_hiddenGene_index1__0_F[i] = ArrayHelper.SetTo<Beta>(betaGene_cond_hiddenGene_index1__0_F[i], betaGene_rep_F[i]);
          betaGene_cond_hiddenGene_index1__0_cond_hiddenInh_index1__1_F[i] = ArrayHelper.SetTo<Beta>(betaGene_cond_hiddenGene_index1__0_cond_hiddenInh_index1__1_F[i], betaGene_cond_hiddenGene_index1__0_F[i]);
          alphaInh_cond_hiddenGene_index1__0_F[i] = ArrayHelper.SetTo<Beta>(alphaInh_cond_hiddenGene_index1__0_F[i], alphaInh_rep_F[i]);
          alphaInh_cond_hiddenGene_index1__0_cond_hiddenInh_index1__0_F[i] = ArrayHelper.SetTo<Beta>(alphaInh_cond_hiddenGene_index1__0_cond_hiddenInh_index1__0_F[i], alphaInh_cond_hiddenGene_index1__0_F[i]);
          alphaGene_cond_hiddenGene_index1__0_F[i] = ArrayHelper.SetTo<Beta>(alphaGene_cond_hiddenGene_index1__0_F[i], alphaGene_rep_F[i]);
          alphaGene_cond_hiddenGene_index1__0_cond_hiddenInh_index1__0_F[i] = ArrayHelper.SetTo<Beta>(alphaGene_cond_hiddenGene_index1__0_cond_hiddenInh_index1__0_F[i], alphaGene_cond_hiddenGene_index1__0_F[i]);
        }
        // Raises one progress event per pass with the absolute pass number. Resumed calls
        // therefore report numbers starting from the stored counter, not from 0.
        OnProgressChanged(new ProgressChangedEventArgs(iteration));
      }
      // Each posterior is the product of the forward message, or prior, and the combined backward
      // message. pInit starts from a uniform buffer, while the other Beta marginals start from
      // copies of their initialisers.
      pInit_marginal_F = Beta.Uniform();
      pInit_marginal_F = VariableOp.MarginalAverageConditional<Beta>(pInit_rep_B_toDef, pInit_F, pInit_marginal_F);
      inhInit_marginal_F = ArrayHelper.MakeCopy<Beta>((Beta)InhInitialiser);
      inhInit_marginal_F = VariableOp.MarginalAverageConditional<Beta>(inhInit_uses_B_toDef, inhInitPrior_F, inhInit_marginal_F);
      alphaGene_marginal_F = ArrayHelper.MakeCopy<Beta>((Beta)AlphaInitialiser);
      alphaGene_marginal_F = VariableOp.MarginalAverageConditional<Beta>(alphaGene_uses_B_toDef, alphaGenePrior_F, alphaGene_marginal_F);
      betaGene_marginal_F = ArrayHelper.MakeCopy<Beta>((Beta)BetaInitialiser);
      betaGene_marginal_F = VariableOp.MarginalAverageConditional<Beta>(betaGene_uses_B_toDef, betaGenePrior_F, betaGene_marginal_F);
      alphaInh_marginal_F = ArrayHelper.MakeCopy<Beta>((Beta)AlphaInitialiser);
      alphaInh_marginal_F = VariableOp.MarginalAverageConditional<Beta>(alphaInh_uses_B_toDef, alphaInhPrior_F, alphaInh_marginal_F);
      betaInh_marginal_F = ArrayHelper.MakeCopy<Beta>((Beta)BetaInitialiser);
      betaInh_marginal_F = VariableOp.MarginalAverageConditional<Beta>(betaInh_uses_B_toDef, betaInhPrior_F, betaInh_marginal_F);
      // Per-term posterior is the product of terms_B and terms_F. A term that no gene lists keeps
      // a uniform terms_B, so its posterior equals the forward message from pInit.
      terms_marginal_F = new DistributionStructArray<Bernoulli, bool>(NTerms);
      for (int t = 0; t < NTerms; t++) {
        terms_marginal_F[t] = Bernoulli.Uniform();
        terms_marginal_F[t] = VariableOp.MarginalAverageConditional<Bernoulli>(terms_B[t], terms_F[t], terms_marginal_F[t]);
      }
      hiddenInh_marginal_F = new DistributionStructArray<Bernoulli, bool>(NGenes);
      for (int i = 0; i < NGenes; i++) {
        hiddenInh_marginal_F[i] = Bernoulli.Uniform();
        hiddenInh_marginal_F[i] = VariableOp.MarginalAverageConditional<Bernoulli>(hiddenInh_B[i], hiddenInh_F[i], hiddenInh_marginal_F[i]);
      }
      // Builds a fresh jagged result with Assign[i] entries per gene, then combines each row's
      // backward messages with the forward sub-array messages.
      vbool____0_marginal_F = new DistributionRefArray<DistributionStructArray<Bernoulli, bool>, bool[]>(NGenes);
      for (int i = 0; i < NGenes; i++) {
        vbool____0_marginal_F[i] = new DistributionStructArray<Bernoulli, bool>(Assign[i]);
        for (int j = 0; j < Assign[i]; j++) {
          vbool____0_marginal_F[i][j] = Bernoulli.Uniform();
        }
        vbool____0_marginal_F[i] = DerivedVariableOp.MarginalAverageConditional<DistributionStructArray<Bernoulli, bool>>(vbool____0_B[i], terms_assJagged_F[i], vbool____0_marginal_F[i]);
      }
      hiddenGene_marginal_F = new DistributionStructArray<Bernoulli, bool>(NGenes);
      for (int i = 0; i < NGenes; i++) {
        hiddenGene_marginal_F[i] = Bernoulli.Uniform();
        // The gene flag's posterior combines hiddenGene_F with the product of its six use
        // messages. Only use 0 is ever updated here.
        hiddenGene_marginal_F[i] = DerivedVariableOp.MarginalAverageConditional<Bernoulli>(hiddenGene_uses_B_toDef[i], hiddenGene_F[i], hiddenGene_marginal_F[i]);
      }
      // Records the count only after all marginals are written. The next call then resumes from
      // here, or returns early if asked for the same count.
      Changed_numberOfIterationsDecreased_nGenes_observedInh_observedGene_assJagged_nTerms_inhInitialiser_1_iterationsDone = numberOfIterations;
    }
  }
}
