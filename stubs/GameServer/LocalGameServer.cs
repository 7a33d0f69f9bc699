// Stand-in for the game's server (GameServer): a small HTTP server on this machine's loopback that answers the game's posts (GameHTTP.HTTPRequest) with JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer {
    /// <summary>
    /// Answers POST /MODULE/ACTION with a JSON object body by {"code": 0, "data": {"module",
    /// "action", "params"}}, echoing what was asked. A body that is not a JSON object gets
    /// code -1 (MESSAGE_DECODE_FAIL), another path 404 and another method 405. It listens on the
    /// address of the GAME_SERVER_URL setting (default http://127.0.0.1:8080), loopback only.
    /// </summary>
    public static class LocalGameServer {
        private const string UrlSetting = "GAME_SERVER_URL";
        private const string DefaultUrl = "http://127.0.0.1:8080";

        private static HttpListener listener;
        private static Thread thread;

        /// <summary>
        /// Starts on url (null: the GAME_SERVER_URL setting, else DefaultUrl); port 0 picks a free
        /// port. Returns the base address, or null when the address cannot be listened on (the
        /// reason is written to the error output).
        /// </summary>
        public static string Start(string url = null) {
            Stop();
            if (string.IsNullOrEmpty(url)) {
                url = Environment.GetEnvironmentVariable(UrlSetting);
            }
            if (string.IsNullOrEmpty(url)) {
                url = DefaultUrl;
            }
            Uri uri = new Uri(url);
            if (!uri.IsLoopback) {
                throw new ArgumentException("the game server stand-in listens on loopback only: " + url);
            }
            int port = uri.Port != 0 ? uri.Port : FreePort();
            string baseUrl = string.Format("http://{0}:{1}", uri.Host, port);
            var newListener = new HttpListener();
            newListener.Prefixes.Add(baseUrl + "/");
            try {
                newListener.Start();
            } catch (HttpListenerException e) {
                Console.Error.WriteLine("GameServer: cannot listen on " + baseUrl + ": " + e.Message);
                return null;
            }
            listener = newListener;
            thread = new Thread(() => Serve(newListener)) { IsBackground = true, Name = "GameServer" };
            thread.Start();
            return baseUrl;
        }

        public static void Stop() {
            if (listener == null) {
                return;
            }
            HttpListener old = listener;
            listener = null;
            old.Close();
            thread.Join(1000);
            thread = null;
        }

        private static int FreePort() {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static void Serve(HttpListener server) {
            while (server.IsListening) {
                HttpListenerContext context;
                try {
                    context = server.GetContext();
                } catch (Exception) {
                    // Closed by Stop.
                    return;
                }
                try {
                    Answer(context);
                } catch (Exception e) {
                    Console.Error.WriteLine("GameServer: " + e.Message);
                    context.Response.Abort();
                }
            }
        }

        private static void Answer(HttpListenerContext context) {
            HttpListenerRequest request = context.Request;
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
            if (request.HttpMethod != "POST") {
                Write(context.Response, 405, null);
                return;
            }
            if (path.Length != 2 || path[0].Length == 0 || path[1].Length == 0) {
                Write(context.Response, 404, null);
                return;
            }
            string body;
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8)) {
                body = reader.ReadToEnd();
            }
            JsonElement parameters;
            try {
                using (JsonDocument document = JsonDocument.Parse(body)) {
                    parameters = document.RootElement.Clone();
                }
            } catch (JsonException) {
                parameters = default(JsonElement);
            }

            var answer = new Dictionary<string, object>();
            if (parameters.ValueKind != JsonValueKind.Object) {
                answer["code"] = -1;
                answer["data"] = new Dictionary<string, object>();
            } else {
                answer["code"] = 0;
                answer["data"] = new Dictionary<string, object> {
                    { "module", path[0] },
                    { "action", path[1] },
                    { "params", parameters }
                };
            }
            Write(context.Response, 200, JsonSerializer.Serialize(answer));
        }

        private static void Write(HttpListenerResponse response, int status, string json) {
            response.StatusCode = status;
            byte[] bytes = Encoding.UTF8.GetBytes(json ?? "");
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.OutputStream.Close();
        }
    }
}
