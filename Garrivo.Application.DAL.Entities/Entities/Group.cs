/*
 * A group sits between Category and Item. Each group belongs to one category through its
 * non-nullable CategoryID, and Items link back through their GroupID. Name is required and capped
 * at 50 characters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Garrivo.Application.DAL.Entities.Entities
{
    [Table("Group")]
    public class Group : BaseEntity
    {
        [Required, StringLength(50)]
        public string Name { get; set; }
        public DateTime Modified { get; set; }
        public int? Position { get; set; }
        public int CategoryID { get; set; }
        public virtual Category Category { get; set; }
        public virtual ICollection<Item> Items { get; set; }
    }
}
