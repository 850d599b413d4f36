/*
 * Adds a LINQ-based array slice helper used to cut variable-length data out of byte buffers.
 */
using System.Collections.Generic;
using System.Linq;

namespace ServicePOSShared
{
    public static class GenericExtensions
    {
        public static T[] Subsequence<T>(this IEnumerable<T> arr, int startIndex, int length)
        {
            return arr.Skip(startIndex).Take(length).ToArray();
        }
    }
}
