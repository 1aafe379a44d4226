/*
 * Optional filters for search queries, where each predicate applies only when its condition is
 * true. The IQueryable overload keeps an expression for the provider to translate into SQL; the
 * IEnumerable one filters in memory.
 */
using System.Linq.Expressions;

namespace DALTATO.ExtensionMethods
{
    public static class WhereIfExtensions
    {
        /// <summary>
        /// Applies the filter only when the condition holds.
        /// </summary>
        public static IQueryable<T> WhereIf<T>(this IQueryable<T> source, bool condition, Expression<Func<T, bool>> predicate)
        {
            return condition ? source.Where(predicate) : source;
        }

        public static IEnumerable<T> WhereIf<T>(this IEnumerable<T> source, bool condition, Func<T, bool> predicate)
        {
            return condition ? source.Where(predicate) : source;
        }
    }
}
