/*
 * Serves the tests a throwaway HTTP endpoint on a loopback port the system picks. Each connection
 * re-arms the next accept, reads to the end of the headers, then sends a fixed header and body.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Avatar.Tests
{
    /// <summary>
    /// HTTP server on this machine: answers every request with Status and Body;
    /// the first Breaks answers are cut off halfway through the body by a reset.
    /// </summary>
    sealed class Server : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly int Port;
        public int Status = 200;
        public byte[] Body = new byte[0];
        public int Breaks;

        public Server()
        {
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.BeginAcceptSocket(Serve, null);
        }

        public string Url(string path) => "http://127.0.0.1:" + Port + "/" + path;

        public static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            // The port is released before returning, so connecting to it should be refused.
            socket.Stop();
            return port;
        }

        void Serve(IAsyncResult result)
        {
            try
            {
                using (var socket = listener.EndAcceptSocket(result))
                {
                    // Arming the next accept before answering lets requests overlap; once Dispose
                    // stops the listener, EndAcceptSocket throws and the catch ends the chain.
                    listener.BeginAcceptSocket(Serve, null);
                    var request = new StringBuilder();
                    var buffer = new byte[4096];
                    while (!request.ToString().Contains("\r\n\r\n"))
                        request.Append(Encoding.ASCII.GetString(buffer, 0, socket.Receive(buffer)));
                    // Body is read once so a test swapping it mid-answer cannot pair one array's
                    // length with another's bytes.
                    byte[] body = Body;
                    socket.Send(Encoding.ASCII.GetBytes("HTTP/1.1 " + Status + " Status\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
                    // Atomic, so each broken answer is given once even with overlapping requests.
                    if (Interlocked.Decrement(ref Breaks) >= 0)
                    {
                        socket.Send(body, body.Length / 2, SocketFlags.None);
                        Thread.Sleep(200);
                        // A zero linger timeout turns the close into a reset, so the client sees a
                        // failed transfer.
                        socket.LingerState = new LingerOption(true, 0);
                        return;
                    }
                    socket.Send(body);
                }
            }
            catch (Exception)
            {
                // the listener was stopped
            }
        }

        public void Dispose() => listener.Stop();
    }
}
