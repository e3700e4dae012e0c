/*
 * Builds the filtered, sorted and optionally paged query for one entity type, asking the injected
 * filterable processor for both the base query and the sort expression. FilterData and GetCount
 * begin from the same filtered query, so the count ignores sorting and paging and gives the total
 * across all pages.
 */
using Garrivo.Application.Common.Filters;
using Garrivo.Application.DAL.Entities.Interfaces;
using System.Linq;

namespace Garrivo.Application.BLL.Helpers
{
    internal class EntityQueryFilterHelper<TEntity, TFilter>
        where TEntity : class
        where TFilter : BaseFilter
    {
        private readonly IFilterable<TEntity, TFilter> _queryProcessor;

        public EntityQueryFilterHelper(IFilterable<TEntity, TFilter> queryProcessor)
        {
            _queryProcessor = queryProcessor;
        }

        public IQueryable<TEntity> FilterData(TFilter filter)
        {
            var query = _queryProcessor.GetQueryableByFilter(filter);

            var sortRule = _queryProcessor.GetSortRule(filter.SortBy, filter.IsAscending);

            var result = query.Sort(sortRule, filter.IsAscending);

            // Paging is applied only when both From and Count are set; if either is missing, the
            // whole sorted result is returned.
            if (filter.From.HasValue && filter.Count.HasValue)
            {
                result = result.Skip(filter.From.Value)
                                .Take(filter.Count.Value);
            }

            return result;
        }

        public int GetCount(TFilter filter)
        {
            var query = _queryProcessor.GetQueryableByFilter(filter);

            return query.Count();
        }
    }
}
