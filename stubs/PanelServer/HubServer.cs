// Stand-in for the portal's SignalR 2 hub (http://portal.example:8089/, hub MyHub), the server side of
// the protocol over Server-Sent Events written on HttpListener. POST /send plays the portal's side: it
// pushes ListenData to the connections whose key is the firm's encrypted guid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Wellevel.Lib.Helpers;

namespace PanelServer
{
    public class HubServer : Listener
    {
        class Connection
        {
            public string Key;
            public Stream Stream;
            public HttpListenerResponse Response;
            public int MessageId;
        }

        // By connection token: the key it negotiated with, and its open event stream once connected.
        readonly Dictionary<string, Connection> connections = new Dictionary<string, Connection>();

        public HubServer(int port = 8089) : base(port) { }

        protected override void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var token = request.QueryString["connectionToken"] ?? "";
            switch (request.Url.AbsolutePath.TrimEnd('/'))
            {
                case "/signalr/negotiate":
                    token = Guid.NewGuid().ToString("N");
                    lock (connections) connections[token] = new Connection { Key = request.QueryString["key"] };
                    Reply(context, 200, new JObject
                    {
                        ["Url"] = "/signalr", ["ConnectionToken"] = token, ["ConnectionId"] = token, ["KeepAliveTimeout"] = null,
                        ["DisconnectTimeout"] = 30.0, ["ConnectionTimeout"] = 110.0, ["TryWebSockets"] = false,
                        ["ProtocolVersion"] = "1.5", ["TransportConnectTimeout"] = 5.0, ["LongPollDelay"] = 0.0
                    }.ToString(Formatting.None));
                    return;
                case "/signalr/connect":
                case "/signalr/reconnect":
                    Connection connection;
                    lock (connections) connections.TryGetValue(token, out connection);
                    if (connection == null) { Reply(context, 400, "Unknown connection"); return; }
                    context.Response.ContentType = "text/event-stream";
                    context.Response.SendChunked = true;
                    lock (connection)
                    {
                        connection.Response = context.Response;
                        connection.Stream = context.Response.OutputStream;
                        Write(connection, "initialized");
                        Write(connection, new JObject { ["C"] = "d-" + ++connection.MessageId, ["S"] = 1, ["M"] = new JArray() }.ToString(Formatting.None));
                    }
                    return;
                case "/signalr/start":
                    Reply(context, 200, "{\"Response\":\"started\"}");
                    return;
                case "/signalr/abort":
                    Drop(token);
                    Reply(context, 200, "");
                    return;
                case "/send":
                    var message = JObject.Parse(Body(request));
                    var key = EncryptionHelper.Encrypt((string)message["firma_guid"]);
                    var payload = EncryptionHelper.Encrypt(message["id"] + "@@@@@" + message["name"]);
                    Reply(context, 200, new JObject { ["reached"] = Send(key, payload) }.ToString(Formatting.None));
                    return;
                default:
                    Reply(context, 404, "");
                    return;
            }
        }

        // Pushes ListenData(payload) to the open connections with this key; gives how many it reached.
        int Send(string key, string payload)
        {
            List<KeyValuePair<string, Connection>> open;
            lock (connections) open = connections.Where(c => c.Value.Key == key && c.Value.Stream != null).ToList();
            var reached = 0;
            foreach (var pair in open)
            {
                try
                {
                    lock (pair.Value)
                    {
                        var frame = new JObject
                        {
                            ["C"] = "d-" + ++pair.Value.MessageId,
                            ["M"] = new JArray(new JObject { ["H"] = "MyHub", ["M"] = "ListenData", ["A"] = new JArray(payload) })
                        };
                        Write(pair.Value, frame.ToString(Formatting.None));
                    }
                    reached++;
                }
                catch (Exception)
                {
                    Drop(pair.Key);
                }
            }
            return reached;
        }

        static void Write(Connection connection, string data)
        {
            var bytes = Encoding.UTF8.GetBytes("data: " + data + "\n\n");
            connection.Stream.Write(bytes, 0, bytes.Length);
            connection.Stream.Flush();
        }

        void Drop(string token)
        {
            Connection connection;
            lock (connections)
            {
                if (!connections.TryGetValue(token, out connection)) return;
                connections.Remove(token);
            }
            try { connection.Response?.Close(); } catch (Exception) { }
        }

        public override void Dispose()
        {
            lock (connections) foreach (var token in connections.Keys.ToList()) Drop(token);
            base.Dispose();
        }
    }
}
