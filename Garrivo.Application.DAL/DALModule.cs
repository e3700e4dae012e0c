/*
 * Registers the data-access layer with Autofac: each repository interface maps to its concrete
 * class, and the database context is bound once per request.
 */
using Autofac;
using Garrivo.Application.DAL.Contexts;
using Garrivo.Application.DAL.Entities.Interfaces.IContext;
using Garrivo.Application.DAL.Entities.Interfaces.IRepository;
using Garrivo.Application.DAL.Repositories;

namespace Garrivo.Application.DAL
{
    public class DALModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<UsersRepository>().As<IUsersRepository>();
            builder.RegisterType<FranchiseeRepository>().As<IFranchiseeRepository>();
            builder.RegisterType<VehicleRepository>().As<IVehicleRepository>();
            builder.RegisterType<CategoriesRepository>().As<ICategoriesRepository>();
            builder.RegisterType<GroupRepository>().As<IGroupRepository>();
            builder.RegisterType<ItemsRepository>().As<IItemsRepository>();
            builder.RegisterType<AdminMessageRepository>().As<IAdminMessageRepository>();
            // Repositories use Autofac's default of a new instance per resolution, but all those
            // resolved in one request share this single context, so their changes save together.
            builder.RegisterType<GarrivoContext>().As<IGarrivoContext>().InstancePerRequest();
        }
    }
}
