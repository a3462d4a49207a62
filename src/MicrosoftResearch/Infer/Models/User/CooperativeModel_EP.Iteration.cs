/*
 * Runs expectation-propagation message passing in which each gene's boolean hprot is the AND of
 * the terms that AssJagged lists for that gene. A per-gene selector copied from hprot chooses
 * which gated Beta rates explain the gene's observed Oprot and Omrna values. Genes flagged Missing
 * take a branch that sees only Omrna, through a second replicate of alphaFirst and betaFirst;
 * present genes see both observations through four gates. Messages are first set to uniform,
 * initialiser or prior values, then one warm-up pass runs, then numberOfIterations full sweeps.
 * Afterwards the log evidence is summed and the marginal fields are filled. Class fields such as
 * the replicate backward messages, term messages and combined marginals are read before this
 * method reassigns them, so they carry state between calls.
 */
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer.Collections;
using MicrosoftResearch.Infer.Factors;
using BernoulliArray = MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Bernoulli, bool>;
using BetaArray = MicrosoftResearch.Infer.Distributions.DistributionStructArray<MicrosoftResearch.Infer.Distributions.Beta, double>;
namespace MicrosoftResearch.Infer.Models.User
{
  public partial class CooperativeModel_EP : IGeneratedAlgorithm
  {
    /// <summary>
    /// Update all marginals, by iterating message passing numberOfIterations times
    /// </summary>
    /// <param name="numberOfIterations"></param>
    public void Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1(int numberOfIterations)
    {
      // Returns at once when the last completed call used the same count, leaving the marginal
      // fields as they are. Any other count rebuilds every local message and runs that many sweeps
      // from the start rather than adding only the extra ones. For example, after a call with 10,
      // a call with 10 returns immediately and a call with 12 runs all 12 sweeps again.
      if (Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone == numberOfIterations)
        return;
      // The uniform value is replaced on the next line. The prior is a Beta built from the two
      // count inputs, so Alpha11 = 2 and Alpha12 = 5 give Beta(2, 5), whose mean is 2/7.
      Beta alphaFirstPrior = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
      alphaFirstPrior = BetaFromTrueAndFalseCountsOp.SampleAverageConditional(Alpha11, Alpha12);
      // alphaFirst_F is the prior's forward message into the replicate that splits alphaFirst
      // between the present-gene and missing-gene groups. The initialiser copy gives SetTo a
      // target before the prior's value is written into it.
      Beta alphaFirst_F = ArrayHelper.MakeCopy<Beta>((Beta)AlphaInitialiser);
      alphaFirst_F = ArrayHelper.SetTo<Beta>(alphaFirst_F, alphaFirstPrior);
      // Stays default only when NTerms is 0, because neither of the two loops that assign it runs
      // then.
      Bernoulli termsPrior_F = default(Bernoulli);
      // Setting term to NTerms - 1 ends the loop after its first pass, so the body runs once when
      // NTerms is positive and one value serves all terms.
      for (int term = 0; term < NTerms; term++)
      {
          termsPrior_F = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
          term = NTerms - 1;
      }
      // Same single-pass pattern: the shared term prior becomes a Bernoulli built from PInit and
      // replaces the uniform placeholder.
      for (int term = 0; term < NTerms; term++)
      {
          termsPrior_F = BernoulliFromBetaOp.SampleAverageConditional(PInit);
          term = NTerms - 1;
      }
      // terms_F is the per-term forward message that the jagged-subarray factor reads. No later
      // step in this method reassigns it, so every sweep starts each term from this same prior.
      for (int term = 0; term < NTerms; term++)
      {
          terms_F[term] = Factor.Copy<Bernoulli>(termsPrior_F);
      }
      // Backward messages to the five uses of each present gene's selector. Rows for Missing genes
      // stay null, so every access must sit behind a !Missing check. In the sweeps, use 0 feeds
      // the two-case split, and uses 1 to 4 feed the alphaSecond, alphaFirst, betaSecond and
      // betaFirst gates.
      Bernoulli[][] presentSelector_uses_B = new Bernoulli[NGenes][];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              presentSelector_uses_B[gene] = new Bernoulli[5];
              for (int use = 0; use < 5; use++)
              {
                  presentSelector_uses_B[gene][use] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
              }
          }
      }
      // Six evidence slots per present gene. Only slot 2 (Oprot under alphaSecond) and slot 5
      // (Omrna under alphaFirst) are written later. The untouched uniform slots have log odds 0,
      // so they add nothing when the slots are multiplied.
      Bernoulli[][] presentTrueCase_evidence = new Bernoulli[NGenes][];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              presentTrueCase_evidence[gene] = new Bernoulli[6];
              for (int index = 0; index < 6; index++)
              {
                  presentTrueCase_evidence[gene][index] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
              }
          }
      }
      // Same count-to-Beta construction from Alpha21 and Alpha22. Unlike alphaFirst, the
      // alphaSecond prior feeds the per-gene replicate directly through the field
      // alphaSecond_use_F, which nothing in the sweeps changes.
      Beta alphaSecondPrior = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
      alphaSecondPrior = BetaFromTrueAndFalseCountsOp.SampleAverageConditional(Alpha21, Alpha22);
      alphaSecond_use_F = ArrayHelper.SetTo<Beta>(alphaSecond_use_F, alphaSecondPrior);
      // Holds the use-1 backward message shared by every present gene's use-1 update.
      Bernoulli presentSelector_use1_B = default(Bernoulli);
      // Copies the first present gene's use-1 message and then stops the loop. That row was just
      // filled with uniform messages and use 1 is never reassigned, so the copy is uniform.
      // Dividing a marginal by it leaves the marginal unchanged, so each alphaSecond gate gets the
      // full selector marginal. If every gene is Missing, the value stays default.
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              presentSelector_use1_B = ArrayHelper.CopyStorage<Bernoulli>(presentSelector_uses_B[gene][1]);
              gene = NGenes - 1;
          }
      }
      // Forward messages from each present gene's selector to its five uses. Slots 1 to 4 are
      // refreshed in each sweep just before the gate they feed. Slot 0 is computed only in the
      // evidence step after the loop.
      Bernoulli[][] presentSelector_uses_F = new Bernoulli[NGenes][];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              presentSelector_uses_F[gene] = new Bernoulli[5];
              for (int use = 0; use < 5; use++)
              {
                  presentSelector_uses_F[gene][use] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
              }
          }
      }
      // Turns each present gene's observed Oprot value into a Beta message on the rate: true gives
      // Beta(2, 1) and false gives Beta(1, 2). The message depends only on data, so it is built
      // once here and never revised.
      Beta[] alphaSecond_oprot_B = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              alphaSecond_oprot_B[gene] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
              alphaSecond_oprot_B[gene] = BernoulliFromBetaOp.ProbTrueAverageConditional(Oprot[gene]);
          }
      }
      // Each gate encloses a single Beta value, so the array has one slot. Slot 0 carries the
      // Oprot message, which the gate operator reads on every sweep.
      BetaArray[] alphaSecond_gateEnter_B = new BetaArray[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              alphaSecond_gateEnter_B[gene] = new BetaArray(1);
              for (int index = 0; index < 1; index++)
              {
                  alphaSecond_gateEnter_B[gene][index] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
              }
              alphaSecond_gateEnter_B[gene][0] = ArrayHelper.SetTo<Beta>(alphaSecond_gateEnter_B[gene][0], alphaSecond_oprot_B[gene]);
          }
      }
      // Backward messages leaving the alphaSecond gates toward each gene's copy of alphaSecond.
      // They start uniform and are overwritten on every sweep for present genes.
      Beta[] alphaSecond_gateValue_B = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              alphaSecond_gateValue_B[gene] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
          }
      }
      // One forward copy of alphaSecond for each of NGenes indices, Missing genes included,
      // because the replicate spans the whole gene range. Only present genes' copies pass through
      // a gate.
      BetaArray alphaSecond_rep_F = new BetaArray(NGenes, index => ArrayHelper.MakeCopy<Beta>((Beta)AlphaInitialiser));
      // In each sweep the replicate's message passes unchanged through gate entry to the Oprot
      // factor. These initialiser copies give those two slots a starting Beta.
      Beta[] alphaSecond_gateEnter_F = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              alphaSecond_gateEnter_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)AlphaInitialiser);
          }
      }
      Beta[] alphaSecond_oprot_F = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              alphaSecond_oprot_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)AlphaInitialiser);
          }
      }
      // The present-gene messages for alphaFirst mirror the alphaSecond set above, but they lead
      // to the Omrna factor instead of Oprot. The replicate again covers every gene index.
      BetaArray alphaFirst_rep_F = new BetaArray(NGenes, index => ArrayHelper.MakeCopy<Beta>((Beta)AlphaInitialiser));
      Beta[] alphaFirst_gateEnter_F = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              alphaFirst_gateEnter_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)AlphaInitialiser);
          }
      }
      Beta[] alphaFirst_omrna_F = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              alphaFirst_omrna_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)AlphaInitialiser);
          }
      }
      // Product of a present gene's true-case evidence slots. It becomes index 1 of that gene's
      // two-case message.
      Bernoulli[] presentTrueCase_B = new Bernoulli[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              presentTrueCase_B[gene] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
          }
      }
      // Two case messages per present gene. Index 1 collects the alphaSecond and alphaFirst
      // evidence and index 0 the betaSecond and betaFirst evidence. CasesOp turns the pair into
      // the selector's use-0 message.
      BernoulliArray[] presentCases_B = new BernoulliArray[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              presentCases_B[gene] = new BernoulliArray(2);
              for (int caseIndex = 0; caseIndex < 2; caseIndex++)
              {
                  presentCases_B[gene][caseIndex] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
              }
          }
      }
      // False-case slots mirror the true case: slot 2 holds Oprot under betaSecond and slot 5
      // holds Omrna under betaFirst. The other four stay uniform.
      Bernoulli[][] presentFalseCase_evidence = new Bernoulli[NGenes][];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              presentFalseCase_evidence[gene] = new Bernoulli[6];
              for (int index = 0; index < 6; index++)
              {
                  presentFalseCase_evidence[gene][index] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
              }
          }
      }
      // betaSecond's prior comes from Beta21 and Beta22 and, like alphaSecond's, feeds its
      // replicate directly through the field betaSecond_use_F.
      Beta betaSecondPrior = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
      betaSecondPrior = BetaFromTrueAndFalseCountsOp.SampleAverageConditional(Beta21, Beta22);
      betaSecond_use_F = ArrayHelper.SetTo<Beta>(betaSecond_use_F, betaSecondPrior);
      // Same first-present-gene copy as use 1. Use 3 is never reassigned, so this uniform message
      // leaves the selector marginal unchanged for the betaSecond gates.
      Bernoulli presentSelector_use3_B = default(Bernoulli);
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              presentSelector_use3_B = ArrayHelper.CopyStorage<Bernoulli>(presentSelector_uses_B[gene][3]);
              gene = NGenes - 1;
          }
      }
      // Oprot again as a Beta message, this time for the betaSecond gate. It carries the same
      // values as alphaSecond's but is kept as its own array.
      Beta[] betaSecond_oprot_B = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              betaSecond_oprot_B[gene] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
              betaSecond_oprot_B[gene] = BernoulliFromBetaOp.ProbTrueAverageConditional(Oprot[gene]);
          }
      }
      BetaArray[] betaSecond_gateEnter_B = new BetaArray[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              betaSecond_gateEnter_B[gene] = new BetaArray(1);
              for (int index = 0; index < 1; index++)
              {
                  betaSecond_gateEnter_B[gene][index] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
              }
              betaSecond_gateEnter_B[gene][0] = ArrayHelper.SetTo<Beta>(betaSecond_gateEnter_B[gene][0], betaSecond_oprot_B[gene]);
          }
      }
      Beta[] betaSecond_gateValue_B = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              betaSecond_gateValue_B[gene] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
          }
      }
      // Every beta-side message is seeded from BetaInitialiser rather than AlphaInitialiser.
      BetaArray betaSecond_rep_F = new BetaArray(NGenes, index => ArrayHelper.MakeCopy<Beta>((Beta)BetaInitialiser));
      Beta[] betaSecond_gateEnter_F = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              betaSecond_gateEnter_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)BetaInitialiser);
          }
      }
      Beta[] betaSecond_oprot_F = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              betaSecond_oprot_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)BetaInitialiser);
          }
      }
      // betaFirst's prior comes from Beta11 and Beta12. Like alphaFirst, it reaches the gene
      // replicates only through a two-way replicate covering the present and missing groups.
      Beta betaFirstPrior = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
      betaFirstPrior = BetaFromTrueAndFalseCountsOp.SampleAverageConditional(Beta11, Beta12);
      Beta betaFirst_F = ArrayHelper.MakeCopy<Beta>((Beta)BetaInitialiser);
      betaFirst_F = ArrayHelper.SetTo<Beta>(betaFirst_F, betaFirstPrior);
      // Copy of a uniform use-4 message for the betaFirst gates, built the same way as uses 1 and
      // 3.
      Bernoulli presentSelector_use4_B = default(Bernoulli);
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              presentSelector_use4_B = ArrayHelper.CopyStorage<Bernoulli>(presentSelector_uses_B[gene][4]);
              gene = NGenes - 1;
          }
      }
      // Omrna as a Beta message for each present gene's betaFirst gate, built once from the
      // observation.
      Beta[] betaFirst_omrna_B = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              betaFirst_omrna_B[gene] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
              betaFirst_omrna_B[gene] = BernoulliFromBetaOp.ProbTrueAverageConditional(Omrna[gene]);
          }
      }
      BetaArray[] betaFirst_gateEnter_B = new BetaArray[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              betaFirst_gateEnter_B[gene] = new BetaArray(1);
              for (int index = 0; index < 1; index++)
              {
                  betaFirst_gateEnter_B[gene][index] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
              }
              betaFirst_gateEnter_B[gene][0] = ArrayHelper.SetTo<Beta>(betaFirst_gateEnter_B[gene][0], betaFirst_omrna_B[gene]);
          }
      }
      Beta[] betaFirst_gateValue_B = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              betaFirst_gateValue_B[gene] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
          }
      }
      // Two backward messages into betaFirst: slot 0 comes from the present-gene replicate and
      // slot 1 from the missing-gene replicate. Both are refreshed at the end of each sweep and
      // then combined.
      Beta[] betaFirst_uses_B = new Beta[2];
      for (int use = 0; use < 2; use++)
      {
          betaFirst_uses_B[use] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
      }
      // A Missing gene's selector has three uses: 0 for its cases, 1 for the alphaFirst gate and 2
      // for the betaFirst gate. Present genes' rows stay null.
      Bernoulli[][] missingSelector_uses_B = new Bernoulli[NGenes][];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              missingSelector_uses_B[gene] = new Bernoulli[3];
              for (int use = 0; use < 3; use++)
              {
                  missingSelector_uses_B[gene][use] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
              }
          }
      }
      // Three slots per Missing gene, of which only slot 2, the Omrna evidence, is ever written.
      Bernoulli[][] missingTrueCase_evidence = new Bernoulli[NGenes][];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              missingTrueCase_evidence[gene] = new Bernoulli[3];
              for (int index = 0; index < 3; index++)
              {
                  missingTrueCase_evidence[gene][index] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
              }
          }
      }
      // First Missing gene's use-1 message, uniform and never reassigned. It is shared by all
      // Missing genes' alphaFirst gates.
      Bernoulli missingSelector_use1_B = default(Bernoulli);
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              missingSelector_use1_B = ArrayHelper.CopyStorage<Bernoulli>(missingSelector_uses_B[gene][1]);
              gene = NGenes - 1;
          }
      }
      Bernoulli[][] missingSelector_uses_F = new Bernoulli[NGenes][];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              missingSelector_uses_F[gene] = new Bernoulli[3];
              for (int use = 0; use < 3; use++)
              {
                  missingSelector_uses_F[gene][use] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
              }
          }
      }
      // Omrna is the only observation a Missing gene contributes. It is turned into a Beta message
      // in the same way as for present genes.
      Beta[] alphaFirst2_omrna_B = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              alphaFirst2_omrna_B[gene] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
              alphaFirst2_omrna_B[gene] = BernoulliFromBetaOp.ProbTrueAverageConditional(Omrna[gene]);
          }
      }
      BetaArray[] alphaFirst2_gateEnter_B = new BetaArray[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              alphaFirst2_gateEnter_B[gene] = new BetaArray(1);
              for (int index = 0; index < 1; index++)
              {
                  alphaFirst2_gateEnter_B[gene][index] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
              }
              alphaFirst2_gateEnter_B[gene][0] = ArrayHelper.SetTo<Beta>(alphaFirst2_gateEnter_B[gene][0], alphaFirst2_omrna_B[gene]);
          }
      }
      Beta[] alphaFirst2_gateValue_B = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              alphaFirst2_gateValue_B[gene] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
          }
      }
      // Second replicate of alphaFirst across all NGenes indices. Only Missing genes' entries pass
      // through a gate; the others take part in the replicate's marginal arithmetic only.
      BetaArray alphaFirst_rep2_F = new BetaArray(NGenes, index => ArrayHelper.MakeCopy<Beta>((Beta)AlphaInitialiser));
      Beta[] alphaFirst2_gateEnter_F = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              alphaFirst2_gateEnter_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)AlphaInitialiser);
          }
      }
      Beta[] alphaFirst2_omrna_F = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              alphaFirst2_omrna_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)AlphaInitialiser);
          }
      }
      Bernoulli[] missingTrueCase_B = new Bernoulli[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              missingTrueCase_B[gene] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
          }
      }
      BernoulliArray[] missingCases_B = new BernoulliArray[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              missingCases_B[gene] = new BernoulliArray(2);
              for (int caseIndex = 0; caseIndex < 2; caseIndex++)
              {
                  missingCases_B[gene][caseIndex] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
              }
          }
      }
      Bernoulli[][] missingFalseCase_evidence = new Bernoulli[NGenes][];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              missingFalseCase_evidence[gene] = new Bernoulli[3];
              for (int index = 0; index < 3; index++)
              {
                  missingFalseCase_evidence[gene][index] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
              }
          }
      }
      // Second replicate of betaFirst, built like alphaFirst's, with only Missing genes' entries
      // gated.
      BetaArray betaFirst_rep2_F = new BetaArray(NGenes, index => ArrayHelper.MakeCopy<Beta>((Beta)BetaInitialiser));
      Beta[] betaFirst2_gateEnter_F = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              betaFirst2_gateEnter_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)BetaInitialiser);
          }
      }
      Beta[] betaFirst2_omrna_F = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              betaFirst2_omrna_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)BetaInitialiser);
          }
      }
      Bernoulli[] missingFalseCase_B = new Bernoulli[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              missingFalseCase_B[gene] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
          }
      }
      // hprot_F is replaced by the AND of each gene's terms before any selector marginal
      // multiplies it in. Here it only supplies the starting value for the selector init calls
      // below.
      BernoulliArray hprot_F = new BernoulliArray(NGenes);
      for (int gene = 0; gene < NGenes; gene++)
      {
          hprot_F[gene] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
      }
      // Combined backward message from each Missing gene's selector uses. After every update it is
      // copied into hprot_B.
      Bernoulli[] missingSelector_B_toDef = new Bernoulli[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              missingSelector_B_toDef[gene] = ReplicateOp_Divide.ToDefInit<Bernoulli>(hprot_F[gene]);
          }
      }
      Bernoulli[] missingSelector_F_marginal = new Bernoulli[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              missingSelector_F_marginal[gene] = ReplicateOp_Divide.MarginalInit<Bernoulli>(hprot_F[gene]);
          }
      }
      // Uniform use-2 message for the Missing genes' betaFirst gates, taken from the first Missing
      // gene.
      Bernoulli missingSelector_use2_B = default(Bernoulli);
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              missingSelector_use2_B = ArrayHelper.CopyStorage<Bernoulli>(missingSelector_uses_B[gene][2]);
              gene = NGenes - 1;
          }
      }
      Beta[] betaFirst2_omrna_B = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              betaFirst2_omrna_B[gene] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
              betaFirst2_omrna_B[gene] = BernoulliFromBetaOp.ProbTrueAverageConditional(Omrna[gene]);
          }
      }
      BetaArray[] betaFirst2_gateEnter_B = new BetaArray[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              betaFirst2_gateEnter_B[gene] = new BetaArray(1);
              for (int index = 0; index < 1; index++)
              {
                  betaFirst2_gateEnter_B[gene][index] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
              }
              betaFirst2_gateEnter_B[gene][0] = ArrayHelper.SetTo<Beta>(betaFirst2_gateEnter_B[gene][0], betaFirst2_omrna_B[gene]);
          }
      }
      Beta[] betaFirst2_gateValue_B = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (Missing[gene])
          {
              betaFirst2_gateValue_B[gene] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
          }
      }
      // Combined-message and marginal holders for betaFirst's two-way replicate. They are rebuilt
      // at the end of each sweep.
      Beta betaFirst_B_toDef = ReplicateOp_Divide.ToDefInit<Beta>(betaFirst_F);
      Beta betaFirst_F_marginal = ReplicateOp_Divide.MarginalInit<Beta>(betaFirst_F);
      // betaFirst's present-gene replicate, with one entry per gene index.
      BetaArray betaFirst_rep_F = new BetaArray(NGenes, index => ArrayHelper.MakeCopy<Beta>((Beta)BetaInitialiser));
      Beta[] betaFirst_gateEnter_F = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              betaFirst_gateEnter_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)BetaInitialiser);
          }
      }
      Beta[] betaFirst_omrna_F = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              betaFirst_omrna_F[gene] = ArrayHelper.MakeCopy<Beta>((Beta)BetaInitialiser);
          }
      }
      Bernoulli[] presentFalseCase_B = new Bernoulli[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              presentFalseCase_B[gene] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
          }
      }
      // Combined backward message from each present gene's five selector uses. This is what
      // becomes hprot_B for that gene.
      Bernoulli[] presentSelector_B_toDef = new Bernoulli[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              presentSelector_B_toDef[gene] = ReplicateOp_Divide.ToDefInit<Bernoulli>(hprot_F[gene]);
          }
      }
      // Backward message into each gene's hprot. Each slot is filled from the selector branch that
      // matches the gene's Missing flag. The AND factor reads it on the next term update.
      BernoulliArray hprot_B = new BernoulliArray(NGenes);
      for (int gene = 0; gene < NGenes; gene++)
      {
          hprot_B[gene] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
      }
      Bernoulli[] presentSelector_F_marginal = new Bernoulli[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              presentSelector_F_marginal[gene] = ReplicateOp_Divide.MarginalInit<Bernoulli>(hprot_F[gene]);
          }
      }
      Bernoulli presentSelector_use2_B = default(Bernoulli);
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              presentSelector_use2_B = ArrayHelper.CopyStorage<Bernoulli>(presentSelector_uses_B[gene][2]);
              gene = NGenes - 1;
          }
      }
      Beta[] alphaFirst_omrna_B = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              alphaFirst_omrna_B[gene] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
              alphaFirst_omrna_B[gene] = BernoulliFromBetaOp.ProbTrueAverageConditional(Omrna[gene]);
          }
      }
      BetaArray[] alphaFirst_gateEnter_B = new BetaArray[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              alphaFirst_gateEnter_B[gene] = new BetaArray(1);
              for (int index = 0; index < 1; index++)
              {
                  alphaFirst_gateEnter_B[gene][index] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
              }
              alphaFirst_gateEnter_B[gene][0] = ArrayHelper.SetTo<Beta>(alphaFirst_gateEnter_B[gene][0], alphaFirst_omrna_B[gene]);
          }
      }
      Beta[] alphaFirst_gateValue_B = new Beta[NGenes];
      for (int gene = 0; gene < NGenes; gene++)
      {
          if (!Missing[gene])
          {
              alphaFirst_gateValue_B[gene] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
          }
      }
      // alphaFirst's two backward messages, one per gene group, with the same slot layout as
      // betaFirst_uses_B.
      Beta[] alphaFirst_uses_B = new Beta[2];
      for (int use = 0; use < 2; use++)
      {
          alphaFirst_uses_B[use] = ArrayHelper.MakeUniform<Beta>(Beta.Uniform());
      }
      Beta alphaFirst_B_toDef = ReplicateOp_Divide.ToDefInit<Beta>(alphaFirst_F);
      Beta alphaFirst_F_marginal = ReplicateOp_Divide.MarginalInit<Beta>(alphaFirst_F);
      // Warm-up starts here. The terms' joint marginal is built from their prior messages and each
      // gene's stored backward message, with AssJagged routing each term to the genes that list
      // it.
      terms_use_F_marginal = JaggedSubarrayOp<bool>.Marginal<BernoulliArray, Bernoulli, object, BernoulliArray>(terms_F, vbool____0_use_B, AssJagged, terms_use_F_marginal);
      // hprot_F must hold the AND of each gene's term messages before either selector marginal
      // uses it. With two terms at probability 0.5 and 0.8, hprot is true with probability 0.4.
      for (int gene = 0; gene < NGenes; gene++)
      {
          hprot_F[gene] = AllTrueOp.AllTrueAverageConditional(terms_assJagged_F[gene]);
      }
      // Missing-group marginals for betaFirst and alphaFirst. Each combines its stored combined
      // backward message with use 1 of the parent's forward messages, which the field already
      // holds at entry.
      betaFirst_rep2_F_marginal = ReplicateOp_Divide.Marginal<Beta>(betaFirst_rep2_B_toDef, betaFirst_use_uses_F[1], betaFirst_rep2_F_marginal);
      alphaFirst_rep2_F_marginal = ReplicateOp_Divide.Marginal<Beta>(alphaFirst_rep2_B_toDef, alphaFirst_use_uses_F[1], alphaFirst_rep2_F_marginal);
      // Warm-up pass over Missing genes, in the same order as the missing-gene sweep inside the
      // loop, so the first sweep starts from consistent messages. Present genes still get their
      // replicate messages and marginal increments, but they skip the gate work.
      for (int gene = 0; gene < NGenes; gene++)
      {
          // Divides the shared marginal by this gene's own backward message, so the gene gets
          // everything known about alphaFirst except what it sent itself.
          alphaFirst_rep2_F[gene] = ReplicateOp_Divide.UsesAverageConditional<Beta>(alphaFirst_rep2_B[gene], alphaFirst_rep2_F_marginal, gene, alphaFirst_rep2_F[gene]);
          if (Missing[gene])
          {
              alphaFirst2_gateEnter_F[gene] = ArrayHelper.SetTo<Beta>(alphaFirst2_gateEnter_F[gene], alphaFirst_rep2_F[gene]);
              alphaFirst2_omrna_F[gene] = ArrayHelper.SetTo<Beta>(alphaFirst2_omrna_F[gene], alphaFirst2_gateEnter_F[gene]);
              // Log evidence of the observed Omrna under the gene's alphaFirst message, stored as
              // log odds. For Beta(2, 5) and a true value this is log(2/7), about -1.25.
              missingTrueCase_evidence[gene][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(Omrna[gene], alphaFirst2_omrna_F[gene]));
              // Multiplying Bernoulli messages adds their log odds. With the other two slots
              // uniform, the true-case message carries just the Omrna evidence.
              missingTrueCase_B[gene] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(missingTrueCase_evidence[gene], missingTrueCase_B[gene]);
              missingCases_B[gene][1] = ArrayHelper.SetTo<Bernoulli>(missingCases_B[gene][1], missingTrueCase_B[gene]);
          }
          betaFirst_rep2_F[gene] = ReplicateOp_Divide.UsesAverageConditional<Beta>(betaFirst_rep2_B[gene], betaFirst_rep2_F_marginal, gene, betaFirst_rep2_F[gene]);
          if (Missing[gene])
          {
              betaFirst2_gateEnter_F[gene] = ArrayHelper.SetTo<Beta>(betaFirst2_gateEnter_F[gene], betaFirst_rep2_F[gene]);
              betaFirst2_omrna_F[gene] = ArrayHelper.SetTo<Beta>(betaFirst2_omrna_F[gene], betaFirst2_gateEnter_F[gene]);
              missingFalseCase_evidence[gene][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(Omrna[gene], betaFirst2_omrna_F[gene]));
              missingFalseCase_B[gene] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(missingFalseCase_evidence[gene], missingFalseCase_B[gene]);
              missingCases_B[gene][0] = ArrayHelper.SetTo<Bernoulli>(missingCases_B[gene][0], missingFalseCase_B[gene]);
              // CasesOp turns the two case messages into the selector's use-0 backward message by
              // weighing the index-1 evidence against the index-0 evidence.
              missingSelector_uses_B[gene][0] = CasesOp.BAverageConditional(missingCases_B[gene]);
              // Rebuilds the selector's combined backward message from all three uses. Only use 0
              // changes, because uses 1 and 2 stay uniform.
              missingSelector_B_toDef[gene] = ReplicateOp_Divide.ToDef<Bernoulli>(missingSelector_uses_B[gene], missingSelector_B_toDef[gene]);
              // The selector marginal is that combined message times hprot_F, which links the
              // Omrna evidence to the AND of the gene's terms.
              missingSelector_F_marginal[gene] = ReplicateOp_Divide.Marginal<Bernoulli>(missingSelector_B_toDef[gene], hprot_F[gene], missingSelector_F_marginal[gene]);
              missingSelector_uses_F[gene][1] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(missingSelector_use1_B, missingSelector_F_marginal[gene], 1, missingSelector_uses_F[gene][1]);
              // The gate uses case {1} and the selector's use-1 message to turn the Omrna message
              // into the backward message for this gene's copy of alphaFirst.
              alphaFirst2_gateValue_B[gene] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(alphaFirst2_gateEnter_B[gene], missingSelector_uses_F[gene][1], alphaFirst2_gateEnter_F[gene], new int[] { 1 }, alphaFirst2_gateValue_B[gene]);
              alphaFirst_rep2_B[gene] = ArrayHelper.SetTo<Beta>(alphaFirst_rep2_B[gene], alphaFirst2_gateValue_B[gene]);
          }
          // Folds this gene's new backward message into the shared marginal before the next gene
          // divides its own message out. Without this step, later genes would divide a marginal
          // that does not hold this gene's update.
          alphaFirst_rep2_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(alphaFirst_rep2_F_marginal, alphaFirst_rep2_F[gene], alphaFirst_rep2_B[gene]);
          if (Missing[gene])
          {
              missingSelector_uses_F[gene][2] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(missingSelector_use2_B, missingSelector_F_marginal[gene], 2, missingSelector_uses_F[gene][2]);
              // new int[1] is the one-element array {0}, so this gate uses case 0, the side that
              // holds the betaFirst evidence.
              betaFirst2_gateValue_B[gene] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(betaFirst2_gateEnter_B[gene], missingSelector_uses_F[gene][2], betaFirst2_gateEnter_F[gene], new int[1], betaFirst2_gateValue_B[gene]);
              betaFirst_rep2_B[gene] = ArrayHelper.SetTo<Beta>(betaFirst_rep2_B[gene], betaFirst2_gateValue_B[gene]);
          }
          betaFirst_rep2_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(betaFirst_rep2_F_marginal, betaFirst_rep2_F[gene], betaFirst_rep2_B[gene]);
          if (Missing[gene])
          {
              // hprot_B for a Missing gene is its selector's combined backward message. Present
              // genes get theirs from the other branch.
              hprot_B[gene] = ArrayHelper.SetTo<Bernoulli>(hprot_B[gene], missingSelector_B_toDef[gene]);
          }
      }
      // Present-group marginals. The first-level rates take use 0 of their parent's forward
      // messages. The second-level rates take the fixed alphaSecond_use_F and betaSecond_use_F
      // from their priors.
      betaFirst_rep_F_marginal = ReplicateOp_Divide.Marginal<Beta>(betaFirst_rep_B_toDef, betaFirst_use_uses_F[0], betaFirst_rep_F_marginal);
      betaSecond_rep_F_marginal = ReplicateOp_Divide.Marginal<Beta>(betaSecond_rep_B_toDef, betaSecond_use_F, betaSecond_rep_F_marginal);
      alphaFirst_rep_F_marginal = ReplicateOp_Divide.Marginal<Beta>(alphaFirst_rep_B_toDef, alphaFirst_use_uses_F[0], alphaFirst_rep_F_marginal);
      alphaSecond_rep_F_marginal = ReplicateOp_Divide.Marginal<Beta>(alphaSecond_rep_B_toDef, alphaSecond_use_F, alphaSecond_rep_F_marginal);
      // Warm-up pass over present genes in the same order as the present-gene sweep inside the
      // loop. Each gene's selector marginal is updated once, after both case messages, and is then
      // read by all four gates.
      for (int gene = 0; gene < NGenes; gene++)
      {
          alphaSecond_rep_F[gene] = ReplicateOp_Divide.UsesAverageConditional<Beta>(alphaSecond_rep_B[gene], alphaSecond_rep_F_marginal, gene, alphaSecond_rep_F[gene]);
          if (!Missing[gene])
          {
              alphaSecond_gateEnter_F[gene] = ArrayHelper.SetTo<Beta>(alphaSecond_gateEnter_F[gene], alphaSecond_rep_F[gene]);
              alphaSecond_oprot_F[gene] = ArrayHelper.SetTo<Beta>(alphaSecond_oprot_F[gene], alphaSecond_gateEnter_F[gene]);
              // Slot 2 of the true case is the Oprot log evidence under alphaSecond. It is only
              // multiplied in after the alphaFirst slot below has also been refreshed.
              presentTrueCase_evidence[gene][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(Oprot[gene], alphaSecond_oprot_F[gene]));
          }
          alphaFirst_rep_F[gene] = ReplicateOp_Divide.UsesAverageConditional<Beta>(alphaFirst_rep_B[gene], alphaFirst_rep_F_marginal, gene, alphaFirst_rep_F[gene]);
          if (!Missing[gene])
          {
              alphaFirst_gateEnter_F[gene] = ArrayHelper.SetTo<Beta>(alphaFirst_gateEnter_F[gene], alphaFirst_rep_F[gene]);
              alphaFirst_omrna_F[gene] = ArrayHelper.SetTo<Beta>(alphaFirst_omrna_F[gene], alphaFirst_gateEnter_F[gene]);
              // Slot 5 is the Omrna log evidence under alphaFirst. The product of all six slots
              // follows immediately.
              presentTrueCase_evidence[gene][5] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(Omrna[gene], alphaFirst_omrna_F[gene]));
              presentTrueCase_B[gene] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(presentTrueCase_evidence[gene], presentTrueCase_B[gene]);
              presentCases_B[gene][1] = ArrayHelper.SetTo<Bernoulli>(presentCases_B[gene][1], presentTrueCase_B[gene]);
          }
          betaSecond_rep_F[gene] = ReplicateOp_Divide.UsesAverageConditional<Beta>(betaSecond_rep_B[gene], betaSecond_rep_F_marginal, gene, betaSecond_rep_F[gene]);
          if (!Missing[gene])
          {
              betaSecond_gateEnter_F[gene] = ArrayHelper.SetTo<Beta>(betaSecond_gateEnter_F[gene], betaSecond_rep_F[gene]);
              betaSecond_oprot_F[gene] = ArrayHelper.SetTo<Beta>(betaSecond_oprot_F[gene], betaSecond_gateEnter_F[gene]);
              presentFalseCase_evidence[gene][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(Oprot[gene], betaSecond_oprot_F[gene]));
          }
          betaFirst_rep_F[gene] = ReplicateOp_Divide.UsesAverageConditional<Beta>(betaFirst_rep_B[gene], betaFirst_rep_F_marginal, gene, betaFirst_rep_F[gene]);
          if (!Missing[gene])
          {
              betaFirst_gateEnter_F[gene] = ArrayHelper.SetTo<Beta>(betaFirst_gateEnter_F[gene], betaFirst_rep_F[gene]);
              betaFirst_omrna_F[gene] = ArrayHelper.SetTo<Beta>(betaFirst_omrna_F[gene], betaFirst_gateEnter_F[gene]);
              presentFalseCase_evidence[gene][5] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(Omrna[gene], betaFirst_omrna_F[gene]));
              presentFalseCase_B[gene] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(presentFalseCase_evidence[gene], presentFalseCase_B[gene]);
              presentCases_B[gene][0] = ArrayHelper.SetTo<Bernoulli>(presentCases_B[gene][0], presentFalseCase_B[gene]);
              // The two case messages become the selector's use-0 message. From here, the gene's
              // combined message and marginal are rebuilt before any gate reads them.
              presentSelector_uses_B[gene][0] = CasesOp.BAverageConditional(presentCases_B[gene]);
              presentSelector_B_toDef[gene] = ReplicateOp_Divide.ToDef<Bernoulli>(presentSelector_uses_B[gene], presentSelector_B_toDef[gene]);
              presentSelector_F_marginal[gene] = ReplicateOp_Divide.Marginal<Bernoulli>(presentSelector_B_toDef[gene], hprot_F[gene], presentSelector_F_marginal[gene]);
              presentSelector_uses_F[gene][2] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(presentSelector_use2_B, presentSelector_F_marginal[gene], 2, presentSelector_uses_F[gene][2]);
              alphaFirst_gateValue_B[gene] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(alphaFirst_gateEnter_B[gene], presentSelector_uses_F[gene][2], alphaFirst_gateEnter_F[gene], new int[] { 1 }, alphaFirst_gateValue_B[gene]);
              alphaFirst_rep_B[gene] = ArrayHelper.SetTo<Beta>(alphaFirst_rep_B[gene], alphaFirst_gateValue_B[gene]);
              // Use 1 is refreshed after the alphaFirst gate. Both read the same selector
              // marginal, which does not change in between, so the order of these two gates does
              // not alter their results.
              presentSelector_uses_F[gene][1] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(presentSelector_use1_B, presentSelector_F_marginal[gene], 1, presentSelector_uses_F[gene][1]);
              alphaSecond_gateValue_B[gene] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(alphaSecond_gateEnter_B[gene], presentSelector_uses_F[gene][1], alphaSecond_gateEnter_F[gene], new int[] { 1 }, alphaSecond_gateValue_B[gene]);
              alphaSecond_rep_B[gene] = ArrayHelper.SetTo<Beta>(alphaSecond_rep_B[gene], alphaSecond_gateValue_B[gene]);
          }
          // Both alpha marginals are brought up to date before betaSecond's gate runs. This
          // matches the order inside the loop.
          alphaSecond_rep_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(alphaSecond_rep_F_marginal, alphaSecond_rep_F[gene], alphaSecond_rep_B[gene]);
          alphaFirst_rep_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(alphaFirst_rep_F_marginal, alphaFirst_rep_F[gene], alphaFirst_rep_B[gene]);
          if (!Missing[gene])
          {
              presentSelector_uses_F[gene][3] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(presentSelector_use3_B, presentSelector_F_marginal[gene], 3, presentSelector_uses_F[gene][3]);
              betaSecond_gateValue_B[gene] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(betaSecond_gateEnter_B[gene], presentSelector_uses_F[gene][3], betaSecond_gateEnter_F[gene], new int[1], betaSecond_gateValue_B[gene]);
              betaSecond_rep_B[gene] = ArrayHelper.SetTo<Beta>(betaSecond_rep_B[gene], betaSecond_gateValue_B[gene]);
          }
          betaSecond_rep_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(betaSecond_rep_F_marginal, betaSecond_rep_F[gene], betaSecond_rep_B[gene]);
          if (!Missing[gene])
          {
              presentSelector_uses_F[gene][4] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(presentSelector_use4_B, presentSelector_F_marginal[gene], 4, presentSelector_uses_F[gene][4]);
              betaFirst_gateValue_B[gene] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(betaFirst_gateEnter_B[gene], presentSelector_uses_F[gene][4], betaFirst_gateEnter_F[gene], new int[1], betaFirst_gateValue_B[gene]);
              betaFirst_rep_B[gene] = ArrayHelper.SetTo<Beta>(betaFirst_rep_B[gene], betaFirst_gateValue_B[gene]);
          }
          betaFirst_rep_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(betaFirst_rep_F_marginal, betaFirst_rep_F[gene], betaFirst_rep_B[gene]);
          if (!Missing[gene])
          {
              // Present genes' hprot_B comes from their five-use selector message.
              hprot_B[gene] = ArrayHelper.SetTo<Bernoulli>(hprot_B[gene], presentSelector_B_toDef[gene]);
          }
      }
      // Rebuilds the first-level replicates' combined backward messages from the warm-up's
      // per-gene messages, so the loop's first marginals use them. The second-level ones are
      // rebuilt at the top of each sweep instead.
      alphaFirst_rep2_B_toDef = ReplicateOp_Divide.ToDef<Beta>(alphaFirst_rep2_B, alphaFirst_rep2_B_toDef);
      alphaFirst_rep_B_toDef = ReplicateOp_Divide.ToDef<Beta>(alphaFirst_rep_B, alphaFirst_rep_B_toDef);
      betaFirst_rep2_B_toDef = ReplicateOp_Divide.ToDef<Beta>(betaFirst_rep2_B, betaFirst_rep2_B_toDef);
      betaFirst_rep_B_toDef = ReplicateOp_Divide.ToDef<Beta>(betaFirst_rep_B, betaFirst_rep_B_toDef);
      // Each pass runs four stages in a fixed order: terms and hprot_F, present genes, Missing
      // genes, then the first-level parents. Later stages read hprot_F and selector messages
      // written earlier in the same pass. With numberOfIterations at 0 the loop is skipped, and
      // the results below rest on the warm-up alone.
      for (int iteration = 0; iteration < numberOfIterations; iteration++)
      {
          for (int gene = 0; gene < NGenes; gene++)
          {
              // Forward message to this gene's term subset, taken from the shared term marginal
              // with the gene's own earlier backward message removed.
              terms_assJagged_F[gene] = JaggedSubarrayOp<bool>.ItemsAverageConditional<BernoulliArray, Bernoulli, BernoulliArray>(vbool____0_use_B[gene], terms_F, terms_use_F_marginal, AssJagged, gene, terms_assJagged_F[gene]);
              // The AND factor sends a message back to each of the gene's terms. It treats hprot_B
              // from the previous pass, or from the warm-up, as evidence on the result.
              vbool____0_use_B[gene] = AllTrueOp.ArrayAverageConditional<BernoulliArray>(hprot_B[gene], terms_assJagged_F[gene], vbool____0_use_B[gene]);
              // Keeps the term marginal current before the next gene divides its own message out.
              terms_use_F_marginal = JaggedSubarrayOp<bool>.MarginalIncrement<BernoulliArray, Bernoulli, BernoulliArray>(terms_use_F_marginal, terms_assJagged_F[gene], vbool____0_use_B[gene], AssJagged, gene);
              // Refreshes hprot_F from this pass's term messages so the selector marginals below
              // use them.
              hprot_F[gene] = AllTrueOp.AllTrueAverageConditional(terms_assJagged_F[gene]);
          }
          // The first-level present-group marginals use combined messages built at the end of the
          // previous pass. The second-level combined messages are rebuilt here, just before their
          // marginals, from the last pass's gate outputs.
          betaFirst_rep_F_marginal = ReplicateOp_Divide.Marginal<Beta>(betaFirst_rep_B_toDef, betaFirst_use_uses_F[0], betaFirst_rep_F_marginal);
          betaSecond_rep_B_toDef = ReplicateOp_Divide.ToDef<Beta>(betaSecond_rep_B, betaSecond_rep_B_toDef);
          betaSecond_rep_F_marginal = ReplicateOp_Divide.Marginal<Beta>(betaSecond_rep_B_toDef, betaSecond_use_F, betaSecond_rep_F_marginal);
          alphaFirst_rep_F_marginal = ReplicateOp_Divide.Marginal<Beta>(alphaFirst_rep_B_toDef, alphaFirst_use_uses_F[0], alphaFirst_rep_F_marginal);
          alphaSecond_rep_B_toDef = ReplicateOp_Divide.ToDef<Beta>(alphaSecond_rep_B, alphaSecond_rep_B_toDef);
          alphaSecond_rep_F_marginal = ReplicateOp_Divide.Marginal<Beta>(alphaSecond_rep_B_toDef, alphaSecond_use_F, alphaSecond_rep_F_marginal);
          // Present-gene sweep. Its steps match the warm-up pass, so each gene's evidence, cases,
          // selector and four gate messages are refreshed in turn.
          for (int gene = 0; gene < NGenes; gene++)
          {
              alphaSecond_rep_F[gene] = ReplicateOp_Divide.UsesAverageConditional<Beta>(alphaSecond_rep_B[gene], alphaSecond_rep_F_marginal, gene, alphaSecond_rep_F[gene]);
              if (!Missing[gene])
              {
                  alphaSecond_gateEnter_F[gene] = ArrayHelper.SetTo<Beta>(alphaSecond_gateEnter_F[gene], alphaSecond_rep_F[gene]);
                  alphaSecond_oprot_F[gene] = ArrayHelper.SetTo<Beta>(alphaSecond_oprot_F[gene], alphaSecond_gateEnter_F[gene]);
                  presentTrueCase_evidence[gene][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(Oprot[gene], alphaSecond_oprot_F[gene]));
              }
              alphaFirst_rep_F[gene] = ReplicateOp_Divide.UsesAverageConditional<Beta>(alphaFirst_rep_B[gene], alphaFirst_rep_F_marginal, gene, alphaFirst_rep_F[gene]);
              if (!Missing[gene])
              {
                  alphaFirst_gateEnter_F[gene] = ArrayHelper.SetTo<Beta>(alphaFirst_gateEnter_F[gene], alphaFirst_rep_F[gene]);
                  alphaFirst_omrna_F[gene] = ArrayHelper.SetTo<Beta>(alphaFirst_omrna_F[gene], alphaFirst_gateEnter_F[gene]);
                  presentTrueCase_evidence[gene][5] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(Omrna[gene], alphaFirst_omrna_F[gene]));
                  presentTrueCase_B[gene] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(presentTrueCase_evidence[gene], presentTrueCase_B[gene]);
                  presentCases_B[gene][1] = ArrayHelper.SetTo<Bernoulli>(presentCases_B[gene][1], presentTrueCase_B[gene]);
              }
              betaSecond_rep_F[gene] = ReplicateOp_Divide.UsesAverageConditional<Beta>(betaSecond_rep_B[gene], betaSecond_rep_F_marginal, gene, betaSecond_rep_F[gene]);
              if (!Missing[gene])
              {
                  betaSecond_gateEnter_F[gene] = ArrayHelper.SetTo<Beta>(betaSecond_gateEnter_F[gene], betaSecond_rep_F[gene]);
                  betaSecond_oprot_F[gene] = ArrayHelper.SetTo<Beta>(betaSecond_oprot_F[gene], betaSecond_gateEnter_F[gene]);
                  presentFalseCase_evidence[gene][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(Oprot[gene], betaSecond_oprot_F[gene]));
              }
              betaFirst_rep_F[gene] = ReplicateOp_Divide.UsesAverageConditional<Beta>(betaFirst_rep_B[gene], betaFirst_rep_F_marginal, gene, betaFirst_rep_F[gene]);
              if (!Missing[gene])
              {
                  betaFirst_gateEnter_F[gene] = ArrayHelper.SetTo<Beta>(betaFirst_gateEnter_F[gene], betaFirst_rep_F[gene]);
                  betaFirst_omrna_F[gene] = ArrayHelper.SetTo<Beta>(betaFirst_omrna_F[gene], betaFirst_gateEnter_F[gene]);
                  presentFalseCase_evidence[gene][5] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(Omrna[gene], betaFirst_omrna_F[gene]));
                  presentFalseCase_B[gene] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(presentFalseCase_evidence[gene], presentFalseCase_B[gene]);
                  presentCases_B[gene][0] = ArrayHelper.SetTo<Bernoulli>(presentCases_B[gene][0], presentFalseCase_B[gene]);
                  presentSelector_uses_B[gene][0] = CasesOp.BAverageConditional(presentCases_B[gene]);
                  presentSelector_B_toDef[gene] = ReplicateOp_Divide.ToDef<Bernoulli>(presentSelector_uses_B[gene], presentSelector_B_toDef[gene]);
                  presentSelector_F_marginal[gene] = ReplicateOp_Divide.Marginal<Bernoulli>(presentSelector_B_toDef[gene], hprot_F[gene], presentSelector_F_marginal[gene]);
                  presentSelector_uses_F[gene][2] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(presentSelector_use2_B, presentSelector_F_marginal[gene], 2, presentSelector_uses_F[gene][2]);
                  alphaFirst_gateValue_B[gene] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(alphaFirst_gateEnter_B[gene], presentSelector_uses_F[gene][2], alphaFirst_gateEnter_F[gene], new int[] { 1 }, alphaFirst_gateValue_B[gene]);
                  alphaFirst_rep_B[gene] = ArrayHelper.SetTo<Beta>(alphaFirst_rep_B[gene], alphaFirst_gateValue_B[gene]);
                  presentSelector_uses_F[gene][1] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(presentSelector_use1_B, presentSelector_F_marginal[gene], 1, presentSelector_uses_F[gene][1]);
                  alphaSecond_gateValue_B[gene] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(alphaSecond_gateEnter_B[gene], presentSelector_uses_F[gene][1], alphaSecond_gateEnter_F[gene], new int[] { 1 }, alphaSecond_gateValue_B[gene]);
                  alphaSecond_rep_B[gene] = ArrayHelper.SetTo<Beta>(alphaSecond_rep_B[gene], alphaSecond_gateValue_B[gene]);
              }
              alphaSecond_rep_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(alphaSecond_rep_F_marginal, alphaSecond_rep_F[gene], alphaSecond_rep_B[gene]);
              alphaFirst_rep_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(alphaFirst_rep_F_marginal, alphaFirst_rep_F[gene], alphaFirst_rep_B[gene]);
              if (!Missing[gene])
              {
                  presentSelector_uses_F[gene][3] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(presentSelector_use3_B, presentSelector_F_marginal[gene], 3, presentSelector_uses_F[gene][3]);
                  betaSecond_gateValue_B[gene] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(betaSecond_gateEnter_B[gene], presentSelector_uses_F[gene][3], betaSecond_gateEnter_F[gene], new int[1], betaSecond_gateValue_B[gene]);
                  betaSecond_rep_B[gene] = ArrayHelper.SetTo<Beta>(betaSecond_rep_B[gene], betaSecond_gateValue_B[gene]);
              }
              betaSecond_rep_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(betaSecond_rep_F_marginal, betaSecond_rep_F[gene], betaSecond_rep_B[gene]);
              if (!Missing[gene])
              {
                  presentSelector_uses_F[gene][4] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(presentSelector_use4_B, presentSelector_F_marginal[gene], 4, presentSelector_uses_F[gene][4]);
                  betaFirst_gateValue_B[gene] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(betaFirst_gateEnter_B[gene], presentSelector_uses_F[gene][4], betaFirst_gateEnter_F[gene], new int[1], betaFirst_gateValue_B[gene]);
                  betaFirst_rep_B[gene] = ArrayHelper.SetTo<Beta>(betaFirst_rep_B[gene], betaFirst_gateValue_B[gene]);
              }
              betaFirst_rep_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(betaFirst_rep_F_marginal, betaFirst_rep_F[gene], betaFirst_rep_B[gene]);
          }
          // Missing-group marginals for this pass, using use 1 of the parent's forward messages
          // from the previous pass.
          betaFirst_rep2_F_marginal = ReplicateOp_Divide.Marginal<Beta>(betaFirst_rep2_B_toDef, betaFirst_use_uses_F[1], betaFirst_rep2_F_marginal);
          alphaFirst_rep2_F_marginal = ReplicateOp_Divide.Marginal<Beta>(alphaFirst_rep2_B_toDef, alphaFirst_use_uses_F[1], alphaFirst_rep2_F_marginal);
          // Missing-gene sweep. Its steps match the Missing warm-up pass, with both gates fed from
          // the same selector marginal.
          for (int gene = 0; gene < NGenes; gene++)
          {
              alphaFirst_rep2_F[gene] = ReplicateOp_Divide.UsesAverageConditional<Beta>(alphaFirst_rep2_B[gene], alphaFirst_rep2_F_marginal, gene, alphaFirst_rep2_F[gene]);
              if (Missing[gene])
              {
                  alphaFirst2_gateEnter_F[gene] = ArrayHelper.SetTo<Beta>(alphaFirst2_gateEnter_F[gene], alphaFirst_rep2_F[gene]);
                  alphaFirst2_omrna_F[gene] = ArrayHelper.SetTo<Beta>(alphaFirst2_omrna_F[gene], alphaFirst2_gateEnter_F[gene]);
                  missingTrueCase_evidence[gene][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(Omrna[gene], alphaFirst2_omrna_F[gene]));
                  missingTrueCase_B[gene] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(missingTrueCase_evidence[gene], missingTrueCase_B[gene]);
                  missingCases_B[gene][1] = ArrayHelper.SetTo<Bernoulli>(missingCases_B[gene][1], missingTrueCase_B[gene]);
              }
              betaFirst_rep2_F[gene] = ReplicateOp_Divide.UsesAverageConditional<Beta>(betaFirst_rep2_B[gene], betaFirst_rep2_F_marginal, gene, betaFirst_rep2_F[gene]);
              if (Missing[gene])
              {
                  betaFirst2_gateEnter_F[gene] = ArrayHelper.SetTo<Beta>(betaFirst2_gateEnter_F[gene], betaFirst_rep2_F[gene]);
                  betaFirst2_omrna_F[gene] = ArrayHelper.SetTo<Beta>(betaFirst2_omrna_F[gene], betaFirst2_gateEnter_F[gene]);
                  missingFalseCase_evidence[gene][2] = Bernoulli.FromLogOdds(BernoulliFromBetaOp.LogEvidenceRatio(Omrna[gene], betaFirst2_omrna_F[gene]));
                  missingFalseCase_B[gene] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(missingFalseCase_evidence[gene], missingFalseCase_B[gene]);
                  missingCases_B[gene][0] = ArrayHelper.SetTo<Bernoulli>(missingCases_B[gene][0], missingFalseCase_B[gene]);
                  missingSelector_uses_B[gene][0] = CasesOp.BAverageConditional(missingCases_B[gene]);
                  missingSelector_B_toDef[gene] = ReplicateOp_Divide.ToDef<Bernoulli>(missingSelector_uses_B[gene], missingSelector_B_toDef[gene]);
                  missingSelector_F_marginal[gene] = ReplicateOp_Divide.Marginal<Bernoulli>(missingSelector_B_toDef[gene], hprot_F[gene], missingSelector_F_marginal[gene]);
                  missingSelector_uses_F[gene][1] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(missingSelector_use1_B, missingSelector_F_marginal[gene], 1, missingSelector_uses_F[gene][1]);
                  alphaFirst2_gateValue_B[gene] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(alphaFirst2_gateEnter_B[gene], missingSelector_uses_F[gene][1], alphaFirst2_gateEnter_F[gene], new int[] { 1 }, alphaFirst2_gateValue_B[gene]);
                  alphaFirst_rep2_B[gene] = ArrayHelper.SetTo<Beta>(alphaFirst_rep2_B[gene], alphaFirst2_gateValue_B[gene]);
              }
              alphaFirst_rep2_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(alphaFirst_rep2_F_marginal, alphaFirst_rep2_F[gene], alphaFirst_rep2_B[gene]);
              if (Missing[gene])
              {
                  missingSelector_uses_F[gene][2] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(missingSelector_use2_B, missingSelector_F_marginal[gene], 2, missingSelector_uses_F[gene][2]);
                  betaFirst2_gateValue_B[gene] = GateEnterPartialOp<double>.ValueAverageConditional<Beta>(betaFirst2_gateEnter_B[gene], missingSelector_uses_F[gene][2], betaFirst2_gateEnter_F[gene], new int[1], betaFirst2_gateValue_B[gene]);
                  betaFirst_rep2_B[gene] = ArrayHelper.SetTo<Beta>(betaFirst_rep2_B[gene], betaFirst2_gateValue_B[gene]);
              }
              betaFirst_rep2_F_marginal = ReplicateOp_Divide.MarginalIncrement<Beta>(betaFirst_rep2_F_marginal, betaFirst_rep2_F[gene], betaFirst_rep2_B[gene]);
          }
          // alphaFirst's backward message combines both gene groups. The parent marginal then
          // multiplies it with the prior message alphaFirst_F.
          alphaFirst_rep2_B_toDef = ReplicateOp_Divide.ToDef<Beta>(alphaFirst_rep2_B, alphaFirst_rep2_B_toDef);
          alphaFirst_uses_B[1] = ArrayHelper.SetTo<Beta>(alphaFirst_uses_B[1], alphaFirst_rep2_B_toDef);
          alphaFirst_rep_B_toDef = ReplicateOp_Divide.ToDef<Beta>(alphaFirst_rep_B, alphaFirst_rep_B_toDef);
          alphaFirst_uses_B[0] = ArrayHelper.SetTo<Beta>(alphaFirst_uses_B[0], alphaFirst_rep_B_toDef);
          alphaFirst_B_toDef = ReplicateOp_Divide.ToDef<Beta>(alphaFirst_uses_B, alphaFirst_B_toDef);
          alphaFirst_F_marginal = ReplicateOp_Divide.Marginal<Beta>(alphaFirst_B_toDef, alphaFirst_F, alphaFirst_F_marginal);
          // Use 0 is refreshed now. Use 1 is refreshed after the betaFirst block below, and
          // nothing in between reads it.
          alphaFirst_use_uses_F[0] = ReplicateOp_Divide.UsesAverageConditional<Beta>(alphaFirst_rep_B_toDef, alphaFirst_F_marginal, 0, alphaFirst_use_uses_F[0]);
          // Rebuilds the term marginal in full from every gene's latest backward message, so the
          // next pass starts from a marginal that matches all of them.
          terms_use_F_marginal = JaggedSubarrayOp<bool>.Marginal<BernoulliArray, Bernoulli, object, BernoulliArray>(terms_F, vbool____0_use_B, AssJagged, terms_use_F_marginal);
          // Each gene's hprot_B is taken from the branch its Missing flag selects. The two checks
          // are exclusive, so each gene gets exactly one.
          for (int gene = 0; gene < NGenes; gene++)
          {
              if (Missing[gene])
              {
                  hprot_B[gene] = ArrayHelper.SetTo<Bernoulli>(hprot_B[gene], missingSelector_B_toDef[gene]);
              }
              if (!Missing[gene])
              {
                  hprot_B[gene] = ArrayHelper.SetTo<Bernoulli>(hprot_B[gene], presentSelector_B_toDef[gene]);
              }
          }
          // Same two-group combination for betaFirst. Both of its uses are refreshed from the new
          // parent marginal.
          betaFirst_rep2_B_toDef = ReplicateOp_Divide.ToDef<Beta>(betaFirst_rep2_B, betaFirst_rep2_B_toDef);
          betaFirst_uses_B[1] = ArrayHelper.SetTo<Beta>(betaFirst_uses_B[1], betaFirst_rep2_B_toDef);
          betaFirst_rep_B_toDef = ReplicateOp_Divide.ToDef<Beta>(betaFirst_rep_B, betaFirst_rep_B_toDef);
          betaFirst_uses_B[0] = ArrayHelper.SetTo<Beta>(betaFirst_uses_B[0], betaFirst_rep_B_toDef);
          betaFirst_B_toDef = ReplicateOp_Divide.ToDef<Beta>(betaFirst_uses_B, betaFirst_B_toDef);
          betaFirst_F_marginal = ReplicateOp_Divide.Marginal<Beta>(betaFirst_B_toDef, betaFirst_F, betaFirst_F_marginal);
          betaFirst_use_uses_F[0] = ReplicateOp_Divide.UsesAverageConditional<Beta>(betaFirst_rep_B_toDef, betaFirst_F_marginal, 0, betaFirst_use_uses_F[0]);
          betaFirst_use_uses_F[1] = ReplicateOp_Divide.UsesAverageConditional<Beta>(betaFirst_rep2_B_toDef, betaFirst_F_marginal, 1, betaFirst_use_uses_F[1]);
          alphaFirst_use_uses_F[1] = ReplicateOp_Divide.UsesAverageConditional<Beta>(alphaFirst_rep2_B_toDef, alphaFirst_F_marginal, 1, alphaFirst_use_uses_F[1]);
          // Reports the zero-based index of the pass just finished.
          OnProgressChanged(new ProgressChangedEventArgs(iteration));
      }
      // Log odds 0 is a uniform Bernoulli with probability 0.5. It serves as the forward message
      // of the evidence variable.
      Bernoulli evidence_F = Bernoulli.FromLogOdds(0d);
      evidence_marginal_F = ArrayHelper.MakeUniform<Bernoulli>(evidence_F);
      // Slots not assigned below stay uniform and add nothing to the product.
      Bernoulli[] evidence_factors_B = new Bernoulli[63];
      for (int index = 0; index < 63; index++)
      {
          evidence_factors_B[index] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
      }
      // Each filled slot holds one factor group's log evidence ratio as log odds, and the product
      // over all slots sums them. For example, slots at -1.2 and -0.3 with the rest uniform give
      // -1.5.
      evidence_factors_B[8] = Bernoulli.FromLogOdds(ReplicateOp.LogEvidenceRatio<Beta>(alphaFirst_uses_B, alphaFirst_F, alphaFirst_use_uses_F));
      evidence_factors_B[15] = Bernoulli.FromLogOdds(ReplicateOp.LogEvidenceRatio<Beta>(betaFirst_uses_B, betaFirst_F, betaFirst_use_uses_F));
      evidence_factors_B[32] = Bernoulli.FromLogOdds(JaggedSubarrayOp<bool>.LogEvidenceRatio<Bernoulli, DistributionRefArray<BernoulliArray, bool[]>, BernoulliArray>(vbool____0_use_B, terms_F, AssJagged, terms_assJagged_F));
      // Present selectors' evidence sits in a six-by-NGenes grid, of which only row 5 is filled.
      // Reducing across rows and then across genes sums the per-gene log odds, and Missing genes
      // stay at 0.
      BernoulliArray[] presentSelectorEvidence = new BernoulliArray[6];
      for (int index = 0; index < 6; index++)
      {
          presentSelectorEvidence[index] = new BernoulliArray(NGenes);
      }
      for (int gene = 0; gene < NGenes; gene++)
      {
          for (int index = 0; index < 6; index++)
          {
              presentSelectorEvidence[index][gene] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
          }
          if (!Missing[gene])
          {
              // Use 0's forward message is first computed here, because the selector-replicate
              // evidence reads all five uses.
              presentSelector_uses_F[gene][0] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(presentSelector_uses_B[gene][0], presentSelector_F_marginal[gene], 0, presentSelector_uses_F[gene][0]);
              presentSelectorEvidence[5][gene] = Bernoulli.FromLogOdds(ReplicateOp.LogEvidenceRatio<Bernoulli>(presentSelector_uses_B[gene], hprot_F[gene], presentSelector_uses_F[gene]));
          }
      }
      BernoulliArray presentSelectorEvidence_reduced = new BernoulliArray(NGenes);
      for (int gene = 0; gene < NGenes; gene++)
      {
          presentSelectorEvidence_reduced[gene] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
      }
      presentSelectorEvidence_reduced = ReplicateOp_NoDivide.DefAverageConditional<BernoulliArray>(presentSelectorEvidence, presentSelectorEvidence_reduced);
      evidence_factors_B[39] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(presentSelectorEvidence_reduced, evidence_factors_B[39]);
      // Case evidence uses only row 0 of a five-row grid and is reduced in the same two steps as
      // the selector evidence.
      BernoulliArray[] presentCasesEvidence = new BernoulliArray[5];
      for (int index = 0; index < 5; index++)
      {
          presentCasesEvidence[index] = new BernoulliArray(NGenes);
      }
      for (int gene = 0; gene < NGenes; gene++)
      {
          for (int index = 0; index < 5; index++)
          {
              presentCasesEvidence[index][gene] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
          }
          if (!Missing[gene])
          {
              // Log evidence of the gene's two case messages under use 0's forward message.
              presentCasesEvidence[0][gene] = Bernoulli.FromLogOdds(CasesOp.LogEvidenceRatio(presentCases_B[gene], presentSelector_uses_F[gene][0]));
          }
      }
      BernoulliArray presentCasesEvidence_reduced = new BernoulliArray(NGenes);
      for (int gene = 0; gene < NGenes; gene++)
      {
          presentCasesEvidence_reduced[gene] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
      }
      presentCasesEvidence_reduced = ReplicateOp_NoDivide.DefAverageConditional<BernoulliArray>(presentCasesEvidence, presentCasesEvidence_reduced);
      evidence_factors_B[40] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(presentCasesEvidence_reduced, evidence_factors_B[40]);
      // Log evidence of each per-gene replicate, taken from its latest forward and backward
      // messages and the parent's forward message.
      evidence_factors_B[42] = Bernoulli.FromLogOdds(ReplicateOp.LogEvidenceRatio<Beta>(alphaSecond_rep_B, alphaSecond_use_F, alphaSecond_rep_F));
      evidence_factors_B[46] = Bernoulli.FromLogOdds(ReplicateOp.LogEvidenceRatio<Beta>(alphaFirst_rep_B, alphaFirst_use_uses_F[0], alphaFirst_rep_F));
      evidence_factors_B[49] = Bernoulli.FromLogOdds(ReplicateOp.LogEvidenceRatio<Beta>(betaSecond_rep_B, betaSecond_use_F, betaSecond_rep_F));
      evidence_factors_B[53] = Bernoulli.FromLogOdds(ReplicateOp.LogEvidenceRatio<Beta>(betaFirst_rep_B, betaFirst_use_uses_F[0], betaFirst_rep_F));
      // Same grid-and-reduce pattern for Missing genes, filling row 5 only where Missing is set.
      BernoulliArray[] missingSelectorEvidence = new BernoulliArray[6];
      for (int index = 0; index < 6; index++)
      {
          missingSelectorEvidence[index] = new BernoulliArray(NGenes);
      }
      for (int gene = 0; gene < NGenes; gene++)
      {
          for (int index = 0; index < 6; index++)
          {
              missingSelectorEvidence[index][gene] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
          }
          if (Missing[gene])
          {
              missingSelector_uses_F[gene][0] = ReplicateOp_Divide.UsesAverageConditional<Bernoulli>(missingSelector_uses_B[gene][0], missingSelector_F_marginal[gene], 0, missingSelector_uses_F[gene][0]);
              missingSelectorEvidence[5][gene] = Bernoulli.FromLogOdds(ReplicateOp.LogEvidenceRatio<Bernoulli>(missingSelector_uses_B[gene], hprot_F[gene], missingSelector_uses_F[gene]));
          }
      }
      BernoulliArray missingSelectorEvidence_reduced = new BernoulliArray(NGenes);
      for (int gene = 0; gene < NGenes; gene++)
      {
          missingSelectorEvidence_reduced[gene] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
      }
      missingSelectorEvidence_reduced = ReplicateOp_NoDivide.DefAverageConditional<BernoulliArray>(missingSelectorEvidence, missingSelectorEvidence_reduced);
      evidence_factors_B[54] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(missingSelectorEvidence_reduced, evidence_factors_B[54]);
      BernoulliArray[] missingCasesEvidence = new BernoulliArray[5];
      for (int index = 0; index < 5; index++)
      {
          missingCasesEvidence[index] = new BernoulliArray(NGenes);
      }
      for (int gene = 0; gene < NGenes; gene++)
      {
          for (int index = 0; index < 5; index++)
          {
              missingCasesEvidence[index][gene] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
          }
          if (Missing[gene])
          {
              // Case evidence for Missing genes, against their use-0 forward message.
              missingCasesEvidence[0][gene] = Bernoulli.FromLogOdds(CasesOp.LogEvidenceRatio(missingCases_B[gene], missingSelector_uses_F[gene][0]));
          }
      }
      BernoulliArray missingCasesEvidence_reduced = new BernoulliArray(NGenes);
      for (int gene = 0; gene < NGenes; gene++)
      {
          missingCasesEvidence_reduced[gene] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
      }
      missingCasesEvidence_reduced = ReplicateOp_NoDivide.DefAverageConditional<BernoulliArray>(missingCasesEvidence, missingCasesEvidence_reduced);
      evidence_factors_B[55] = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(missingCasesEvidence_reduced, evidence_factors_B[55]);
      evidence_factors_B[57] = Bernoulli.FromLogOdds(ReplicateOp.LogEvidenceRatio<Beta>(alphaFirst_rep2_B, alphaFirst_use_uses_F[1], alphaFirst_rep2_F));
      evidence_factors_B[61] = Bernoulli.FromLogOdds(ReplicateOp.LogEvidenceRatio<Beta>(betaFirst_rep2_B, betaFirst_use_uses_F[1], betaFirst_rep2_F));
      Bernoulli evidence_B = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
      // Sums all slots' log odds into one message.
      evidence_B = ReplicateOp_NoDivide.DefAverageConditional<Bernoulli>(evidence_factors_B, evidence_B);
      BernoulliArray evidence_cases_B = new BernoulliArray(2);
      for (int caseIndex = 0; caseIndex < 2; caseIndex++)
      {
          evidence_cases_B[caseIndex] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
      }
      // The summed evidence goes into case 0, and case 1 stays uniform. CasesOp then turns the
      // pair into the selector message that sets the evidence marginal.
      evidence_cases_B[0] = ArrayHelper.SetTo<Bernoulli>(evidence_cases_B[0], evidence_B);
      Bernoulli evidence_selector_B = ArrayHelper.MakeUniform<Bernoulli>(evidence_F);
      evidence_selector_B = CasesOp.BAverageConditional(evidence_cases_B);
      evidence_marginal_F = VariableOp.MarginalAverageConditional<Bernoulli>(evidence_selector_B, evidence_F, evidence_marginal_F);
      // Each rate's marginal is its prior times its combined backward message. For alphaFirst and
      // betaFirst, that combined message covers both gene groups.
      alphaFirst_marginal_F = ArrayHelper.MakeCopy<Beta>((Beta)AlphaInitialiser);
      alphaFirst_marginal_F = VariableOp.MarginalAverageConditional<Beta>(alphaFirst_B_toDef, alphaFirstPrior, alphaFirst_marginal_F);
      betaFirst_marginal_F = ArrayHelper.MakeCopy<Beta>((Beta)BetaInitialiser);
      betaFirst_marginal_F = VariableOp.MarginalAverageConditional<Beta>(betaFirst_B_toDef, betaFirstPrior, betaFirst_marginal_F);
      // The second-level rates' combined backward messages were built at the start of the last
      // sweep; they are rebuilt here so that the marginals take that sweep's per-gene messages.
      alphaSecond_rep_B_toDef = ReplicateOp_Divide.ToDef<Beta>(alphaSecond_rep_B, alphaSecond_rep_B_toDef);
      betaSecond_rep_B_toDef = ReplicateOp_Divide.ToDef<Beta>(betaSecond_rep_B, betaSecond_rep_B_toDef);
      // The second-level marginals use only the present-group replicate, because Missing genes
      // never gate alphaSecond or betaSecond.
      alphaSecond_marginal_F = ArrayHelper.MakeCopy<Beta>((Beta)AlphaInitialiser);
      alphaSecond_marginal_F = VariableOp.MarginalAverageConditional<Beta>(alphaSecond_rep_B_toDef, alphaSecondPrior, alphaSecond_marginal_F);
      betaSecond_marginal_F = ArrayHelper.MakeCopy<Beta>((Beta)BetaInitialiser);
      betaSecond_marginal_F = VariableOp.MarginalAverageConditional<Beta>(betaSecond_rep_B_toDef, betaSecondPrior, betaSecond_marginal_F);
      // Term marginals start uniform and are overwritten once each term's combined backward
      // message is known.
      terms_marginal_F = new BernoulliArray(NTerms);
      for (int term = 0; term < NTerms; term++)
      {
          terms_marginal_F[term] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
      }
      BernoulliArray terms_B = new BernoulliArray(NTerms);
      for (int term = 0; term < NTerms; term++)
      {
          terms_B[term] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
      }
      // Gathers every gene's backward message onto the terms that gene lists in AssJagged, giving
      // each term one combined message.
      terms_B = JaggedSubarrayOp<bool>.ArrayAverageConditional<Bernoulli, BernoulliArray, BernoulliArray>(vbool____0_use_B, AssJagged, terms_B);
      for (int term = 0; term < NTerms; term++)
      {
          // Each term's marginal is that message times the single shared prior built at the start.
          terms_marginal_F[term] = VariableOp.MarginalAverageConditional<Bernoulli>(terms_B[term], termsPrior_F, terms_marginal_F[term]);
      }
      vbool____0_marginal_F = new DistributionRefArray<BernoulliArray, bool[]>(NGenes);
      for (int gene = 0; gene < NGenes; gene++)
      {
          // Each gene's AND-input marginal has Assign[gene] entries and is computed from that
          // gene's forward and backward messages.
          vbool____0_marginal_F[gene] = new BernoulliArray(Assign[gene]);
          for (int index = 0; index < Assign[gene]; index++)
          {
              vbool____0_marginal_F[gene][index] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
          }
          vbool____0_marginal_F[gene] = DerivedVariableOp.MarginalAverageConditional<BernoulliArray>(vbool____0_use_B[gene], terms_assJagged_F[gene], vbool____0_marginal_F[gene]);
      }
      hprot_marginal_F = new BernoulliArray(NGenes);
      for (int gene = 0; gene < NGenes; gene++)
      {
          hprot_marginal_F[gene] = ArrayHelper.MakeUniform<Bernoulli>(default(Bernoulli));
          // hprot's marginal combines the selector-side backward message with the AND's forward
          // message.
          hprot_marginal_F[gene] = DerivedVariableOp.MarginalAverageConditional<Bernoulli>(hprot_B[gene], hprot_F[gene], hprot_marginal_F[gene]);
      }
      // Recorded only after every marginal is written, so the early return at the top reuses
      // complete results.
      Changed_nGenes_assJagged_missing_oprot_omrna_numberOfIterations_alphaInitialiser_betaInitialiser_bet1_iterationsDone = numberOfIterations;
    }
  }
}
