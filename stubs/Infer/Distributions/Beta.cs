// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using MicrosoftResearch.Infer.Maths;

namespace MicrosoftResearch.Infer.Distributions
{
    /// <summary>
    /// A Beta distribution over [0, 1] with a true count and a false count, or a point mass.
    /// As a message the counts may be below 1 or even negative (an improper density).
    /// default(Beta) is the uniform Beta(1,1).
    /// </summary>
    public struct Beta : IDistribution<double>, IMessage<Beta>
    {
        /// <summary>The smallest count that a context or a reported marginal is allowed to have.</summary>
        internal const double MinCount = 1e-3;

        // Counts minus one, so that the all-zero default is the uniform Beta(1,1).
        private readonly double trueExponent;
        private readonly double falseExponent;
        private readonly bool isPointMass;
        private readonly double point;

        /// <summary>Beta(trueCount, falseCount), with density proportional to x^(trueCount-1) (1-x)^(falseCount-1).</summary>
        public Beta(double trueCount, double falseCount)
        {
            if (double.IsNaN(trueCount) || double.IsNaN(falseCount))
            {
                throw new ArgumentException("Beta counts must not be NaN");
            }
            this.trueExponent = trueCount - 1;
            this.falseExponent = falseCount - 1;
            this.isPointMass = false;
            this.point = 0;
        }

        private Beta(double point)
        {
            this.trueExponent = 0;
            this.falseExponent = 0;
            this.isPointMass = true;
            this.point = point;
        }

        /// <summary>The true count (infinite for a point mass).</summary>
        public double TrueCount => this.isPointMass ? double.PositiveInfinity : this.trueExponent + 1;

        /// <summary>The false count (infinite for a point mass).</summary>
        public double FalseCount => this.isPointMass ? double.PositiveInfinity : this.falseExponent + 1;

        /// <summary>True when all mass is on one value.</summary>
        public bool IsPointMass => this.isPointMass;

        /// <summary>The value of a point mass (for other distributions, the mean).</summary>
        public double Point => this.isPointMass ? this.point : GetMean();

        /// <summary>True for a point mass or for positive counts.</summary>
        internal bool IsProper => this.isPointMass || (this.TrueCount > 0 && this.FalseCount > 0);

        /// <summary>The uniform Beta(1,1).</summary>
        public static Beta Uniform() => default(Beta);

        /// <summary>All mass on <paramref name="value"/>.</summary>
        public static Beta PointMass(double value) => new Beta(value);

        /// <summary>The mean, TrueCount / (TrueCount + FalseCount).</summary>
        public double GetMean() => this.isPointMass ? this.point : this.TrueCount / (this.TrueCount + this.FalseCount);

        /// <summary>The variance (0 for a point mass).</summary>
        public double GetVariance()
        {
            if (this.isPointMass)
            {
                return 0;
            }
            double n = this.TrueCount + this.FalseCount;
            return this.TrueCount * this.FalseCount / (n * n * (n + 1));
        }

        /// <summary>Shows the counts and the mean, e.g. "Beta(2.5,1.3)[mean=0.658]".</summary>
        public override string ToString()
        {
            if (this.isPointMass)
            {
                return "Beta.PointMass(" + Format(this.point) + ")";
            }
            return "Beta(" + Format(this.TrueCount) + "," + Format(this.FalseCount) + ")[mean=" + Format(GetMean()) + "]";
        }

        private static string Format(double x) => x.ToString("0.###", CultureInfo.InvariantCulture);

        /// <summary>The Beta with the given mean and variance (a point mass for variance 0).</summary>
        internal static Beta FromMeanAndVariance(double mean, double variance)
        {
            if (!(variance > 0))
            {
                return PointMass(mean);
            }
            // A mixture of Betas always has variance below mean (1 - mean); keep the total count
            // positive if rounding says otherwise.
            double total = Math.Max(mean * (1 - mean) / variance - 1, MinCount);
            return new Beta(mean * total, (1 - mean) * total);
        }

        /// <summary>
        /// The message that turns <paramref name="context"/> into the Beta with the given mean and
        /// second moment, i.e. that Beta divided by the context. The functions the operators
        /// approximate this way are bounded on [0, 1], so neither exponent of the message
        /// (count - 1) may be negative: one that would be is set to 0 and the other refitted to
        /// keep the mean. Products of such messages never fall below their prior, so marginals
        /// built from them stay proper however many there are.
        /// </summary>
        internal static Beta MessageFromMoments(double mean, double secondMoment, Beta context)
        {
            Beta posterior = FromMeanAndVariance(mean, secondMoment - mean * mean);
            if (posterior.isPointMass || !(mean > 0 && mean < 1))
            {
                return PointMass(mean);
            }
            double a = context.TrueCount;
            double b = context.FalseCount;
            double trueExponent = posterior.TrueCount - a;
            double falseExponent = posterior.FalseCount - b;
            if (trueExponent < 0)
            {
                // Beta(a, b + f) has the mean when f = a / mean - a - b.
                trueExponent = 0;
                falseExponent = Math.Max(a / mean - a - b, 0);
            }
            else if (falseExponent < 0)
            {
                // Beta(a + t, b) has the mean when t = b mean / (1 - mean) - a.
                falseExponent = 0;
                trueExponent = Math.Max(b * mean / (1 - mean) - a, 0);
            }
            return new Beta(trueExponent + 1, falseExponent + 1);
        }

        /// <summary>
        /// This Beta with any count below <see cref="MinCount"/> raised to it, so that an improper
        /// message can serve as the context of an operator or as a marginal with a finite mean.
        /// </summary>
        internal Beta ForceProper()
        {
            if (this.IsProper)
            {
                return this;
            }
            return new Beta(Math.Max(this.TrueCount, MinCount), Math.Max(this.FalseCount, MinCount));
        }

        /// <summary>E[x^2].</summary>
        internal double GetSecondMoment()
        {
            if (this.isPointMass)
            {
                return this.point * this.point;
            }
            double n = this.TrueCount + this.FalseCount;
            return this.TrueCount * (this.TrueCount + 1) / (n * (n + 1));
        }

        /// <summary>log of x^(TrueCount-1) (1-x)^(FalseCount-1), the message as a function.</summary>
        private double LogFunction(double x) => XLogY(this.trueExponent, x) + XLogY(this.falseExponent, 1 - x);

        private static double XLogY(double a, double y) => a == 0 ? 0 : a * Math.Log(y);

        Beta IMessage<Beta>.Product(Beta that)
        {
            // A point mass absorbs everything else; of two different point masses the first is kept.
            if (this.isPointMass)
            {
                return this;
            }
            if (that.isPointMass)
            {
                return that;
            }
            return new Beta(this.TrueCount + that.TrueCount - 1, this.FalseCount + that.FalseCount - 1);
        }

        Beta IMessage<Beta>.Ratio(Beta that)
        {
            if (this.isPointMass)
            {
                // A point mass divided by a point mass leaves nothing known.
                return that.isPointMass ? Uniform() : this;
            }
            if (that.isPointMass)
            {
                // Dividing a density by a point mass has no meaning; nothing is removed.
                return this;
            }
            return new Beta(this.TrueCount - that.TrueCount + 1, this.FalseCount - that.FalseCount + 1);
        }

        Beta IMessage<Beta>.Uniform() => Uniform();

        Beta IMessage<Beta>.Copy() => this;

        double IMessage<Beta>.LogIntegral(IEnumerable<Beta> messages)
        {
            var list = new List<Beta>(messages);
            int pointIndex = this.isPointMass ? -1 : list.FindIndex(m => m.isPointMass);
            if (this.isPointMass || pointIndex >= 0)
            {
                // The integral collapses onto the point: density or function values there.
                double x = this.isPointMass ? this.point : list[pointIndex].point;
                double sum = this.isPointMass ? 0 : this.LogFunction(x) - LogMath.LogBeta(this.TrueCount, this.FalseCount);
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].isPointMass)
                    {
                        sum += (i == pointIndex || list[i].point == x) ? 0 : double.NegativeInfinity;
                    }
                    else
                    {
                        sum += list[i].LogFunction(x);
                    }
                }
                return sum;
            }
            double a = this.TrueCount;
            double b = this.FalseCount;
            foreach (Beta m in list)
            {
                a += m.trueExponent;
                b += m.falseExponent;
            }
            if (!(a > 0 && b > 0 && this.IsProper))
            {
                return double.NaN;
            }
            return LogMath.LogBeta(a, b) - LogMath.LogBeta(this.TrueCount, this.FalseCount);
        }
    }
}
