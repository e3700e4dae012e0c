/*
 * Applies a sort expression whose key type is unknown at compile time by resolving
 * Queryable.OrderBy or OrderByDescending at run time through dynamic.
 */
using System.Linq;
using System.Linq.Expressions;

namespace Garrivo.Application.BLL.Helpers
{
    public static class SortRuleProcessor
    {
        public static IQueryable<TEntity> Sort<TEntity>(this IQueryable<TEntity> query, LambdaExpression sortRule, bool? isAsc)
        {
            // A null direction falls back to ascending order.
            if(isAsc == null)
            {
                return Queryable.OrderBy((dynamic)query, (dynamic)sortRule);
            }

            return isAsc.Value
                ? Queryable.OrderBy((dynamic)query, (dynamic)sortRule)
                : Queryable.OrderByDescending((dynamic)query, (dynamic)sortRule);
        }
    }
}
