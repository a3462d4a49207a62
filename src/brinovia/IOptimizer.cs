namespace brinovia
{
    using System.IO;

    /// <summary>
    /// Describes the multivariate minimization algorithms included in MathNet.Numerics.
    /// </summary>
    interface IOptimizer
    {
        /// <summary>
        /// Maximum number of function evaluations.
        /// Specify 0 to indicate an unlimited number of evaluations.
        /// </summary> 
        int MaximumFunctionCalls
        {
            // Zero means there is no limit on evaluations.
            get;
            set;
        }

        /// <summary>
        /// Level of information that is printed about function evaluations and termination. 
        /// </summary>
        int PrintLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Optimization information writer (defaults to console, possibly disabled)
        /// </summary>
        TextWriter Logger
        {
            // Setting this to null can be the way to switch logging off.
            get;
            set;
        }

        /// <summary>
        /// Locates the local minimizer.
        /// </summary>
        /// <param name="x0">The initial guess of the minimizer.</param>
        /// <returns>Summary information about the perfromed optimization</returns>
        OptimizationSummary FindMinimum(double[] x0);
    }
}
