/*
 * Repeats EObject's listener list, duplicate check and dispatch on a Unity MonoBehaviour, so a
 * component can raise events and pass itself as sender.
 */
using System;
using System.Linq;
using UnityEngine;

namespace sydaVio.Observer.Unity
{
    public abstract class EMonoObject : MonoBehaviour
    {
        private ChangedEventHandler _mEventHandler;

        protected event ChangedEventHandler EventListener
        {
            add => _mEventHandler += value;
            remove => _mEventHandler -= value;
        }


        public void AddEventListener(ChangedEventHandler observer)
        {
            // Same rule as EObject: a handler already in the list is not added again.
            if (_mEventHandler != null && _mEventHandler.GetInvocationList().Contains(observer)) return;

            EventListener += observer;
        }

        public void RemoveEventListener(ChangedEventHandler observer) => EventListener -= observer;
        protected abstract void OnEventHandler(System.Object sender, ERespond e);


        public void DispatchEvent(ERespond e) => _mEventHandler?.Invoke(this, e);
    }
}
