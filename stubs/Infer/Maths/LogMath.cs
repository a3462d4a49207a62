// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System;
using MathNet.Numerics;

namespace MicrosoftResearch.Infer.Maths
{
    /// <summary>
    /// Log-domain helpers for the message operators. Internal, so that it adds nothing to the
    /// public namespace that generated code imports.
    /// </summary>
    internal static class LogMath
    {
        /// <summary>log B(a, b), the log of the Beta function.</summary>
        internal static double LogBeta(double a, double b) => SpecialFunctions.GammaLn(a) + SpecialFunctions.GammaLn(b) - SpecialFunctions.GammaLn(a + b);

        /// <summary>log(exp(a) + exp(b)) without overflow; -infinity when both are.</summary>
        internal static double LogSumExp(double a, double b)
        {
            if (double.IsNegativeInfinity(a))
            {
                return b;
            }
            if (double.IsNegativeInfinity(b))
            {
                return a;
            }
            double max = Math.Max(a, b);
            return max + Math.Log(Math.Exp(a - max) + Math.Exp(b - max));
        }

        /// <summary>log(1 / (1 + exp(-x))), the log of the logistic function.</summary>
        internal static double LogLogistic(double x)
        {
            if (double.IsPositiveInfinity(x))
            {
                return 0;
            }
            if (double.IsNegativeInfinity(x))
            {
                return double.NegativeInfinity;
            }
            return x > 0 ? -Math.Log(1 + Math.Exp(-x)) : x - Math.Log(1 + Math.Exp(x));
        }
    }
}
