using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using OBVILOR.GML;

namespace gmlUX
{
    /// <summary>
    /// Subscribes to the tracking service at the host and port in the settings: one TCP
    /// connection, one UTF-8 line a message.
    /// </summary>
    public class TrackingSubscriber
    {
        public TrackingSubscriber(IGmlApplication application)
        {
        }

        public event EventHandler<TrackingServiceArgs> NotifyTrackingEvent;

        /// <summary>
        /// Blocks, raising NotifyTrackingEvent for each message, until the service closes the
        /// connection; throws when no service answers.
        /// </summary>
        public void Subscribe()
        {
            var settings = gmlUX.Properties.Settings.Default;
            using (var client = new TcpClient(settings.TrackingServiceHost, settings.TrackingServicePort))
            using (var reader = new StreamReader(client.GetStream(), Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (NotifyTrackingEvent != null)
                    {
                        NotifyTrackingEvent(this, new TrackingServiceArgs { Data = line });
                    }
                }
            }
        }

        public class TrackingServiceArgs : EventArgs
        {
            public string Data { get; set; }
        }
    }
}
