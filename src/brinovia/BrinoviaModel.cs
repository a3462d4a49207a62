/*
 * Contract for models whose Run returns Bernoulli distributions.
 */
namespace brinovia
{
    using MicrosoftResearch.Infer.Distributions;

    interface BrinoviaModel
    {
        Bernoulli[] Run();
    }
}
