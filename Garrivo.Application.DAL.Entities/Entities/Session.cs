/*
 * A session run by one user in one vehicle, both required through non-nullable keys, with its
 * Orders linking back through Order.SessionID. It stores opening and closing figures for cash,
 * card, cheque and credit, along with sale and customer totals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Garrivo.Application.DAL.Entities.Entities
{
    [Table("Session")]
    public class Session : BaseEntity
    {
        public DateTime CloseDateTime { get; set; }
        public DateTime OpenDateTime { get; set; }

        public decimal CashFloat { get; set; }
        public int Number { get; set; }
        public decimal ClosingBalance { get; set; }
        public decimal OpeningCashBalance { get; set; }
        public DateTime Modified { get; set; }
        /// <summary>
        /// TotalSum and TotalSales are nullable while the other totals are not, so an unset total
        /// reads as null rather than zero.
        /// </summary>
        public decimal? TotalSum { get; set; }
        public int? TotalSales { get; set; }

        public int UserID { get; set; }
        public int VehicleID { get; set; }

        public decimal CreditTaken { get; set; }
        public decimal CreditGiven { get; set; }
        public decimal CreditBalance { get; set; }
        public int TotalCustomers { get; set; }
        public decimal CashPurchases { get; set; }
        public decimal ClosingCreditBalance { get; set; }
        public decimal ClosingCardBalance { get; set; }
        public decimal ClosingChequeBalance { get; set; }
        public decimal ClosingCashBalance { get; set; }

        /// <summary>
        /// These tax and price settings live in the session's own columns, apart from the similarly
        /// named Franchisee fields. Editing the franchisee's settings therefore does not, by
        /// itself, change a stored session.
        /// </summary>
        public bool IsUseTaxation1 { get; set; }
        public bool IsUseTaxation2 { get; set; }
        [StringLength(50)]
        public string TaxationName1 { get; set; }
        [StringLength(50)]
        public string TaxationName2 { get; set; }

        public decimal? Taxation1 { get; set; }
        public decimal? Taxation2 { get; set; }
        public bool IsUsePrice1 { get; set; }
        public bool IsUsePrice2 { get; set; }
        public int CurrencyType { get; set; }

        public virtual ICollection<Order> Orders { get; set; }
        public virtual User User { get; set; }
        public virtual Vehicle Vehicle { get; set; }
    }
}
