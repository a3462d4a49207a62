// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using MicrosoftResearch.Infer.Maths;

namespace MicrosoftResearch.Infer.Models
{
    /// <summary>
    /// The stand-in's own inference, for models that no compiled class runs: Gibbs sampling over
    /// the recorded model. Each sweep draws every element of the bool arrays that Bernoulli
    /// factors define from its full conditional, then every Beta variable from its conjugate
    /// update by the Bernoulli factors that use it. AllTrue over jagged subarrays follows the
    /// elements it reads, and a factor counts only where its If and IfNot conditions hold.
    /// Marginals average the conditionals of the sweeps after the first half.
    /// </summary>
    internal class GibbsSampler
    {
        private readonly Dictionary<Range, List<Statement>> statementsByPlate = new Dictionary<Range, List<Statement>>();
        private readonly Dictionary<Variable, List<Statement>> bernoullisOf = new Dictionary<Variable, List<Statement>>();
        private readonly Dictionary<Variable, Statement> derived = new Dictionary<Variable, Statement>();
        private readonly Dictionary<Variable, bool[]> values = new Dictionary<Variable, bool[]>();
        private readonly Dictionary<Variable, double> betaValues = new Dictionary<Variable, double>();
        // For each element of a sampled array, the plates and indices of the factors it enters.
        private readonly Dictionary<Variable, List<KeyValuePair<Range, int>>[]> blankets = new Dictionary<Variable, List<KeyValuePair<Range, int>>[]>();
        private readonly Dictionary<Variable, double[]> probTrueSums = new Dictionary<Variable, double[]>();
        private readonly Dictionary<Variable, double[]> momentSums = new Dictionary<Variable, double[]>();
        private int samples;

        internal GibbsSampler(List<Variable> model)
        {
            foreach (Statement statement in model.SelectMany(v => v.statements))
            {
                Variable array = statement.target.array;
                if (statement.kind == FactorKind.AllTrue && array != null)
                {
                    derived[array] = statement;
                    continue;
                }
                if (!statementsByPlate.ContainsKey(statement.plate))
                {
                    statementsByPlate[statement.plate] = new List<Statement>();
                }
                statementsByPlate[statement.plate].Add(statement);
                if (statement.kind == FactorKind.Bernoulli)
                {
                    Variable probTrue = statement.args[0];
                    if (!bernoullisOf.ContainsKey(probTrue))
                    {
                        bernoullisOf[probTrue] = new List<Statement>();
                    }
                    bernoullisOf[probTrue].Add(statement);
                    if (array != null && !array.isObserved && !values.ContainsKey(array))
                    {
                        values[array] = new bool[array.range.count];
                    }
                }
            }
            foreach (Variable beta in model.Where(v => v.kind == FactorKind.Beta && !v.isObserved && v.array == null))
            {
                betaValues[beta] = start(beta);
                momentSums[beta] = new double[2];
            }
            foreach (Variable array in values.Keys)
            {
                blankets[array] = blanketsOf(array);
                probTrueSums[array] = new double[values[array].Length];
            }
            foreach (Variable array in values.Keys)
            {
                for (int j = 0; j < values[array].Length; j++)
                {
                    values[array][j] = Rand.Double() < priorProbTrue(array, j);
                }
            }
        }

        /// <summary>
        /// Infer.NET's default engine runs expectation propagation, which gives the same marginals
        /// on every run. This sampler draws from Rand, so its results repeat only after
        /// Rand.Restart.
        /// </summary>
        internal void Run(int sweeps)
        {
            for (int sweep = 0; sweep < sweeps; sweep++)
            {
                bool keep = sweep >= sweeps / 2;
                foreach (Variable array in values.Keys)
                {
                    for (int j = 0; j < values[array].Length; j++)
                    {
                        double probTrue = conditionalProbTrue(array, j);
                        values[array][j] = Rand.Double() < probTrue;
                        if (keep)
                        {
                            probTrueSums[array][j] += probTrue;
                        }
                    }
                }
                foreach (Variable beta in betaValues.Keys.ToList())
                {
                    double[] counts = conjugateCounts(beta);
                    betaValues[beta] = Rand.Beta(counts[0], counts[1]);
                    if (keep)
                    {
                        double mean = counts[0] / (counts[0] + counts[1]);
                        momentSums[beta][0] += mean;
                        momentSums[beta][1] += mean * (counts[0] + 1) / (counts[0] + counts[1] + 1);
                    }
                }
                samples += keep ? 1 : 0;
            }
        }

        /// <summary>
        /// Bernoulli[] of a sampled array, or the Beta whose moments match the average of the
        /// conjugate posteriors of a Beta variable.
        /// </summary>
        internal object Marginal(Variable variable)
        {
            if (probTrueSums.ContainsKey(variable))
            {
                return probTrueSums[variable].Select(sum => new Distributions.Bernoulli(sum / samples)).ToArray();
            }
            if (momentSums.ContainsKey(variable))
            {
                double mean = momentSums[variable][0] / samples;
                double variance = momentSums[variable][1] / samples - mean * mean;
                double total = mean * (1 - mean) / variance - 1;
                return new Distributions.Beta(mean * total, (1 - mean) * total);
            }
            throw new ArgumentException("The sampler cannot infer " + variable.name);
        }

        /// <summary>
        /// The initialiser's point, or its mean, else the prior mean.
        /// </summary>
        private double start(Variable beta)
        {
            if (beta.initialiser != null && beta.initialiser.observedValue is Distributions.Beta initial)
            {
                return initial.IsPointMass ? initial.Point : initial.GetMean();
            }
            double trueCount = doubleAt(beta.args[0], -1);
            return trueCount / (trueCount + doubleAt(beta.args[1], -1));
        }

        private List<KeyValuePair<Range, int>>[] blanketsOf(Variable array)
        {
            List<KeyValuePair<Range, int>>[] blanket = new List<KeyValuePair<Range, int>>[values[array].Length];
            for (int j = 0; j < blanket.Length; j++)
            {
                blanket[j] = new List<KeyValuePair<Range, int>> { new KeyValuePair<Range, int>(array.range, j) };
            }
            foreach (KeyValuePair<Variable, Statement> allTrue in derived.Where(d => subarrayOf(d.Value).args[0] == array))
            {
                int[][] indices = jagged(allTrue.Value);
                for (int i = 0; i < indices.Length; i++)
                {
                    foreach (int j in indices[i].Distinct())
                    {
                        blanket[j].Add(new KeyValuePair<Range, int>(allTrue.Key.range, i));
                    }
                }
            }
            return blanket;
        }

        private double priorProbTrue(Variable array, int j)
        {
            foreach (Statement statement in statementsByPlate[array.range])
            {
                if (statement.target == array.item && statement.kind == FactorKind.Bernoulli && holds(statement, j))
                {
                    return doubleAt(statement.args[0], j);
                }
            }
            return 0.5;
        }

        private double conditionalProbTrue(Variable array, int j)
        {
            double[] logProb = new double[2];
            for (int value = 0; value < 2; value++)
            {
                values[array][j] = value == 1;
                foreach (KeyValuePair<Range, int> factor in blankets[array][j])
                {
                    foreach (Statement statement in statementsByPlate.GetValueOrDefault(factor.Key, new List<Statement>()))
                    {
                        logProb[value] += logDensity(statement, factor.Value);
                    }
                }
            }
            double probTrue = 1 / (1 + Math.Exp(logProb[0] - logProb[1]));
            return double.IsNaN(probTrue) ? 0.5 : probTrue;
        }

        /// <summary>
        /// The Beta prior's counts plus the true and false outcomes of the Bernoulli factors of
        /// probability beta, where their conditions hold.
        /// </summary>
        private double[] conjugateCounts(Variable beta)
        {
            double[] counts = { doubleAt(beta.args[0], -1), doubleAt(beta.args[1], -1) };
            foreach (Statement statement in bernoullisOf.GetValueOrDefault(beta, new List<Statement>()))
            {
                int count = statement.plate == null ? 1 : statement.plate.count;
                for (int i = 0; i < count; i++)
                {
                    if (holds(statement, i))
                    {
                        counts[boolAt(statement.target, i) ? 0 : 1]++;
                    }
                }
            }
            return counts;
        }

        private double logDensity(Statement statement, int i)
        {
            if (!holds(statement, i))
            {
                return 0;
            }
            switch (statement.kind)
            {
                case FactorKind.Bernoulli:
                    double probTrue = doubleAt(statement.args[0], i);
                    return Math.Log(boolAt(statement.target, i) ? probTrue : 1 - probTrue);
                case FactorKind.Beta:
                    return MathNet.Numerics.Distributions.Beta.PDFLn(doubleAt(statement.args[0], i), doubleAt(statement.args[1], i), doubleAt(statement.target, i));
                default:
                    return 0;
            }
        }

        private bool holds(Statement statement, int i)
        {
            return statement.conditions.All(condition => boolAt(condition.variable, i) == condition.value);
        }

        /// <summary>
        /// The value of a bool variable, or of an item at index i of its array.
        /// </summary>
        private bool boolAt(Variable variable, int i)
        {
            Variable array = variable.array;
            if (array == null)
            {
                return (bool)variable.observedValue;
            }
            if (array.isObserved)
            {
                return ((bool[])array.observedValue)[i];
            }
            if (values.ContainsKey(array))
            {
                return values[array][i];
            }
            Statement allTrue = derived[array];
            Variable source = subarrayOf(allTrue).args[0];
            return jagged(allTrue)[i].All(j => source.isObserved ? ((bool[])source.observedValue)[j] : values[source][j]);
        }

        private double doubleAt(Variable variable, int i)
        {
            if (variable.array != null)
            {
                return ((double[])variable.array.observedValue)[i];
            }
            return variable.isObserved ? (double)variable.observedValue : betaValues[variable];
        }

        private static Variable subarrayOf(Statement allTrue)
        {
            return allTrue.args[0];
        }

        /// <summary>
        /// The observed jagged array that gives the indices of an AllTrue's subarray.
        /// </summary>
        private static int[][] jagged(Statement allTrue)
        {
            return (int[][])subarrayOf(allTrue).args[1].array.observedValue;
        }
    }
}
