// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System;

namespace MicrosoftResearch.Infer.Maths
{
    /// <summary>
    /// Log-domain helpers for the message operators. Internal, so that it adds nothing to the
    /// public namespace that generated code imports.
    /// </summary>
    internal static class LogMath
    {
        private static readonly double[] Lanczos =
        {
            0.99999999999980993, 676.5203681218851, -1259.1392167224028, 771.32342877765313,
            -176.61502916214059, 12.507343278686905, -0.13857109526572012,
            9.9843695780195716e-6, 1.5056327351493116e-7,
        };

        /// <summary>log Gamma(x) for x &gt; 0 (Lanczos approximation, g = 7).</summary>
        internal static double LogGamma(double x)
        {
            if (x < 0.5)
            {
                // Reflection: Gamma(x) Gamma(1 - x) = pi / sin(pi x).
                return Math.Log(Math.PI / Math.Abs(Math.Sin(Math.PI * x))) - LogGamma(1 - x);
            }
            x -= 1;
            double sum = Lanczos[0];
            for (int i = 1; i < Lanczos.Length; i++)
            {
                sum += Lanczos[i] / (x + i);
            }
            double t = x + 7.5;
            return 0.5 * Math.Log(2 * Math.PI) + (x + 0.5) * Math.Log(t) - t + Math.Log(sum);
        }

        /// <summary>log B(a, b), the log of the Beta function.</summary>
        internal static double LogBeta(double a, double b) => LogGamma(a) + LogGamma(b) - LogGamma(a + b);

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
