/*
 * Runs TrackingSubscriber against a loopback listener on a port chosen by the system. Listen
 * writes that port into the shared settings, so Subscribe connects there.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using gmlUX;
using Xunit;

namespace ActiveGML2.Tests
{
    public class TrackingSubscriberTests
    {
        private static TcpListener Listen()
        {
            // Port 0 lets the system pick a free port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Settings.Default is static and shared, so each call overwrites the port the
            // subscriber will use.
            gmlUX.Properties.Settings.Default.TrackingServicePort = ((IPEndPoint)listener.LocalEndpoint).Port;
            return listener;
        }

        [Fact]
        public async Task SubscribeRaisesEachLineInOrderUntilTheServiceCloses()
        {
            var listener = Listen();
            var data = new List<string>();
            var subscriber = new TrackingSubscriber(null);
            subscriber.NotifyTrackingEvent += (sender, e) => data.Add(e.Data);

            Task subscription = Task.Run(() => subscriber.Subscribe());
            using (TcpClient service = listener.AcceptTcpClient())
            using (var writer = new StreamWriter(service.GetStream(), new UTF8Encoding(false)))
            {
                // Sends two lines, one with non-ASCII text, as UTF-8 without a BOM. Disposing the
                // writer closes the connection, ending ReadLine and then Subscribe.
                writer.Write("1 2 3 move\n\"Grüße\" print\n");
            }
            listener.Stop();

            // The 10-second delay bounds the wait; if Subscribe has not returned, WhenAny yields
            // the delay and Assert.Same fails.
            Assert.Same(subscription, await Task.WhenAny(subscription, Task.Delay(10000)));
            Assert.Equal(new[] { "1 2 3 move", "\"Grüße\" print" }, data);
        }

        [Fact]
        public void SubscribeThrowsWhenNoServiceAnswers()
        {
            // Stopping right after starting leaves the port with nothing listening, so the
            // connection is refused.
            Listen().Stop();

            Assert.ThrowsAny<SocketException>(() => new TrackingSubscriber(null).Subscribe());
        }
    }
}
