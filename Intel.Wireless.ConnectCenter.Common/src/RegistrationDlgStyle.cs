namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// Look of the registration wizard: the dashboard style or the CCF Manager style.
    /// </summary>
    public enum RegistrationDlgStyle
    {
        DLGSTYLE_ICC,
        CCFManager
    }
}
