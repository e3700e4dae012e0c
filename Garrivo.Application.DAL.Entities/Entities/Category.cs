/*
 * A category that belongs to one franchisee, or to none because FranchiseeID is nullable, and
 * holds Groups beneath it. Name and Code are required and capped at 50 characters. VisibleToAll,
 * Deleted and Locked are plain flags, and no filtering by them happens in this class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Garrivo.Application.DAL.Entities.Entities
{
    [Table("Category")]
    public class Category : BaseEntity
    {
        [Required, StringLength(50)]
        public string Name { get; set; }
        [Required, StringLength(50)]
        public string Code { get; set; }
        public bool VisibleToAll { get; set; }
        public bool Deleted { get; set; }
        public bool Locked { get; set; }
        public DateTime Modified { get; set; }
        public int? Position { get; set; }
        public int? FranchiseeID { get; set; }

        public virtual Franchisee Franchisee { get; set; }
        public virtual ICollection<Group> Groups { get; set; }
    }
}
