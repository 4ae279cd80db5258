namespace ActiveGML2Lib {
    
    /// <summary>
    /// Coclass interface of the control: the type that code declares, created as ActiveGML2Class.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("551CBD31-D5E1-4BDE-AB43-9D7F8FE9CDC6")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(ActiveGML2Class))]
    public interface ActiveGML2 : _DActiveGML2, _DActiveGML2Events_Event {
    }
}
