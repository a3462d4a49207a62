// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System;

namespace MicrosoftResearch.Infer.Utils
{
    /// <summary>
    /// Small helpers for generated inference code.
    /// </summary>
    public static class Util
    {
        /// <summary>An array whose element i is <paramref name="init"/>(i).</summary>
        public static T[] ArrayInit<T>(int length, Func<int, T> init)
        {
            T[] array = new T[length];
            for (int i = 0; i < length; i++)
            {
                array[i] = init(i);
            }
            return array;
        }
    }
}
