// Stand-in for the Topshelf service host (no registry here serves it): runs the service in the
// console until Ctrl+C; installing as a Windows service is not possible here.
using System;
using System.Threading;
using Topshelf.Runtime;

namespace Topshelf
{
    public class ServiceConfigurator<T>
        where T : class
    {
        private Func<HostSettings, T> _factory;
        private Action<T> _start;
        private Action<T> _stop;

        public void ConstructUsing(Func<HostSettings, T> factory) => _factory = factory;

        public void WhenStarted(Action<T> start) => _start = start;

        public void WhenStopped(Action<T> stop) => _stop = stop;

        internal void Run(HostSettings settings)
        {
            using var stopRequested = new ManualResetEventSlim();
            ConsoleCancelEventHandler onCancel = (_, e) =>
            {
                e.Cancel = true;
                stopRequested.Set();
            };
            Console.CancelKeyPress += onCancel;

            var service = _factory(settings);
            _start(service);
            Console.WriteLine($"{settings.ServiceName} is running; press Ctrl+C to stop.");
            stopRequested.Wait();
            _stop(service);

            Console.CancelKeyPress -= onCancel;
        }
    }
}
