using System.ServiceModel;

namespace OBVILOR.GML
{
    /// <summary>
    /// The WCF contract through which other programs run GML on the control.
    /// </summary>
    [ServiceContract]
    public interface IGmlService
    {
        /// <summary>
        /// Runs the GML; a failure reaches the client as a fault with the engine's message.
        /// </summary>
        [OperationContract]
        void Call(string gmlCmd);
    }
}
