/*
 * Carries a product item with its code, optional prices and owning franchisee and group.
 */
namespace Garrivo.Application.Common.viewModels
{
    public class ItemViewModel
    {
        /// <summary>
        /// A long id, unlike the int ids on the other view models.
        /// </summary>
        public long Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Both prices are nullable, so either one may be missing.
        /// </summary>
        public decimal? Price1 { get; set; }
        public decimal? Price2 { get; set; }
        public int Status { get; set; }
        public string CreatedBy { get; set; }
        public int FranchiseeId { get; set; }
        public int GroupId { get; set; }
    }
}
