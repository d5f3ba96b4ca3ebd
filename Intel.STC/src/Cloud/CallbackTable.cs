/*
 * Pairs each callback with the result that shares its key, whichever of the two arrives first.
 * Registering and signalling each store their half in one dictionary entry under a lock. When the
 * second half arrives for a key that already has an entry, the callback runs outside the lock with
 * the stored sender and message, and the entry is removed. Each key therefore fires once and is
 * then forgotten.
 */
using System;
using System.Collections.Generic;

namespace Intel.STC.Cloud
{
    internal class CallbackTable<_Key, _Message> where _Message : IRequestID<_Key>
    {
        protected class MessageObject
        {
            public Object Sender = null;
            public MessageEventHandler<_Message> Callback = null;
            public _Message Message = default(_Message);
        }

        /// <summary>
        /// Keyed by request ID; an entry holds whichever half has arrived so far. The dictionary is
        /// also the lock object.
        /// </summary>
        private Dictionary<_Key, MessageObject> _activeMessages = new Dictionary<_Key, CallbackTable<_Key, _Message>.MessageObject>();

        internal CallbackTable()
        {

        }

        internal void registerCallback(_Key onKey, MessageEventHandler<_Message> callback)
        {
            bool valueFound;
            MessageObject m = null;

            lock (_activeMessages)
            {
                if (!(valueFound = _activeMessages.TryGetValue(onKey, out m)))
                {
                    m = new MessageObject();
                    m.Callback = callback;
                    _activeMessages[onKey] = m;
                }
                else
                {
                    m.Callback = callback;
                }
            }

            // Fired after the lock is released, so a running callback cannot hold up other
            // registrations or signals.
            if (valueFound)
            {
                fireSignal(onKey, m);
            }
        }

        internal void signal(Object sender, _Message message)
        {
            _Key authJobID = message.RequestID;
            bool valueFound;
            MessageObject m = null;

            lock (_activeMessages)
            {
                if (!(valueFound = _activeMessages.TryGetValue(authJobID, out m)))
                {
                    m = new MessageObject();
                    m.Sender = sender;
                    m.Message = message;
                    _activeMessages[authJobID] = m;
                }
                else
                {
                    m.Sender = sender;
                    m.Message = message;
                }
            }

            if (valueFound)
            {
                fireSignal(authJobID, m);
            }
        }

        protected void fireSignal(_Key onKey, MessageObject m)
        {
            if (m != null)
            {
                if (m.Callback != null)
                {
                    m.Callback(m.Sender, m.Message);
                }
            }
            // Removed even when no callback is stored, so an entry that reaches this point is
            // never fired twice.
            dropEntry(onKey);
        }

        protected void dropEntry(_Key key)
        {
            lock (_activeMessages)
            {
                _activeMessages.Remove(key);
            }
        }
    }
}
