using System;
using System.Windows.Media.Imaging;

namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// Avatar picker hosted by the profile window and the setup wizard.
    /// </summary>
    public interface IAvatarPicker
    {
        /// <summary>
        /// Raised with the path of the picture the user picked.
        /// </summary>
        event Action<string> SelectionChanged;

        BitmapImage AvatarBI { get; set; }

        bool ForRegistration { get; set; }

        void LoadPopUp(object sender);

        void Close();
    }
}
