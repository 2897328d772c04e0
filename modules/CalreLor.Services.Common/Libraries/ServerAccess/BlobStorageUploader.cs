using System.Net;

namespace CalreLor.Libraries.ServerAccess
{
    public static class BlobStorageUploader
    {
        /// <summary>
        /// The proxy that uploads go through.
        /// </summary>
        public static IWebProxy WebProxy { get; private set; }

        public static void Initialize(IWebProxy webProxy)
        {
            WebProxy = webProxy;
        }
    }
}
