// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System.Collections.Generic;

namespace MicrosoftResearch.Infer.Distributions
{
    /// <summary>
    /// The message arithmetic that the factor operators need from every message type: products,
    /// ratios, a uniform message of the same shape, copies and an integral of a product.
    /// </summary>
    internal interface IMessage<T>
    {
        /// <summary>The product of this message and that one.</summary>
        T Product(T that);

        /// <summary>This message divided by that one.</summary>
        T Ratio(T that);

        /// <summary>A uniform message of the same shape.</summary>
        T Uniform();

        /// <summary>A copy that shares no storage with this message.</summary>
        T Copy();

        /// <summary>
        /// log of the integral (or sum) over x of this distribution, taken as normalised, times
        /// the product of the given messages, taken as functions whose scale does not matter.
        /// </summary>
        double LogIntegral(IEnumerable<T> messages);
    }

    /// <summary>Generic access to <see cref="IMessage{T}"/> for the operators.</summary>
    internal static class Msg
    {
        internal static T Product<T>(T a, T b) => ((IMessage<T>)a).Product(b);

        internal static T Ratio<T>(T a, T b) => ((IMessage<T>)a).Ratio(b);

        internal static T Uniform<T>(T a) => ((IMessage<T>)a).Uniform();

        internal static T Copy<T>(T a) => ((IMessage<T>)a).Copy();

        internal static double LogIntegral<T>(T a, IEnumerable<T> messages) => ((IMessage<T>)a).LogIntegral(messages);

        /// <summary>The product of all messages in the list, or a uniform like <paramref name="shape"/> if it is empty.</summary>
        internal static T ProductOf<T>(IList<T> messages, T shape)
        {
            if (messages.Count == 0)
            {
                return Uniform(shape);
            }
            T result = Copy(messages[0]);
            for (int i = 1; i < messages.Count; i++)
            {
                result = Product(result, messages[i]);
            }
            return result;
        }
    }
}
