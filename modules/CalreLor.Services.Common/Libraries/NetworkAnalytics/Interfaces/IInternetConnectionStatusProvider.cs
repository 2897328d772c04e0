/*
 * Contract for an observable internet connection status and for replacing the web proxy it uses.
 */
using System;
using System.Net;
using CalreLor.Libraries.NetworkAnalytics.DataTypes;

namespace CalreLor.Libraries.NetworkAnalytics.Interfaces
{
    public interface IInternetConnectionStatusProvider
    {
        IObservable<InternetConnectionStatus> OnInternetConnectionStatus { get; }

        void SetWebProxy(IWebProxy webProxy);
    }
}
