/*
 * Hosts SolvaRen as a Windows service through Topshelf: command-line values collected during
 * configuration are handed to the SolvaRen constructor, and its Start and Stop are bound to the
 * service lifecycle. The host also names the service after the executing assembly, runs it as
 * LocalSystem with automatic start and crash recovery, and passes Topshelf's result back as the
 * process exit code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using CalreLor.SolvaRen.Implementations;
using CalreLor.Services.CellCounter;
using CalreLor.Services.Common;
using CalreLor.Services.Lux;
using CalreLor.Services.Omni;
using Topshelf;
using Topshelf.Runtime;

namespace CalreLor.SolvaRen
{
    public static class Program
    {
        private const string ServiceDisplayName = "CalreLor Service";

        [STAThread]
        public static int Main()
        {
            TopshelfExitCode exitCode = Topshelf.HostFactory.Run(
                hostConfigurator =>
                {
                    // Command line args
                    List<string> commandlineArgs = new List<string>();
                    // Each arg value on the command line is appended to this list; the same list
                    // object is captured below, so the constructor sees values added during
                    // parsing.
                    hostConfigurator.AddCommandLineDefinition("arg", arg => commandlineArgs.Add(arg));

                    // Service configuration
                    hostConfigurator.Service<SolvaRen>(serviceConfigurator =>
                    {
                        serviceConfigurator.ConstructUsing(_ => new SolvaRen(commandlineArgs));
                        serviceConfigurator.WhenStarted(service => service.Start());
                        serviceConfigurator.WhenStopped(service => service.Stop());
                    });

                    // Description and identification
                    var executableAssembly = Assembly.GetExecutingAssembly().GetName().Name;
                    hostConfigurator.SetServiceName(executableAssembly);
                    hostConfigurator.SetDescription(ServiceDisplayName);
                    hostConfigurator.SetDisplayName(ServiceDisplayName);

                    // Startup configuration
                    hostConfigurator.RunAsLocalSystem();
                    hostConfigurator.StartAutomatically();
                    hostConfigurator.EnableServiceRecovery(recoveryConfig =>
                    {
                        // Restart immediately, with no delay, on the first, second and subsequent
                        // failures.
                        recoveryConfig.RestartService(0);
                        recoveryConfig.RestartService(0);
                        recoveryConfig.RestartService(0);
                        recoveryConfig.OnCrashOnly();
                        recoveryConfig.SetResetPeriod(1);
                    });
                });

            // Converts the TopshelfExitCode enum to its underlying integer, which is both stored
            // in Environment.ExitCode and returned.
            int exitCodeValue = (int)Convert.ChangeType(exitCode, exitCode.GetTypeCode(), CultureInfo.InvariantCulture);
            Environment.ExitCode = exitCodeValue;
            return exitCodeValue;
        }
    }
}
