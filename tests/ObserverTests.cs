/*
 * Drives the observer types through xUnit tests. Two helper subclasses record each event they
 * handle in a Log list. Each test attaches listeners to a source, dispatches ERespond events and
 * compares what was recorded. Node is a plain EObject whose handler also replies through MethOut.
 * Component is an EMonoObject that hooks its protected handler onto another object.
 */
using System;
using System.Collections.Generic;
using sydaVio.Observer.Unity;
using Xunit;

namespace sydaVio.Observer.Tests
{
    public class Node : EObject
    {
        /// <summary>
        /// Entries take the form name:type, such as "a:open", so a test can tell which node saw
        /// which event.
        /// </summary>
        public readonly List<string> Log = new List<string>();
        private readonly string _mName;

        public Node(string name = "node") => _mName = name;

        public override void OnEventHandler(object sender, ERespond e)
        {
            Log.Add(_mName + ":" + e.Type);
            // The reply is the node's own name, so an event sent through node "a" hands "a" to its
            // callback; an event without a callback gets no reply.
            e.MethOut?.Invoke(_mName);
        }
    }

    public class Component : EMonoObject
    {
        public readonly List<string> Log = new List<string>();

        /// <summary>
        /// OnEventHandler is protected, so this method group, built inside the class, is how an
        /// outside source can reach it.
        /// </summary>
        public void Watch(EObject other) => other.AddEventListener(OnEventHandler);

        protected override void OnEventHandler(object sender, ERespond e) => Log.Add(e.Type);
    }

    public class ObserverTests
    {
        [Fact]
        public void Listen_EachListenerGetsTheEventInSignUpOrder()
        {
            var source = new Node();
            var got = new List<object>();
            source.AddEventListener((s, e) => got.Add(1));
            // The test expects s to be the source itself and Data to be the Pack given at
            // dispatch, so Parameters[1] yields "two".
            source.AddEventListener((s, e) => got.AddRange(new[] { s, e.Type, ((Pack)e.Data).Parameters[1] }));

            source.DispatchEvent(new ERespond("open", new Pack { Parameters = new object[] { 1, "two" } }));

            // The expected order is 1 from the first listener, then source, "open" and "two" from
            // the second.
            Assert.Equal(new object[] { 1, source, "open", "two" }, got);
        }

        [Fact]
        public void ObjectToObject_OnEventHandlerReceives_EqualListenerOnlyOnce()
        {
            var source = new Node();
            var a = new Node("a");
            var b = new Node("b");
            source.AddEventListener(a.OnEventHandler);
            // Two delegates with the same target and method compare equal, so the test expects a
            // to be called only once.
            source.AddEventListener(a.OnEventHandler);
            source.AddEventListener(b.OnEventHandler);

            source.DispatchEvent(new ERespond("open"));

            Assert.Equal(new[] { "a:open" }, a.Log);
            Assert.Equal(new[] { "b:open" }, b.Log);
        }

        [Fact]
        public void StopListening_RemovedIsNotCalled_UnknownRemovalChangesNothing()
        {
            var source = new Node();
            var a = new Node("a");
            var b = new Node("b");
            source.AddEventListener(a.OnEventHandler);
            source.AddEventListener(b.OnEventHandler);

            // A fresh node gives a delegate with a different target that matches no registered
            // one.
            source.RemoveEventListener(new Node("c").OnEventHandler);
            source.DispatchEvent(new ERespond("one"));
            source.RemoveEventListener(a.OnEventHandler);
            source.DispatchEvent(new ERespond("two"));

            Assert.Equal(new[] { "a:one" }, a.Log);
            Assert.Equal(new[] { "b:one", "b:two" }, b.Log);
        }

        [Fact]
        public void Reply_ListenerAnswersThroughMethOut_ReplacedCallbackIsCalled()
        {
            var source = new Node();
            source.AddEventListener(new Node("a").OnEventHandler);
            var first = new List<object>();
            var second = new List<object>();
            var e = new ERespond(first.Add, "ask");

            source.DispatchEvent(e);
            // The same ERespond is dispatched again with its callback swapped, so first keeps one
            // entry and second gets one.
            e.MethOut = second.Add;
            source.DispatchEvent(e);

            Assert.Equal(new object[] { "a" }, first);
            Assert.Equal(new object[] { "a" }, second);
        }

        [Fact]
        public void UnityComponent_SendsAsItselfOnce_AndHangsItsOwnHandler()
        {
            var component = new Component();
            var senders = new List<object>();
            // Storing the lambda once makes both AddEventListener calls pass the same delegate.
            ChangedEventHandler record = (s, e) => senders.Add(s);
            component.AddEventListener(record);
            component.AddEventListener(record);
            component.DispatchEvent(new ERespond("open"));
            // The component is expected to appear as the sender, and only once.
            Assert.Equal(new object[] { component }, senders);

            var source = new Node();
            component.Watch(source);
            source.DispatchEvent(new ERespond("close"));
            Assert.Equal(new[] { "close" }, component.Log);
        }

        [Fact]
        public void Dispatch_NoListenersDoesNothing_ExceptionStopsTheRest()
        {
            var source = new Node();
            source.DispatchEvent(new ERespond("none"));

            var after = new Node("after");
            source.AddEventListener((s, e) => throw new InvalidOperationException());
            source.AddEventListener(after.OnEventHandler);

            // The throwing listener was added first, so the exception should leave DispatchEvent
            // before after is called.
            Assert.Throws<InvalidOperationException>(() => source.DispatchEvent(new ERespond("boom")));
            Assert.Empty(after.Log);
        }
    }
}
