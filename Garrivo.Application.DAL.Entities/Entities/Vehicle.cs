/*
 * A vehicle with a required code and license plate, optionally owned by a franchisee through its
 * nullable FranchiseeID. Sessions link back through Session.VehicleID, and RoutePoints form a
 * second collection. Assigned, Status and Deleted are plain values with no logic attached here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Garrivo.Application.DAL.Entities.Entities
{
    [Table("Vehicle")]
    public class Vehicle : BaseEntity
    {
        [Required, StringLength(50)]
        public string VehicleCode { get; set; }
        [Required, StringLength(50)]
        public string LicensePlate { get; set; }
        public bool Assigned { get; set; }
        public int Status { get; set; }
        public DateTime Modified { get; set; }
        public bool Deleted { get; set; }
        public int? FranchiseeID { get; set; }

        public virtual Franchisee Franchisee { get; set; }
        public virtual ICollection<RoutePoint> RoutePoints { get; set; }
        public virtual ICollection<Session> Sessions { get; set; }
    }
}
