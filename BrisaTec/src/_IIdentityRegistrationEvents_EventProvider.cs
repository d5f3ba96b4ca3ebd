/*
 * Connects .NET event subscriptions to a COM object's connection point, so that handlers for
 * screen name, device name, avatar and shutdown notifications can receive its callbacks. Each add
 * method holds a lock on the instance, calls Init to find the connection point if there is none
 * yet, advises a new sink helper that carries the handler, and records that helper in a shared
 * list. The matching remove method finds the first helper whose delegate for that event equals the
 * handler and unadvises it. Once the list is empty it releases the connection point, so the next
 * add starts over. Dispose runs the finalizer path by reflection.
 */
namespace BrisaTec
{
    using System;
    using System.Collections;
    using System.Threading;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ClassInterface(ClassInterfaceType.None)]
    internal sealed partial class _IIdentityRegistrationEvents_EventProvider : _IIdentityRegistrationEvents_Event, IDisposable
    {
        /// <summary>
        /// Set by the constructor and read only by Init, to look up the connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per advised handler, across all four events. It is null until the
        /// first add, and becomes null again with m_ConnectionPoint after the last remove.
        /// </summary>
        private ArrayList              m_aEventSinkHelpers;
        /// <summary>
        /// Null means not yet connected, or released after the last handler was removed. The add
        /// methods test it to decide whether to call Init.
        /// </summary>
        private IConnectionPoint       m_ConnectionPoint;

        /// <summary>
        /// The cast asks the object for IConnectionPointContainer and throws InvalidCastException
        /// if the object lacks it. No connection is made until a handler is added.
        /// </summary>
        public _IIdentityRegistrationEvents_EventProvider (Object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        public void Dispose()
        {
            // Looks up a non-public instance method named Finalize through reflection and invokes
            // it on this instance. It then suppresses finalization so the garbage collector does
            // not run it a second time.
            typeof(_IIdentityRegistrationEvents_EventProvider).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called only from the add methods, under the lock, when m_ConnectionPoint is null. It
        /// replaces the helper list with an empty one, so it must not run while helpers are still
        /// advised.
        /// </summary>
        private void Init ()
        {
            IConnectionPoint tmp = null;
            // Identifier of the event interface whose connection point is requested from the
            // container.
            Guid tmp_guid = new Guid(0xe0374b77, 0x70d3, 0x48f6, 0xa6, 0xf3, 0x1c, 0xc, 0xa1, 0x3e, 0xb4, 0x4d);
            // A failing HRESULT surfaces here as an exception, which leaves m_ConnectionPoint
            // null, so the next add tries Init again.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp_guid, out tmp);
            m_ConnectionPoint = tmp;
            m_aEventSinkHelpers = new ArrayList();
        }

        // _IIdentityRegistrationEvents_Event implementation
        public void add_ScreenNameChanged (_IIdentityRegistrationEvents_ScreenNameChangedEventHandler handler)
        {
            // Locking on the instance lets only one thread at a time run Init or change the list
            // and the connection point.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // Each handler gets its own helper and its own Advise cookie, even for the same
                // event. The helper's delegate fields for the other events stay null.
                _IIdentityRegistrationEvents_SinkHelper tmp = new _IIdentityRegistrationEvents_SinkHelper();
                Int32 tmp_int = 0;

                // call the container to hookup the 
                // sink with the Co-Class's connection point
                m_ConnectionPoint.Advise(tmp, out tmp_int);

                // store values
                tmp.m_dwCookie = tmp_int;
                // The cookie and delegate are stored only after Advise returns. If Advise throws,
                // nothing is added to the list.
                tmp.m_ScreenNameChangedDelegate = handler;
                // Adding the same handler twice creates two helpers and two advisories, and each
                // remove call takes out one of them.
                m_aEventSinkHelpers.Add(tmp);

            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes at most one subscription: the first helper in list order whose ScreenNameChanged
        /// delegate equals the handler. An unknown handler, or a provider with no handlers, leaves
        /// everything unchanged.
        /// </summary>
        public void remove_ScreenNameChanged(_IIdentityRegistrationEvents_ScreenNameChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                // Null here means no handler is advised, so there is nothing to remove.
                if (m_aEventSinkHelpers != null)
                {
                    Int32 tmp_Count = m_aEventSinkHelpers.Count;
                    for(Int32 x = 0; x < tmp_Count; x++)
                    {
                        _IIdentityRegistrationEvents_SinkHelper tmp = (_IIdentityRegistrationEvents_SinkHelper) m_aEventSinkHelpers[x];
                        // Helpers created for other events have a null delegate here and are
                        // skipped.
                        if (tmp.m_ScreenNameChangedDelegate != null)
                        {
                            // Delegate equality compares target and method, so a new delegate
                            // built from the same method and object matches the stored one.
                            if (tmp.m_ScreenNameChangedDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(x);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                // tmp_Count is the count before RemoveAt, so 1 means the list is
                                // now empty. For example, with one ScreenNameChanged and one
                                // AvatarChanged helper, removing the first sees 2 and keeps the
                                // connection. Removing the second then sees 1, releases the
                                // connection point and nulls both fields, so the next add calls
                                // Init again.
                                if (tmp_Count == 1) // no more helpers.
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                // Leaving at once is needed because RemoveAt shifted the list and
                                // tmp_Count no longer matches its length.
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Follows the same steps as add_ScreenNameChanged but stores the handler in the helper's
        /// DeviceNameChanged slot.
        /// </summary>
        public void add_DeviceNameChanged (_IIdentityRegistrationEvents_DeviceNameChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _IIdentityRegistrationEvents_SinkHelper tmp = new _IIdentityRegistrationEvents_SinkHelper();
                Int32 tmp_int = 0;

                // call the container to hookup the 
                // sink with the Co-Class's connection point
                m_ConnectionPoint.Advise(tmp, out tmp_int);

                // store values
                tmp.m_dwCookie = tmp_int;
                tmp.m_DeviceNameChangedDelegate = handler;
                m_aEventSinkHelpers.Add(tmp);

            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Follows remove_ScreenNameChanged but matches on the DeviceNameChanged slot. Helpers for
        /// any event count toward keeping the connection open.
        /// </summary>
        public void remove_DeviceNameChanged(_IIdentityRegistrationEvents_DeviceNameChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 tmp_Count = m_aEventSinkHelpers.Count;
                    for(Int32 x = 0; x < tmp_Count; x++)
                    {
                        _IIdentityRegistrationEvents_SinkHelper tmp = (_IIdentityRegistrationEvents_SinkHelper) m_aEventSinkHelpers[x];
                        if (tmp.m_DeviceNameChangedDelegate != null)
                        {
                            if (tmp.m_DeviceNameChangedDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(x);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                // Releasing only when the whole shared list is empty keeps the
                                // connection alive while handlers for other events remain.
                                if (tmp_Count == 1) // no more helpers.
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Avatar version of the add steps, with the same lazy Init check and cookie bookkeeping.
        /// </summary>
        public void add_AvatarChanged (_IIdentityRegistrationEvents_AvatarChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _IIdentityRegistrationEvents_SinkHelper tmp = new _IIdentityRegistrationEvents_SinkHelper();
                Int32 tmp_int = 0;

                // call the container to hookup the 
                // sink with the Co-Class's connection point
                m_ConnectionPoint.Advise(tmp, out tmp_int);

                // store values
                tmp.m_dwCookie = tmp_int;
                tmp.m_AvatarChangedDelegate = handler;
                m_aEventSinkHelpers.Add(tmp);

            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Matches only the AvatarChanged slot and removes at most one helper per call.
        /// </summary>
        public void remove_AvatarChanged(_IIdentityRegistrationEvents_AvatarChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 tmp_Count = m_aEventSinkHelpers.Count;
                    for(Int32 x = 0; x < tmp_Count; x++)
                    {
                        _IIdentityRegistrationEvents_SinkHelper tmp = (_IIdentityRegistrationEvents_SinkHelper) m_aEventSinkHelpers[x];
                        if (tmp.m_AvatarChangedDelegate != null)
                        {
                            if (tmp.m_AvatarChangedDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(x);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                // As above, the pre-removal count of 1 means this was the last
                                // helper of any event.
                                if (tmp_Count == 1) // no more helpers.
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Shutdown version of the add steps. A handler is called only while its helper stays
        /// advised on the connection point.
        /// </summary>
        public void add_ShuttingDown (_IIdentityRegistrationEvents_ShuttingDownEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _IIdentityRegistrationEvents_SinkHelper tmp = new _IIdentityRegistrationEvents_SinkHelper();
                Int32 tmp_int = 0;

                // call the container to hookup the 
                // sink with the Co-Class's connection point
                m_ConnectionPoint.Advise(tmp, out tmp_int);

                // store values
                tmp.m_dwCookie = tmp_int;
                tmp.m_ShuttingDownDelegate = handler;
                m_aEventSinkHelpers.Add(tmp);

            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Matches only the ShuttingDown slot. Removing a handler that was never added leaves
        /// everything unchanged.
        /// </summary>
        public void remove_ShuttingDown(_IIdentityRegistrationEvents_ShuttingDownEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 tmp_Count = m_aEventSinkHelpers.Count;
                    for(Int32 x = 0; x < tmp_Count; x++)
                    {
                        _IIdentityRegistrationEvents_SinkHelper tmp = (_IIdentityRegistrationEvents_SinkHelper) m_aEventSinkHelpers[x];
                        if (tmp.m_ShuttingDownDelegate != null)
                        {
                            if (tmp.m_ShuttingDownDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(x);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                // Only the last remaining helper triggers the release and resets
                                // both fields for a later Init.
                                if (tmp_Count == 1) // no more helpers.
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }


    }

}
