/*
 * Pairs a device name with an invitation handle kept as an untyped object.
 */
namespace ShareLink.DataStructure
{
    public class InvitationInfo
    {
        public string DeviceName;
        public object InviteHandle;
        public InvitationInfo(string name, object invitationHandle)
        {
            DeviceName = name;
            InviteHandle = invitationHandle;
        }
    }
}
