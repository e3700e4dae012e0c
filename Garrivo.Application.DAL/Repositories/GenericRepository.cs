/*
 * Generic Entity Framework repository that wraps one DbSet of the injected context and supplies
 * add, delete, lookup and update operations; derived repositories narrow reads by overriding
 * GetAll or AllEntities. Queries are returned unexecuted, and nothing here saves changes, so the
 * caller commits through the context.
 */
using Garrivo.Application.DAL.Entities.Interfaces.IContext;
using Garrivo.Application.DAL.Entities.Interfaces.IRepository;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Data;

namespace Garrivo.Application.DAL.Repositories
{
    public class GenericRepository<TEntity> : IGenericRepository<TEntity> where TEntity : class
    {
        private IGarrivoContext _GarriVoContext;
        private DbSet<TEntity> _dbSet;

        /// <summary>
        /// Fetched from the context on first use and cached for the repository's lifetime.
        /// </summary>
        internal DbSet<TEntity> DbSet
        {
            get
            {
                _dbSet = _dbSet ?? GetDbSet();
                return _dbSet;
            }
        }

        /// <summary>
        /// Unfiltered source for every read; GetAll and any overrides build on it.
        /// </summary>
        protected virtual IQueryable<TEntity> AllEntities
        {
            get { return DbSet; }
        }

        protected virtual DbSet<TEntity> GetDbSet()
        {
            return _GarriVoContext.Set<TEntity>();
        }

        public GenericRepository(IGarrivoContext context)
        {
            _GarriVoContext = context;
        }

        /// <summary>
        /// Leaves the context unset, so DbSet can only be used if a subclass overrides GetDbSet.
        /// </summary>
        public GenericRepository()
        {
        }

        public TEntity Add(TEntity entity)
        {
            return DbSet.Add(entity);
        }

        public void AddRange(ICollection<TEntity> entities)
        {
            DbSet.AddRange(entities);
        }

        public void Delete(TEntity entityToDelete)
        {
            // EF's Remove needs a tracked entity, so a detached instance is attached first.
            if (_GarriVoContext.Entry(entityToDelete).State == EntityState.Detached)
            {
                DbSet.Attach(entityToDelete);
            }
            DbSet.Remove(entityToDelete);
        }

        public void Delete(object id)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }
            TEntity entityToDelete = DbSet.Find(id);
            DbSet.Remove(entityToDelete);
        }

        public void DeleteAll()
        {
            // Enumerating the set loads every row to mark it deleted; rows are removed only when
            // the context saves.
            DbSet.RemoveRange(DbSet);
        }

        public void DeleteBy(Expression<Func<TEntity, bool>> predicate)
        {
            DbSet.RemoveRange(DbSet.Where(predicate));
        }

        public IQueryable<TEntity> FindBy(Expression<Func<TEntity, bool>> predicate)
        {
            // Goes through GetAll, so subclass filters such as soft-delete apply.
            return GetAll().Where(predicate);
        }

        public virtual IQueryable<TEntity> GetAll()
        {
            return AllEntities;
        }

        public IQueryable<TEntity> Sort(Expression<Func<TEntity, bool>> predicate, string sortDirection)
        {
            return sortDirection == "desc" ? GetAll().OrderByDescending(predicate) : GetAll().OrderBy(predicate);
        }

        public void DeleteRange(ICollection<TEntity> entities)
        {
            DbSet.RemoveRange(entities);
        }

        public TEntity GetById(object id)
        {
            return DbSet.Find(id);
        }

        public void Update(TEntity entityToUpdate)
        {
            // Only a detached entity is attached and marked Modified so all its columns update; an
            // already tracked one is left to EF's change tracking.
            if ( _GarriVoContext.Entry(entityToUpdate).State == EntityState.Detached )
            {
                DbSet.Attach(entityToUpdate);
                _GarriVoContext.Entry(entityToUpdate).State = EntityState.Modified;
            }
        }
    }
}
