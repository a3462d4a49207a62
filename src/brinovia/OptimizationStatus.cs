namespace brinovia
{
    /// <summary>
    /// Reasons for terminating the optimization process.
    /// </summary>
    /// <remarks>
    /// Literal explanations of the status codes can be found in the Powell source.
    /// </remarks>
    public enum OptimizationStatus
    {
        /// <summary>
        /// Only Normal is a successful finish; the values from N_TooSmall to BoundsRangeTooSmall
        /// reject bad input, and the ones after them report numerical failure.
        /// </summary>
        Normal,
        N_TooSmall,
        NPT_OutOfRange,
        MAXFUN_NotLargerThan_NPT,
        /// <summary>
        /// The result still holds the best point found so far.
        /// </summary>
        MAXFUN_Reached,
        X_RoundingErrorsPreventUpdate,
        ConstraintGradientIsZero,
        UpdatingFormulaDenominatorZero,
        VariableBoundsArrayTooShort,
        InvalidBoundsSpecification,
        BoundsRangeTooSmall,
        DenominatorCancellation,
        TrustRegionStepReductionFailure,
    }
}
