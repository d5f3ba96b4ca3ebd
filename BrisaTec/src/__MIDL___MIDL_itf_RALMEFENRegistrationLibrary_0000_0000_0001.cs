/*
 * Same names and values as Enum_UserInterface, but a distinct type.
 */
namespace BrisaTec
{
    public enum __MIDL___MIDL_itf_RALMEFENRegistrationLibrary_0000_0000_0001 : int
    {
        Enum_UserInterface_EditProfile = 0,
        Enum_UserInterface_RegisterIdentity = 1,
    }
}
