using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Garrivo.Application.DAL.Entities.Interfaces.IRepository {
    /// <summary>
    /// TEntity has no constraint here, so any type may be named.
    /// </summary>
    public interface IGenericRepository<TEntity> {

        /// <summary>
        /// id is object so composite or non-int keys can be passed.
        /// </summary>
        TEntity GetById(object id);
        TEntity Add(TEntity entity);
        void Delete(object id);
        void Delete(TEntity entityToDelete);
        void Update(TEntity entityToUpdate);
        IQueryable<TEntity> GetAll();
        IQueryable<TEntity> FindBy(Expression<Func<TEntity, bool>> predicate);
        /// <summary>
        /// sortDirection is a free string; its accepted values rest on the implementation.
        /// </summary>
        IQueryable<TEntity> Sort(Expression<Func<TEntity, bool>> predicate, string sortDirection);

        //Perform delete on range entity in collection
        void DeleteRange(ICollection<TEntity> entities);

        //Perform insert on range entity in collection
        void AddRange(ICollection<TEntity> entities);

        /// <summary>
        /// Delete all records in table
        /// </summary>
        void DeleteAll();

        /// <summary>
        /// Delete all records in table based on predicate
        /// </summary>
        void DeleteBy(Expression<Func<TEntity, bool>> predicate);

    }
}
