/*
 * Base paging and sorting criteria that every search filter inherits.
 */
namespace Garrivo.Application.Common.Filters
{
    public class BaseFilter 
    {

        /// <summary>
        /// Sorting direction;
        /// </summary>
        public string SortDirection
        {
            // Maps IsAscending to a sort keyword: null gives null, true gives "asc" and false
            // gives "desc".
            get
            {
                if (!this.IsAscending.HasValue)
                {
                    return null;
                }
                return this.IsAscending.Value ? "asc" : "desc";
            }
        }
        public bool? IsAscending { get; set; }
        /// <summary>
        /// All paging bounds are nullable, so callers can leave any of them unset.
        /// </summary>
        public int? From { get; set; }
        /// <summary>
        /// For regular paging
        /// </summary>
        public int? To { get; set; }
        /// <summary>
        /// For lazy loading
        /// </summary>
        public int? Count { get; set; }
        public string SortBy { get; set; }

        public int? SortFieldId { get; set; }
    }
}
