/*
 * A customer owned by exactly one franchisee, since FranchiseeID is non-nullable. Credits and
 * Orders link back to it through their own CustomerID keys. It has no Table attribute, so its
 * table name follows Entity Framework convention.
 */
using System;
using System.Collections.Generic;

namespace Garrivo.Application.DAL.Entities.Entities
{
    public class Customer : BaseEntity
    {
        public string FirstName { get; set; }
        public string SurName { get; set; }
        public int Code { get; set; }
        public string Mail { get; set; }
        public string Phone { get; set; }
        public bool Deleted { get; set; }
        public DateTime Modified { get; set; }
        public DateTime Date { get; set; }
        public bool Processed { get; set; }
        public decimal TotalSum { get; set; }
        public string Address { get; set; }
        public bool AlertByEmail { get; set; }
        public bool AlertBySMS { get; set; }
        public Guid GUID { get; set; }
        public int FranchiseeID { get; set; }
        public decimal Balance { get; set; }
        /// <summary>
        /// This is nullable, so it can hold true, false or null, and a check for hidden customers
        /// must treat null apart from false.
        /// </summary>
        public bool? IsHidden { get; set; }

        public virtual ICollection<Credit> Credits { get; set; }
        public virtual Franchisee Franchisee { get; set; }
        public virtual ICollection<Order> Orders { get; set; }
    }
}
