/*
 * A link row that ties an order line to an item. ItemID is nullable, so a row may reference no
 * item at all.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Garrivo.Application.DAL.Entities.Entities
{
    [Table("ItemsSet")]
    public class ItemsSet : BaseEntity
    {
        public int? ItemID { get; set; }
        public int OrderListID { get; set; }

        public virtual Item Item { get; set; }
        public virtual OrderList OrderList { get; set; }
    }
}
