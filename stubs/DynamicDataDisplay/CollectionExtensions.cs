// Stand-in for the DynamicDataDisplay chart library, which no registry serves: only AddMany,
// the one member the tool windows call.
using System.Collections.Generic;

namespace Microsoft.Research.DynamicDataDisplay
{
    public static class CollectionExtensions
    {
        public static void AddMany<T>(this IList<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
                collection.Add(item);
        }
    }
}
