using System;

namespace OBVILOR.GML.Exceptions
{
    /// <summary>
    /// Thrown by ActiveGML2.Call when the engine fails to run the GML; the message is the one the
    /// engine reported through its GmlExecutionException event.
    /// </summary>
    public class GmlExecutionException : Exception
    {
        public GmlExecutionException(string message)
            : base(message)
        {
        }
    }
}
