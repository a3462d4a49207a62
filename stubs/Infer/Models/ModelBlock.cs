// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System;
using System.Collections.Generic;

namespace MicrosoftResearch.Infer.Models
{
    /// <summary>
    /// An open ForEach, If or IfNot block; statements made inside it hold over its range, or
    /// where its condition holds. Disposing it closes the block.
    /// </summary>
    public class ModelBlock : IDisposable
    {
        internal static readonly List<Range> openRanges = new List<Range>();
        internal static readonly List<Condition> openConditions = new List<Condition>();

        private readonly bool isForEach;

        internal ModelBlock(Range range)
        {
            isForEach = true;
            openRanges.Add(range);
        }

        internal ModelBlock(Variable<bool> condition, bool value)
        {
            openConditions.Add(new Condition(condition, value));
        }

        public void Dispose()
        {
            if (isForEach)
            {
                openRanges.RemoveAt(openRanges.Count - 1);
            }
            else
            {
                openConditions.RemoveAt(openConditions.Count - 1);
            }
        }
    }

    /// <summary>
    /// A condition of an If (value true) or IfNot (value false) block.
    /// </summary>
    internal class Condition
    {
        internal readonly Variable variable;
        internal readonly bool value;

        internal Condition(Variable variable, bool value)
        {
            this.variable = variable;
            this.value = value;
        }
    }

    /// <summary>
    /// One factor of the model: target follows kind(args) at each value of plate (or once, for
    /// a null plate) where all conditions hold.
    /// </summary>
    internal class Statement
    {
        internal readonly Variable target;
        internal readonly FactorKind kind;
        internal readonly Variable[] args;
        internal readonly Range plate;
        internal readonly List<Condition> conditions;

        internal Statement(Variable target, FactorKind kind, Variable[] args, List<Range> openRanges, List<Condition> openConditions)
        {
            this.target = target;
            this.kind = kind;
            this.args = args ?? new Variable[0];
            // Outside a ForEach block an item still holds over the range it is indexed by.
            this.plate = openRanges.Count > 0 ? openRanges[openRanges.Count - 1] : target.index;
            this.conditions = new List<Condition>(openConditions);
        }
    }
}
