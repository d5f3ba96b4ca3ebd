namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// Kind of pop-up; ToastManager uses it for do-not-disturb and duplicate checks.
    /// </summary>
    public enum ToastTypeEnum
    {
        InvitationToast,
        FileTransfer,
        FriendSendInvite,
        FriendReceiveInvite
    }
}
