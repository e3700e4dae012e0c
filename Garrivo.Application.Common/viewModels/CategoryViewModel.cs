/*
 * Carries a product category with its display state, ordering position, optional owning franchisee
 * and its groups.
 */
using System;
using System.Collections.Generic;

namespace Garrivo.Application.Common.viewModels
{
    public class CategoryViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public bool VisibleToAll { get; set; }
        public bool Deleted { get; set; }
        public bool Locked { get; set; }
        public DateTime Modified { get; set; }
        public int? Position { get; set; }
        /// <summary>
        /// Nullable, so a category may have no owning franchisee; FranchiseeName sits next to it as
        /// a display copy.
        /// </summary>
        public int? FranchiseeID { get; set; }
        public string FranchiseeName { get; set; }
        /// <summary>
        /// Each GroupViewModel points back through its CategoryID.
        /// </summary>
        public IEnumerable<GroupViewModel> Groups {  get; set; }
    }
}
