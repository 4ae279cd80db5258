using System.Windows;

namespace gmlUX
{
    /// <summary>
    /// The start: opens MainWnd, which reads the file and the GML from the command line itself.
    /// </summary>
    public partial class App : Application
    {
    }
}
