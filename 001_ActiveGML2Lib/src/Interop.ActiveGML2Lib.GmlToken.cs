namespace ActiveGML2Lib {
    
    /// <summary>
    /// Coclass interface of a script token, created as GmlTokenClass.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("AB2B5045-2186-45B7-AFC0-4B0D43106411")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(GmlTokenClass))]
    public interface GmlToken : _DGmlToken {
    }
}
