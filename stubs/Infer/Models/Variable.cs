// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System;
using System.Collections.Generic;
using MicrosoftResearch.Infer.Distributions;

namespace MicrosoftResearch.Infer.Models
{
    /// <summary>
    /// A variable of a model, and the factory of variables and blocks. Creating and joining
    /// variables records the model; InferenceEngine.Infer runs it.
    /// </summary>
    public abstract class Variable
    {
        private static int created;

        internal readonly int id = created++;
        internal string name;
        internal object observedValue;
        internal bool isObserved;
        // A constant is observed but has no name in the model, like the shapes of Beta(1.0, 1.0).
        internal bool isConstant;
        // The factor that defines this variable and its arguments; SetTo hands them on.
        internal FactorKind kind;
        internal Variable[] args;
        // An array spans range and has one item variable; an item is indexed by index.
        internal Range range;
        internal Variable item;
        internal Variable array;
        internal Range index;
        internal Variable initialiser;
        internal readonly List<Statement> statements = new List<Statement>();
        internal readonly List<Variable> links = new List<Variable>();

        internal void link(Variable other)
        {
            links.Add(other);
            other.links.Add(this);
        }

        internal Variable defined(FactorKind kind, params Variable[] args)
        {
            this.kind = kind;
            this.args = args;
            foreach (Variable arg in args)
            {
                link(arg);
            }
            return this;
        }

        /// <summary>
        /// Takes over the factor of definition under the open ForEach and If blocks: an observed
        /// variable gets a likelihood factor from each such statement.
        /// </summary>
        internal void define(Variable definition)
        {
            Statement statement = new Statement(this, definition.kind, definition.args, ModelBlock.openRanges, ModelBlock.openConditions);
            statements.Add(statement);
            definition.kind = FactorKind.None;
            link(definition);
            foreach (Variable arg in statement.args)
            {
                link(arg);
            }
            foreach (Condition condition in statement.conditions)
            {
                link(condition.variable);
            }
        }

        public static Variable<T> New<T>()
        {
            return new Variable<T>();
        }

        public static Variable<T> Observed<T>(T value)
        {
            Variable<T> variable = new Variable<T>();
            variable.ObservedValue = value;
            return variable;
        }

        public static VariableArray<T> Observed<T>(T[] array, Range range)
        {
            VariableArray<T> variable = new VariableArray<T>(range);
            variable.ObservedValue = array;
            return variable;
        }

        public static VariableArray<T> Array<T>(Range range)
        {
            return new VariableArray<T>(range);
        }

        /// <summary>
        /// A jagged array: one inner array a value of range.
        /// </summary>
        public static VariableArray<VariableArray<T>, T[][]> Array<T>(VariableArray<T> array, Range range)
        {
            return new VariableArray<VariableArray<T>, T[][]>(array, range);
        }

        public static Variable<double> Beta(Variable<double> trueCount, Variable<double> falseCount)
        {
            return (Variable<double>)new Variable<double>().defined(FactorKind.Beta, trueCount, falseCount);
        }

        public static Variable<double> Beta(double trueCount, double falseCount)
        {
            return Beta(constant(trueCount), constant(falseCount));
        }

        public static Variable<bool> Bernoulli(Variable<double> probTrue)
        {
            return (Variable<bool>)new Variable<bool>().defined(FactorKind.Bernoulli, probTrue);
        }

        /// <summary>
        /// True when every element of the array is true.
        /// </summary>
        public static Variable<bool> AllTrue(VariableArray<bool> array)
        {
            return (Variable<bool>)new Variable<bool>().defined(FactorKind.AllTrue, array);
        }

        /// <summary>
        /// The elements of array at the given indices, which are an item of a jagged array.
        /// </summary>
        public static VariableArray<T> Subarray<T>(VariableArray<T> array, VariableArray<int> indices)
        {
            return (VariableArray<T>)new VariableArray<T>(indices.range).defined(FactorKind.Subarray, array, indices);
        }

        public static ModelBlock ForEach(Range range)
        {
            return new ModelBlock(range);
        }

        public static ModelBlock If(Variable<bool> condition)
        {
            return new ModelBlock(condition, true);
        }

        public static ModelBlock IfNot(Variable<bool> condition)
        {
            return new ModelBlock(condition, false);
        }

        private static Variable<double> constant(double value)
        {
            Variable<double> variable = Observed(value);
            variable.isConstant = true;
            return variable;
        }
    }

    public class Variable<T> : Variable
    {
        public Variable<T> Named(string name)
        {
            this.name = name;
            return this;
        }

        public T ObservedValue
        {
            get { return (T)observedValue; }
            set
            {
                observedValue = value;
                isObserved = true;
            }
        }

        public void SetTo(Variable<T> variable)
        {
            define(variable);
        }

        /// <summary>
        /// Where inference starts this variable: the point of a point mass, else the mean.
        /// </summary>
        public void InitialiseTo(Variable<IDistribution<T>> initialiser)
        {
            this.initialiser = initialiser;
            link(initialiser);
        }
    }

    /// <summary>
    /// An array of variables over a range, all given by one item variable.
    /// </summary>
    public class VariableArray<TItem, TArray> : Variable<TArray> where TItem : Variable
    {
        private Sparsity sparsity;

        internal VariableArray(TItem item, Range range)
        {
            this.item = item;
            this.range = range;
            item.array = this;
            item.index = range;
            link(item);
            link(range.size);
        }

        public TItem this[Range range]
        {
            get { return (TItem)item; }
            set { item.define(value); }
        }

        public new VariableArray<TItem, TArray> Named(string name)
        {
            this.name = name;
            return this;
        }

        /// <summary>
        /// How closely the messages of the elements may be approximated; the sampler keeps
        /// each element exact.
        /// </summary>
        public void SetSparsity(Sparsity sparsity)
        {
            this.sparsity = sparsity;
        }
    }

    public class VariableArray<T> : VariableArray<Variable<T>, T[]>
    {
        internal VariableArray(Range range) : base(new Variable<T>(), range)
        {
        }

        public new VariableArray<T> Named(string name)
        {
            this.name = name;
            return this;
        }
    }

    internal enum FactorKind
    {
        None,
        Bernoulli,
        Beta,
        AllTrue,
        Subarray,
    }
}
