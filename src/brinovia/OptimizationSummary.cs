namespace brinovia
{
    /// <summary>
    /// Outcome of a minimization: why it stopped, the best point found, its objective value and
    /// the number of function evaluations.
    /// </summary>
    public class OptimizationSummary
    {
        public OptimizationStatus Status { get; private set; }
        public double[] X { get; private set; }
        public double F { get; private set; }
        public int Evals { get; private set; }

        public OptimizationSummary(OptimizationStatus status, double[] x, double f, int evals)
        {
            Status = status;
            X = x;
            F = f;
            Evals = evals;
        }
    }
}
