/*
 * Maps the application's entities to a database through Entity Framework 6: each DbSet property
 * exposes one entity set, and OnModelCreating adjusts the mapping that conventions would otherwise
 * produce. Entity Framework builds this model once per context type and caches it, so the
 * precision, Unicode and relationship rules below fix the schema that every later query and save
 * expects. The listed decimal properties get a fixed precision and scale, one string column is
 * made non-Unicode, and some one-to-many links get an explicit delete behaviour; the rest of the
 * mapping is left to conventions.
 */
using Garrivo.Application.DAL.Entities.Entities;
using Garrivo.Application.DAL.Entities.Interfaces.IContext;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;

namespace Garrivo.Application.DAL.Contexts
{
    /// <summary>
    /// Implementing IGarrivoContext lets code that depends on that interface receive this context.
    /// </summary>
    public class GarrivoContext : DbContext, IGarrivoContext
    {
        /// <summary>
        /// The name is resolved as a connection string entry first, so the config must define
        /// "GarrivoContext".
        /// </summary>
        public GarrivoContext() : base("GarrivoContext")
        { }


        /// <summary>
        /// The base constructor discovers each DbSet and turns it into a queryable, change-tracked
        /// set; table names come from the entity types through conventions unless they are mapped
        /// otherwise.
        /// </summary>
        public DbSet<AdminMessage> AdminMessages { get; set; }
        public DbSet<Category> Categories { get; set; }
        public DbSet<Credit> Credits { get; set; }
        public DbSet<Customer> Customers { get; set; }
        public DbSet<Franchisee> Franchisees { get; set; }
        public DbSet<Group> Groups { get; set; }
        public DbSet<Item> Items { get; set; }
        public DbSet<ItemMerge> ItemMerges { get; set; }
        public DbSet<ItemsSet> ItemsSets { get; set; }
        public DbSet<LogInfo> LogInfoes { get; set; }
        public DbSet<Order> Orders { get; set; }
        public DbSet<OrderList> OrderLists { get; set; }
        public DbSet<RoutePoint> RoutePoints { get; set; }
        public DbSet<Session> Sessions { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Vehicle> Vehicles { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            #region Credit

            // HasPrecision(13, 3) allows 13 digits with 3 after the point, so the column holds at
            // most 9,999,999,999.999 and cannot keep a fourth decimal place such as the 7 in
            // 12.3457.
            modelBuilder.Entity<Credit>()
                .Property(e => e.Sum)
                .HasPrecision(13, 3);

            #endregion

            #region Customer

            modelBuilder.Entity<Customer>()
                .Property(e => e.TotalSum)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Customer>()
                .Property(e => e.Balance)
                .HasPrecision(13, 3);

            #endregion

            #region Franchisee

            // Precision (5, 4) leaves one digit before the point and four after, so values run
            // from -9.9999 to 9.9999; a value of 12.5 does not fit.
            modelBuilder.Entity<Franchisee>()
                .Property(e => e.Taxation1)
                .HasPrecision(5, 4);

            modelBuilder.Entity<Franchisee>()
                .Property(e => e.Taxation2)
                .HasPrecision(5, 4);

            // The link is optional, but cascade is switched on, so deleting a Franchisee deletes
            // its AdminMessages instead of clearing their foreign key.
            modelBuilder.Entity<Franchisee>()
                .HasMany(e => e.AdminMessages)
                .WithOptional(e => e.Franchisee)
                .WillCascadeOnDelete();

            // Customers and Items require a Franchisee and do not cascade, so deleting a
            // Franchisee fails while any of its Customers or Items still exist, until they are
            // removed or moved to another Franchisee.
            modelBuilder.Entity<Franchisee>()
                .HasMany(e => e.Customers)
                .WithRequired(e => e.Franchisee)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Franchisee>()
                .HasMany(e => e.Items)
                .WithRequired(e => e.Franchisee)
                .WillCascadeOnDelete(false);

            // Only the collection side is declared, so the inverse side of the Vehicles
            // relationship and its delete behaviour follow conventions.
            modelBuilder.Entity<Franchisee>()
                .HasMany(e => e.Vehicles);

            #endregion

            #region Item

            // Deleting an Item also deletes its ItemsSets rows.
            modelBuilder.Entity<Item>()
                .HasMany(e => e.ItemsSets)
                .WithOptional(e => e.Item)
                .WillCascadeOnDelete();            

            #endregion

            #region Order

            modelBuilder.Entity<Order>()
                .Property(e => e.Tendered)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Order>()
                .Property(e => e.Total)
                .HasPrecision(13, 3);

            // CancelReason maps to a non-Unicode column (varchar rather than nvarchar on SQL
            // Server), so characters outside the column's code page are not stored as entered.
            modelBuilder.Entity<Order>()
                .Property(e => e.CancelReason)
                .IsUnicode(false);

            modelBuilder.Entity<Order>()
                .Property(e => e.PaymentByCash)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Order>()
                .Property(e => e.PaymentByCard)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Order>()
                .Property(e => e.PaymentByCheque)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Order>()
                .Property(e => e.Tax1)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Order>()
                .Property(e => e.Tax2)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Order>()
                .Property(e => e.PaymentByCredit)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Order>()
                .Property(e => e.Balance)
                .HasPrecision(13, 3);

            #endregion

            #region OrderList

            modelBuilder.Entity<OrderList>()
                .Property(e => e.Price)
                .HasPrecision(13, 3);

            modelBuilder.Entity<OrderList>()
                .Property(e => e.Tax1)
                .HasPrecision(13, 3);

            modelBuilder.Entity<OrderList>()
                .Property(e => e.Tax2)
                .HasPrecision(13, 3);

            // OriginalPrice uses precision 10 instead of 13, so it tops out at 9,999,999.999, a
            // smaller range than Price can hold.
            modelBuilder.Entity<OrderList>()
                .Property(e => e.OriginalPrice)
                .HasPrecision(10, 3);

            #endregion

            #region Session

            modelBuilder.Entity<Session>()
                .Property(e => e.CashFloat)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Session>()
                .Property(e => e.ClosingBalance)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Session>()
                .Property(e => e.OpeningCashBalance)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Session>()
                .Property(e => e.TotalSum)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Session>()
                .Property(e => e.CreditTaken)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Session>()
                .Property(e => e.CreditGiven)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Session>()
                .Property(e => e.CreditBalance)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Session>()
                .Property(e => e.CashPurchases)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Session>()
                .Property(e => e.ClosingCreditBalance)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Session>()
                .Property(e => e.ClosingCardBalance)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Session>()
                .Property(e => e.ClosingChequeBalance)
                .HasPrecision(13, 3);

            modelBuilder.Entity<Session>()
                .Property(e => e.ClosingCashBalance)
                .HasPrecision(13, 3);

            // These columns use the same one-digit, four-decimal range as the Franchisee columns
            // of the same name.
            modelBuilder.Entity<Session>()
                .Property(e => e.Taxation1)
                .HasPrecision(5, 4);

            modelBuilder.Entity<Session>()
                .Property(e => e.Taxation2)
                .HasPrecision(5, 4);

            #endregion

            #region User

            // Together with the Franchisee rule, this makes an AdminMessage disappear when either
            // its Franchisee or its User is deleted.
            modelBuilder.Entity<User>()
                .HasMany(e => e.AdminMessages)
                .WithOptional(e => e.User)
                .WillCascadeOnDelete();

            #endregion

        }
    }
}
