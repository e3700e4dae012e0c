/*
 * One line of an order: a Count at a Price, with OriginalPrice stored alongside it and optional
 * per-line taxes. Its ItemsSets tie the line to items.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Garrivo.Application.DAL.Entities.Entities
{
    [Table("OrderList")]
    public class OrderList : BaseEntity
    {
        public int Count { get; set; }
        public decimal Price { get; set; }

        public decimal? Tax1 { get; set; }
        public decimal? Tax2 { get; set; }

        public int OrderID { get; set; }
        public decimal OriginalPrice { get; set; }

        public virtual ICollection<ItemsSet> ItemsSets { get; set; }
        public virtual Order Order { get; set; }
    }
}
