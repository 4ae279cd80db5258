/*
 * Handler signature for DictChange: two strings, marshaled as BSTRs, passed on unchanged from the
 * control's callback.
 */
namespace ActiveGML2Lib {
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DActiveGML2Events_DictChangeEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string GmlTokenId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string KeyName);
}
