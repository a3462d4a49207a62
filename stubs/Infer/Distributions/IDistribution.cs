// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
namespace MicrosoftResearch.Infer.Distributions
{
    /// <summary>
    /// A distribution over values of type T.
    /// </summary>
    public interface IDistribution<T>
    {
    }
}
