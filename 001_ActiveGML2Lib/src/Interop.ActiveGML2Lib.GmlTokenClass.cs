/*
 * Makes the token object creatable from managed code: new GmlTokenClass() creates the COM object
 * registered under the class GUID. Its four extern members are carried out by that object by the
 * same dispatch IDs that _DGmlToken declares. It lists _DGmlToken and GmlToken as its interfaces
 * and, unlike ActiveGML2Class, names no event source.
 */
namespace ActiveGML2Lib {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// GmlToken
    ///</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.GuidAttribute("44167dfe-9c71-49fc-b30a-1a2e3d27904c")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class GmlTokenClass : _DGmlToken, GmlToken {
        
        /// <summary>
        /// At takes a plain int index, and the IDispatch result can be cast to _DGmlToken only if
        /// the returned object supports that interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public extern virtual object At(int index);
        
        /// <summary>
        /// The key crosses as a BSTR, so a null key arrives at the object as a null BSTR. The
        /// VARIANT result becomes a boxed managed value, or null when it is empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public extern virtual object GetDictValue([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string key);
        
        /// <summary>
        /// Success comes back as a bool from the object, and no exception is raised on the managed
        /// side for a false result. The value's VARIANT type follows its managed runtime type,
        /// independent of the Type argument.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        public extern virtual bool SetDictValue([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string key, int Type, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);
        
        /// <summary>
        /// The whole result is one VARIANT, so array contents are returned together rather than
        /// item by item.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public extern virtual object GetArrayItems();
    }
}
