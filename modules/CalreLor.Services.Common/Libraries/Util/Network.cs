/*
 * Finds a free loopback TCP port by trying to bind a listener to each port in turn, starting from
 * the start port.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace CalreLor.Libraries.Util
{
    public static class Network
    {
        /// <summary>
        /// Gives the first port from <paramref name="startPort"/> up that a loopback listener can bind.
        /// </summary>
        public static ushort FindFreeTcpPort(ushort startPort)
        {
            // The loop uses an int so that port 65535 is still tried without wrapping around to 0.
            for (var port = (int)startPort; port <= ushort.MaxValue; port++)
            {
                var listener = new TcpListener(IPAddress.Loopback, port);
                try
                {
                    listener.Start();
                    return (ushort)port;
                }
                catch (SocketException)
                {
                }
                finally
                {
                    // This also runs on success, so the returned port is released again before the
                    // caller binds it.
                    listener.Stop();
                }
            }

            // Reached only when every port from startPort to 65535 failed to bind.
            throw new InvalidOperationException($"No free TCP port from {startPort} up");
        }
    }
}
