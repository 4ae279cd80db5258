namespace ActiveGML2Lib {
    
    /// <summary>
    /// Events of the control as .NET events; adding or removing a handler goes through
    /// _DActiveGML2Events_EventProvider, which advises one sink per handler.
    /// </summary>
    [System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(_DActiveGML2Events), typeof(_DActiveGML2Events_EventProvider))]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface _DActiveGML2Events_Event {
        
        event _DActiveGML2Events_GmlExecutionExceptionEventHandler GmlExecutionException;
        
        event _DActiveGML2Events_ReadyStateChangeEventHandler ReadyStateChange;
        
        event _DActiveGML2Events_ClickEventHandler Click;
        
        event _DActiveGML2Events_GmlEventEventHandler GmlEvent;
        
        event _DActiveGML2Events_DictChangeEventHandler DictChange;
    }
}
