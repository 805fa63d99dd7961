/*
 * Gives objects a list of listeners that are called with the object itself as sender and an
 * ERespond payload. AddEventListener skips a handler that is already subscribed, and DispatchEvent
 * calls every current handler. ERespond passes a type string to EBase and can carry optional data
 * and an optional callback.
 */
using System;
using System.Linq;
using Object = System.Object;

namespace sydaVio.Observer
{
    public abstract class EObject
    {
        private ChangedEventHandler _mEventHandler;

        protected event ChangedEventHandler EventListener
        {
            add => _mEventHandler += value;
            remove => _mEventHandler -= value;
        }

        public void AddEventListener(ChangedEventHandler observer)
        {
            // A null field means nobody has subscribed yet; Contains compares delegates by target
            // and method, so adding the same handler twice keeps one entry.
            if (_mEventHandler != null && _mEventHandler.GetInvocationList().Contains(observer)) return;

            EventListener += observer;
        }

        public void RemoveEventListener(ChangedEventHandler observer) => EventListener -= observer;
        public abstract void OnEventHandler(object sender, ERespond e);


        /// <summary>
        /// With no listeners the null-conditional makes this a no-op; handlers run in subscription
        /// order, and one that throws stops those after it.
        /// </summary>
        public void DispatchEvent(ERespond e) => _mEventHandler?.Invoke(this, e);
    }

    public delegate void ChangedEventHandler(System.Object sender, ERespond e);

    public class ERespond : EBase
    {
        public ERespond(string type, object data = null) : base(type)
        {
            Data = data;
        }

        public ERespond(Action<object> methOut, string type) : base(type)
        {
            MethOut = methOut;
        }

        public ERespond(Action<object> methOut, object data, string type) : base(type)
        {
            Data = data;
            MethOut = methOut;
        }

        public object Data
        {
            get => data;
            // Data can only be set by the constructors, while MethOut stays writable after
            // construction.
            private set => data = value;
        }

        public Action<object> MethOut
        {
            get => methOut;
            set => methOut = value;
        }

        private object data;
        private Action<object> methOut;
    }

    /// <summary>
    /// Pack Struct
    /// </summary>
    public struct Pack
    {
        public object[] Parameters;
    }
}
