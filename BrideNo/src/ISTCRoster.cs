/*
 * Declares a dual COM interface that subscribes to or unsubscribes from a contact named by a
 * ContactType_t and an ID string, each call returning a SubscriptionResult_t.
 */
namespace BrideNo 
{
	using System.Runtime.InteropServices;

    /// <summary>
    /// *****************ISTCRoster Interface********************* 
    /// </summary>
    [ComImport()]
    [Guid("C2589B6E-55D2-473E-9470-B99ED913ABD1")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCRoster
    {
        /// <summary>
        /// ComAliasName only records the type-library name of the type, and the enum still marshals
        /// as a 4-byte integer.
        /// </summary>
        [DispId(0x00000002)]
        [return: ComAliasName("BrideNo.SubscriptionResult_t")]
        SubscriptionResult_t Subscribe([In][ComAliasName("BrideNo.ContactType_t")] ContactType_t type, [In][MarshalAs(UnmanagedType.BStr)] string contactID);
        [DispId(0x00000003)]
        [return: ComAliasName("BrideNo.SubscriptionResult_t")]
        SubscriptionResult_t Unsubscribe([In][ComAliasName("BrideNo.ContactType_t")] ContactType_t type, [In][MarshalAs(UnmanagedType.BStr)] string contactID);
    }
}
