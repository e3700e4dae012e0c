/*
 * Starts a web server on a fixed local address, reports on the console whether it started or
 * failed, then waits for console input so the process stays alive.
 */
using System;
using Garrivo.Application.WebApi;
namespace Garrivo.Server.Console
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                string baseAddress = "http://localhost:12345/";
                Garrivo.Application.WebApi.Server server = new Garrivo.Application.WebApi.Server(baseAddress);
                server.Start();
                System.Console.WriteLine($"Server {baseAddress} is running... {Environment.NewLine} Press any key to exit..");
            }
            catch (Exception ex)
            {
                System.Console.WriteLine($"Message: {ex.Message} {Environment.NewLine} Inner exception {ex.InnerException}");
            }
            // This runs after success and failure alike; returning from Main ends the process, so
            // this wait keeps the started server alive.
            System.Console.ReadLine();
        }
    }
}
