/*
 * A user account, optionally tied to a franchisee, that also acts as an ASP.NET Identity user for
 * both string and int keys. The inherited int Id satisfies IUser<int>.Id, and an explicit
 * implementation exposes it as a string for IUser<string>. UserName is derived from EmailAddress
 * and is not stored.
 */
using Garrivo.Application.Common.enums;
using Microsoft.AspNet.Identity;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Garrivo.Application.DAL.Entities.Entities
{
    [Table("User")]
    public class User : BaseEntity, IUser<string>, IUser<int>
    {
        [Required, StringLength(50)]
        public string FirstName { get; set; }

        [Required, StringLength(50)]
        public string LastName { get; set; }

        [NotMapped]
        public string UserName
        {
            get
            {
                // EmailAddress is not required, so UserName can be null.
                return EmailAddress;
            }
            set
            {
                /* Has No Impact */
            }
        }

        [StringLength(50)]
        public string EmailAddress { get; set; }

        public DateTime Modified { get; set; }
        public bool Deleted { get; set; }

        [Required, StringLength(50)]
        public string Password { get; set; }

        public UserType UserType { get; set; }
        public int? FranchiseeID { get; set; }
        public bool Hidden { get; set; }

        public virtual ICollection<AdminMessage> AdminMessages { get; set; }
        public virtual Franchisee Franchisee { get; set; }
        public virtual ICollection<Session> Sessions { get; set; }

        [NotMapped]
        string IUser<string>.Id
        {
            get
            {
                // For example, Id 42 is reported as "42" to code that goes through IUser<string>.
                return Id.ToString();
            }
        }
    }
}
