/*
 * Choices passed to RequestServerUI; each crosses COM as its int value.
 */
namespace BrisaTec
{
    public enum Enum_UserInterface : int
    {
        Enum_UserInterface_EditProfile = 0,
        Enum_UserInterface_RegisterIdentity = 1,
    }
}
