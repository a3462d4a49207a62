// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace MicrosoftResearch.Infer.Distributions
{
    /// <summary>
    /// An array of independent distributions, itself a distribution over arrays of
    /// <typeparamref name="TDomain"/>; as a message, each element is multiplied, divided or
    /// integrated with the same element of the others.
    /// </summary>
    public abstract class DistributionArray<TArray, T, TDomain> : Collection<T>, IDistribution<TDomain[]>, IMessage<TArray>
        where TArray : DistributionArray<TArray, T, TDomain>
        where T : IDistribution<TDomain>
    {
        protected DistributionArray(IList<T> elements)
            : base(elements)
        {
        }

        /// <summary>One line per element.</summary>
        public override string ToString() => string.Join(Environment.NewLine, this.Select((d, i) => "[" + i + "] " + d));

        /// <summary>An array of the same type whose element i is <paramref name="init"/>(i).</summary>
        internal abstract TArray Map(Func<int, T> init);

        TArray IMessage<TArray>.Product(TArray that) => Map(i => Msg.Product(this[i], that[i]));

        TArray IMessage<TArray>.Ratio(TArray that) => Map(i => Msg.Ratio(this[i], that[i]));

        TArray IMessage<TArray>.Uniform() => Map(i => Msg.Uniform(this[i]));

        TArray IMessage<TArray>.Copy() => Map(i => Msg.Copy(this[i]));

        double IMessage<TArray>.LogIntegral(IEnumerable<TArray> messages)
        {
            var list = messages.ToList();
            return Enumerable.Range(0, this.Count).Sum(i => Msg.LogIntegral(this[i], list.Select(m => m[i])));
        }
    }

    /// <summary>
    /// An array of distributions of a struct type, such as Bernoulli or Beta.
    /// </summary>
    public class DistributionStructArray<T, TDomain> : DistributionArray<DistributionStructArray<T, TDomain>, T, TDomain>
        where T : struct, IDistribution<TDomain>
    {
        /// <summary>An array of <paramref name="length"/> default elements.</summary>
        public DistributionStructArray(int length)
            : base(new List<T>(new T[length]))
        {
        }

        /// <summary>An array whose element i is <paramref name="init"/>(i).</summary>
        public DistributionStructArray(int length, Func<int, T> init)
            : base(Enumerable.Range(0, length).Select(init).ToList())
        {
        }

        internal override DistributionStructArray<T, TDomain> Map(Func<int, T> init) => new DistributionStructArray<T, TDomain>(this.Count, init);
    }

    /// <summary>
    /// An array of distributions of a reference type, such as a DistributionStructArray.
    /// </summary>
    public class DistributionRefArray<T, TDomain> : DistributionArray<DistributionRefArray<T, TDomain>, T, TDomain>
        where T : class, IDistribution<TDomain>
    {
        /// <summary>An array of <paramref name="length"/> null elements, to be filled by the caller.</summary>
        public DistributionRefArray(int length)
            : base(new List<T>(new T[length]))
        {
        }

        /// <summary>An array whose element i is <paramref name="init"/>(i).</summary>
        public DistributionRefArray(int length, Func<int, T> init)
            : base(Enumerable.Range(0, length).Select(init).ToList())
        {
        }

        internal override DistributionRefArray<T, TDomain> Map(Func<int, T> init) => new DistributionRefArray<T, TDomain>(this.Count, init);
    }
}
