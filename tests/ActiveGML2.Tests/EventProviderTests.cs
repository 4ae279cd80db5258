/*
 * Checks the event provider against ConnectionPoint, which serves as both the container and the
 * point. Subscribing asks the container for the _DActiveGML2Events point, and each handler gets
 * its own sink. Removing a handler unadvises just that sink, Dispose unadvises the rest, and
 * removing with no handlers never touches the container.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using ActiveGML2Lib;
using Xunit;

namespace ActiveGML2.Tests
{
    /// <summary>
    /// A managed connection point: it keeps each advised sink under its cookie, as the control does.
    /// </summary>
    internal class ConnectionPoint : IConnectionPoint, IConnectionPointContainer
    {
        /// <summary>
        /// Maps each cookie to its sink; the tests read it to see which sinks are still connected.
        /// </summary>
        public readonly Dictionary<int, object> Sinks = new Dictionary<int, object>();
        public Guid RequestedInterface;
        /// <summary>
        /// Cookies start at 1 and rise with each Advise, so the second handler gets cookie 2, which
        /// one test relies on.
        /// </summary>
        private int nextCookie = 1;

        /// <summary>
        /// Returns itself for any interface and records which one was requested.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            RequestedInterface = riid;
            ppCP = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = nextCookie++;
            Sinks.Add(pdwCookie, pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            Sinks.Remove(dwCookie);
        }

        /// <summary>
        /// These throw so that any call to them fails the test.
        /// </summary>
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }
        public void GetConnectionInterface(out Guid pIID) { throw new NotSupportedException(); }
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw new NotSupportedException(); }
        public void EnumConnections(out IEnumConnections ppEnum) { throw new NotSupportedException(); }
    }

    public class EventProviderTests
    {
        private readonly ConnectionPoint control = new ConnectionPoint();

        private _DActiveGML2Events_Event Events()
        {
            return new _DActiveGML2Events_EventProvider(control);
        }

        [Fact]
        public void EachHandlerGetsItsOwnSinkAndOnlyItsEvent()
        {
            var events = Events();
            var messages = new List<string>();
            var changes = new List<string>();
            events.GmlExecutionException += message => messages.Add(message);
            events.DictChange += (token, key) => changes.Add(token + "/" + key);

            // The first subscription asked for the events interface by its GUID.
            Assert.Equal(typeof(_DActiveGML2Events).GUID, control.RequestedInterface);
            // Two handlers on different events make two sinks, with cookies 1 and 2.
            Assert.Equal(2, control.Sinks.Count);
            // Every sink receives all three calls. Each handler should still see only its own
            // event once, and Click, with no handler, must not fail.
            foreach (_DActiveGML2Events sink in control.Sinks.Values)
            {
                sink.GmlExecutionException("stack underflow");
                sink.DictChange("T1", "name");
                sink.Click();
            }

            Assert.Equal(new[] { "stack underflow" }, messages);
            Assert.Equal(new[] { "T1/name" }, changes);
        }

        [Fact]
        public void RemovingOneOfTwoHandlersUnadvisesOnlyItsSink()
        {
            var events = Events();
            var first = new List<string>();
            var second = new List<string>();
            // The delegate is kept in a variable so the removal below matches it.
            _DActiveGML2Events_GmlEventEventHandler firstHandler = (command, data) => first.Add(command);
            events.GmlEvent += firstHandler;
            events.GmlEvent += (command, data) => second.Add(command + " " + data);

            events.GmlEvent -= firstHandler;

            // The first handler held cookie 1, so only cookie 2 should remain connected.
            Assert.Equal(new[] { 2 }, control.Sinks.Keys);
            ((_DActiveGML2Events)control.Sinks[2]).GmlEvent("move", "1 2");
            Assert.Empty(first);
            Assert.Equal(new[] { "move 1 2" }, second);
        }

        [Fact]
        public void DisposeUnadvisesEverySinkStillConnected()
        {
            var events = Events();
            events.Click += () => { };
            events.GmlEvent += (command, data) => { };

            // The test's connection point is no COM object, so the release after the unadvises throws.
            Assert.Throws<ArgumentException>(() => ((IDisposable)events).Dispose());

            // Both sinks were unadvised before the release threw.
            Assert.Empty(control.Sinks);
        }

        [Fact]
        public void RemovingWithNothingSubscribedDoesNothing()
        {
            Events().Click -= () => { };

            // RequestedInterface keeps its default, so the container was never asked for a
            // connection point.
            Assert.Equal(Guid.Empty, control.RequestedInterface);
            Assert.Empty(control.Sinks);
        }
    }
}
