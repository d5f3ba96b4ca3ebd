/*
 * Completes the identity-registration event provider. The four explicit event accessors route
 * subscribe and unsubscribe calls to the add_ and remove_ methods, and the finalizer tears down
 * any connections that remain. Teardown runs under a lock on the provider instance and unadvises
 * each recorded sink by its cookie before releasing the connection point.
 */
namespace BrisaTec
{
    using System;
    using System.Threading;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _IIdentityRegistrationEvents_EventProvider
    {
        event _IIdentityRegistrationEvents_ScreenNameChangedEventHandler _IIdentityRegistrationEvents_Event.ScreenNameChanged { add { add_ScreenNameChanged(value); } remove { remove_ScreenNameChanged(value); } }
        event _IIdentityRegistrationEvents_DeviceNameChangedEventHandler _IIdentityRegistrationEvents_Event.DeviceNameChanged { add { add_DeviceNameChanged(value); } remove { remove_DeviceNameChanged(value); } }
        event _IIdentityRegistrationEvents_AvatarChangedEventHandler _IIdentityRegistrationEvents_Event.AvatarChanged { add { add_AvatarChanged(value); } remove { remove_AvatarChanged(value); } }
        event _IIdentityRegistrationEvents_ShuttingDownEventHandler _IIdentityRegistrationEvents_Event.ShuttingDown { add { add_ShuttingDown(value); } remove { remove_ShuttingDown(value); } }

        ~_IIdentityRegistrationEvents_EventProvider()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    // The sink list is used only inside this check, so it must be non-null
                    // whenever m_ConnectionPoint is set.
                    foreach (_IIdentityRegistrationEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    // The connection point is released only after every cookie has been unadvised.
                    // Nulling both fields afterwards makes a second run skip the teardown.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The empty catch swallows any exception above, so a failing Unadvise skips the
                // remaining sinks and the release, but the lock is still freed here.
                Monitor.Exit(this);
            }
        }
    }
}
