/*
 * A stored text message with a read flag and a Modified timestamp. Its nullable UserID and
 * FranchiseeID let it point at a user, a franchisee, both or neither.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Garrivo.Application.DAL.Entities.Entities
{
    [Table("AdminMessage")]
    public class AdminMessage : BaseEntity
    {
        public string Message { get; set; }
        public DateTime Modified { get; set; }
        public bool WasRead { get; set; }
        public int? UserID { get; set; }
        public int? FranchiseeID { get; set; }

        public virtual Franchisee Franchisee { get; set; }
        public virtual User User { get; set; }
    }
}
