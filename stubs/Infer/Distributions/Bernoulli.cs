// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using MicrosoftResearch.Infer.Maths;

namespace MicrosoftResearch.Infer.Distributions
{
    /// <summary>
    /// A distribution over bool, held as the log odds of true. default(Bernoulli) is uniform;
    /// a point mass has infinite log odds.
    /// </summary>
    public struct Bernoulli : IDistribution<bool>, IMessage<Bernoulli>
    {
        private readonly double logOdds;

        /// <summary>A Bernoulli with the given probability of true.</summary>
        public Bernoulli(double probTrue)
        {
            if (!(probTrue >= 0 && probTrue <= 1))
            {
                throw new ArgumentOutOfRangeException(nameof(probTrue), probTrue, "must be in [0, 1]");
            }
            this.logOdds = Math.Log(probTrue) - Math.Log(1 - probTrue);
        }

        private Bernoulli(double logOdds, bool fromLogOdds)
        {
            this.logOdds = double.IsNaN(logOdds) ? 0 : logOdds;
        }

        /// <summary>The log odds of true, log(p / (1 - p)).</summary>
        public double LogOdds => this.logOdds;

        /// <summary>True when all mass is on one value.</summary>
        public bool IsPointMass => double.IsInfinity(this.logOdds);

        /// <summary>The value of a point mass (for other distributions, the more probable value).</summary>
        public bool Point => this.logOdds > 0;

        /// <summary>The uniform Bernoulli, P(true) = 0.5.</summary>
        public static Bernoulli Uniform() => default(Bernoulli);

        /// <summary>A Bernoulli with the given log odds of true (NaN gives the uniform one).</summary>
        public static Bernoulli FromLogOdds(double logOdds) => new Bernoulli(logOdds, true);

        /// <summary>All mass on <paramref name="value"/>.</summary>
        public static Bernoulli PointMass(bool value) => FromLogOdds(value ? double.PositiveInfinity : double.NegativeInfinity);

        /// <summary>P(true).</summary>
        public double GetProbTrue() => Math.Exp(LogMath.LogLogistic(this.logOdds));

        /// <summary>P(false).</summary>
        public double GetProbFalse() => Math.Exp(LogMath.LogLogistic(-this.logOdds));

        /// <summary>Shows P(true), e.g. "Bernoulli(0.73)".</summary>
        public override string ToString() =>
            "Bernoulli(" + GetProbTrue().ToString("0.####", CultureInfo.InvariantCulture) + ")";

        Bernoulli IMessage<Bernoulli>.Product(Bernoulli that)
        {
            // Opposite point masses contradict each other; the first one is kept.
            double sum = this.logOdds + that.logOdds;
            return double.IsNaN(sum) ? this : FromLogOdds(sum);
        }

        Bernoulli IMessage<Bernoulli>.Ratio(Bernoulli that)
        {
            // A point mass divided by the same point mass leaves nothing known: uniform.
            if (that.IsPointMass && !this.IsPointMass)
            {
                return this;
            }
            return FromLogOdds(this.logOdds - that.logOdds);
        }

        Bernoulli IMessage<Bernoulli>.Uniform() => Uniform();

        Bernoulli IMessage<Bernoulli>.Copy() => this;

        double IMessage<Bernoulli>.LogIntegral(IEnumerable<Bernoulli> messages)
        {
            double logTrue = LogMath.LogLogistic(this.logOdds);
            double logFalse = LogMath.LogLogistic(-this.logOdds);
            foreach (Bernoulli m in messages)
            {
                logTrue += LogMath.LogLogistic(m.logOdds);
                logFalse += LogMath.LogLogistic(-m.logOdds);
            }
            return LogMath.LogSumExp(logTrue, logFalse);
        }
    }
}
