/*
 * Carries a franchisee's legal, contact, tax and currency details together with its users,
 * vehicles and categories.
 */
using Garrivo.Application.Common.Enums;
using System;
using System.Collections.Generic;

namespace Garrivo.Application.Common.viewModels
{
    public class FranchiseViewModel
    {
        public int Id { get; set; }
        public string LegalName { get; set; }
        public string ABN { get; set; }
        public string TFN { get; set; }
        public string CodeNumber { get; set; }
        /// <summary>
        /// An unset Status is 0, which matches no named FranchiseeStatus.
        /// </summary>
        public FranchiseeStatus Status { get; set; }
        public string OwnerFirstName { get; set; }
        public string OwnerSurname { get; set; }
        public string OwnerEmailAddress { get; set; }
        public string Address { get; set; }
        public string Suburb { get; set; }
        public string State { get; set; }
        public string PostCode { get; set; }
        public string Country { get; set; }
        public string PhoneNumber { get; set; }
        /// <summary>
        /// Each of the two tax settings is a rate, a name and a usage flag, all sharing the same
        /// suffix number.
        /// </summary>
        public decimal Taxation1 { get; set; }
        public decimal Taxation2 { get; set; }
        public string TaxationName1 { get; set; }
        public string TaxationName2 { get; set; }
        public bool IsUseTaxation1 { get; set; }
        public bool IsUseTaxation2 { get; set; }
        public bool IsUsePriceCategory1 { get; set; }
        public int CurrencyType { get; set; }
        public DateTime Modified { get; set; }
        public bool Deleted { get; set; }
        /// <summary>
        /// Users and Vehicles are public fields, not properties, so code that reflects only over
        /// properties will not see them.
        /// </summary>
        public IEnumerable<UserViewModel> Users;
        public IEnumerable<VehicleViewModel> Vehicles;
        /// <summary>
        /// Virtual, so a subclass can override it.
        /// </summary>
        public virtual ICollection<CategoryViewModel> Categories { get; set; }
    }
}
