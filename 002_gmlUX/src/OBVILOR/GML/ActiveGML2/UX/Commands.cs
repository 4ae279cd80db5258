/*
 * Defines six WPF routed UI commands, each created once in the static constructor and exposed
 * through a read-only static property, so that bindings and their handlers all share the same
 * command instances.
 */
using System.Windows.Input;

namespace OBVILOR.GML.ActiveGML2.UX
{
    internal class Commands
    {
        private static RoutedUICommand openFile;

        private static RoutedUICommand reset;

        private static RoutedUICommand executeGML;

        private static RoutedUICommand traceWindow;

        private static RoutedUICommand stackViewer;

        private static RoutedUICommand fullScreen;

        /// <summary>
        /// Runs once, before any property is first read; each command gets its display text, a
        /// name, and this class as owner type.
        /// </summary>
        static Commands()
        {
            openFile = new RoutedUICommand("Open XGML/XAML", "Open", typeof(Commands));
            executeGML = new RoutedUICommand("Execute GML", "ExecuteGML", typeof(Commands));
            reset = new RoutedUICommand("Reset ActiveGML2.UX", "Reset", typeof(Commands));
            traceWindow = new RoutedUICommand("Show Trace Window", "TraceWindow", typeof(Commands));
            stackViewer = new RoutedUICommand("Show Stack Viewer", "StackViewer", typeof(Commands));
            fullScreen = new RoutedUICommand("Switch to Fullscreen", "fullScreen", typeof(Commands));
        }

        /// <summary>
        /// Returns the stored instance, because a CommandBinding only handles the exact command
        /// object it was registered with.
        /// </summary>
        public static RoutedUICommand Open
        {
            get
            {
                return openFile;
            }
        }
        public static RoutedUICommand ExecuteGML
        {
            get
            {
                return executeGML;
            }
        }
        public static RoutedUICommand Reset
        {
            get
            {
                return reset;
            }
        }
        public static RoutedUICommand TraceWindow
        {
            get
            {
                return traceWindow;
            }
        }
        public static RoutedUICommand StackViewer
        {
            get
            {
                return stackViewer;
            }
        }
        /// <summary>
        /// None of these getters can return null, since the static constructor assigns every field
        /// first.
        /// </summary>
        public static RoutedUICommand FullScreen
        {
            get
            {
                return fullScreen;
            }
        }
    }
}
