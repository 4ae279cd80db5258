using System.Windows;

namespace gmlUX
{
    /// <summary>
    /// Lists the GML stack of the control, one entry per stack element.
    /// </summary>
    public partial class StackViewer : Window
    {
        public StackViewer()
        {
            InitializeComponent();
        }

        public OBVILOR.GML.Controls.WPF.ActiveGML2 GmlControl { get; set; }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            int size = GmlControl.GetStackSize();
            for (int i = 0; i < size; i++)
            {
                Stack.Items.Add(GmlControl.GetStackElementAsString(i));
            }
        }
    }
}
