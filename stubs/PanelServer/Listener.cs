// Part of the stand-in server (stubs/PanelServer): an HttpListener on one port that hands each request on.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace PanelServer
{
    public abstract class Listener : IDisposable
    {
        readonly HttpListener listener = new HttpListener();

        protected Listener(int port) { listener.Prefixes.Add($"http://+:{port}/"); }

        public void Start()
        {
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    _ = Task.Run(() => Serve(context));
                }
            });
        }

        public virtual void Dispose() => listener.Close();

        protected abstract void Handle(HttpListenerContext context);

        void Serve(HttpListenerContext context)
        {
            try { Handle(context); }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                try { Reply(context, 500, e.Message); } catch (Exception) { }
            }
        }

        protected static string Body(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) return reader.ReadToEnd();
        }

        protected static void Reply(HttpListenerContext context, int status, string body, string contentType = "application/json; charset=utf-8")
        {
            var bytes = Encoding.UTF8.GetBytes(body ?? "");
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
