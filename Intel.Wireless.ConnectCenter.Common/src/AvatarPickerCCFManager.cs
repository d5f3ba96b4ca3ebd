namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// The avatar picker as the CCF Manager's profile window and wizard host it: the same picker
    /// and popup, under the name those views use.
    /// </summary>
    public class AvatarPickerCCFManager : AvatarPicker
    {
    }
}
