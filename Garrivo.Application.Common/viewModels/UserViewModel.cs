/*
 * Carries a user account with its role, optional franchisee, hidden and deleted flags, and a
 * password field.
 */
using Garrivo.Application.Common.enums;
using System;

namespace Garrivo.Application.Common.viewModels
{
    public class UserViewModel
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public DateTime Modified { get; set; }
        public bool Deleted { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// The enum starts at 1, so an unset value of 0 is no named role; UserTypeText holds a
        /// separate display string for the role.
        /// </summary>
        public UserType UserType { get; set; }
        /// <summary>
        /// Nullable, so a user may belong to no franchisee.
        /// </summary>
        public int? FranchiseeID { get; set; }
        public string FranchiseeName { get; set; }
        public bool Hidden { get; set; }
        public string UserTypeText { get; set; }
    }
}
