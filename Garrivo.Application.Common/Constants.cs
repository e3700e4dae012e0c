/*
 * Supplies the application name and a client folder path built from it.
 */
namespace Garrivo.Application.Common
{
    public static class Constants
    {
        public static string AppName
        {
            get
            {
                return "Garrivo";
            }
        }

        /// <summary>
        /// Built once when the class is first used, so it reads "client/Garrivo".
        /// </summary>
        public static readonly string ClientFolder = string.Format("client/{0}", AppName);
    }
}
