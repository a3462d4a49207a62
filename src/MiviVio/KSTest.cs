/*
 * Finds the largest absolute gap between the empirical CDFs of s1 and s2 at the grid points
 * stepsize, 2·stepsize, and so on below 1.
 */
using MathNet.Numerics.Statistics;
using System;

namespace MiviVio
{
    public static class KSTest
    {
        public static double Run(double stepsize, double[] s1, double[] s2)
        {
            var d = Math.Abs(Statistics.EmpiricalCDF(s1, stepsize) - Statistics.EmpiricalCDF(s2, stepsize));

            // Starts at twice stepsize because the first grid point is taken above, so stepsize
            // 0.25 checks 0.25, 0.5 and 0.75.
            for (double i = (stepsize*2) ; i < 1; i = i + stepsize)
            {
                var d2 = Math.Abs(Statistics.EmpiricalCDF(s1, i) - Statistics.EmpiricalCDF(s2, i));

                if (d2 > d)
                {
                    d = d2;
                }
            }

            return d;
        }
    }
}
