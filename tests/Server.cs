using System;
using System.Net;
using System.Net.Sockets;

namespace Avatar.Tests
{
    /// <summary>
    /// HTTP server on this machine: answers every request with Status and Body.
    /// </summary>
    sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly int Port = FreePort();
        public int Status = 200;
        public byte[] Body = new byte[0];

        public Server()
        {
            listener.Prefixes.Add("http://*:" + Port + "/");
            listener.Start();
            listener.BeginGetContext(Serve, null);
        }

        public string Url(string path) => "http://127.0.0.1:" + Port + "/" + path;

        public static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        void Serve(IAsyncResult result)
        {
            try
            {
                var context = listener.EndGetContext(result);
                listener.BeginGetContext(Serve, null);
                context.Response.StatusCode = Status;
                context.Response.ContentLength64 = Body.Length;
                context.Response.OutputStream.Write(Body, 0, Body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // the listener was stopped
            }
        }

        public void Dispose() => listener.Close();
    }
}
