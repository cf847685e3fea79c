using System.Collections.Generic;

namespace DDZ.EndGame
{
    /// <summary>
    /// Lets foreach walk the IEnumerator that the possible-play generators return.
    /// </summary>
    public static class EnumeratorExtensions
    {
        public static IEnumerator<T> GetEnumerator<T>(this IEnumerator<T> enumerator)
        {
            return enumerator;
        }
    }
}
