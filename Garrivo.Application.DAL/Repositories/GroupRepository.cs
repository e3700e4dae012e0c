/*
 * Repository for groups with only the generic base operations, registered as IGroupRepository.
 */
using Garrivo.Application.DAL.Entities.Entities;
using Garrivo.Application.DAL.Entities.Interfaces.IContext;
using Garrivo.Application.DAL.Entities.Interfaces.IRepository;

namespace Garrivo.Application.DAL.Repositories
{
    public class GroupRepository : GenericRepository<Group>, IGroupRepository
    {
        public GroupRepository(IGarrivoContext context)
            : base(context)
        {
        }

    }
}
