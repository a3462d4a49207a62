namespace brinovia
{
    /// <summary>
    /// Adds the count of interpolation points to the trust-region settings; for n=2 it ranges from
    /// 3 to 6.
    /// </summary>
    internal interface IQuadraticModelOptimizer : ITrustRegionOptimizer
    {
        /// <summary>
        /// Number of interpolation conditions to apply. At least N+1 points and at most (N+1)*(N+2)/2 points.
        /// </summary>
        int InterpolationConditions
        {
            get;
            set;
        }
    }
}
