namespace brinovia
{
    /// <summary>
    /// Base interface that must be supported by all trust region algorithms.
    /// </summary>
    interface ITrustRegionOptimizer : IOptimizer
    {
        /// <summary>
        /// The starting trust region.
        /// </summary>
        /// <remarks>
        /// Typically, this is about 1/10 of the greatest scale of movement along any coordinate axis.
        /// </remarks>
        double TrustRegionRadiusStart
        {
            // Must be no smaller than TrustRegionRadiusEnd, since the radius only shrinks toward
            // the end value.
            get;
            set;
        }

        /// <summary>
        /// Termination value for the trust region radius. 
        /// </summary>
        /// <remarks>
        /// Typically, this is about 1/10 of the smallest change in any coordinate that is likely to be important.
        /// </remarks>
        double TrustRegionRadiusEnd
        {
            // Optimization stops once the radius falls to this value.
            get;
            set;
        }
    }
}
