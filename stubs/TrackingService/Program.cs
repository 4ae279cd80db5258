// Stand-in for the tracking system (a tracking device and its server), which is not part of this
// project: it sends each line of its standard input to every subscriber connected, one UTF-8 line
// a message, and closes the subscribers when its input ends.
// Start: mono TrackingService.exe <port>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TrackingService
{
    internal static class Program
    {
        private static readonly List<TcpClient> subscribers = new List<TcpClient>();

        private static void Main(string[] args)
        {
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            new Thread(() => Accept(listener)) { IsBackground = true }.Start();
            Console.Error.WriteLine("TrackingService listening on port {0}", args[0]);

            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                byte[] message = new UTF8Encoding(false).GetBytes(line + "\n");
                lock (subscribers)
                {
                    foreach (TcpClient subscriber in subscribers.ToArray())
                    {
                        try
                        {
                            subscriber.GetStream().Write(message, 0, message.Length);
                        }
                        catch (IOException)
                        {
                            subscriber.Close();
                            subscribers.Remove(subscriber);
                        }
                    }
                }
            }

            lock (subscribers)
            {
                foreach (TcpClient subscriber in subscribers)
                {
                    subscriber.Close();
                }
            }
        }

        private static void Accept(TcpListener listener)
        {
            while (true)
            {
                TcpClient subscriber = listener.AcceptTcpClient();
                lock (subscribers)
                {
                    subscribers.Add(subscriber);
                }
            }
        }
    }
}
