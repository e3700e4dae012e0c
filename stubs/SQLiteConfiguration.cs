// Entity Framework configuration for SQLite, which stands in for SQL Server here: this build of
// System.Data.SQLite names no provider factory for its connections, so EF6 is told which one it is.
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;

namespace Garrivo.Stubs
{
    public class SQLiteConfiguration : DbConfiguration
    {
        public SQLiteConfiguration()
        {
            SetProviderFactoryResolver(new SQLiteProviderFactoryResolver());
        }

        private class SQLiteProviderFactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                return connection is SQLiteConnection ? SQLiteFactory.Instance : DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
