/*
 * Item repository that restricts queries to one group's non-deleted items, adds a word search over
 * name, prices and status, and maps sort keys, including the owning franchisee's name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using Garrivo.Application.Common.Enums;
using Garrivo.Application.DAL.Entities.Entities;
using Garrivo.Application.DAL.Entities.Interfaces.IContext;
using Garrivo.Application.DAL.Entities.Interfaces.IRepository;
using Garrivo.Application.DAL.Helpers;
using Garrivo.Application.Common.Filters;

namespace Garrivo.Application.DAL.Repositories
{
    public class ItemsRepository : GenericRepository<Item>, IItemsRepository
    {
        public ItemsRepository(IGarrivoContext context)
            : base(context)
        {
        }

        public IQueryable<Item> GetQueryableByFilter(ProductsFilter filter)
        {
            // The group and Deleted filters always apply, even when no search text is given.
            var items = GetAll().Where(x => x.GroupID == filter.GroupId && !x.Deleted);

            if ( !string.IsNullOrEmpty(filter.SearchContent) )
            {
                var searchBy = filter.SearchContent.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                // Each space-separated term must match the name or the text form of Price1, Price2
                // or Status; with "5 Active", a row needs both terms somewhere among those fields.
                items = items.Where(x => searchBy.All(s =>
                    x.Name.Contains(s) || x.Price1.ToString().Contains(s) || x.Price2.ToString().Contains(s)
                        || x.Status.ToString().Contains(s)));
            }

            return items;
        }

        public LambdaExpression GetSortRule(string sortBy, bool? isAsc = null)
        {
            // createdBy sorts by the related franchisee's legal name rather than by an item
            // column.
            var dict = new Dictionary<string, Expression<System.Func<Item, dynamic>>>
                {
                    { "id", x => x.Id },
                    { "code", x => x.Code },
                    { "name", x => x.Name },
                    { "status", x => x.Status },
                    { "price1", x => x.Price1 },
                    { "price2", x => x.Price2 },
                    { "createdBy", x => x.Franchisee.LegalName }
                };

            return SortRuleProcessor<Item>.GetSortRule(sortBy, isAsc, dict);
        }
    }
}
