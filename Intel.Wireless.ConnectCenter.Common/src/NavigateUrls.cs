/*
 * Exposes link addresses stored as application resources, looking each one up by key on every read
 * through Application.Current.FindResource. A missing key makes FindResource throw, and a
 * non-string resource makes the cast throw.
 */
using System.Windows;
using Intel.Wireless.ConnectCenter.Common;

namespace Intel.Wireless.ConnectCenter.Common
{
    public class NavigateUrls
    {
        public static string ProductInfo
        {
            get { return (string)Application.Current.FindResource("URL_ProductInfo"); }
        }

        public static string ProductSupport
        {
            get { return (string)Application.Current.FindResource("URL_ProductSupport"); }
        }

        public static string UpgradeBluetoothSoftware
        {
            get { return (string)Application.Current.FindResource("URL_UpgradeBluetoothSoftware"); }
        }

        public static string ManageDevices
        {
            get { return (string)Application.Current.FindResource("URL_ManageDevices"); }
        }
    }
}
