namespace OBVILOR.GML
{
    /// <summary>
    /// An application window that hosts the GML control.
    /// </summary>
    public interface IGmlApplication
    {
        OBVILOR.GML.Controls.WPF.ActiveGML2 GetActiveGML2();
    }
}
