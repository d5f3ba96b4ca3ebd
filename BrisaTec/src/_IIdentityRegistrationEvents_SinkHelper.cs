/*
 * Receives the event callbacks from the COM object and forwards each to the matching delegate
 * field. A null field means nobody is listening, so that callback does nothing. The fields are
 * public and start empty, so whatever wires up events has to set them.
 */
namespace BrisaTec
{
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden))]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute((global::System.Runtime.InteropServices.ClassInterfaceType.None))]
    public sealed class _IIdentityRegistrationEvents_SinkHelper : global::BrisaTec._IIdentityRegistrationEvents
    {
        public global::BrisaTec._IIdentityRegistrationEvents_ScreenNameChangedEventHandler m_ScreenNameChangedDelegate;

        public global::BrisaTec._IIdentityRegistrationEvents_DeviceNameChangedEventHandler m_DeviceNameChangedDelegate;

        public global::BrisaTec._IIdentityRegistrationEvents_AvatarChangedEventHandler m_AvatarChangedDelegate;

        public global::BrisaTec._IIdentityRegistrationEvents_ShuttingDownEventHandler m_ShuttingDownDelegate;

        public int m_dwCookie;

        public void ScreenNameChanged(string newName)
        {
            // Each callback checks its delegate for null before invoking, so a callback for an
            // event with no subscriber returns quietly instead of throwing NullReferenceException.
            if ((m_ScreenNameChangedDelegate != null))
            {
                m_ScreenNameChangedDelegate(newName);
            }
        }

        public void DeviceNameChanged(string newName)
        {
            if ((m_DeviceNameChangedDelegate != null))
            {
                m_DeviceNameChangedDelegate(newName);
            }
        }

        public void AvatarChanged()
        {
            if ((m_AvatarChangedDelegate != null))
            {
                m_AvatarChangedDelegate();
            }
        }

        public void ShuttingDown(int timeInMilliseconds)
        {
            if ((m_ShuttingDownDelegate != null))
            {
                m_ShuttingDownDelegate(timeInMilliseconds);
            }
        }

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create a sink; it resets
        /// the cookie and all four delegates.
        /// </summary>
        internal _IIdentityRegistrationEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_ScreenNameChangedDelegate = null;
            m_DeviceNameChangedDelegate = null;
            m_AvatarChangedDelegate = null;
            m_ShuttingDownDelegate = null;
        }
    }
}
