/*
 * Declares an objective callback that also receives whether constraints are satisfied.
 */
namespace brinovia
{
    using MicrosoftResearch.Infer.Distributions;
    public delegate double LincoaObjectiveFunctionDelegate(int n, double[] x, bool constraintsSatisfied);
}
