/*
 * Handler signature for the Click event, which carries no arguments.
 */
namespace ActiveGML2Lib {
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DActiveGML2Events_ClickEventHandler();
}
