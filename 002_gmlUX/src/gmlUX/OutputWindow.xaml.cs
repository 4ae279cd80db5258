/*
 * Mirrors the program's Trace output in the window's Output box. A listener added on Loaded and
 * removed on Closed forwards every Write and WriteLine to Append, which queues the text on the
 * window's Dispatcher.
 */
using System;
using System.Diagnostics;
using System.Windows;

namespace gmlUX
{
    /// <summary>
    /// Shows the program's Trace output while it is open.
    /// </summary>
    public partial class OutputWindow : Window
    {
        private readonly OutputTraceListener listener;

        public OutputWindow()
        {
            InitializeComponent();
            listener = new OutputTraceListener(this);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Tracing reaches the window only between Loaded and Closed.
            Trace.Listeners.Add(listener);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Trace.Listeners.Remove(listener);
        }

        /// <summary>
        /// Traces come from worker threads too, so the text is appended through the Dispatcher.
        /// </summary>
        private void Append(string text)
        {
            // BeginInvoke does not block the tracing thread. Queued appends run in the order they
            // were posted.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                Output.AppendText(text);
                Output.ScrollToEnd();
            }));
        }

        private class OutputTraceListener : TraceListener
        {
            private readonly OutputWindow window;

            public OutputTraceListener(OutputWindow window)
            {
                this.window = window;
            }

            public override void Write(string message)
            {
                window.Append(message);
            }

            public override void WriteLine(string message)
            {
                // WriteLine is Write with Environment.NewLine added.
                window.Append(message + Environment.NewLine);
            }
        }
    }
}
