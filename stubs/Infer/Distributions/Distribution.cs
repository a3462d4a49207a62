// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System;
using System.Collections;
using System.Linq;

namespace MicrosoftResearch.Infer.Distributions
{
    /// <summary>
    /// Conversions between distribution types and point masses.
    /// </summary>
    public static class Distribution
    {
        /// <summary>
        /// <paramref name="value"/> as a <typeparamref name="T"/>: itself if it is one, otherwise a
        /// list of distributions (such as a DistributionStructArray) copied into an array type, or
        /// an array copied into a list type with a length constructor.
        /// </summary>
        public static T ChangeType<T>(object value)
        {
            if (value is T same)
            {
                return same;
            }
            if (value is IEnumerable items)
            {
                Type target = typeof(T);
                if (target.IsArray)
                {
                    object[] source = items.Cast<object>().ToArray();
                    Array array = Array.CreateInstance(target.GetElementType(), source.Length);
                    for (int i = 0; i < source.Length; i++)
                    {
                        array.SetValue(source[i], i);
                    }
                    return (T)(object)array;
                }
                if (typeof(IList).IsAssignableFrom(target) && target.GetConstructor(new[] { typeof(int) }) != null)
                {
                    object[] source = items.Cast<object>().ToArray();
                    IList list = (IList)Activator.CreateInstance(target, source.Length);
                    for (int i = 0; i < source.Length; i++)
                    {
                        list[i] = source[i];
                    }
                    return (T)list;
                }
            }
            throw new InvalidCastException("Cannot convert " + (value == null ? "null" : value.GetType().Name) + " to " + typeof(T).Name);
        }

        /// <summary>
        /// The marginal returned by inference as an array type such as Bernoulli[], whether it
        /// came as that array or as a DistributionStructArray.
        /// </summary>
        public static T ToArray<T>(object value)
        {
            if (!typeof(T).IsArray)
            {
                throw new ArgumentException("ToArray needs an array type, not " + typeof(T).Name);
            }
            return ChangeType<T>(value);
        }

        /// <summary>
        /// <paramref name="dist"/> set to a point mass at <paramref name="value"/>; for arrays of
        /// distributions, each element is set to a point mass at the matching element of the value.
        /// </summary>
        public static TDist SetPoint<TDist, TDomain>(TDist dist, TDomain value)
        {
            return (TDist)PointMassLike(dist, value);
        }

        private static object PointMassLike(object shape, object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value), "Cannot set a point mass at null");
            }
            switch (shape)
            {
                case Bernoulli _:
                    return Bernoulli.PointMass((bool)value);
                case Beta _:
                    return Beta.PointMass((double)value);
                case IList list when value is IList values:
                    if (values.Count != list.Count)
                    {
                        throw new ArgumentException("Point of length " + values.Count + " for a distribution array of length " + list.Count);
                    }
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i] = PointMassLike(list[i], values[i]);
                    }
                    return list;
                default:
                    throw new NotSupportedException("Cannot set a point mass on " + (shape == null ? "null" : shape.GetType().Name));
            }
        }
    }
}
