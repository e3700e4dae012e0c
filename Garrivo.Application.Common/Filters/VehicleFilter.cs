/*
 * Vehicle search criteria that add an optional franchisee identifier.
 */
namespace Garrivo.Application.Common.Filters
{
    public class VehicleFilter : SearchFilter
    {
        public int? FranchiseeId { get; set; }
    }
}
