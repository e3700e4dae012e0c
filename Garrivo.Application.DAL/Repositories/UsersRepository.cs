/*
 * User repository that narrows users by visibility, franchisee and name words, and maps sort keys
 * for SortRuleProcessor, including the linked franchisee's name.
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
    public class UsersRepository : GenericRepository<User>, IUsersRepository
    {
        public UsersRepository(IGarrivoContext context)
            : base(context)
        {
        }

        public IQueryable<User> GetQueryableByFilter(UsersFilter filter)
        {
            var users = GetAll();

            // A null IsHidden converts to false, so hidden users are left out unless the filter
            // explicitly asks for them.
            var isHidden = Convert.ToBoolean(filter.IsHidden);
            if ( !isHidden )
            {
                users = users.Where(x => !x.Hidden);
            }

            // With no FranchiseeId the query spans every franchisee.
            if ( filter.FranchiseeId.HasValue )
            {
                users = users.Where(x => x.FranchiseeID == filter.FranchiseeId.Value);
            }

            if ( !string.IsNullOrEmpty(filter.SearchContent) )
            {
                var searchBy = filter.SearchContent.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                // Every term must occur in the first or last name: "Ann Lee" keeps a user whose
                // FirstName holds "Ann" and LastName holds "Lee", and drops one matching only
                // "Ann".
                users = users.Where(x => searchBy.All(s =>
                    x.FirstName.Contains(s) || x.LastName.Contains(s)));
            }

            return users;
        }

        public LambdaExpression GetSortRule(string sortBy, bool? isAsc = null)
        {
            // franchiseeName follows the Franchisee navigation property, so sorting by it joins
            // the franchisee table.
            var dict = new Dictionary<string, Expression<System.Func<User, dynamic>>>
                {
                    { "id", x => x.Id },
                    { "firstName", x => x.FirstName },
                    { "lastName", x => x.LastName },
                    { "emailAddress", x => x.EmailAddress },
                    { "hidden", x => x.Hidden },
                    { "modified", x => x.Modified },
                    { "franchiseeName", x => x.Franchisee.LegalName }
                };

            return SortRuleProcessor<User>.GetSortRule(sortBy, isAsc, dict);
        }
    }
}
