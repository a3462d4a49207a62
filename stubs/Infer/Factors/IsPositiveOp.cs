// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
namespace MicrosoftResearch.Infer.Factors
{
    /// <summary>
    /// Operator of the IsPositive factor. The models only give it priority in the model
    /// compiler; none of them uses the factor.
    /// </summary>
    public static class IsPositiveOp
    {
    }
}
