/*
 * Five ways to identify a contact, numbered 0 to 4.
 */
namespace BrideNo
{
    public enum ContactType_t
    {
        ByJabberID = 0,
        ByJabberHash = 1,
        ByUserGUID = 2,
        BySessionGUID = 3,
        ByEMailAddress = 4,
    }
}
