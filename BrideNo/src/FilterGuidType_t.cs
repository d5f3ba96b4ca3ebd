/*
 * Tells ISTCService.SetLocalUserState how to read its filterGuid: everyone, application, class or
 * user.
 */
namespace BrideNo
{
    public enum FilterGuidType_t
    {
        FilterUndefined = 0,
        FilterEveryone = 1,
        FilterApplicationGuid = 2,
        FilterApplicationClass = 3,
        FilterUserGuid = 4,
    }
}
