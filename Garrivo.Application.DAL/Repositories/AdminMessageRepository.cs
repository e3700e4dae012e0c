/*
 * Repository for admin messages that adds unfiltered querying and a sort-key map on top of the
 * generic CRUD base.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using Garrivo.Application.Common.Filters;
using Garrivo.Application.DAL.Entities.Entities;
using Garrivo.Application.DAL.Entities.Interfaces.IContext;
using Garrivo.Application.DAL.Entities.Interfaces.IRepository;
using Garrivo.Application.DAL.Helpers;

namespace Garrivo.Application.DAL.Repositories
{
    public class AdminMessageRepository : GenericRepository<AdminMessage>, IAdminMessageRepository
    {
        public AdminMessageRepository(IGarrivoContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Returns every message from GetAll; nothing in the filter narrows the query, so callers
        /// get the full set to sort and page.
        /// </summary>
        public IQueryable<AdminMessage> GetQueryableByFilter(SearchFilter filter)
        {
            return GetAll();
        }

        public LambdaExpression GetSortRule(string sortBy, bool? isAsc = null)
        {
            // Only "id" is a recognised sort key here; the dynamic value type lets the map hold
            // selectors of any property type.
            var dict = new Dictionary<string, Expression<System.Func<AdminMessage, dynamic>>>
                       {
                           { "id", x => x.Id }
                       };

            return SortRuleProcessor<AdminMessage>.GetSortRule(sortBy, isAsc, dict);
        }
    }
}
