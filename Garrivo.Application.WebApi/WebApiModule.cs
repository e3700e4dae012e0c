/*
 * Autofac module that Startup registers; it pulls in the BLL and DAL modules so their
 * registrations can be resolved for controllers.
 */
using Autofac;
using Garrivo.Application.BLL;
using Garrivo.Application.DAL;

namespace Garrivo.Application.WebApi
{
	public class WebApiModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			builder.RegisterModule<BLLModule>();
			builder.RegisterModule<DALModule>();
		}
	}
}
