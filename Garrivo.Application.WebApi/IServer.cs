/*
 * Contract for a server that is brought up by one Start call.
 */
namespace Garrivo.Application.WebApi
{
	public interface IServer
	{
		void Start();
	}
}
