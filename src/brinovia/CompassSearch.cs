using System;
using System.IO;

namespace brinovia
{
    /// <summary>
    /// Derivative-free minimizer under linear constraints A x &lt;= b: a compass search whose step
    /// is the trust region radius. Each round tries a step of the radius up and down every
    /// coordinate, then from each coordinate to each other one (so that the search can slide along
    /// a constraint such as x0 + x1 &lt;= 1), and moves to the first feasible point that lowers the
    /// objective; a round without a move halves the radius, and the search ends once the radius
    /// falls to TrustRegionRadiusEnd.
    /// </summary>
    class CompassSearch : ITrustRegionOptimizer
    {
        private LincoaObjectiveFunctionDelegate objective;
        private double[,] a;
        private double[] b;

        public double TrustRegionRadiusStart { get; set; }
        public double TrustRegionRadiusEnd { get; set; }
        public int MaximumFunctionCalls { get; set; }
        public int PrintLevel { get; set; }
        public TextWriter Logger { get; set; }

        public CompassSearch(LincoaObjectiveFunctionDelegate objective, double[,] a, double[] b)
        {
            this.objective = objective;
            this.a = a;
            this.b = b;
            TrustRegionRadiusStart = 1.0;
            TrustRegionRadiusEnd = 1e-6;
            Logger = Console.Out;
        }

        public OptimizationSummary FindMinimum(double[] x0)
        {
            int n = x0.Length;
            double[] x = (double[])x0.Clone();
            double f = objective(n, x, isFeasible(x));
            int evals = 1;
            double radius = TrustRegionRadiusStart;
            while (radius > TrustRegionRadiusEnd)
            {
                bool moved = false;
                for (int i = 0; i < n * (n + 1) && !moved; i++)
                {
                    // i below 2n steps up or down coordinate i / 2; above it, i - 2n numbers the
                    // ordered pairs (j, k) whose step moves radius from coordinate k to j.
                    double[] y = (double[])x.Clone();
                    if (i < 2 * n)
                    {
                        y[i / 2] += (i % 2 == 0 ? radius : -radius);
                    }
                    else
                    {
                        int j = (i - 2 * n) / (n - 1);
                        int k = (i - 2 * n) % (n - 1);
                        k += k >= j ? 1 : 0;
                        y[j] += radius;
                        y[k] -= radius;
                    }
                    if (!isFeasible(y))
                    {
                        continue;
                    }
                    if (MaximumFunctionCalls > 0 && evals >= MaximumFunctionCalls)
                    {
                        return finish(OptimizationStatus.MAXFUN_Reached, x, f, evals);
                    }
                    double fy = objective(n, y, true);
                    evals++;
                    log(2, "f(" + string.Join(", ", y) + ") = " + fy);
                    // NaN never compares lower, so points where the objective is undefined are
                    // never taken.
                    if (fy < f)
                    {
                        x = y;
                        f = fy;
                        moved = true;
                    }
                }
                if (!moved)
                {
                    radius /= 2;
                    log(1, "radius " + radius + ", f = " + f + " after " + evals + " evaluations");
                }
            }
            return finish(OptimizationStatus.Normal, x, f, evals);
        }

        private bool isFeasible(double[] x)
        {
            for (int i = 0; i < b.Length; i++)
            {
                double ax = 0;
                for (int j = 0; j < x.Length; j++)
                {
                    ax += a[i, j] * x[j];
                }
                if (ax > b[i])
                {
                    return false;
                }
            }
            return true;
        }

        private OptimizationSummary finish(OptimizationStatus status, double[] x, double f, int evals)
        {
            log(1, status + ": f = " + f + " after " + evals + " evaluations");
            return new OptimizationSummary(status, x, f, evals);
        }

        private void log(int level, string message)
        {
            if (PrintLevel >= level && Logger != null)
            {
                Logger.WriteLine(message);
            }
        }
    }
}
