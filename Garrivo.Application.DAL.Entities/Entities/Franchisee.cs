/*
 * A franchisee record that categories, customers, items, users, vehicles and admin messages
 * reference through their FranchiseeID keys, each exposed here as a collection. Most text fields
 * are Required and capped at 50 characters, so data annotation validation rejects a save when any
 * of them is null or longer. Two tax rates, each with a name and a use flag, are held here with a
 * currency code and a Deleted flag.
 */
using Garrivo.Application.Common.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Garrivo.Application.DAL.Entities.Entities
{
    [Table("Franchisee")]
    public class Franchisee : BaseEntity
    {
        [Required, StringLength(50)]
        public string LegalName { get; set; }

        [Required, StringLength(50)]
        public string ABN { get; set; }

        [Required, StringLength(50)]
        public string TFN { get; set; }

        [Required, StringLength(50)]
        public string CodeNumber { get; set; }

        public FranchiseeStatus Status { get; set; }

        [Required, StringLength(50)]
        public string OwnerFirstName { get; set; }

        [Required, StringLength(50)]
        public string OwnerSurname { get; set; }

        [Required, StringLength(50)]
        public string OwnerEmailAddress { get; set; }

        /// <summary>
        /// Address is required but has no length cap, unlike the other address fields.
        /// </summary>
        [Required]
        public string Address { get; set; }

        /// <summary>
        /// Suburb is the only address field that may be left null.
        /// </summary>
        [StringLength(50)]
        public string Suburb { get; set; }

        [Required, StringLength(50)]
        public string State { get; set; }

        [Required, StringLength(50)]
        public string PostCode { get; set; }

        [Required, StringLength(50)]
        public string Country { get; set; }

        [Required, StringLength(50)]
        public string PhoneNumber { get; set; }

        public decimal Taxation1 { get; set; }
        public decimal Taxation2 { get; set; }

        /// <summary>
        /// Unlike TaxationName2, this name has no length limit.
        /// </summary>
        public string TaxationName1 { get; set; }

        [StringLength(50)]
        public string TaxationName2 { get; set; }

        public bool IsUseTaxation1 { get; set; }
        public bool IsUseTaxation2 { get; set; }
        public bool IsUsePriceCategory1 { get; set; }
        /// <summary>
        /// CurrencyType is stored as a plain int, whereas Status uses the FranchiseeStatus enum.
        /// </summary>
        public int CurrencyType { get; set; }

        public DateTime Modified { get; set; }
        public bool Deleted { get; set; }

        public virtual ICollection<AdminMessage> AdminMessages { get; set; }
        public virtual ICollection<Category> Categories { get; set; }
        public virtual ICollection<Customer> Customers { get; set; }
        public virtual ICollection<Item> Items { get; set; }
        public virtual ICollection<User> Users { get; set; }
        public virtual ICollection<Vehicle> Vehicles { get; set; }
    }
}
