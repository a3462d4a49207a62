// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System.Collections.Generic;
using System.Linq;
using MicrosoftResearch.Infer.Distributions;

namespace MicrosoftResearch.Infer.Factors
{
    /// <summary>
    /// The factor items[i][j] = array[indices[i][j]]: for each i, the subarray of
    /// <c>array</c> at the indices in row i.
    /// </summary>
    /// <typeparam name="T">The domain of an element.</typeparam>
    public static class JaggedSubarrayOp<T>
    {
        /// <summary>The starting marginal of the array: a copy of its own message.</summary>
        public static TArray MarginalInit<TArray>(TArray array) => Msg.Copy(array);

        /// <summary>
        /// The marginal of the array, written into <paramref name="result"/>: element t is
        /// array[t] times every item message that row i sends to index t.
        /// </summary>
        public static TResult Marginal<TArray, TDist, TItems, TResult>(TArray array, TItems items, int[][] indices, TResult result)
            where TArray : IList<TDist>
            where TResult : IList<TDist>
        {
            for (int t = 0; t < array.Count; t++)
            {
                result[t] = array[t];
            }
            int i = 0;
            foreach (IList<TDist> row in (IEnumerable<IList<TDist>>)items)
            {
                for (int j = 0; j < indices[i].Length; j++)
                {
                    result[indices[i][j]] = Msg.Product(result[indices[i][j]], row[j]);
                }
                i++;
            }
            return result;
        }

        /// <summary>
        /// The messages to row <paramref name="resultIndex"/>'s items, written into
        /// <paramref name="result"/>: the array's marginal at each index divided by the item's own
        /// backward message.
        /// </summary>
        public static TResult ItemsAverageConditional<TArray, TDist, TResult>(TArray items, TArray array, TArray marginal, int[][] indices, int resultIndex, TResult result)
            where TArray : IList<TDist>
            where TResult : IList<TDist>
        {
            int[] row = indices[resultIndex];
            for (int j = 0; j < row.Length; j++)
            {
                result[j] = Msg.Ratio(marginal[row[j]], items[j]);
            }
            return result;
        }

        /// <summary>
        /// The marginal after row <paramref name="resultIndex"/>'s backward messages changed: at
        /// each of its indices, the item's forward message times its new backward message.
        /// </summary>
        public static TArray MarginalIncrement<TArray, TDist, TResult>(TArray result, TResult itemsF, TResult itemsB, int[][] indices, int resultIndex)
            where TArray : IList<TDist>
            where TResult : IList<TDist>
        {
            int[] row = indices[resultIndex];
            for (int j = 0; j < row.Length; j++)
            {
                result[row[j]] = Msg.Product(itemsF[j], itemsB[j]);
            }
            return result;
        }

        /// <summary>
        /// The message to the array, written into <paramref name="result"/>: element t is the
        /// product of every item message sent to index t (uniform where no row refers to t).
        /// </summary>
        public static TResult ArrayAverageConditional<TDist, TItems, TResult>(IList<TItems> items, int[][] indices, TResult result)
            where TItems : IList<TDist>
            where TResult : IList<TDist>
        {
            for (int t = 0; t < result.Count; t++)
            {
                result[t] = Msg.Uniform(result[t]);
            }
            for (int i = 0; i < items.Count; i++)
            {
                for (int j = 0; j < indices[i].Length; j++)
                {
                    result[indices[i][j]] = Msg.Product(result[indices[i][j]], items[i][j]);
                }
            }
            return result;
        }

        /// <summary>
        /// The log evidence the factor adds: for each array element, log of the integral of its
        /// message times every item message sent to it, less for each item the log of the
        /// integral of its forward times its backward message.
        /// </summary>
        public static double LogEvidenceRatio<TDist, TItems, TArray>(TItems items, TArray array, int[][] indices, TItems toItems)
            where TItems : IList<TArray>
            where TArray : IList<TDist>
        {
            var sent = Enumerable.Range(0, array.Count).Select(t => new List<TDist>()).ToList();
            double sum = 0;
            for (int i = 0; i < items.Count; i++)
            {
                for (int j = 0; j < indices[i].Length; j++)
                {
                    sent[indices[i][j]].Add(items[i][j]);
                    sum -= Msg.LogIntegral(toItems[i][j], new[] { items[i][j] });
                }
            }
            for (int t = 0; t < array.Count; t++)
            {
                sum += Msg.LogIntegral(array[t], sent[t]);
            }
            return double.IsNaN(sum) ? 0 : sum;
        }
    }
}
