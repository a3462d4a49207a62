/*
 * Tests the compass search minimiser on the paraboloid (x0 - 1)^2 + 2 (x1 - 2)^2, whose
 * unconstrained minimum is 0 at (1, 2). There are three cases: no constraints, two linear
 * constraints, and a cap on objective calls. Each test builds a CompassSearch from an objective, a
 * constraint matrix and a bound vector, sets its radii or its call limit, and calls FindMinimum
 * from a start point. It then checks the status, point and value in the returned summary.
 */
using brinovia;
using Xunit;

namespace brinovia.Tests
{
    public class CompassSearchTests
    {
        /// <summary>
        /// Ignores n and the constraint flag, so other tests can wrap it; at the start (-3, 5) it
        /// gives 16 + 2 * 9 = 34.
        /// </summary>
        private static double paraboloid(int n, double[] x, bool constraintsSatisfied)
        {
            return (x[0] - 1) * (x[0] - 1) + 2 * (x[1] - 2) * (x[1] - 2);
        }

        [Fact]
        public void FindsTheMinimumOfAParaboloid()
        {
            // A matrix with zero rows and an empty bound vector pass no constraints.
            CompassSearch search = new CompassSearch(paraboloid, new double[0, 2], new double[0]);
            search.TrustRegionRadiusStart = 0.5;
            search.TrustRegionRadiusEnd = 1e-6;

            OptimizationSummary summary = search.FindMinimum(new double[] { -3, 5 });

            Assert.Equal(OptimizationStatus.Normal, summary.Status);
            Assert.Equal(1, summary.X[0], 4);
            Assert.Equal(2, summary.X[1], 4);
            // F is held to six decimals while x is held to four: an error of 1e-4 in each
            // coordinate moves F by only about 1e-8 + 2e-8.
            Assert.Equal(0, summary.F, 6);
        }

        [Fact]
        public void KeepsToTheLinearConstraints()
        {
            // x0 + x1 <= 1 and x0 >= 0 cut the paraboloid's minimum (1, 2) off; the constrained
            // minimum lies on x0 + x1 = 1 at (0, 1).
            bool evaluatedOutside = false;
            LincoaObjectiveFunctionDelegate objective = (n, x, satisfied) =>
            {
                // The 1e-12 slack lets a point computed exactly on x0 + x1 = 1 pass despite
                // rounding.
                evaluatedOutside |= !satisfied || x[0] + x[1] > 1 + 1e-12 || x[0] < 0;
                return paraboloid(n, x, satisfied);
            };
            // Each matrix row pairs with one bound as row · x <= bound, so the row { -1, 0 } with
            // 0 gives -x0 <= 0. On the line x0 + x1 = 1 the objective has its stationary point at
            // x0 = -1/3, so x0 >= 0 moves the minimum to (0, 1), where f = 1 + 2 = 3.
            CompassSearch search = new CompassSearch(objective, new double[,] { { 1, 1 }, { -1, 0 } }, new double[] { 1, 0 });
            search.TrustRegionRadiusStart = 0.25;
            search.TrustRegionRadiusEnd = 1e-6;

            // The start is feasible: 0.5 + 0 <= 1 and 0.5 >= 0.
            OptimizationSummary summary = search.FindMinimum(new double[] { 0.5, 0 });

            Assert.False(evaluatedOutside);
            Assert.Equal(0, summary.X[0], 4);
            Assert.Equal(1, summary.X[1], 4);
        }

        [Fact]
        public void StopsAtMaximumFunctionCallsWithTheBestPointSoFar()
        {
            int calls = 0;
            double best = double.MaxValue;
            LincoaObjectiveFunctionDelegate objective = (n, x, satisfied) =>
            {
                calls++;
                double f = paraboloid(n, x, satisfied);
                best = System.Math.Min(best, f);
                return f;
            };
            CompassSearch search = new CompassSearch(objective, new double[0, 2], new double[0]);
            search.MaximumFunctionCalls = 7;

            OptimizationSummary summary = search.FindMinimum(new double[] { -3, 5 });

            Assert.Equal(OptimizationStatus.MAXFUN_Reached, summary.Status);
            Assert.Equal(7, calls);
            Assert.Equal(7, summary.Evals);
            // The summary must report the lowest value seen across the calls, not the last one
            // evaluated; the next line checks that X is the point that gave it.
            Assert.Equal(best, summary.F);
            Assert.Equal(best, paraboloid(2, summary.X, true));
        }
    }
}
