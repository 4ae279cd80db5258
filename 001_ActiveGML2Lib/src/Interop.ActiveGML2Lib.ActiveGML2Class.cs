/*
 * Exposes the control to managed code as a COM-imported class: new ActiveGML2Class() creates the
 * COM object registered under the class GUID. Each extern member is carried out by that object,
 * matched by the dispatch ID attached to it. The members repeat those of _DActiveGML2 with the
 * same IDs. The five events mirror the callbacks of _DActiveGML2Events, which ComSourceInterfaces
 * names as the source interface in a null-separated list that ends with a double null.
 */
namespace ActiveGML2Lib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ActiveGML2
    ///</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | System.Runtime.InteropServices.TypeLibTypeFlags.FControl)]
    [System.Runtime.InteropServices.GuidAttribute("A7BB3A13-FDDD-4A00-BEF0-59481513E29E")]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("ActiveGML2Lib._DActiveGML2Events\0\0")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class ActiveGML2Class : _DActiveGML2, ActiveGML2, _DActiveGML2Events_Event {
        
        /// <summary>
        /// Call and LoadLibrary each send one string to the control as a BSTR and return its bool
        /// answer unchanged, and a null string goes across as a null BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public extern virtual bool Call([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string gmlCmd);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public extern virtual bool LoadLibrary([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string gmlFilename);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public extern virtual int GetStackSize();
        
        /// <summary>
        /// The index is not range-checked on the managed side, so any int, negative included,
        /// reaches the control as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public extern virtual string GetStackElementAsString(int index);
        
        /// <summary>
        /// The whole result comes back in one BSTR, which the marshaler turns into a managed string
        /// and frees.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public extern virtual string GetExecutionStackAsString();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        public extern virtual bool DoDordanoContentSearch();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        public extern virtual int GetMaxEulerResolution();
        
        /// <summary>
        /// The argument is passed as a bare IUnknown pointer, so any COM-callable object is
        /// accepted here without a managed type check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        public extern virtual bool RegisterXaml4Gml([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object IXaml4Gml);
        
        /// <summary>
        /// Unlike GetStackElementAsString, this returns the element as an IDispatch object, to be
        /// used late-bound or cast to an interface it supports.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public extern virtual object GetStackElement(int index);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public extern virtual object GetItem();
        
        /// <summary>
        /// These extern events have no managed bodies, and each matches the _DActiveGML2Events
        /// callback of the same name and parameter list.
        /// </summary>
        public virtual extern event _DActiveGML2Events_GmlExecutionExceptionEventHandler GmlExecutionException;
        
        public virtual extern event _DActiveGML2Events_ReadyStateChangeEventHandler ReadyStateChange;
        
        public virtual extern event _DActiveGML2Events_ClickEventHandler Click;
        
        public virtual extern event _DActiveGML2Events_GmlEventEventHandler GmlEvent;
        
        public virtual extern event _DActiveGML2Events_DictChangeEventHandler DictChange;
    }
}
