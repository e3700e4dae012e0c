/*
 * Product search criteria that add category, group and franchisee identifiers to the text search.
 */
namespace Garrivo.Application.Common.Filters
{
    public class ProductsFilter : SearchFilter
    {
        /// <summary>
        /// These ints are not nullable, so unset values arrive as 0.
        /// </summary>
        public int CategoryId { get; set; }
        public int GroupId { get; set; }
        public int FranchiseeId {  get; set; } 
    }
}
