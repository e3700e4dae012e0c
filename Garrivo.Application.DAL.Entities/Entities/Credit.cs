/*
 * A decimal Sum recorded against one Customer. It has no Table attribute, so its table name comes
 * from convention.
 */
using System;

namespace Garrivo.Application.DAL.Entities.Entities
{
    public class Credit : BaseEntity
    {
        public int CustomerID { get; set; }
        public decimal Sum { get; set; }
        public DateTime Modified { get; set; }
        public virtual Customer Customer { get; set; }
    }
}
