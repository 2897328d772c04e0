using System;
using System.Net;

namespace CalreLor.SolvaRen
{
    public static class HttpListenerExtensions
    {
        /// <summary>
        /// .NET Framework implements <see cref="IDisposable.Dispose"/> of the listener explicitly.
        /// </summary>
        public static void Dispose(this HttpListener listener)
        {
            ((IDisposable)listener).Dispose();
        }
    }
}
