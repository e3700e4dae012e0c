/*
 * Adds free-text search content to the shared paging and sorting criteria.
 */
namespace Garrivo.Application.Common.Filters
{
    public class SearchFilter : BaseFilter
    {
        public string SearchContent { get; set; }
    }
}
