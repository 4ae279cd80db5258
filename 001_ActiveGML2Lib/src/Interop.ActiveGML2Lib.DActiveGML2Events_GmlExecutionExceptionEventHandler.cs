/*
 * Handler signature for GmlExecutionException, receiving the control's message string as a BSTR.
 */
namespace ActiveGML2Lib {
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DActiveGML2Events_GmlExecutionExceptionEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string message);
}
