// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System.Collections.Generic;
using MicrosoftResearch.Infer.Distributions;

namespace MicrosoftResearch.Infer.Factors
{
    /// <summary>
    /// The Copy factor: its message is the incoming one.
    /// </summary>
    public static class Factor
    {
        /// <summary>A copy of <paramref name="value"/>.</summary>
        public static T Copy<T>(T value) => Msg.Copy(value);
    }

    /// <summary>
    /// Marginals of variables: the product of the message from the definition and the message
    /// from all uses.
    /// </summary>
    public static class VariableOp
    {
        /// <summary>use times def; a Beta with a count below zero is made proper so its mean is finite.</summary>
        public static T MarginalAverageConditional<T>(T use, T def, T result) => Reported(Msg.Product(def, use));

        internal static T Reported<T>(T marginal) => marginal is Beta beta ? (T)(object)beta.ForceProper() : marginal;
    }

    /// <summary>
    /// Marginals of derived variables (defined by a deterministic factor), as for <see cref="VariableOp"/>.
    /// </summary>
    public static class DerivedVariableOp
    {
        /// <summary>use times def; a Beta with a count below zero is made proper so its mean is finite.</summary>
        public static T MarginalAverageConditional<T>(T use, T def, T result) => VariableOp.Reported(Msg.Product(def, use));
    }

    /// <summary>
    /// The Replicate factor (one definition, many uses), with each use's forward message formed
    /// by dividing the marginal by that use's backward message.
    /// </summary>
    public static class ReplicateOp_Divide
    {
        /// <summary>The forward message to one use: the marginal divided by that use's backward message.</summary>
        public static T UsesAverageConditional<T>(T usesB, T marginal, int resultIndex, T result) => Msg.Ratio(marginal, usesB);

        /// <summary>The backward message to the definition: the product of all uses' messages.</summary>
        public static T ToDef<T>(IList<T> uses, T result) => Msg.ProductOf(uses, result);

        /// <summary>The starting backward message to the definition: uniform.</summary>
        public static T ToDefInit<T>(T def) => Msg.Uniform(def);

        /// <summary>The marginal: the definition's message times the product of the uses' messages.</summary>
        public static T Marginal<T>(T toDef, T def, T result) => Msg.Product(def, toDef);

        /// <summary>The starting marginal: the definition's message alone.</summary>
        public static T MarginalInit<T>(T def) => Msg.Copy(def);

        /// <summary>
        /// The marginal after one use's backward message changed: that use's forward message
        /// (the old marginal without its old backward message) times its new backward message.
        /// </summary>
        public static T MarginalIncrement<T>(T result, T def, T use) => Msg.Product(def, use);
    }

    /// <summary>
    /// The Replicate factor when each use's message is sent whole, not divided.
    /// </summary>
    public static class ReplicateOp_NoDivide
    {
        /// <summary>The backward message to the definition: the product of all uses' messages.</summary>
        public static T DefAverageConditional<T>(IList<T> uses, T result) => Msg.ProductOf(uses, result);
    }

    /// <summary>
    /// Evidence of the Replicate factor.
    /// </summary>
    public static class ReplicateOp
    {
        /// <summary>
        /// The log evidence that the Replicate factor adds: log of the integral of the
        /// definition's message times all backward messages of the uses, less for each use the
        /// log of the integral of its forward times its backward message (which the use's own
        /// variable accounts for). 0 when an improper message leaves it undefined.
        /// </summary>
        public static double LogEvidenceRatio<T>(IList<T> usesB, T def, IList<T> usesF)
        {
            double sum = Msg.LogIntegral(def, usesB);
            for (int i = 0; i < usesB.Count; i++)
            {
                sum -= Msg.LogIntegral(usesF[i], new[] { usesB[i] });
            }
            return double.IsNaN(sum) ? 0 : sum;
        }
    }
}
