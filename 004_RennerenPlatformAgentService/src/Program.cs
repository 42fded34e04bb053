/*
 * Runs one RennerenService as a Windows service, passing it an optional address taken from the
 * second command-line argument.
 */
namespace Renneren.Platform.Agent.Service
{
    using System.ServiceProcess;

    static class Program
    {
        static void Main(string[] args)
        {
            // Only args[1] is read, so with fewer than two arguments ip is null.
            string ip = args.Length > 1 ? args[1] : null;
            ServiceBase[] ServicesToRun;

            ServicesToRun = new ServiceBase[]
            {
                new RennerenService(ip)
            };

            ServiceBase.Run(ServicesToRun);
        }
    }
}
