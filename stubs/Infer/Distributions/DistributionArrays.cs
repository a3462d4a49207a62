// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace MicrosoftResearch.Infer.Distributions
{
    /// <summary>
    /// An array of independent distributions of a struct type (such as Bernoulli or
    /// Beta), itself a distribution over arrays of <typeparamref name="TDomain"/>.
    /// </summary>
    public class DistributionStructArray<T, TDomain> : Collection<T>, IDistribution<TDomain[]>, IMessage<DistributionStructArray<T, TDomain>>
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

        /// <summary>One line per element.</summary>
        public override string ToString() => string.Join(Environment.NewLine, this.Select((d, i) => "[" + i + "] " + d));

        private DistributionStructArray<T, TDomain> Map(Func<int, T> f) => new DistributionStructArray<T, TDomain>(this.Count, f);

        DistributionStructArray<T, TDomain> IMessage<DistributionStructArray<T, TDomain>>.Product(DistributionStructArray<T, TDomain> that) =>
            Map(i => Msg.Product(this[i], that[i]));

        DistributionStructArray<T, TDomain> IMessage<DistributionStructArray<T, TDomain>>.Ratio(DistributionStructArray<T, TDomain> that) =>
            Map(i => Msg.Ratio(this[i], that[i]));

        DistributionStructArray<T, TDomain> IMessage<DistributionStructArray<T, TDomain>>.Uniform() => Map(i => Msg.Uniform(this[i]));

        DistributionStructArray<T, TDomain> IMessage<DistributionStructArray<T, TDomain>>.Copy() => Map(i => this[i]);

        double IMessage<DistributionStructArray<T, TDomain>>.LogIntegral(IEnumerable<DistributionStructArray<T, TDomain>> messages)
        {
            var list = messages.ToList();
            return Enumerable.Range(0, this.Count).Sum(i => Msg.LogIntegral(this[i], list.Select(m => m[i])));
        }
    }

    /// <summary>
    /// An array of independent distributions of a reference type (such as a
    /// DistributionStructArray), itself a distribution over arrays of <typeparamref name="TDomain"/>.
    /// </summary>
    public class DistributionRefArray<T, TDomain> : Collection<T>, IDistribution<TDomain[]>, IMessage<DistributionRefArray<T, TDomain>>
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

        /// <summary>One block per element.</summary>
        public override string ToString() => string.Join(Environment.NewLine, this.Select((d, i) => "[" + i + "] " + d));

        private DistributionRefArray<T, TDomain> Map(Func<int, T> f) => new DistributionRefArray<T, TDomain>(this.Count, f);

        DistributionRefArray<T, TDomain> IMessage<DistributionRefArray<T, TDomain>>.Product(DistributionRefArray<T, TDomain> that) =>
            Map(i => Msg.Product(this[i], that[i]));

        DistributionRefArray<T, TDomain> IMessage<DistributionRefArray<T, TDomain>>.Ratio(DistributionRefArray<T, TDomain> that) =>
            Map(i => Msg.Ratio(this[i], that[i]));

        DistributionRefArray<T, TDomain> IMessage<DistributionRefArray<T, TDomain>>.Uniform() => Map(i => Msg.Uniform(this[i]));

        DistributionRefArray<T, TDomain> IMessage<DistributionRefArray<T, TDomain>>.Copy() => Map(i => Msg.Copy(this[i]));

        double IMessage<DistributionRefArray<T, TDomain>>.LogIntegral(IEnumerable<DistributionRefArray<T, TDomain>> messages)
        {
            var list = messages.ToList();
            return Enumerable.Range(0, this.Count).Sum(i => Msg.LogIntegral(this[i], list.Select(m => m[i])));
        }
    }
}
