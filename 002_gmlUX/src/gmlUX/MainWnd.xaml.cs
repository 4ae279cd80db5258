/*
 * Hosts a GML control in a ribbon window and feeds it code from several sources: startup settings,
 * command-line arguments, opened or dropped files, the command box, gadget toggle buttons and a
 * tracking feed. Window_Loaded builds four empty host panels, registers gadget buttons, runs the
 * startup code and creates the WCF service wrapper, starting it on a worker thread if the setting
 * says so, and then opens any file given on the command line. Each XAML file the control loads
 * adds its directory to a list, and the AssemblyResolve handler searches that list. Tracking data
 * arrives on its own thread and is stored under a lock as the latest string. A 20 ms dispatcher
 * timer hands that string to the control whenever the control is not busy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.ServiceModel;
using OBVILOR.GML.Exceptions;
using System.Threading;
using OBVILOR.GML;

using System.Windows.Controls.Ribbon;
using Microsoft.Win32;

namespace gmlUX
{
	/// <summary>
	/// Interaction logic for MainWnd.xaml
	/// </summary>
	public partial class MainWnd : RibbonWindow, IGmlApplication
    {
        /// <summary>
        /// Created on the tracking thread inside TrackTracking. The value passed to Thread.Start is
        /// whatever this field holds at click time, which is null on the first subscribe.
        /// </summary>
        private TrackingSubscriber trackingSubscriber;
        /// <summary>
        /// Kept so that a second subscribe click returns early while the earlier thread is still
        /// alive.
        /// </summary>
        private Thread trackingThread;

        /// <summary>
        /// Separate trace window. It is null until ShowOutputWnd creates it, and Window_Closing
        /// closes and clears it.
        /// </summary>
        private OutputWindow outputWnd;
        /// <summary>
        /// Executed GML strings, most recent first, bound as the data context of the ExecuteGml
        /// combo box. Each string appears once, because running it again moves it to the front
        /// instead of adding a copy.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<string> GmlExecutionHistory = new System.Collections.ObjectModel.ObservableCollection<string>();

        /// <summary>
        /// Latest tracking string. The tracking event writes it and the render timer reads it; an
        /// empty string means there is nothing to send.
        /// </summary>
        private string lastTrackingInfo = "";
        /// <summary>
        /// Guards lastTrackingInfo between the tracking thread and the timer on the UI thread.
        /// </summary>
        private readonly object lastTrackingInfoLock = new object();
        /// <summary>
        /// Runs on the UI dispatcher, so its Tick handler can call GmlControl directly.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer renderLoopTimer = new System.Windows.Threading.DispatcherTimer();

        /// <summary>
        /// Directories of the XAML files the control has loaded, searched in insertion order by
        /// domain_AssemblyResolve. Nothing checks for duplicates before adding.
        /// </summary>
        public List<string> XamlDirectories = new List<string>();

		public MainWnd()
		{
            // The trace window opens before the main window's components are built.
            if (gmlUX.Properties.Settings.Default.ShowTraceWindow)
            {
                ShowOutputWnd();
            }
            // A failure here is only traced and construction goes on. The lines below use the
            // named elements ExecuteGml and GmlControl, which InitializeComponent creates.
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError(e.ToString());
            }
            this.ExecuteGml.DataContext = GmlExecutionHistory;

            XamlDirectories.Clear();
            // From here on, every XamlLoading event from the control appends the directory of the
            // file being loaded.
            GmlControl.XamlLoading += new EventHandler<OBVILOR.GML.Controls.WPF.Xaml4Gml.XamlLoadingArgs>(GmlControl_XamlLoading);

            AppDomain currentDomain = AppDomain.CurrentDomain;
            // Registered on the whole AppDomain, so every failed assembly load in the process
            // reaches domain_AssemblyResolve, not only loads caused by XAML.
            currentDomain.AssemblyResolve += new ResolveEventHandler(domain_AssemblyResolve);
		}

        /// <summary>
        /// Records the folder of each XAML file so that assemblies it references can later be found
        /// next to it.
        /// </summary>
        void GmlControl_XamlLoading(object sender, OBVILOR.GML.Controls.WPF.Xaml4Gml.XamlLoadingArgs e)
        {
            XamlDirectories.Add(Path.GetDirectoryName(e.XamlPath));
        }

        System.Reflection.Assembly domain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            System.Reflection.Assembly asm = null;
            foreach (var item in XamlDirectories)
            {
                String filePath = Path.Combine(item, new System.Reflection.AssemblyName(args.Name).Name + ".dll");
                if (File.Exists(filePath))
                {
                    try
                    {
                        asm = System.Reflection.Assembly.LoadFrom(filePath);
                        break;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(String.Format("[MainWnd::domain_AssemblyResolve] Error: could not load assembly \"{0}\"!", filePath));
                        Console.WriteLine(ex.ToString());
                        break;
                    }
                }

            }
            return asm;
        }

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
            Title += " " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // Each host border gets a fresh white StackPanel. Its name is the target the GML side
            // uses; OpenFile, for example, targets "GmlControlHost".
            InitGmlControlHost(GmlControlHostColumn, "GmlControlHost");
            InitGmlControlHost(GmlControlHostColumnLeft, "GmlControlHostLeft");
            InitGmlControlHost(GmlControlHostRowTop, "GmlControlHostTop");
            InitGmlControlHost(GmlControlHostRowBottom, "GmlControlHostBottom");

            // Whenever the control raises XamlReset, the same four panels are rebuilt empty.
            GmlControl.XamlReset += new EventHandler<EventArgs>(GmlControl_XamlReset);

            RegisterAvailableGadgets();

            // The startup code runs before the WCF service exists and before any command-line file
            // is opened.
            GmlControl.Call(gmlUX.Properties.Settings.Default.StartupGmlCode);

            GmlControl.WcfService = new OBVILOR.GML.WcfServiceThread(GmlControl);
            // StatusBarWCF is bound to the service wrapper, so the status display follows the
            // wrapper's properties.
            StatusBarWCF.DataContext = GmlControl.WcfService;

            // Autostart?
            if (gmlUX.Properties.Settings.Default.WCFServiceAutostart)
            {
                // Runs on a worker thread so the window stays responsive. WcfServiceStart sends
                // its Busy indicator changes back through the dispatcher.
                new Thread(WcfServiceStart) { Name = "WcfServiceStart" }.Start();
            }

            // Command-line args:
            var args = Environment.GetCommandLineArgs();
            System.Diagnostics.Trace.WriteLine("CommandLineArgs:");
            System.Diagnostics.Trace.Indent();
            foreach (var arg in args)
            {
                System.Diagnostics.Trace.WriteLine(arg);
            }
            System.Diagnostics.Trace.Unindent();

            // args[0] is the executable path, so "gmlUX.exe demo.xgml" opens demo.xgml. A second
            // user argument is then run as GML code after the file has been opened.
            if (args.Length > 1)
            {
                OpenFile(args[1]);
            }
            if (args.Length > 2)
            {
                GmlControl.Call(args[2]);
            }

            // Attached after loading, so F11 and Escape toggle full screen from then on.
            this.KeyDown += new System.Windows.Input.KeyEventHandler(MainWnd_KeyDown);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The trace window is a separate top-level window, so it is closed together with the
            // main window.
            if (outputWnd != null)
            {
                outputWnd.Close();
                outputWnd = null;
            }
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            // While minimized, the control is shrunk to zero size and hidden. Setting NaN restores
            // automatic sizing when the window comes back.
            if (this.WindowState == WindowState.Minimized)
            {
                GmlControl.Width = 0;
                GmlControl.Height = 0;
                GmlControl.Visibility = Visibility.Hidden;
            }
            else
            {
                GmlControl.Width = Double.NaN;
                GmlControl.Height = Double.NaN;
                GmlControl.Visibility = Visibility.Visible;
            }
        }

        private void GmlControl_DragEnter(object sender, DragEventArgs e)
        {
            // Move is reported for every drag, whatever the data. Drop does the filtering.
            e.Effects = DragDropEffects.Move;
        }

        private void GmlControl_Drop(object sender, DragEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("DROP!");
            if (e.Data is DataObject)
            {
                if (((DataObject)e.Data).ContainsFileDropList())
                {
                    var files = ((DataObject)e.Data).GetFileDropList();
                    // Only a single dropped file with the extension .xgml or .xaml is opened, in
                    // any letter case. Anything else is ignored without a message.
                    if (files.Count == 1)
                    {
                        var dropFile = new FileInfo(files[0]);
                        if (dropFile.Extension.ToLower() == ".xgml")
                        {
                            OpenFile(files[0]);
                        }
                        if (dropFile.Extension.ToLower() == ".xaml")
                        {
                            OpenFile(files[0]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks the behavior from the lowercased extension. Any exception, including
        /// NotSupportedException for other extensions, is traced and shown in a message box, so
        /// callers never receive it.
        /// </summary>
        public void OpenFile(string filename)
        {
            try
            {
                System.Diagnostics.Trace.TraceInformation("'Loading file: {0}'", filename);
                FileInfo f = new FileInfo(filename);
                switch (f.Extension.ToLower())
                {
                    case ".xgml":
                        // Sets the process's current directory to the file's folder before running
                        // it, so relative paths resolve there. The change stays in effect
                        // afterwards.
                        System.IO.Directory.SetCurrentDirectory(f.Directory.FullName);
                        try
                        {
                            // Runs GML that passes the full path to dictfromxgml inside Userlib
                            // and then calls main. A failure here is only traced and never reaches
                            // the outer message box.
                            GmlControl.Call(String.Format("Userlib begin \"{0}\" dictfromxgml 1 index 1 index edef pop begin main end end", f.FullName));
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.TraceError("'Cannot run file: {0}': {1}", f.FullName, ex.Message);
                        }
                        break;
                    case ".xaml":
                        {
                            // Builds an element id of "N" followed by the GUID with braces and
                            // hyphens stripped, for example N0f8fad5bd9cb469fa16570867728950e, so
                            // the id starts with a letter.
                            string fileGuid = @"N" + Guid.NewGuid().ToString();
                            fileGuid = fileGuid.Replace("{", "");
                            fileGuid = fileGuid.Replace("}", "");
                            fileGuid = fileGuid.Replace("-", "");

                            String targetComponent = "GmlControlHost";
                            // Names starting with "xs" are treated as gadgets and go to the
                            // "Gadgets" target. Their id is the file name with dots turned into
                            // underscores, so xsClock.xaml becomes xsClock_xaml, the same id
                            // newItem_Unchecked builds to remove it.
                            if (f.Name.Substring(0, 2) == "xs")
                            {
                                targetComponent = "Gadgets";
                                fileGuid = f.Name.Replace(".", "_");
                            }

                            // Path, id and target are passed as quoted GML strings ahead of the
                            // xaml-add-element-from-file operator.
                            string gmlCmd = String.Format("\"{0}\" \"{1}\" \"{2}\" xaml-add-element-from-file", filename, fileGuid, targetComponent);
                            GmlControl.Call(gmlCmd);
                        }
                        break;
                    default:
                        throw new NotSupportedException(String.Format("No support for '{0}'", f.Extension.ToLower()));
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Replaces the border's content with a new white StackPanel, discarding any elements added
        /// to the previous one.
        /// </summary>
        private void InitGmlControlHost(Border target, String name)
        {
            var panel = new StackPanel();
            panel.Name = name;
            panel.Background = new SolidColorBrush(Colors.White);
            target.Child = panel;
        }

        /// <summary>
        /// Rebuilds the host panels and clears the directory list right away on the UI thread. The
        /// GML cleanup then runs on a separate thread.
        /// </summary>
        private void XamlReset()
        {
            InitGmlControlHost(GmlControlHostColumn, "GmlControlHost");
            InitGmlControlHost(GmlControlHostColumnLeft, "GmlControlHostLeft");
            InitGmlControlHost(GmlControlHostRowTop, "GmlControlHostTop");
            InitGmlControlHost(GmlControlHostRowBottom, "GmlControlHostBottom");
            XamlDirectories.Clear();

            // The cleanup GML clears the stack, macros and applets, undefines every key of Userlib
            // and of Model, and then reruns the startup code.
            StringBuilder cleanupCmd = new StringBuilder("clear deleteallmacros applet-clear");
            cleanupCmd.Append(" Userlib keys { cvlit Userlib exch undef } forall");
            cleanupCmd.Append(" Model keys { cvlit Model exch undef } forall");
            cleanupCmd.Append(" ");
            cleanupCmd.Append(gmlUX.Properties.Settings.Default.StartupGmlCode);
            // The delegate captures cleanupCmd and only reads it on the worker thread.
            new Thread(delegate() { GmlControl.Call(cleanupCmd.ToString());}) { Name = "XamlReset" }.Start();
        }

        /// <summary>
        /// Rebuilds only the panels. Unlike XamlReset, it leaves XamlDirectories and the GML state
        /// alone.
        /// </summary>
        private void GmlControl_XamlReset(object sender, EventArgs e)
        {
            InitGmlControlHost(GmlControlHostColumn, "GmlControlHost");
            InitGmlControlHost(GmlControlHostColumnLeft, "GmlControlHostLeft");
            InitGmlControlHost(GmlControlHostRowTop, "GmlControlHostTop");
            InitGmlControlHost(GmlControlHostRowBottom, "GmlControlHostBottom");
        }

        /// <summary>
        /// Creates a new output window when none exists or the previous one is no longer visible,
        /// for example after the user closed it. A visible window is left as it is.
        /// </summary>
        private void ShowOutputWnd()
        {
            if (outputWnd == null)
            {
                outputWnd = new OutputWindow();
                outputWnd.Show();
            }
            else
            {
                if (!outputWnd.IsVisible)
                {
                    outputWnd = new OutputWindow();
                    outputWnd.Show();
                }
            }            
        }

        private void OpenXGML_CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // This command, like the other CanExecute handlers here, is always enabled.
            e.CanExecute = true;
        }

        private void OpenXGML_CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The dialog has no filter. OpenFile rejects unsupported extensions with a message
            // box.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            bool? result = openFileDialog.ShowDialog();
            if (result.HasValue && result.Value)
            {
                OpenFile(openFileDialog.FileName);
            }            
        }

        private void Reset_CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Reset_CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            XamlReset();         
        }

        private void TraceWindow_CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void TraceWindow_CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ShowOutputWnd();
        }

        /// <summary>
        /// Enter runs the combo box text. On success the box is cleared and the code moves to the
        /// front of the history. A GmlExecutionException is shown and the text is kept; other
        /// exceptions leave the handler.
        /// </summary>
        private void ExecuteGml_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            RibbonComboBox rcb = sender as RibbonComboBox;
            if (rcb == null) return;

            if (e.Key == Key.Return)
            {
                string gmlToExecute = rcb.Text;

                try
                {
                    GmlControl.Call(gmlToExecute);

                    rcb.Text = "";

                    // Removing before inserting at 0 keeps one copy, most recent first. For
                    // example, history [b, a] becomes [a, b] after running a.
                    if (GmlExecutionHistory.Contains(gmlToExecute))
                    {
                        GmlExecutionHistory.Remove(gmlToExecute);
                        GmlExecutionHistory.Insert(0, gmlToExecute);
                    }
                    else
                    {
                        GmlExecutionHistory.Insert(0, gmlToExecute);
                    }

                    e.Handled = true;
                }
                catch (GmlExecutionException ex)
                {
                    MessageBox.Show(ex.ToString());
                    rcb.Text = gmlToExecute;
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Clicking a history entry runs its text and moves it to the front of the history.
        /// Exceptions from Call are not caught here.
        /// </summary>
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextBlock tb = sender as TextBlock;
            if (tb == null) return;

            string gmlToExecute = tb.Text;

            GmlControl.Call(gmlToExecute);
            
            // After a history click the command box shows the literal text "gmlCode".
            ExecuteGml.Text = "gmlCode";

            if (GmlExecutionHistory.Contains(gmlToExecute))
            {
                GmlExecutionHistory.Remove(gmlToExecute);
                GmlExecutionHistory.Insert(0, gmlToExecute);
            }
            else
            {
                GmlExecutionHistory.Insert(0, gmlToExecute);
            }
        }

        /// <summary>
        /// Same Enter behavior as the combo box handler, for a plain ribbon text box and without
        /// history.
        /// </summary>
        private void ExecuteGml_KeyDown(object sender, KeyEventArgs e)
        {
            RibbonTextBox tb = sender as RibbonTextBox;
            if (e.Key == Key.Return)
            {
                string gmlToExecute = tb.Text;

                try
                {
                    GmlControl.Call(gmlToExecute);
                    tb.Text = "";
                    e.Handled = true;
                }
                catch (GmlExecutionException ex)
                {
                    MessageBox.Show(ex.ToString());
                    tb.Text = gmlToExecute;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Adds one toggle button to xsGadgets for each *.xaml file in the gadget folder. The
        /// folder comes from the settings and is resolved against the executable's directory.
        /// </summary>
        private void RegisterAvailableGadgets()
        {
            string executingPath = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).DirectoryName;
            var baseDir = new DirectoryInfo(Path.Combine(executingPath, gmlUX.Properties.Settings.Default.xsGadgetPath));
            var files = baseDir.GetFiles("*.xaml");
            
            foreach (var file in files)
            {
                // The label drops the first two characters and ".xaml", so xsClock.xaml becomes
                // Clock.
                string name = file.Name.Substring(2).Replace(".xaml", "");

                Uri gadgetIcon = null;
                // Uses an icon file named after the XAML file with ".ico" appended, such as
                // xsClock.xaml.ico. If none exists it falls back to a packed resource.
                if (File.Exists(file.FullName + ".ico"))
                {
                    gadgetIcon = new Uri(file.FullName + ".ico", UriKind.Absolute);
                }
                else
                {
                    gadgetIcon = new Uri("/ActiveGML2.UX;component/Images/Tools.ico", UriKind.Relative);
                }

                var newItem = new RibbonToggleButton();
                newItem.Label = name;
                // Tag holds the full path that the Checked and Unchecked handlers use.
                newItem.Tag = file.FullName;
                newItem.Checked += new RoutedEventHandler(newItem_Checked);
                newItem.Unchecked += new RoutedEventHandler(newItem_Unchecked);
                newItem.LargeImageSource = new BitmapImage(gadgetIcon);
                newItem.SmallImageSource = new BitmapImage(gadgetIcon);
                this.xsGadgets.Items.Add(newItem);
            }
        }

        /// <summary>
        /// Builds the same id that OpenFile gives xs files, the file name with dots replaced by
        /// underscores, and removes that element from "Gadgets".
        /// </summary>
        private void newItem_Unchecked(object sender, RoutedEventArgs e)
        {
            RibbonToggleButton tb = sender as RibbonToggleButton;
            if (tb == null) return;

            string target = "Gadgets";
            string name = (new FileInfo(tb.Tag as string)).Name.Replace(".", "_");
            
            string gmlCmd = string.Format("\"{0}\" \"{1}\" xaml-remove-element", name, target);
            GmlControl.Call(gmlCmd);
            
        }

        /// <summary>
        /// Checking opens the gadget file through OpenFile, which sends xs-prefixed names to the
        /// Gadgets target.
        /// </summary>
        private void newItem_Checked(object sender, RoutedEventArgs e)
        {
            RibbonToggleButton tb = sender as RibbonToggleButton;
            if (tb == null) return;

            OpenFile(tb.Tag as string);
        }

        private void StackViewer_CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void StackViewer_CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Modal viewer that is handed the control to inspect.
            new StackViewer() { GmlControl = GmlControl }.ShowDialog();
        }

        /// <summary>
        /// Ignores the click while the earlier tracking thread is alive. Otherwise it starts
        /// TrackTracking on a new thread and starts the timer.
        /// </summary>
        private void RibbonButtonSubscribe_Click(object sender, RoutedEventArgs e)
        {
            if (trackingThread != null && trackingThread.IsAlive)
            {
                return;
            }
            try
            {
                System.Diagnostics.Trace.WriteLine(String.Format("GUI Thread #{0}", Thread.CurrentThread.ManagedThreadId));
                        
                trackingThread = new Thread(new ParameterizedThreadStart(TrackTracking));
                trackingThread.Start(trackingSubscriber);

                // Removing the handler before adding it keeps repeated subscribes from attaching
                // it twice; removing a handler that is not attached does nothing.
                renderLoopTimer.Tick -= new EventHandler(renderLoop_Tick);
                renderLoopTimer.Tick += new EventHandler(renderLoop_Tick);
                // 20 ms gives about 50 ticks per second.
                renderLoopTimer.Interval = TimeSpan.FromMilliseconds(20);
                renderLoopTimer.Start();
            }
            catch (Exception)
            {
                // Only failures on this thread land here. Subscription errors happen on the
                // tracking thread and are reported by TrackTracking.
                MessageBox.Show("Error: No tracking service found!", "TrackingService");            
            }
        }

        private void FullScreen_CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Removes the window chrome, maximizes the window and hides the status bar and ribbon.
        /// MainWnd_KeyDown reverses this.
        /// </summary>
        private void FullScreen_CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.WindowStyle = WindowStyle.None;
            this.WindowState = WindowState.Maximized;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.StatusBar.Visibility = Visibility.Collapsed;
            this.Ribbon.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Escape or F11 toggles full screen, using WindowStyle.None as the marker. Escape also
        /// enters full screen when the window is not already in it.
        /// </summary>
        private void MainWnd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape || e.Key == Key.F11)
            {
                if (this.WindowStyle == System.Windows.WindowStyle.None)
                {
                    this.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
                    this.WindowState = WindowState.Normal;
                    this.StatusBar.Visibility = Visibility.Visible;
                    this.Ribbon.Visibility = Visibility.Visible;
                }
                else
                {
                    this.WindowStyle = System.Windows.WindowStyle.None;
                    this.WindowState = WindowState.Maximized;
                    this.StatusBar.Visibility = Visibility.Collapsed;
                    this.Ribbon.Visibility = Visibility.Collapsed;
                }

                e.Handled = true;
            }
        }

        private void WcfStatus_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Aborts the service on a worker thread when it is Opened and starts it in any other
            // state. Failures inside the service calls are handled on those threads.
            if (GmlControl.WcfService.State == CommunicationState.Opened)
            {
                try
                {
                    new Thread(WcfServiceStop) { Name = "WcfServiceStop" }.Start();
                }
                catch (Exception)
                {

                }
            }
            else
            {
                try
                {
                    new Thread(WcfServiceStart) { Name = "WcfServiceStart" }.Start();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Cannot start WcfService");
                }
            }
        }

        private void WcfStatus_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            // Info is read each time the tooltip opens, so it shows the wrapper's current value.
            TooltipExtraInfo.Text = GmlControl.WcfService.Info;
        }

        /// <summary>
        /// Runs on a worker thread, so the Busy changes go through Dispatcher.Invoke. The finally
        /// block hides Busy even when Start fails, and that failure is only traced.
        /// </summary>
        private void WcfServiceStart()
        {
            try
            {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    (Action)(() => { this.Busy.Visibility = Visibility.Visible; }));

                GmlControl.WcfService.Start();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("Cannot start WCF service: {0}", ex.ToString());
            }
            finally
            {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    (Action)(() => { this.Busy.Visibility = Visibility.Hidden; }));
            }
        }

        /// <summary>
        /// Shows Busy, calls Abort on the wrapper on this worker thread, then hides Busy.
        /// </summary>
        private void WcfServiceStop()
        {
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                (Action)(() => { this.Busy.Visibility = Visibility.Visible; }));

            GmlControl.WcfService.Abort();

            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                (Action)(() => { this.Busy.Visibility = Visibility.Hidden; }));
        }

        /// <summary>
        /// Runs on the tracking thread. It creates the subscriber with this window as the
        /// application, hooks the event, then calls Subscribe; the "ended" trace shows when
        /// Subscribe has returned.
        /// </summary>
        private void TrackTracking(object parameter) 
        {
            try
            {
                trackingSubscriber = new TrackingSubscriber(this);

                System.Diagnostics.Trace.WriteLine(String.Format("TrackingThread #{0}", Thread.CurrentThread.ManagedThreadId));

                trackingSubscriber.NotifyTrackingEvent += new EventHandler<TrackingSubscriber.TrackingServiceArgs>(trackingSubscriber_NotifyTrackingEvent);
                trackingSubscriber.Subscribe();

                System.Diagnostics.Trace.WriteLine(String.Format("TrackingThread #{0} ended", Thread.CurrentThread.ManagedThreadId));
            }
            catch (Exception e)
            {
                // The message box is shown through the dispatcher because this code runs off the
                // UI thread.
                this.Dispatcher.Invoke(new Action(() => { MessageBox.Show("Cannot subscribe to TrackingService!", "TrackingService"); }), null);
                System.Diagnostics.Trace.TraceError(e.ToString());            
            }
        }

        /// <summary>
        /// On each tick the latest tracking string goes to the control unless the control is busy.
        /// lastTrackingInfo is never cleared, so the same string is sent again each tick until a
        /// new one arrives.
        /// </summary>
        private void renderLoop_Tick(object sender, EventArgs e)
        {
            if (!this.GmlControl.IsBusy)
            {
                string currentTrackingInfo = "";
                // The string is copied under the lock and Call runs outside it, so the tracking
                // thread is not held up while GML executes.
                lock (lastTrackingInfoLock) { currentTrackingInfo = lastTrackingInfo; }

                if (currentTrackingInfo != "")
                {
                    try
                    {
                        GmlControl.Call(currentTrackingInfo);
                    }
                    catch (Exception ex)
                    {
                        // Errors are only traced and the timer keeps running.
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                    }
                }
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("BUSY!");
            }
        }

        private void trackingSubscriber_NotifyTrackingEvent(object sender, TrackingSubscriber.TrackingServiceArgs e)
        {
            // Only the newest value is kept. Values that arrive faster than the 20 ms tick are
            // overwritten before any tick sees them.
            lock (lastTrackingInfoLock)
            {
                lastTrackingInfo = e.Data;
            }
        }

        /// <summary>
        /// Exposes the hosted control through IGmlApplication.
        /// </summary>
        public OBVILOR.GML.Controls.WPF.ActiveGML2 GetActiveGML2()
        {
            return this.GmlControl;
        }
    }
}
