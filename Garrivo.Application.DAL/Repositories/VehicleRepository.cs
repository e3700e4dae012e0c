/*
 * Vehicle repository that narrows vehicles by franchisee and by words in plate or code, and maps
 * sort keys to vehicle properties for SortRuleProcessor.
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
    public class VehicleRepository : GenericRepository<Vehicle>, IVehicleRepository
    {
        public VehicleRepository(IGarrivoContext context)
            : base(context)
        {
        }

        public IQueryable<Vehicle> GetQueryableByFilter(VehicleFilter filter)
        {
            var vehicles = GetAll();

            // The franchisee filter is applied only when an id is supplied; otherwise vehicles of
            // all franchisees stay in the query.
            if ( filter.FranchiseeId.HasValue )
            {
                vehicles = vehicles.Where(x => x.FranchiseeID == filter.FranchiseeId.Value);
            }

            if (!string.IsNullOrEmpty(filter.SearchContent))
            {
                // Whitespace-only text gives no terms, and All over none is true, so the search
                // then keeps every row.
                var searchBy = filter.SearchContent.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                // Each term must appear in LicensePlate or VehicleCode: "AB 12" keeps a vehicle
                // whose plate contains "AB" and whose code contains "12".
                vehicles = vehicles.Where(x => searchBy.All(s =>
                    x.LicensePlate.Contains(s) || x.VehicleCode.Contains(s)));
            }

            return vehicles;
        }

        public LambdaExpression GetSortRule(string sortBy, bool? isAsc = null)
        {
            // The hidden and status keys both sort by Status; franchiseeName sorts by the related
            // franchisee's legal name.
            var dict = new Dictionary<string, Expression<System.Func<Vehicle, dynamic>>>
                {
                    { "id", x => x.Id },
                    { "vehicleCode", x => x.VehicleCode },
                    { "licensePlate", x => x.LicensePlate },
                    { "assigned", x => x.Assigned },
                    { "hidden", x => x.Status },
                    { "franchiseeName", x => x.Franchisee.LegalName },
                    { "status", x => x.Status }
                };

            return SortRuleProcessor<Vehicle>.GetSortRule(sortBy, isAsc, dict);
        }
    }
}
