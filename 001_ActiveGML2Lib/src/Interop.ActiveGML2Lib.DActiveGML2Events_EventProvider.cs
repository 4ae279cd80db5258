/*
 * Bridges the control's connection-point events to managed delegates. The provider, built on the
 * control's IConnectionPointContainer, finds the connection point for _DActiveGML2Events on the
 * first subscription. Each add_ call then advises a new _DActiveGML2Events_SinkHelper holding that
 * one delegate and keeps it, with its cookie, in a list. A raised event reaches each advised sink,
 * and each sink forwards only the event whose delegate it holds. Removing the last sink, or
 * Dispose, unadvises, releases the connection point and drops the list, so a later subscription
 * starts again from Init. Every change runs under a lock on the provider.
 */
namespace ActiveGML2Lib {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    ///Wrapper class providing a helper class for performing event subscription and unsubscription.
    ///</summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _DActiveGML2Events_SinkHelper : _DActiveGML2Events {
        
        /// <summary>
        /// Only one of the five delegate fields is set on any sink: each add_ method creates a
        /// fresh sink and fills the field for its own event, leaving the rest null.
        /// </summary>
        public _DActiveGML2Events_GmlExecutionExceptionEventHandler m_GmlExecutionExceptionDelegate;
        
        public _DActiveGML2Events_ReadyStateChangeEventHandler m_ReadyStateChangeDelegate;
        
        public _DActiveGML2Events_ClickEventHandler m_ClickDelegate;
        
        public _DActiveGML2Events_GmlEventEventHandler m_GmlEventDelegate;
        
        public _DActiveGML2Events_DictChangeEventHandler m_DictChangeDelegate;
        
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this sink; remove_ and Dispose pass it to
        /// Unadvise to end exactly this sink's connection.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        ///Method wrapper for _DActiveGML2Events.GmlExecutionException.
        ///</summary>
        public void GmlExecutionException(string message) {
            // The null check lets one sink receive every event the control raises yet forward only
            // its own, because callbacks for the other four events find a null field and return.
            // It also drops a callback that arrives after Advise but before add_ has stored the
            // handler.
            if ((this.m_GmlExecutionExceptionDelegate != null)) {
                this.m_GmlExecutionExceptionDelegate(message);
            }
            return;
        }
        
        /// <summary>
        ///Method wrapper for _DActiveGML2Events.ReadyStateChange.
        ///</summary>
        public void ReadyStateChange() {
            // A sink created by any other event's add_ method leaves this field null, so the call
            // is ignored there.
            if ((this.m_ReadyStateChangeDelegate != null)) {
                this.m_ReadyStateChangeDelegate();
            }
            return;
        }
        
        /// <summary>
        ///Method wrapper for _DActiveGML2Events.Click.
        ///</summary>
        public void Click() {
            // Only sinks created by add_Click reach the delegate, and exceptions thrown by the
            // handler are not caught here.
            if ((this.m_ClickDelegate != null)) {
                this.m_ClickDelegate();
            }
            return;
        }
        
        /// <summary>
        ///Method wrapper for _DActiveGML2Events.GmlEvent.
        ///</summary>
        public void GmlEvent(string command, string data) {
            // Both strings go to the handler exactly as received, null included.
            if ((this.m_GmlEventDelegate != null)) {
                this.m_GmlEventDelegate(command, data);
            }
            return;
        }
        
        /// <summary>
        ///Method wrapper for _DActiveGML2Events.DictChange.
        ///</summary>
        public void DictChange(string gmlTokenId, string keyName) {
            // The parameter names differ in case from the interface's GmlTokenId and KeyName,
            // which has no effect because arguments are passed by position.
            if ((this.m_DictChangeDelegate != null)) {
                this.m_DictChangeDelegate(gmlTokenId, keyName);
            }
            return;
        }
        
        /// <summary>
        /// Internal, so only this assembly creates sinks, through the add_ methods. The zero and
        /// null assignments equal the field defaults, and a sink becomes live only once add_ stores
        /// its cookie and delegate.
        /// </summary>
        internal _DActiveGML2Events_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_GmlExecutionExceptionDelegate = null;
            this.m_ReadyStateChangeDelegate = null;
            this.m_ClickDelegate = null;
            this.m_GmlEventDelegate = null;
            this.m_DictChangeDelegate = null;
        }
    }
    
    /// <summary>
    ///Holds the list of event delegates that are subscribed to this event.
    ///</summary>
    internal sealed class _DActiveGML2Events_EventProvider : ActiveGML2Lib._DActiveGML2Events_Event, System.IDisposable {
        
        /// <summary>
        /// Set by the constructor and kept for the provider's lifetime; Init queries it again
        /// whenever the connection point has been released.
        /// </summary>
        System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// One entry per successful add_ call, across all five events. It is null before the first
        /// subscription and again after the last removal or Dispose, which is why remove_ checks it
        /// first.
        /// </summary>
        System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null means not connected, and each add_ method tests it to decide whether Init must run
        /// first.
        /// </summary>
        System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Called only from the add_ methods, under the lock, when m_ConnectionPoint is null.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            // This GUID must stay equal to the GuidAttribute on _DActiveGML2Events, or
            // FindConnectionPoint looks up a different outgoing interface.
            System.Guid eventsInterfaceId = new System.Guid("43C081A3-EA06-4675-B008-521172C7DB29");
            // A failure HRESULT from the ComTypes FindConnectionPoint surfaces as an exception
            // before the assignment below, leaving m_ConnectionPoint null so the next add_ tries
            // Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsInterfaceId, out connectionPoint);
            this.m_ConnectionPoint = connectionPoint;
            // A fresh list is made each time, since the last removal and Dispose set the old one
            // to null.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        ///Delegates subscribed to _DActiveGML2Events.GmlExecutionException event.
        ///</summary>
        public void add_GmlExecutionException(_DActiveGML2Events_GmlExecutionExceptionEventHandler handler) {
            _DActiveGML2Events_SinkHelper sinkHelper;
            int cookie;
            bool lockTaken = false;
            
            try {
                // Passing lockTaken lets the finally block release the lock only if it was
                // actually acquired.
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    // This is the first subscription to any event, or the first since the
                    // connection point was released.
                    this.Init();
                }
                sinkHelper = new _DActiveGML2Events_SinkHelper();
                // Advise comes before the sink is stored, so if it throws, nothing is added to the
                // list.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_GmlExecutionExceptionDelegate = handler;
                // Adding the same handler twice makes two sinks, so the handler runs twice per
                // event until it has been removed twice.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        ///Delegates subscribed to _DActiveGML2Events.GmlExecutionException event.
        ///</summary>
        public void remove_GmlExecutionException(_DActiveGML2Events_GmlExecutionExceptionEventHandler handler) {
            int count;
            int i;
            _DActiveGML2Events_SinkHelper sinkHelper;
            bool lockTaken = false;
            
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                // With nothing ever added, or everything removed, the list is null and removal
                // does nothing. An unknown or null handler likewise matches no sink and changes
                // nothing.
                if ((this.m_aEventSinkHelpers != null)) {
                    // count covers sinks of all five events, not just this one. Example: with one
                    // Click sink and one GmlExecutionException sink, count is 2, so removing the
                    // GmlExecutionException handler unadvises its sink but keeps the connection
                    // point open for Click.
                    count = this.m_aEventSinkHelpers.Count;
                    i = 0;
                    for (; (i < count); i = (i + 1)) {
                        sinkHelper = ((_DActiveGML2Events_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Delegate equality compares target and method, so a new delegate built
                        // from the same method and object matches the stored one; only the first
                        // matching sink is removed per call.
                        if (((sinkHelper.m_GmlExecutionExceptionDelegate != null) 
                                    && Equals(sinkHelper.m_GmlExecutionExceptionDelegate, handler))) {
                            // The loop must stop right after RemoveAt, because the list has
                            // shifted and count is stale; going on would skip an entry or index
                            // past the end.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // count was taken before RemoveAt, so count > 1 means other sinks
                            // remain and the connection point must stay open.
                            if ((count > 1)) {
                                break;
                            }
                            // Reached only when this sink was the last in the list. The runtime
                            // wrapper is released and both fields are cleared, so the next add_
                            // runs Init and finds the connection point again.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        ///Delegates subscribed to _DActiveGML2Events.ReadyStateChange event.
        ///</summary>
        public void add_ReadyStateChange(_DActiveGML2Events_ReadyStateChangeEventHandler handler) {
            _DActiveGML2Events_SinkHelper sinkHelper;
            int cookie;
            bool lockTaken = false;
            
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                // Same steps as add_GmlExecutionException; only the delegate field filled on the
                // new sink differs.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new _DActiveGML2Events_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_ReadyStateChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        ///Delegates subscribed to _DActiveGML2Events.ReadyStateChange event.
        ///</summary>
        public void remove_ReadyStateChange(_DActiveGML2Events_ReadyStateChangeEventHandler handler) {
            int count;
            int i;
            _DActiveGML2Events_SinkHelper sinkHelper;
            bool lockTaken = false;
            
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    i = 0;
                    for (; (i < count); i = (i + 1)) {
                        sinkHelper = ((_DActiveGML2Events_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // The test reads only this event's field, and sinks made for other events
                        // have it null and are skipped.
                        if (((sinkHelper.m_ReadyStateChangeDelegate != null) 
                                    && Equals(sinkHelper.m_ReadyStateChangeDelegate, handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // When count is 1 here, the list is now empty, so the connection is
                            // torn down below.
                            if ((count > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        ///Delegates subscribed to _DActiveGML2Events.Click event.
        ///</summary>
        public void add_Click(_DActiveGML2Events_ClickEventHandler handler) {
            _DActiveGML2Events_SinkHelper sinkHelper;
            int cookie;
            bool lockTaken = false;
            
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new _DActiveGML2Events_SinkHelper();
                // Each subscription gets its own Advise cookie, even for the same handler, so
                // unsubscribing one never disturbs another sink's connection.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_ClickDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        ///Delegates subscribed to _DActiveGML2Events.Click event.
        ///</summary>
        public void remove_Click(_DActiveGML2Events_ClickEventHandler handler) {
            int count;
            int i;
            _DActiveGML2Events_SinkHelper sinkHelper;
            bool lockTaken = false;
            
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    i = 0;
                    for (; (i < count); i = (i + 1)) {
                        sinkHelper = ((_DActiveGML2Events_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        if (((sinkHelper.m_ClickDelegate != null) 
                                    && Equals(sinkHelper.m_ClickDelegate, handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise uses the cookie that add_Click saved on this sink, ending
                            // only its connection.
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((count > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        ///Delegates subscribed to _DActiveGML2Events.GmlEvent event.
        ///</summary>
        public void add_GmlEvent(_DActiveGML2Events_GmlEventEventHandler handler) {
            _DActiveGML2Events_SinkHelper sinkHelper;
            int cookie;
            bool lockTaken = false;
            
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                // As in the other add_ methods, a missing connection point is looked up again
                // before any new sink is advised.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new _DActiveGML2Events_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_GmlEventDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        ///Delegates subscribed to _DActiveGML2Events.GmlEvent event.
        ///</summary>
        public void remove_GmlEvent(_DActiveGML2Events_GmlEventEventHandler handler) {
            int count;
            int i;
            _DActiveGML2Events_SinkHelper sinkHelper;
            bool lockTaken = false;
            
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    i = 0;
                    for (; (i < count); i = (i + 1)) {
                        sinkHelper = ((_DActiveGML2Events_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        if (((sinkHelper.m_GmlEventDelegate != null) 
                                    && Equals(sinkHelper.m_GmlEventDelegate, handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // A Click or DictChange sink still in the list keeps count above 1, so
                            // the connection point stays open after this removal.
                            if ((count > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        ///Delegates subscribed to _DActiveGML2Events.DictChange event.
        ///</summary>
        public void add_DictChange(_DActiveGML2Events_DictChangeEventHandler handler) {
            _DActiveGML2Events_SinkHelper sinkHelper;
            int cookie;
            bool lockTaken = false;
            
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new _DActiveGML2Events_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The DictChange field is the only one set, so this sink forwards nothing but
                // DictChange calls.
                sinkHelper.m_DictChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        ///Delegates subscribed to _DActiveGML2Events.DictChange event.
        ///</summary>
        public void remove_DictChange(_DActiveGML2Events_DictChangeEventHandler handler) {
            int count;
            int i;
            _DActiveGML2Events_SinkHelper sinkHelper;
            bool lockTaken = false;
            
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    i = 0;
                    for (; (i < count); i = (i + 1)) {
                        sinkHelper = ((_DActiveGML2Events_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        if (((sinkHelper.m_DictChangeDelegate != null) 
                                    && Equals(sinkHelper.m_DictChangeDelegate, handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // The break leaves the remaining sinks advised; only the removal of
                            // the final sink releases the connection point.
                            if ((count > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// The cast queries the object for IConnectionPointContainer and throws
        /// InvalidCastException if it lacks it. No connection is made until the first subscription.
        /// </summary>
        public _DActiveGML2Events_EventProvider(object connectionPointContainer) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(connectionPointContainer));
        }
        
        /// <summary>
        /// These explicit implementations route += and -= on _DActiveGML2Events_Event to the locked
        /// add_ and remove_ methods above.
        /// </summary>
        event _DActiveGML2Events_GmlExecutionExceptionEventHandler _DActiveGML2Events_Event.GmlExecutionException {
            add {
                this.add_GmlExecutionException(value);
            }
            remove {
                this.remove_GmlExecutionException(value);
            }
        }
        
        event _DActiveGML2Events_ReadyStateChangeEventHandler _DActiveGML2Events_Event.ReadyStateChange {
            add {
                this.add_ReadyStateChange(value);
            }
            remove {
                this.remove_ReadyStateChange(value);
            }
        }
        
        event _DActiveGML2Events_ClickEventHandler _DActiveGML2Events_Event.Click {
            add {
                this.add_Click(value);
            }
            remove {
                this.remove_Click(value);
            }
        }
        
        event _DActiveGML2Events_GmlEventEventHandler _DActiveGML2Events_Event.GmlEvent {
            add {
                this.add_GmlEvent(value);
            }
            remove {
                this.remove_GmlEvent(value);
            }
        }
        
        event _DActiveGML2Events_DictChangeEventHandler _DActiveGML2Events_Event.DictChange {
            add {
                this.add_DictChange(value);
            }
            remove {
                this.remove_DictChange(value);
            }
        }
        
        /// <summary>
        /// Unadvises every sink still connected and releases the connection point, as the last
        /// remove_ does.
        /// </summary>
        public void Dispose() {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                // A provider never subscribed to, already disposed, or whose last handler was
                // removed has a null connection point, so Dispose then does nothing and can be
                // called more than once.
                if ((this.m_ConnectionPoint != null)) {
                    // Each sink is unadvised by its own cookie before the connection point is
                    // released, since Unadvise needs the live connection point.
                    foreach (_DActiveGML2Events_SinkHelper sinkHelper in this.m_aEventSinkHelpers) {
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    // After this, an add_ call reconnects through Init, so disposal does not
                    // prevent later subscriptions.
                    this.m_aEventSinkHelpers = null;
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
            // This runs after the lock is released, and it runs even when nothing was connected.
            System.GC.SuppressFinalize(this);
        }
    }
}
