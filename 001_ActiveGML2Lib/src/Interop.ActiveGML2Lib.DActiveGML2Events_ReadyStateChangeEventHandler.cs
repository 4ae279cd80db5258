/*
 * Handler signature for ReadyStateChange, an event carrying no arguments.
 */
namespace ActiveGML2Lib {
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DActiveGML2Events_ReadyStateChangeEventHandler();
}
