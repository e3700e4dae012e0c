/*
 * Franchisee repository that builds a word-search query over legal name and address, and maps sort
 * keys to franchisee properties for SortRuleProcessor.
 */
using System;
using System.Collections.Generic;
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
    public class FranchiseeRepository : GenericRepository<Franchisee>, IFranchiseeRepository
    {
        public FranchiseeRepository(IGarrivoContext context)
            : base(context)
        {
        }

        public IQueryable<Franchisee> GetQueryableByFilter(SearchFilter filter)
        {
            var franchisees = GetAll();

            if (!string.IsNullOrEmpty(filter.SearchContent))
            {
                // Splitting on spaces with RemoveEmptyEntries turns "Oak  Main" into two terms; a
                // whitespace-only string yields none, and All over an empty array is true, so no
                // rows are dropped.
                var searchBy = filter.SearchContent.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                // Every term must appear in the legal name or the address: with "Oak Main", a row
                // needs both words, each in either field.
                franchisees = franchisees.Where(x => searchBy.All(s =>
                    x.LegalName.Contains(s) || x.Address.Contains(s)));
            }

            return franchisees;
        }

        public LambdaExpression GetSortRule(string sortBy, bool? isAsc = null)
        {
            // Keys are the accepted sortBy names, each mapped to the franchisee property it orders
            // by.
            var dict = new Dictionary<string, Expression<System.Func<Franchisee, dynamic>>>
                       {
                           { "id", x => x.Id },
                           { "legalName", x => x.LegalName },
                           { "status", x => x.Status },
                           { "codeNumber", x => x.CodeNumber }
                       };

            return SortRuleProcessor<Franchisee>.GetSortRule(sortBy, isAsc, dict);
        }
    }
}
