/*
 * Receives the cloud authorizer's three COM event callbacks and passes each one, arguments
 * unchanged, to the matching delegate field when that field is set. A callback whose delegate is
 * null does nothing, so an event with no subscriber is dropped. m_dwCookie is a plain slot for
 * this sink's connection cookie, and the class itself never reads it.
 */
#pragma warning disable 1591

namespace BrideNo
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterface None means COM reaches this object only through _ISTCCloudAuthorizerEvents
    /// and never through a generated class interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISTCCloudAuthorizerEvents_SinkHelper : _ISTCCloudAuthorizerEvents
    {
        
        public _ISTCCloudAuthorizerEvents_CloudURLUpdateEventHandler m_CloudURLUpdateDelegate;
        
        public _ISTCCloudAuthorizerEvents_AuthorizationUpdateEventHandler m_AuthorizationUpdateDelegate;
        
        public _ISTCCloudAuthorizerEvents_RegistrationStatusChangedEventHandler m_RegistrationStatusChangedDelegate;
        
        public int m_dwCookie;
        
        public void CloudURLUpdate(string url, object data, uint status)
        {
            if ((this.m_CloudURLUpdateDelegate != null))
            {
                // If the handler throws, the exception leaves this method and reaches the caller
                // of CloudURLUpdate.
                this.m_CloudURLUpdateDelegate(url, data, status);
                return;
            }
        }
        
        public void AuthorizationUpdate(string authJobResultXML, uint authJobID)
        {
            if ((this.m_AuthorizationUpdateDelegate != null))
            {
                this.m_AuthorizationUpdateDelegate(authJobResultXML, authJobID);
                return;
            }
        }
        
        public void RegistrationStatusChanged(string id, uint status)
        {
            if ((this.m_RegistrationStatusChangedDelegate != null))
            {
                this.m_RegistrationStatusChangedDelegate(id, status);
                return;
            }
        }
        
        internal _ISTCCloudAuthorizerEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_CloudURLUpdateDelegate = null;
            this.m_AuthorizationUpdateDelegate = null;
            this.m_RegistrationStatusChangedDelegate = null;
        }
    }
}
#pragma warning restore 1591
