namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// System toast shown in place of the WPF toast window; ICCMetro.dll implements it and
    /// ToastManager loads it by reflection.
    /// </summary>
    public interface IMetroToast
    {
        bool ShowMetroToast(IDesktopToast objToast);
        bool RemoveMetroToast();
    }
}
