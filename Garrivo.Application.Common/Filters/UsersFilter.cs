/*
 * User search criteria that add a hidden flag and an optional franchisee.
 */
namespace Garrivo.Application.Common.Filters
{
    public class UsersFilter : SearchFilter
    {
        public int IsHidden { get; set; }
        public int? FranchiseeId { get; set; }
    }
}
