/*
 * A sale to one customer within one session, both required through non-nullable keys, with
 * OrderLists holding its lines. Payment is split into cash, card, cheque and credit amounts, kept
 * beside Total and Tendered. Email, Phone and the nullable send flags hold contact choices for the
 * order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Garrivo.Application.DAL.Entities.Entities
{
    [Table("Order")]
    public class Order : BaseEntity
    {
        public DateTime Modified { get; set; }
        /// <summary>
        /// Latitude and Longitude use double, unlike the decimal money fields.
        /// </summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public bool Paid { get; set; }
        public decimal Tendered { get; set; }
        public decimal Total { get; set; }
        public int CustomerID { get; set; }
        public string CancelReason { get; set; }

        public decimal PaymentByCash { get; set; }
        public decimal PaymentByCard { get; set; }
        public decimal PaymentByCheque { get; set; }

        [StringLength(50)]
        public string Email { get; set; }
        [StringLength(50)]
        public string Phone { get; set; }

        /// <summary>
        /// These are nullable, so each send choice can be true, false or unset.
        /// </summary>
        public bool? SendByEmail { get; set; }
        public bool? SendBySms { get; set; }

        public int CurrencyType { get; set; }

        /// <summary>
        /// The tax amounts can be null, so any sum taken over orders has to handle missing values.
        /// </summary>
        public decimal? Tax1 { get; set; }
        public decimal? Tax2 { get; set; }
        public decimal PaymentByCredit { get; set; }
        public int SessionID { get; set; }

        //this is the balance for the customer
        public decimal Balance { get; set; }

        //this is the bill number for this order
        public long Number { get; set; }

        public virtual Customer Customer { get; set; }
        public virtual Session Session { get; set; }
        public virtual ICollection<OrderList> OrderLists { get; set; }
    }
}
