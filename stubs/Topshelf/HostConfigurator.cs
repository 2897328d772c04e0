// Stand-in for the Topshelf service host (no registry here serves it): runs the service in the
// console until Ctrl+C; installing as a Windows service is not possible here.
using System;
using System.Collections.Generic;
using Topshelf.Runtime;

namespace Topshelf
{
    public class HostConfigurator
    {
        private readonly Dictionary<string, Action<string>> _commandLineDefinitions = new Dictionary<string, Action<string>>();
        private readonly HostSettings _settings = new HostSettings();
        private Action<HostSettings> _runService;

        public void AddCommandLineDefinition(string name, Action<string> callback)
        {
            _commandLineDefinitions[name] = callback;
        }

        public void Service<T>(Action<ServiceConfigurator<T>> configureCallback)
            where T : class
        {
            var serviceConfigurator = new ServiceConfigurator<T>();
            configureCallback(serviceConfigurator);
            _runService = serviceConfigurator.Run;
        }

        public void SetServiceName(string name) => _settings.ServiceName = name;

        public void SetDescription(string description) => _settings.Description = description;

        public void SetDisplayName(string name) => _settings.DisplayName = name;

        // Account, start mode and recovery only matter when installing, which this host cannot do.
        public void RunAsLocalSystem()
        {
        }

        public void StartAutomatically()
        {
        }

        public void EnableServiceRecovery(Action<ServiceRecoveryConfigurator> configureCallback)
        {
            configureCallback(new ServiceRecoveryConfigurator());
        }

        internal TopshelfExitCode Run(IEnumerable<string> args)
        {
            string command = null;
            foreach (var arg in args)
            {
                if (!arg.StartsWith("-"))
                {
                    command = command ?? arg;
                    continue;
                }

                var separator = arg.IndexOf(':');
                var name = separator < 0 ? arg.Substring(1) : arg.Substring(1, separator - 1);
                if (!_commandLineDefinitions.TryGetValue(name, out var callback))
                {
                    Console.WriteLine($"Unknown command line option: {arg}");
                    return TopshelfExitCode.AbnormalExit;
                }

                callback(separator < 0 ? string.Empty : arg.Substring(separator + 1));
            }

            // Unlike Topshelf, which also accepts install, uninstall, start and stop, this stub
            // runs the service only with no command or with 'run', and fails on any other command.
            if (command != null && command != "run")
            {
                Console.WriteLine($"The command '{command}' needs the Windows service manager; only 'run' works here.");
                return TopshelfExitCode.AbnormalExit;
            }

            try
            {
                _runService(_settings);
                return TopshelfExitCode.Ok;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return TopshelfExitCode.AbnormalExit;
            }
        }
    }
}
