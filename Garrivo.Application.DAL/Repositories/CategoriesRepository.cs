/*
 * Category repository that hides soft-deleted rows from all reads that go through GetAll.
 */
using System.Linq;
using Garrivo.Application.DAL.Entities.Entities;
using Garrivo.Application.DAL.Entities.Interfaces.IContext;
using Garrivo.Application.DAL.Entities.Interfaces.IRepository;

namespace Garrivo.Application.DAL.Repositories
{
    internal class CategoriesRepository : GenericRepository<Category>, ICategoriesRepository
    {
        private readonly int AdminFranchiseeId = 1;

        public CategoriesRepository(IGarrivoContext context)
            : base(context)
        {
        }

        /// <summary>
        /// FindBy and Sort in the base call GetAll, so they also skip categories flagged Deleted.
        /// </summary>
        public override IQueryable<Category> GetAll()
        {
            return base.GetAll().Where(x => !x.Deleted);
        }

        /// <summary>
        /// Reads the base entity set directly and applies the same Deleted check.
        /// </summary>
        public IQueryable<Category> GetAllRegardlessVisibility()
        {
            return AllEntities.Where(x => !x.Deleted);
        }
    }
}
