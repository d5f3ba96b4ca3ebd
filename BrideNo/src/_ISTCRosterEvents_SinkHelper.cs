/*
 * Implements _ISTCRosterEvents by passing each ContactUpdate's contact and data strings to
 * m_ContactUpdateDelegate.
 */
using System.Runtime.InteropServices;
namespace BrideNo
{
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISTCRosterEvents_SinkHelper : _ISTCRosterEvents
    {
        public _ISTCRosterEvents_ContactUpdateEventHandler m_ContactUpdateDelegate = null;

        public int m_dwCookie = 0;

        internal _ISTCRosterEvents_SinkHelper()
        {
        }

        public void ContactUpdate(string contact, string data)
        {
            // When no handler is set, the update is discarded silently.
            if (m_ContactUpdateDelegate != null)
            {
                m_ContactUpdateDelegate(contact, data);
            }
        }
    };
}
