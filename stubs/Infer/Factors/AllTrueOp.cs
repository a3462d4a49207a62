// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System;
using System.Collections.Generic;
using MicrosoftResearch.Infer.Distributions;

namespace MicrosoftResearch.Infer.Factors
{
    /// <summary>
    /// The factor allTrue = AND of the elements of a bool array (true for an empty array).
    /// </summary>
    public static class AllTrueOp
    {
        /// <summary>The message to allTrue: P(true) is the product of the elements' P(true).</summary>
        public static Bernoulli AllTrueAverageConditional(IList<Bernoulli> array)
        {
            double logProbTrue = 0;
            foreach (Bernoulli element in array)
            {
                logProbTrue += Maths.LogMath.LogLogistic(element.LogOdds);
            }
            double probTrue = Math.Exp(logProbTrue);
            return probTrue == 1 ? Bernoulli.PointMass(true) : new Bernoulli(probTrue);
        }

        /// <summary>
        /// The message to each element i, written into <paramref name="result"/>. With
        /// B = <paramref name="allTrue"/>'s message and P = the product of the other elements'
        /// P(true): element false makes allTrue false, so m(false) = B(false); element true leaves
        /// allTrue = the others, so m(true) = B(true) P + B(false) (1 - P).
        /// </summary>
        public static TArray ArrayAverageConditional<TArray>(Bernoulli allTrue, TArray array, TArray result)
            where TArray : IList<Bernoulli>
        {
            int n = array.Count;
            // prefix[i] = product of P(true) over elements before i; suffix[i] over elements from i on.
            double[] prefix = new double[n + 1];
            double[] suffix = new double[n + 1];
            prefix[0] = 1;
            suffix[n] = 1;
            for (int i = 0; i < n; i++)
            {
                prefix[i + 1] = prefix[i] * array[i].GetProbTrue();
                suffix[n - 1 - i] = suffix[n - i] * array[n - 1 - i].GetProbTrue();
            }
            double bTrue = allTrue.GetProbTrue();
            double bFalse = allTrue.GetProbFalse();
            for (int i = 0; i < n; i++)
            {
                double others = prefix[i] * suffix[i + 1];
                double toTrue = bTrue * others + bFalse * (1 - others);
                result[i] = Bernoulli.FromLogOdds(Math.Log(toTrue) - Math.Log(bFalse));
            }
            return result;
        }
    }
}
