/*
 * Runs a loopback-only HTTP listener that serves one WebSocket endpoint and several HTTP endpoints
 * for device images and Omni experiment schedules under one base path. The constructor fixes the
 * port and prefix. Start creates the listener and runs an accept loop that routes each request by
 * path and hands it to its own task. Stop or Dispose close the listener, which ends that loop and
 * makes open WebSocket loops exit at their next check. The live stream keeps a single client in
 * shared fields, while snapshot, last-image and agenda requests each write one response and close
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

using CalreLor.Libraries.ImageProcessing;
using CalreLor.Libraries.Device.Core.Enums;
using CalreLor.Libraries.Logging.Interfaces;
using CalreLor.Libraries.Util;
using CalreLor.Services.Common.MessageProcessors.Interfaces;
using CalreLor.Services.Common.Messages;
using CalreLor.Services.Common.Messages.Builder;
using CalreLor.Services.Common.Messages.Client.Base;
using CalreLor.Services.Common.Messages.Server;
using CalreLor.Services.Common.Messages.Server.Base;
using CalreLor.Libraries.Util.Enumerations;
using CalreLor.Libraries.Util.Configuration;
using CalreLor.Services.CellCounter.MessageProcessors;
using CalreLor.Services.Omni.MessageProcessors;
using CalreLor.Logic.Omni.Experiments.Agenda;
using Newtonsoft.Json;
using System.Reactive.Concurrency;
using CalreLor.Logic.Omni.Common.Models;

namespace CalreLor.SolvaRen
{
    /// <summary>
    /// HTTP server
    /// </summary>
    public class HttpServer : IDisposable
    {
        private const string EndpointBase = "/solvaren";
        /// <summary>
        /// The WebSocket endpoint shares the base path with the listener prefix; only upgrade
        /// requests are routed here, so a plain HTTP request to this path gets 404.
        /// </summary>
        private const string EndpointWebSocket = EndpointBase;

        // All following endpoints are HTTP endpoints.
        private const string EndpointLiveStream = EndpointBase + "/live";
        private const string EndpointLastLive = EndpointBase + "/lastlive";
        private const string EndpointCCSnapshot = EndpointBase + "/cc/snapshot";
        private const string EndpointOmniAgenda = EndpointBase + "/omni/agenda";
        /// <summary>
        /// Used when the application information reports port 0; the constructor throws rather than
        /// fall back to another port.
        /// </summary>
        private const ushort PreferredPort = 3333;

        /// <summary>
        /// Checked before each fragment is appended, so an assembled message can exceed this by up
        /// to one receive buffer (10 KB) before later fragments are dropped.
        /// </summary>
        private const int WebSocketMaxMessageLength = 100 * 1000;  // 100 Kb

        /// <summary>
        /// The do-while tests attempt++ after each try, so snapshot polling makes up to 21 calls to
        /// GetCameraImage, not 20.
        /// </summary>
        private const int SnapshotMaxRetries = 20;

        private readonly ILogger _logger;

        private readonly Uri _endpointUri;
        private readonly IMessageProcessingService _messageProcessingService;
        private readonly IMessageSerializer _messageSerializer;
        /// <summary>
        /// Serialises Start and Stop so the old listener is always stopped before a new one is
        /// stored.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// Replaced on every Start; the accept loop reads it outside the lock.
        /// </summary>
        private HttpListener _httpListener;
        /// <summary>
        /// _response, _clientLiveStream and _liveViewSubscription belong to the single current
        /// live-stream client; a new live request disposes and aborts the previous one before
        /// taking them over.
        /// </summary>
        private Stream _clientLiveStream;
        private HttpListenerResponse _response;
        private IDisposable _liveViewSubscription;
        /// <summary>
        /// The continue condition of the accept loop and of every WebSocket loop; cleared by
        /// StopInternal or when the listener throws.
        /// </summary>
        private bool _isActive;
        private bool _isDisposed;

        /// <summary>
        /// Resolves the port once; the URI built here is the prefix every later Start registers.
        /// </summary>
        public HttpServer(IMessageProcessingService messageProcessingService, IMessageSerializer messageSerializer, IApplicationInformation applicationInformation, ILogger logger)
        {
            _messageProcessingService = messageProcessingService ?? throw new ArgumentNullException(nameof(messageProcessingService));
            _messageSerializer = messageSerializer ?? throw new ArgumentNullException(nameof(messageSerializer));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            if (applicationInformation is null)
            {
                throw new ArgumentNullException(nameof(applicationInformation));
            }

            var requestedPort = applicationInformation.GetWebSocketPort();
            if (requestedPort == 0)
            {
                requestedPort = PreferredPort;
            }

            // When the helper returns a different port than requested, for example 3334 for 3333,
            // the constructor throws with both numbers instead of listening on the other port.
            var port = Network.FindFreeTcpPort(requestedPort);

            if (requestedPort != port)
            {
                throw new NotSupportedException($"Requested port {requestedPort} is not available, first free port is {port}");
            }

            // The loopback address means only local clients reach the listener; the trailing slash
            // is required for an HttpListener prefix.
            _endpointUri = new Uri($"http://{IPAddress.Loopback}:{port}{EndpointBase}/");
            logger.Info($"HTTP Server listening on: {_endpointUri.AbsoluteUri}");
        }

        /// <summary>
        /// ASCII suits the multipart header lines written through it; any non-ASCII character would
        /// be sent as '?'.
        /// </summary>
        private static Task WriteAsync(Stream webStream, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);

            return webStream.WriteAsync(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Calling Start again stops the running listener first and starts a fresh one on the same
        /// prefix.
        /// </summary>
        public void Start()
        {
            lock (_lock)
            {
                StopInternal();

                var listener = new HttpListener();
                listener.Prefixes.Add(_endpointUri.AbsoluteUri);
                listener.Start();

                _logger.Info($"Live Stream server HTTP Listener active, waiting for incoming requests");

                _httpListener = listener;
                _isActive = true;
            }

            // GetContext blocks, so the loop runs on its own task and hands each matched request
            // to another task, keeping the loop free for the next request.
            Task.Run(() =>
            {
                while (_isActive)
                {
                    try
                    {
                        var context = _httpListener.GetContext();

                        // Paths are compared case-insensitively; upgrade requests are accepted
                        // only on the base path, and plain requests only on the four HTTP
                        // endpoints.
                        if (context.Request.IsWebSocketRequest)
                        {
                            if (string.Compare(context.Request.Url.LocalPath, EndpointWebSocket, StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                Task.Run(() => ProcessWebSocketRequest(context));

                                continue;
                            }
                        }
                        else
                        {
                            if (string.Compare(context.Request.Url.LocalPath, EndpointLiveStream, StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                Task.Run(() => ProcessLiveStreamRequest(context));

                                continue;
                            }
                            if (string.Compare(context.Request.Url.LocalPath, EndpointLastLive, StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                Task.Run(() => ProcessLastLiveRequest(context));

                                continue;
                            }
                            if (string.Compare(context.Request.Url.LocalPath, EndpointCCSnapshot, StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                Task.Run(() => ProcessSnapshotRequest(context));

                                continue;
                            }
                            if (string.Compare(context.Request.Url.LocalPath, EndpointOmniAgenda, StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                Task.Run(() => ProcessOmniAgendaRequest(context));

                                continue;
                            }
                        }

                        // Reached for any unmatched path, including an upgrade to another path or
                        // a plain request to the base path.
                        context.Response.StatusCode = (int)HttpStatusCode.NotFound;
                        context.Response.Close();
                    }
                    catch (HttpListenerException e)
                    {
                        // Stopping or closing the listener makes the blocked GetContext throw
                        // this, which ends the loop.
                        _logger.Info($"Live Stream server HTTP Listener aborted (Code {e.ErrorCode})");

                        _isActive = false;
                    }
                }
                _logger.Info($"Live Stream server inactive");
            });
        }

        public void Stop()
        {
            // Takes the same lock as Start so a stop cannot interleave with a restart.
            lock (_lock)
            {
                StopInternal();
            }
        }

        /// <summary>
        /// Handles one WebSocket connection from accept to close. Fragments are reassembled into
        /// whole messages, text and binary are handed to the session, and the session's replies go
        /// back through the chained sends.
        /// </summary>
        private async Task ProcessWebSocketRequest(HttpListenerContext context)
        {
            var webSocketContext = await context.AcceptWebSocketAsync(null);

            var webSocket = webSocketContext.WebSocket;

            // A WebSocket takes one send at a time, so each send starts when the one before it ends.
            var sending = Task.CompletedTask;
            // The using declaration disposes the session when this method returns, whether the
            // client closed, _isActive was cleared or the socket threw.
            using var webSocketSession = new WebSocketSession(_messageSerializer, text =>
            {
                // ContinueWith runs whether or not the previous send failed, and Unwrap makes
                // sending complete only when the inner SendAsync does, so a failed send does not
                // block later ones.
                sending = sending.ContinueWith(_ => webSocket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text,
                    true, CancellationToken.None)).Unwrap();
            }, bin =>
            {
                sending = sending.ContinueWith(_ => webSocket.SendAsync(new ArraySegment<byte>(bin.ToArray()), WebSocketMessageType.Binary,
                    true, CancellationToken.None)).Unwrap();
            });

            _logger.Info($"Accepted WebSocket connection. Session ID: {webSocketSession.SessionId}");

            // Fixed 10 KB receive buffer; a larger message arrives as several fragments, with
            // EndOfMessage false until the last one.
            var rcvBuffer = new ArraySegment<byte>(new byte[10 * 1024]);

            try
            {
                var fullMessage = new List<byte>();

                // _isActive is re-checked only after each receive returns, so a stop is noticed at
                // the next frame or socket failure.
                while (webSocket.State == WebSocketState.Open && _isActive)
                {
                    var receiveResult = await webSocket.ReceiveAsync(rcvBuffer, CancellationToken.None);

                    // Example: at 99,000 bytes a full 10,240-byte fragment is still appended,
                    // giving 109,240; the next fragment is dropped, but the truncated message is
                    // still passed on when it ends.
                    if (fullMessage.Count <= WebSocketMaxMessageLength)
                    {
                        fullMessage.AddRange(rcvBuffer.Take(receiveResult.Count));
                    }

                    if (receiveResult.EndOfMessage)
                    {
                        switch (receiveResult.MessageType)
                        {
                            // After CloseAsync the socket is no longer Open, so the while loop
                            // ends after this message.
                            case WebSocketMessageType.Close:
                                await webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty,
                                    CancellationToken.None);
                                _logger.Info($"Closing WebSocket connection. Session ID: {webSocketSession.SessionId}");
                                webSocketSession.Close();

                                break;

                            case WebSocketMessageType.Text:
                                // Decoding the whole reassembled message at once keeps multi-byte
                                // UTF-8 characters that were split across fragments intact.
                                var text = Encoding.UTF8.GetString(fullMessage.ToArray(), 0, fullMessage.Count);
                                webSocketSession.ReceiveText(text);

                                break;

                            case WebSocketMessageType.Binary:
                                webSocketSession.ReceiveBinary(new ReadOnlyMemory<byte>(fullMessage.ToArray().Copy()));

                                break;
                        }

                        // Cleared only when a message ends, so fragments accumulate across
                        // iterations until EndOfMessage.
                        fullMessage.Clear();
                    }

                    // Clear buffer for safe keeping
                    Array.Clear(rcvBuffer.Array, rcvBuffer.Offset, rcvBuffer.Count);
                }
            }
            catch (WebSocketException e)
            {
                // Abrupt disconnects end here; the using declaration still disposes the session.
                _logger.Warn(e, $"WebSocket connection terminated. Session ID: {webSocketSession.SessionId}");
            }
        }

        /// <summary>
        /// Answers with one JPEG. It waits for the device's camera image sequence to yield a value,
        /// writes it with its length and closes; an unknown serial number gets an error status and
        /// no body.
        /// </summary>
        private void ProcessLastLiveRequest(HttpListenerContext context)
        {
            _logger.Info("Client requested last live image");

            var response = context.Response;
            var serialNumber = context.Request.QueryString.Get("serialNumber");

            // A missing serialNumber query value passes null to the lookup; a null processor ends
            // with an error status.
            var processor = _messageProcessingService.GetDeviceProcessor(serialNumber);

            if (processor == null)
            {
                response.WithStatusError();

                response.Close();
                return;
            }

            response.WithStatusSuccess()
                .WithBaseHeader()
                .WithContentTypeJpeg();

            var webStream = response.OutputStream;
            try
            {
                // Wait blocks this task until the first image arrives. If the sequence ends
                // without one, Wait throws and the catch logs it, leaving a success status with no
                // body.
                var img = processor.StreamManager.CameraImage.Take(1).Wait();

                if (img != null)
                {
                    using var imgStream = new MemoryStream(img);

                    // Setting ContentLength64 before writing sends a fixed-length body instead of
                    // a chunked one.
                    response.ContentLength64 = imgStream.Length;

                    imgStream.WriteTo(webStream);
                }
            }
            catch
            {
                _logger.Info("Unable to provide last live image");
            }

            response.Close();
        }

        /// <summary>
        /// Starts a multipart live stream for one client. Each new camera image is written as a
        /// part with its own Content-Type and Content-Length headers. The response stays open until
        /// another live client replaces it or the subscription is disposed.
        /// </summary>
        private Task ProcessLiveStreamRequest(HttpListenerContext context)
        {
            return Task.Run(() =>
            {
                var response = context.Response;
                var serialNumber = context.Request.QueryString.Get("serialNumber");

                var processor = _messageProcessingService.GetDeviceProcessor(serialNumber);

                if (processor == null)
                {
                    response.WithStatusError();

                    response.Close();
                    return;
                }

                _logger.Info("Client connected to Live Stream");

                response.WithStatusSuccess()
                    .WithBaseHeader()
                    .WithContentTypeForVideoStream();

                // Only one live client at a time: the earlier subscription stops pushing frames
                // and the earlier response is aborted, which drops its connection.
                _liveViewSubscription?.Dispose();
                _response?.Abort();

                _response = response;
                _clientLiveStream = response.OutputStream;
                
                // The async lambda makes each callback fire-and-forget, so its errors must be
                // caught inside, because nothing awaits it.
                _liveViewSubscription = processor.StreamManager.CameraImage.Subscribe(
                    async img =>
                    {
                        try
                        {
                            using var imgStream = new MemoryStream(img);
                            // The lambda reads the _clientLiveStream field rather than a captured
                            // stream, so frames go to whichever client currently owns it.
                            await WriteAsync(_clientLiveStream,
                                "--framebound\r\nContent-Type: image/jpeg\r\n" +
                                $"Content-Length: {imgStream.Length}\r\n" +
                                "\r\n");

                            imgStream.WriteTo(_clientLiveStream);

                            // The CRLF ends the part before the next boundary line.
                            await WriteAsync(_clientLiveStream, "\r\n");
                        }
                        catch
                        {
                            // No-op. Client may have aborted context already, which causes an exception
                        }
                    });
            });
        }

        /// <summary>
        /// Returns one JPEG for a cell-counter device at the requested timestamp and LED channel.
        /// It polls the processor until an image appears or the retries run out.
        /// </summary>
        private void ProcessSnapshotRequest(HttpListenerContext context)
        {
            var response = context.Response;
            var serialNumber = context.Request.QueryString.Get("serialNumber");
            // Both parses always run and are combined with &=, so a non-integer timestamp, or a
            // channel that is not a LedChannel name (case-insensitive) or number, makes the query
            // invalid.
            var isQueryValid = int.TryParse(context.Request.QueryString.Get("timestamp"), out var timestamp);
            var channel = context.Request.QueryString.Get("channel");
            isQueryValid &= Enum.TryParse(channel, ignoreCase: true, out LedChannel ledChannel);

            // The cast yields null for devices whose processor is not a cell-counter one, which is
            // treated like an unknown serial number.
            var processor = _messageProcessingService.GetDeviceProcessor(serialNumber) as ICellCounterMessageProcessor;

            if (processor == null || !isQueryValid)
            {
                response.WithStatusError();

                response.Close();
                return;
            }

            _logger.Info("Client connected to Live Stream");

            response.WithStatusSuccess()
                .WithBaseHeader()
                .WithContentTypeJpeg();

            var webStream = response.OutputStream;
            try
            {
                byte[] imgByteArray = null;
                using (MemoryStream ms = new MemoryStream())
                {
                    // The catch under this try swallows every failure from polling, encoding or
                    // writing. Such a failure leaves the success status with no body, and the
                    // outer catch's log line is not written for it.
                    try{
                        CameraImage img;
                        var attempt = 0;
                        // Each call is followed by a 200 ms sleep, the successful one included. If
                        // all 21 calls return null, the client gets a success status with no body
                        // after about 4.2 s.
                        do
                        {
                            img = processor.GetCameraImage(timestamp, ledChannel);
                            System.Threading.Thread.Sleep(200);
                            if (img != null)
                            {
                                break;
                            }
                        }
                        while (attempt++ < SnapshotMaxRetries);

                        if (img != null)
                        {
                            // Re-encodes the image as JPEG at quality 0.93 into ms; copying the
                            // bytes out gives the length before anything is written.
                            ImageSaver.SaveToMemoryStream(img, ms, ImageProcessingFormat.Jpeg, quality: 0.93, true);
                            imgByteArray = ms.ToArray();
                            if (imgByteArray != null)
                            {
                                using var imgStream = new MemoryStream(imgByteArray);

                                response.ContentLength64 = imgStream.Length;

                                imgStream.WriteTo(webStream);
                            }
                        }
                    }
                    catch(Exception)
                    {
                    }
                    finally
                    {
                        ms.Close();
                    }
                }
            }
            catch
            {
                _logger.Info("Unable to provide snapshot image");
            }

            response.Close();
        }

        /// <summary>
        /// Runs once, and later calls do nothing. It disposes the listener, the live subscription
        /// and the message-processing service passed to the constructor, so that service's lifetime
        /// ends with this server.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    _httpListener?.Dispose();
                    _messageProcessingService.Dispose();
                    _liveViewSubscription?.Dispose();
                }

                _isDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Routes agenda requests for an Omni device by HTTP method. Every branch sets its own
        /// status and body, and the response is closed here once the branch returns.
        /// </summary>
        private void ProcessOmniAgendaRequest(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;

            var serialNumber = request.QueryString.Get("serialNumber");

            // Base headers are added before branching so error responses carry them too.
            response.WithBaseHeader();

            // The cast yields null for a device that is not an Omni one, which gets the same error
            // text as an unknown serial number.
            var processor = _messageProcessingService.GetDeviceProcessor(serialNumber) as IOmniMessageProcessor;
            if (processor == null)
            {
                using var sw = new StreamWriter(response.OutputStream);
                {
                    sw.Write("Could not find a device with serial number " + serialNumber + ". Serial number is invalid or Omni device is not connected.");

                    // The error status is set before sw.Close flushes the writer.
                    response.WithStatusError();

                    sw.Close();
                    response.Close();
                    return;
                }
            }

            var scheduleManager = processor.ExperimentScheduleManager;

            if (request.HttpMethod == "GET")
            {
                ProcessOmniAgendaGetRequest(request, response, scheduleManager);
            }
            else if (request.HttpMethod == "PUT")
            {
                ProcessOmniAgendaPutRequest(request, response, scheduleManager);
            }
            else if (request.HttpMethod == "DELETE")
            {
                ProcessOmniAgendaDeleteRequest(request, response, scheduleManager);
            }
            else if (request.HttpMethod == "OPTIONS")
            {
                // OPTIONS answers a CORS preflight with the methods and headers this endpoint
                // accepts, and no body.
                response.WithStatusSuccess()
                    .AppendHeader("Access-Control-Allow-Methods", "GET, PUT, DELETE");
                response.AppendHeader("Access-Control-Allow-Headers", "content-type, Authorization, tenant");
            }
            else
            {
                // Any other method, such as POST, gets an error status and no body.
                response.WithStatusError();
            }


            response.Close();
        }

        /// <summary>
        /// With experimentId, returns that schedule as JSON, or {} when none exists; without it,
        /// returns the whole agenda. The content type is JSON only on success; errors are plain
        /// text.
        /// </summary>
        private void ProcessOmniAgendaGetRequest(HttpListenerRequest request, HttpListenerResponse response, IExperimentScheduleManager scheduleManager)
        {
            var responseString = string.Empty;

            var experimentId = request.QueryString.Get("experimentId");

            try
            {
                if (experimentId != null)
                {
                    var schedule = scheduleManager.GetExperimentSchedule(Guid.Parse(experimentId));
                    responseString = schedule != null ? JsonConvert.SerializeObject(schedule) : "{}";
                }
                else
                {
                    responseString = JsonConvert.SerializeObject(scheduleManager.GetExperimentsAgenda());
                }

                response.ContentType = "application/json";
                response.WithStatusSuccess();
            }
            catch(FormatException)
            {
                // Caught before the general handler so a malformed ID gets its own message.
                responseString = "Failed to GET: Provided an experiment ID that cannot be parsed into a GUID.";
                response.WithStatusError();
            }
            catch (Exception e)
            {
                response.WithStatusError();
                responseString = "Failed to GET: " + e.Message;
            }

            // The writer is disposed when the method returns, flushing the text before the caller
            // closes the response.
            using var sw = new StreamWriter(response.OutputStream);
            {
                sw.Write(responseString);
            }
        }

        /// <summary>
        /// Reads the whole body as JSON and turns its start time, scan count, interval and estimate
        /// into scan times. It then stores them as the schedule for the given experiment; success
        /// has an empty body.
        /// </summary>
        private void ProcessOmniAgendaPutRequest(HttpListenerRequest request, HttpListenerResponse response, IExperimentScheduleManager scheduleManager)
        {
            using var sr = new StreamReader(request.InputStream);
            using var sw = new StreamWriter(response.OutputStream);

            var responseString = string.Empty;

            try
            {
                var jsonContent = sr.ReadToEnd();

                // With Error set, any JSON property the parameters type lacks fails the request
                // instead of being ignored.
                var jsonSettings = new JsonSerializerSettings()
                {
                    MissingMemberHandling = MissingMemberHandling.Error,
                };

                // A body of JSON null gives a null object; using it below throws, and the catch
                // reports the failure.
                var requestBody = JsonConvert.DeserializeObject<OmniUpdateScheduleRequestParameters>(jsonContent, jsonSettings);

                var scanTimes = ExperimentScheduleManager.GenerateScanTimes(requestBody.StartTime,
                                                                            requestBody.NumberOfScans,
                                                                            requestBody.ScanIntervalInMinutes,
                                                                            requestBody.ScanEstimationInMinutes);

                scheduleManager.UpdateExperimentSchedule(new ExperimentSchedule(requestBody.ExperimentId, scanTimes));

                response.WithStatusSuccess();
            }
            catch (Exception e)
            {
                response.WithStatusError();
                responseString = "Failed to PUT: " + e.Message;
            }
            // Written after the status is set; empty on success.
            sw.Write(responseString);
        }

        /// <summary>
        /// Needs experimentId. A malformed GUID is reported through the general catch with the
        /// parse exception's message, and a false result from the manager means no schedule had
        /// that ID.
        /// </summary>
        private void ProcessOmniAgendaDeleteRequest(HttpListenerRequest request, HttpListenerResponse response, IExperimentScheduleManager scheduleManager)
        {
            var responseString = string.Empty;

            var experimentId = request.QueryString.Get("experimentId");

            if (experimentId != null)
            {
                try
                {
                    var successful = scheduleManager.DeleteExperimentSchedule(Guid.Parse(experimentId));

                    if (successful) response.WithStatusSuccess();
                    else
                    {
                        response.WithStatusError();
                        responseString = "Failed to DELETE: no experiment with that ID exists.";
                    }
                }
                catch (Exception e)
                {
                    responseString = "Failed to DELETE: " + e.Message;
                    response.WithStatusError();
                }
            }
            else
            {
                responseString = "Failed to DELETE: no experiment ID provided.";
                response.WithStatusError();
            }

            using var sw = new StreamWriter(response.OutputStream);
            {
                sw.Write(responseString);
            }
        }

        /// <summary>
        /// Acts only on a listening listener. It clears _isActive so the loops stop, and Stop then
        /// Close make the accept loop's pending GetContext throw. A listener that was never started
        /// or is already closed is left as is.
        /// </summary>
        private void StopInternal()
        {
            if (_httpListener != null)
            {
                if (_httpListener.IsListening)
                {
                    _httpListener.Stop();
                    _isActive = false;
                    _httpListener.Close();
                }
            }
        }
    }
}
