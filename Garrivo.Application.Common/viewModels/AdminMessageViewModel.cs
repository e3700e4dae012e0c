/*
 * Carries an admin message with its read state and optional user and franchisee links.
 */
using System;

namespace Garrivo.Application.Common.viewModels
{
    public class AdminMessageViewModel
    {
        public int Id { get; set; }
        public string Message { get; set; }
        public DateTime Modified { get; set; }
        public bool WasRead { get; set; }
        /// <summary>
        /// Both links are nullable, so a message may belong to neither.
        /// </summary>
        public int? UserID { get; set; }
        public int? FranchiseeID { get; set; }
    }
}
