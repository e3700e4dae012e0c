/*
 * Records a pair of old and new item IDs. Since it has no navigation properties, convention infers
 * no foreign keys from it.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Garrivo.Application.DAL.Entities.Entities
{
    [Table("ItemMerge")]
    public class ItemMerge : BaseEntity
    {
        public int OldItemID { get; set; }
        public int NewItemID { get; set; }
        public DateTime Modified { get; set; }
    }
}
