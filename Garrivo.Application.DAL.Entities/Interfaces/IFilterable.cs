/*
 * Lets an entity source build a composable IQueryable from a filter derived from BaseFilter. It
 * also resolves a sortBy name into an untyped lambda, with the direction given by the nullable
 * isAsc.
 */
using Garrivo.Application.Common.Filters;
using System.Linq;
using System.Linq.Expressions;

namespace Garrivo.Application.DAL.Entities.Interfaces {
    public interface IFilterable<TEntity, TFilter>
                                        where TEntity : class
                                        where TFilter : BaseFilter {

        IQueryable<TEntity> GetQueryableByFilter(TFilter filter);

        LambdaExpression GetSortRule(string sortBy, bool? isAsc);

    }
}
