// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
namespace MicrosoftResearch.Infer.Distributions
{
    /// <summary>
    /// Gaussian distribution over doubles; the models only allocate arrays of it, which no
    /// inference reads.
    /// </summary>
    public struct Gaussian
    {
    }
}
