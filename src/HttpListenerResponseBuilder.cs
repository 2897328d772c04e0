/*
 * Fluent extension methods that set the headers, status code or content type of an
 * HttpListenerResponse and return the same response so calls can be chained, as in
 * response.WithBaseHeader().WithStatusSuccess().WithContentTypeJpeg().
 */
using System.Net;

namespace CalreLor.SolvaRen
{
    public static class HttpListenerResponseBuilder
    {
        public static HttpListenerResponse WithBaseHeader(this HttpListenerResponse response)
        {
            // Connection close asks the client to drop the connection after this response, the two
            // no-cache headers cover HTTP/1.1 and HTTP/1.0 caches, and the wildcard origin lets
            // browser pages from any origin read the response.
            response.AddHeader("Connection", "close");
            response.AddHeader("Cache-Control", "no-cache");
            response.AddHeader("Pragma", "no-cache");
            response.AddHeader("Access-Control-Allow-Origin", "*");

            return response;
        }

        public static HttpListenerResponse WithStatusSuccess(this HttpListenerResponse response)
        {
            response.StatusCode = 200;
            return response;
        }

        public static HttpListenerResponse WithStatusError(this HttpListenerResponse response)
        {
            response.StatusCode = 400;
            return response;
        }

        public static HttpListenerResponse WithContentTypeJpeg(this HttpListenerResponse response)
        {
            response.ContentType = "image/jpeg";
            return response;
        }

        public static HttpListenerResponse WithContentTypeForVideoStream(this HttpListenerResponse response)
        {
            // A body sent with this type must put a line of two dashes followed by framebound
            // before each frame, as multipart/x-mixed-replace requires, or clients cannot split
            // the stream into images.
            response.ContentType = "multipart/x-mixed-replace; boundary=framebound";
            return response;
        }
    }
}
