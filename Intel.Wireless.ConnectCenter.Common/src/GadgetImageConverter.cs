using System;
using System.IO;
using System.Windows.Data;
using Intel.Wireless.ConnectCenter.Common;

namespace Intel.STC.UI.Utils
{
    /// <summary>
    /// Turns a gadget GUID into the gadget's icon, the PNG the platform keeps beside the gadget's
    /// XML (%ProgramData%\Intel\STC\Gadgets\{GUID}.png); the shared icon named for Guid.Empty is
    /// the fallback. Gives null when neither exists.
    /// </summary>
    public class GadgetImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is Guid))
            {
                return null;
            }

            return AvatarUtilities.GetBitmapFromFile(GetIconPath((Guid)value)) ?? AvatarUtilities.GetBitmapFromFile(GetIconPath(Guid.Empty));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private static string GetIconPath(Guid gadgetGuid)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Intel");
            path = Path.Combine(path, "STC");
            path = Path.Combine(path, "Gadgets");
            return Path.Combine(path, gadgetGuid.ToString("B") + ".png");
        }
    }
}
