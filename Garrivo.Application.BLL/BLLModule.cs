/*
 * Registers the business-layer services with Autofac so that consumers resolve them through their
 * interfaces. UsersService, VehicleService and ProductsService are also registered a second time,
 * as mapper implementations under another interface.
 */
using Autofac;
using Garrivo.Application.BLL.Interfaces;
using Garrivo.Application.BLL.Interfaces.Mappers;
using Garrivo.Application.BLL.Services;

namespace Garrivo.Application.BLL
{
    public class BLLModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<UsersService>()
                .As<IUsersService>();
            builder.RegisterType<FranchiseeService>()
                .As<IFranchiseeService>();
            builder.RegisterType<VehicleService>()
                .As<IVehicleService>();
            // This is a separate registration of UsersService. Under Autofac's default
            // per-dependency lifetime, resolving IUserMapper yields a new instance, distinct from
            // any resolved for IUsersService.
            builder.RegisterType<UsersService>()
                .As<IUserMapper>();
            builder.RegisterType<VehicleService>()
                .As<IVehicleMapper>();
            builder.RegisterType<ProductsService>()
                .As<ICategoriesMapper>();
            builder.RegisterType<AdminMessageService>()
                .As<IAdminMessageService>();
            builder.RegisterType<ProductsService>()
                .As<IProductsService>();
        }
    }
}
