// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System.Collections.Generic;

namespace MicrosoftResearch.Infer.Models
{
    /// <summary>
    /// A range of indices whose size is a variable: observed, or an item of an observed array for
    /// the inner range of a jagged array.
    /// </summary>
    public class Range
    {
        internal readonly Variable<int> size;
        private readonly List<object> attributes = new List<object>();

        public Range(Variable<int> size)
        {
            this.size = size;
        }

        /// <summary>
        /// Compiler attributes such as Sequential; the sampler always updates one element after
        /// the other.
        /// </summary>
        public void AddAttribute(object attribute)
        {
            attributes.Add(attribute);
        }

        internal int count
        {
            get { return size.ObservedValue; }
        }
    }

    /// <summary>
    /// Asks for the elements of a range to be updated one after the other.
    /// </summary>
    public class Sequential
    {
    }
}
