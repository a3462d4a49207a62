// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using MicrosoftResearch.Infer.Distributions;

namespace MicrosoftResearch.Infer.Collections
{
    /// <summary>
    /// Creation and copying of messages by generated inference code.
    /// </summary>
    public static class ArrayHelper
    {
        /// <summary>A uniform distribution of the same shape as <paramref name="prototype"/>.</summary>
        public static T MakeUniform<T>(T prototype) => Msg.Uniform(prototype);

        /// <summary>A copy of <paramref name="value"/> that shares no storage with it.</summary>
        public static T MakeCopy<T>(T value) => Msg.Copy(value);

        /// <summary><paramref name="result"/> given the value of <paramref name="value"/> (as a fresh copy).</summary>
        public static T SetTo<T>(T result, T value) => Msg.Copy(value);

        /// <summary>A copy of <paramref name="value"/> that shares no storage with it.</summary>
        public static T CopyStorage<T>(T value) => Msg.Copy(value);
    }
}
