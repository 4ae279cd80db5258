/*
 * Handler signature for GmlEvent: the command and data strings the control sends, marshaled as
 * BSTRs.
 */
namespace ActiveGML2Lib {
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DActiveGML2Events_GmlEventEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string command, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string data);
}
