namespace BrisaTec
{
    /// <summary>
    /// Coclass interface: "new IdentityRegistration()" creates the IdentityRegistrationClass object.
    /// It shares the GUID of its default interface, IIdentityRegistration.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("BE2A1342-BE97-4222-99A4-80DF75F835E9")]
    [global::System.Runtime.InteropServices.CoClassAttribute(typeof(global::BrisaTec.IdentityRegistrationClass))]
    public interface IdentityRegistration : global::BrisaTec.IIdentityRegistration, global::BrisaTec._IIdentityRegistrationEvents_Event
    {
    }
}
