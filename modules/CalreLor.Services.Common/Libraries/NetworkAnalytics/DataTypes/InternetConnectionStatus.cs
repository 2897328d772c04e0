/*
 * Connection states; the status provider starts at NotInitialized until its first check.
 */
namespace CalreLor.Libraries.NetworkAnalytics.DataTypes
{
    public enum InternetConnectionStatus
    {
        NotInitialized,
        Online,
        Offline
    }
}
