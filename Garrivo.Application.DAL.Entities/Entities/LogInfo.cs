/*
 * A log row whose UserID and FranchiseeID are strings with no navigation properties, so they are
 * not foreign keys to User or Franchisee. Origin and LogLevel have length caps, while Message,
 * Exception and StackTrace do not.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Garrivo.Application.DAL.Entities.Entities
{
    [Table("LogInfo")]
    public class LogInfo : BaseEntity
    {
        public DateTime CreateDate { get; set; }

        [StringLength(150)]
        public string Origin { get; set; }

        [StringLength(50)]
        public string LogLevel { get; set; }

        public string Message { get; set; }
        public string Exception { get; set; }
        public string StackTrace { get; set; }
        public string UserID { get; set; }
        public string FranchiseeID { get; set; }
    }
}
