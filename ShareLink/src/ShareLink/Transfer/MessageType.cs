namespace ShareLink.Transfer
{
    /// <summary>
    /// Kinds of Message passed between the views, the state machine and the transfer managers.
    /// </summary>
    public enum MessageType
    {
        Accepted,
        AutoAccept,
        AutoAccepted,
        Cancel,
        DeviceAdd,
        DeviceRemove,
        Finished,
        InitFail,
        InvateFailed,
        Invite,
        ReceiveCancel,
        ReceiveFinish,
        ReceiveInvitation,
        ReceiveRejected,
        Receiving,
        Rejected,
        SendCancel,
        SendFinish,
        SendRejected,
        Sending,
        ShowTutorial,
        StartDiscover,
        Stop,
        StopDiscover,
        StreamReady,
        UpdateProgress,
        UpdateReceiveList,
        UserAccept,
        UserNameUpdated,
        UserReject
    }
}
