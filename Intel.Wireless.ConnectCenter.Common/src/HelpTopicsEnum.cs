namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// Help topics DashboardHelp maps onto pages of the help file.
    /// </summary>
    public enum HelpTopicsEnum
    {
        None,
        Default,
        Dashboard_People,
        Dashboard_Apps,
        Dashboard_Transfer,
        Dashboard_Options,
        Dashboard_SendFiles,
        Dashboard_ReceiveFiles,
        Dashboard_Friends,
        Dashboard_Blocked,
        Notification_SessionExpiration,
        Dialog_SetupWizard,
        Dialog_Reauthentication,
        Dialog_EditProfile,
        Dialog_ChatClient,
        Dialog_ChatHost
    }
}
