/*
 * Wraps one SignalR hub connection to MyHub and passes a key in the query string. Each ListenData
 * string is forwarded to OnMessageReceived, and a failed start to ConnectionError. Connect must
 * run before Stop has anything to stop.
 */
using Microsoft.AspNet.SignalR.Client;
using System;
using System.Collections.Generic;

namespace lorrotor.Lib
{
    public class SignalR
    {
        HubConnection Connection;
        IHubProxy ChatHubProxy;
        public delegate void Error(string msg);
        public event Error ConnectionError;
        public delegate void MessageReceived(string msg);
        public event MessageReceived OnMessageReceived;
        private string url = "http://portal.example:8089/";

        public void Connect(string key)
        {
            // Each Connect builds a fresh connection and proxy, and the handlers attached below
            // belong only to that connection.
            Connection = new HubConnection(this.url, new Dictionary<string, string> { { "key", key } });
            this.Connection.StateChanged += Connection_StateChanged;


            ChatHubProxy = Connection.CreateHubProxy("MyHub");
            ChatHubProxy.On<string>("ListenData", (data) =>
            {
                OnMessageReceived?.Invoke(data);
            });

            this.Start().ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    // Only the exception message is forwarded, raised on the continuation's
                    // thread.
                    ConnectionError?.Invoke(task.Exception.Message);
                }
            });
        }

        private void Connection_StateChanged(Microsoft.AspNet.SignalR.Client.StateChange obj)
        {
        }

        private System.Threading.Tasks.Task Start()
        {
            return Connection.Start();
        }

        // Stopping waits for the server's answer to the abort: not on the caller's (UI) thread.
        public void Stop()
        {
            // Captured so the background stop targets the connection present now; before any
            // Connect it is null and nothing happens.
            var connection = Connection;
            System.Threading.Tasks.Task.Run(() => connection?.Stop());
        }
    }
}
