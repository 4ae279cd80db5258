using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace OBVILOR.GML.Controls.WPF
{
    /// <summary>
    /// What the engine calls to carry out the XAML words of GML.
    /// </summary>
    [ComVisible(true)]
    [Guid("EF1D14C4-BA4C-476C-AE3A-47325A3186B8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IXaml4Gml
    {
        /// <summary>
        /// xaml-add-element-from-file: "file" "name" "target"
        /// </summary>
        [DispId(1)]
        void AddElementFromFile(string xamlPath, string name, string target);

        /// <summary>
        /// xaml-remove-element: "name" "target"
        /// </summary>
        [DispId(2)]
        void RemoveElement(string name, string target);

        /// <summary>
        /// applet-clear
        /// </summary>
        [DispId(3)]
        void AppletClear();
    }

    /// <summary>
    /// Adds and removes loose XAML elements in the named panels of the window that holds the
    /// control; handed to the engine through RegisterXaml4Gml.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Xaml4Gml : IXaml4Gml
    {
        private readonly ActiveGML2 owner;

        public Xaml4Gml(ActiveGML2 owner)
        {
            this.owner = owner;
        }

        public event EventHandler<XamlLoadingArgs> XamlLoading;

        public event EventHandler<EventArgs> XamlReset;

        public void AddElementFromFile(string xamlPath, string name, string target)
        {
            if (XamlLoading != null)
            {
                XamlLoading(this, new XamlLoadingArgs { XamlPath = xamlPath });
            }
            FrameworkElement element;
            using (var stream = File.OpenRead(xamlPath))
            {
                element = (FrameworkElement)XamlReader.Load(stream);
            }
            element.Name = name;
            FindPanel(target).Children.Add(element);
        }

        public void RemoveElement(string name, string target)
        {
            Panel panel = FindPanel(target);
            foreach (FrameworkElement element in panel.Children)
            {
                if (element.Name == name)
                {
                    panel.Children.Remove(element);
                    break;
                }
            }
        }

        public void AppletClear()
        {
            if (XamlReset != null)
            {
                XamlReset(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The host panels get their names in code, so they are found by walking the logical tree,
        /// not through a name scope.
        /// </summary>
        private Panel FindPanel(string name)
        {
            Panel panel = FindPanel(Window.GetWindow(owner), name);
            if (panel == null)
            {
                throw new ArgumentException(String.Format("No panel named '{0}'", name), "target");
            }
            return panel;
        }

        private static Panel FindPanel(DependencyObject parent, string name)
        {
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                var element = child as DependencyObject;
                if (element == null)
                {
                    continue;
                }
                var panel = element as Panel;
                if (panel != null && panel.Name == name)
                {
                    return panel;
                }
                panel = FindPanel(element, name);
                if (panel != null)
                {
                    return panel;
                }
            }
            return null;
        }

        public class XamlLoadingArgs : EventArgs
        {
            public string XamlPath { get; set; }
        }
    }
}
