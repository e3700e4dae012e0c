/*
 * Carries a vehicle with its code, plate, assignment and status flags and optional franchisee.
 */
using System;

namespace Garrivo.Application.Common.viewModels
{
    public class VehicleViewModel
    {
        public int Id { get; set; }
        public string VehicleCode { get; set; }
        public string LicensePlate { get; set; }        
        public bool Assigned { get; set; }
        /// <summary>
        /// A plain int with no enum behind it, so any integer is accepted.
        /// </summary>
        public int Status { get; set; }
        public DateTime Modified { get; set; }        
        public bool Deleted { get; set; }
        /// <summary>
        /// Nullable, so a vehicle may have no franchisee; FranchiseeName is a display copy.
        /// </summary>
        public int? FranchiseeID { get; set; }
        public string FranchiseeName { get; set; }
    }
}
