// Stand-in for the Topshelf service host (no registry here serves it): runs the service in the
// console until Ctrl+C; installing as a Windows service is not possible here.
using System;
using System.Linq;

namespace Topshelf
{
    public static class HostFactory
    {
        public static TopshelfExitCode Run(Action<HostConfigurator> configureCallback)
        {
            var hostConfigurator = new HostConfigurator();
            configureCallback(hostConfigurator);

            return hostConfigurator.Run(Environment.GetCommandLineArgs().Skip(1));
        }
    }
}
