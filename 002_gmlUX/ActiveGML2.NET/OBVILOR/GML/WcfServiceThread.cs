/*
 * Exposes one control's Call as a WCF operation. Start opens a ServiceHost around this single
 * instance, State and Info report on that host, and each incoming Call is forwarded to the
 * control, with engine failures turned into faults. Abort expects Start to have run, because host
 * stays null until then.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using OBVILOR.GML.Exceptions;

namespace OBVILOR.GML
{
    /// <summary>
    /// Hosts the GML service for one control; its endpoints come from the program's App.config
    /// (service name OBVILOR.GML.WcfServiceThread).
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class WcfServiceThread : IGmlService
    {
        private readonly OBVILOR.GML.Controls.WPF.ActiveGML2 control;
        private ServiceHost host;
        private string openError;

        public WcfServiceThread(OBVILOR.GML.Controls.WPF.ActiveGML2 control)
        {
            this.control = control;
        }

        public CommunicationState State
        {
            // Before Start there is no host yet, so Created is reported.
            get { return host == null ? CommunicationState.Created : host.State; }
        }

        /// <summary>
        /// The addresses the service listens on and its state, or why it failed to open.
        /// </summary>
        public string Info
        {
            get
            {
                // A failed open wins over the addresses; the message stays until the next Start
                // clears it.
                if (openError != null)
                {
                    return openError;
                }
                var info = new StringBuilder();
                if (host != null)
                {
                    foreach (ServiceEndpoint endpoint in host.Description.Endpoints)
                    {
                        info.AppendLine(endpoint.Address.Uri.ToString());
                    }
                }
                // The state follows the address lines; for example, two endpoints give two URIs
                // and then "Opened".
                info.Append(State);
                return info.ToString();
            }
        }

        public void Start()
        {
            openError = null;
            // Passing the instance itself is why the class is marked InstanceContextMode.Single;
            // WCF requires that mode for a given service object.
            host = new ServiceHost(this);
            try
            {
                host.Open();
            }
            catch (Exception ex)
            {
                // The message is kept for Info, the half-opened host is aborted, and the exception
                // is rethrown to the caller.
                openError = ex.Message;
                host.Abort();
                throw;
            }
        }

        public void Abort()
        {
            host.Abort();
        }

        void IGmlService.Call(string gmlCmd)
        {
            try
            {
                // The control runs the GML on its Dispatcher, so this service thread waits until
                // the run ends.
                control.Call(gmlCmd);
            }
            catch (GmlExecutionException ex)
            {
                // The client gets a fault carrying the engine's message; other exceptions are not
                // converted.
                throw new FaultException(ex.Message);
            }
        }
    }
}
