/*
 * Polls connectivity on a timer and publishes only changes. Each tick calls GetCurrentStatus and
 * compares the result with the subject's current value; only a different status is logged and
 * pushed. The BehaviorSubject starts at NotInitialized, so a subscriber gets the latest status at
 * once and then each change. SetWebProxy changes which proxy later ticks probe.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using CalreLor.Libraries.Logging.Interfaces;
using CalreLor.Libraries.NetworkAnalytics.DataTypes;
using CalreLor.Libraries.NetworkAnalytics.Interfaces;

namespace CalreLor.Libraries.NetworkAnalytics
{
    /// <summary>
    /// Checks the connection at once and every 5 seconds; only a change is emitted.
    /// </summary>
    public class InternetConnectionStatusProvider : IInternetConnectionStatusProvider, IDisposable
    {
        private static readonly TimeSpan CheckInterval = TimeSpan.FromSeconds(5);
        private static readonly TimeSpan ProxyConnectTimeout = TimeSpan.FromSeconds(2);

        private readonly ILogger _logger;
        /// <summary>
        /// Holds the last published status. The change filter reads its Value, so the subject
        /// doubles as the comparison state.
        /// </summary>
        private readonly BehaviorSubject<InternetConnectionStatus> _statusSubject = new BehaviorSubject<InternetConnectionStatus>(InternetConnectionStatus.NotInitialized);
        private readonly IDisposable _checkSubscription;
        private IWebProxy _webProxy;
        private bool _isDisposed;

        public InternetConnectionStatusProvider(ILogger logger, IWebProxy webProxy)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _webProxy = webProxy;
            // A zero due time runs the first check at once, then every 5 seconds. Callbacks of one
            // subscription never overlap, so a check blocked on the proxy for up to 2 seconds only
            // delays the next tick.
            _checkSubscription = Observable.Timer(TimeSpan.Zero, CheckInterval)
                .Select(_ => GetCurrentStatus())
                .Where(status => status != _statusSubject.Value)
                .Subscribe(status =>
                {
                    _logger.Info($"Internet connection status: {status}");
                    _statusSubject.OnNext(status);
                });
        }

        public IObservable<InternetConnectionStatus> OnInternetConnectionStatus => _statusSubject.AsObservable();

        public void SetWebProxy(IWebProxy webProxy)
        {
            // Takes effect from the next tick; a check already running keeps the proxy it read.
            _webProxy = webProxy;
        }

        public void Dispose()
        {
            if (!_isDisposed)
            {
                // The timer subscription is disposed first, so new ticks stop before the subject
                // is disposed; the flag makes a second Dispose do nothing.
                _checkSubscription.Dispose();
                _statusSubject.Dispose();
                _isDisposed = true;
            }
        }

        private InternetConnectionStatus GetCurrentStatus()
        {
            // With no network interface available, the result is Offline without contacting
            // anything.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return InternetConnectionStatus.Offline;
            }

            // Without a WebProxy that has an address, an available network counts as Online. Any
            // other IWebProxy implementation is treated the same way.
            if (!(_webProxy is WebProxy proxy) || proxy.Address == null)
            {
                return InternetConnectionStatus.Online;
            }

            using var client = new TcpClient();
            try
            {
                // Reaching the proxy's host and port counts as Online. A connect not finished
                // within 2 seconds gives Offline. A refused or failed connect surfaces from Wait
                // as an AggregateException, caught below as Offline.
                return client.ConnectAsync(proxy.Address.Host, proxy.Address.Port).Wait(ProxyConnectTimeout)
                    ? InternetConnectionStatus.Online
                    : InternetConnectionStatus.Offline;
            }
            catch (AggregateException)
            {
                return InternetConnectionStatus.Offline;
            }
        }
    }
}
