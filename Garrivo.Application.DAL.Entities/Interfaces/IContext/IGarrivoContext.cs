/*
 * A context abstraction whose members match the signatures of Entity Framework's DbContext, so a
 * DbContext subclass satisfies it. SaveChanges returns the number of entries written.
 */
using System;
using System.Data.Entity;
using Garrivo.Application.Common.Filters;
using System.Data.Entity.Infrastructure;

namespace Garrivo.Application.DAL.Entities.Interfaces.IContext
{
    public interface IGarrivoContext
    {
        int SaveChanges();

        DbSet Set(Type entityType);

        DbSet<TEntity> Set<TEntity>() where TEntity : class;

        DbEntityEntry Entry(Object entity);
    }
}
