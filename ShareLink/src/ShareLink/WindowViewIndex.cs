namespace ShareLink
{
    /// <summary>
    /// Tab positions of the main window's TabControl, in the order ShareLinkApp inserts the views.
    /// </summary>
    public enum WindowViewIndex
    {
        MainUI = 0,
        FilePicker,
        DiscoverUI,
        SendingUI,
        ReceivingUI,
        ReceiveList,
        Settings,
        History,
        ReportBug,
        TrustList
    }
}
