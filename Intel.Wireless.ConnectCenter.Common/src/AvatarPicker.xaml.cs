using System.Windows;

namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// Interaction logic for AvatarPicker.xaml
    /// </summary>
    public partial class AvatarPicker
    {
        
    }
}
