/*
 * Declares the objective callback: dimension n and point x, returning a double.
 */
namespace brinovia
{
    using MicrosoftResearch.Infer.Distributions;
    public delegate double BobyqaObjectiveFunctionDelegate(int n, double[] x);
}
