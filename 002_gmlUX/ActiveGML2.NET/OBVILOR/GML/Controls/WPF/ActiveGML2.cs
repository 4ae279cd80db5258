using System;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using OBVILOR.GML.Exceptions;

namespace OBVILOR.GML.Controls.WPF
{
    /// <summary>
    /// WPF control hosting the ActiveGML2 ActiveX control (GML engine and renderer) in a
    /// WindowsFormsHost.
    /// </summary>
    public class ActiveGML2 : UserControl
    {
        private readonly Xaml4Gml xaml4Gml;
        private ActiveGML2Lib.ActiveGML2 ocx;
        private string lastExecutionError;
        private int runningCalls;

        public ActiveGML2()
        {
            xaml4Gml = new Xaml4Gml(this);
            Content = new WindowsFormsHost { Child = new AxActiveGML2(this) };
        }

        public event EventHandler<Xaml4Gml.XamlLoadingArgs> XamlLoading
        {
            add { xaml4Gml.XamlLoading += value; }
            remove { xaml4Gml.XamlLoading -= value; }
        }

        public event EventHandler<EventArgs> XamlReset
        {
            add { xaml4Gml.XamlReset += value; }
            remove { xaml4Gml.XamlReset -= value; }
        }

        public WcfServiceThread WcfService { get; set; }

        /// <summary>
        /// True while a Call runs or waits for the control's thread.
        /// </summary>
        public bool IsBusy
        {
            get { return runningCalls > 0; }
        }

        /// <summary>
        /// Runs GML on the control; callable from any thread, the call itself runs on the control's
        /// Dispatcher.
        /// </summary>
        public void Call(string gmlCmd)
        {
            Interlocked.Increment(ref runningCalls);
            try
            {
                Dispatcher.Invoke((Action)(() =>
                {
                    lastExecutionError = null;
                    if (!ocx.Call(gmlCmd))
                    {
                        throw new GmlExecutionException(lastExecutionError);
                    }
                }));
            }
            finally
            {
                Interlocked.Decrement(ref runningCalls);
            }
        }

        public int GetStackSize()
        {
            return ocx.GetStackSize();
        }

        public string GetStackElementAsString(int index)
        {
            return ocx.GetStackElementAsString(index);
        }

        private void Attach(ActiveGML2Lib.ActiveGML2 control)
        {
            ocx = control;
            ocx.GmlExecutionException += new ActiveGML2Lib._DActiveGML2Events_GmlExecutionExceptionEventHandler(Ocx_GmlExecutionException);
            ocx.RegisterXaml4Gml(xaml4Gml);
        }

        private void Ocx_GmlExecutionException(string message)
        {
            lastExecutionError = message;
        }

        /// <summary>
        /// Windows Forms wrapper of the ActiveX control; the control exists once AttachInterfaces
        /// is called.
        /// </summary>
        private class AxActiveGML2 : System.Windows.Forms.AxHost
        {
            private readonly ActiveGML2 owner;

            public AxActiveGML2(ActiveGML2 owner)
                : base("A7BB3A13-FDDD-4A00-BEF0-59481513E29E")
            {
                this.owner = owner;
            }

            protected override void AttachInterfaces()
            {
                owner.Attach((ActiveGML2Lib.ActiveGML2)GetOcx());
            }
        }
    }
}
