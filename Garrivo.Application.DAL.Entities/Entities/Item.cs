/*
 * A sellable item that belongs to one Group and one Franchisee through non-nullable keys. It
 * carries two optional prices and a taxable flag, and its ItemsSets connect it to order lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Garrivo.Application.DAL.Entities.Entities
{
    [Table("Item")]
    public class Item : BaseEntity
    {
        [Required, StringLength(50)]
        public string Name { get; set; }
        [Required, StringLength(50)]
        public string Code { get; set; }
        public bool Deleted { get; set; }
        public bool Locked { get; set; }
        public bool VisibleToAll { get; set; }
        public int Status { get; set; }
        public DateTime Modified { get; set; }
        public int? Position { get; set; }
        public int GroupID { get; set; }
        public int FranchiseeID { get; set; }

        public bool IsTaxable { get; set; }
        /// <summary>
        /// Both prices are nullable, so an item can exist with either price unset, and code reading
        /// them must handle null.
        /// </summary>
        public decimal? Price1 { get; set; }
        public decimal? Price2 { get; set; }

        public virtual Franchisee Franchisee { get; set; }
        public virtual Group Group { get; set; }
        public virtual ICollection<ItemsSet> ItemsSets { get; set; }
    }
}
