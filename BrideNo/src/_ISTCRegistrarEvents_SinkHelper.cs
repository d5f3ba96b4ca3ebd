/*
 * Forwards ManifestReceived events from the _ISTCRegistrarEvents interface to a single public
 * delegate, and ignores them while that delegate is null.
 */
namespace BrideNo
{
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ISTCRegistrarEvents_SinkHelper : _ISTCRegistrarEvents
    {
        public _ISTCRegistrarEvents_ManifestReceivedEventHandler m_ManifestReceivedDelegate;
        /// <summary>
        /// Starts at 0 and is not used elsewhere in this class.
        /// </summary>
        public int m_dwCookie;

        internal _ISTCRegistrarEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_ManifestReceivedDelegate = null;
        }

        public void ManifestReceived(string sessionGUID, string appGuid, string manifestXML)
        {
            // With no handler assigned, the manifest XML is discarded.
            if (this.m_ManifestReceivedDelegate != null)
            {
                this.m_ManifestReceivedDelegate(sessionGUID, appGuid, manifestXML);
            }
        }
    }
}
