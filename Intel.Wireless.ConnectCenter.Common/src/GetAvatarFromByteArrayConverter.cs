using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Diagnostics;

namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// Extracts image from byte array and shows it.
    /// </summary>
    public class GetAvatarFromByteArrayConverter : IValueConverter
    {
        /// <summary>
        /// Converts byte array to Bitmap.
        /// </summary>
        /// <param name="value">Value from binding</param>
        /// <param name="targetType">Extracted value type, BitmapSource</param>
        /// <param name="parameter">Parameter - not in use</param>
        /// <param name="culture">Culture info</param>
        /// <returns>The avatar bitmap, or the default avatar bitmap.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // If value is not empty byte array, convert it to bitmap
            if (value is byte[] && value != null)
            {
                // A zero-length array still gets here; when no bitmap comes back, the default
                // avatar below is used.
                byte[] byteArray = (byte[])value;
                BitmapImage bmp = AvatarUtilities.GetBitmapFromByteArray(byteArray);

                if (bmp != null)
                {
                    Logging.Event(TraceModule.People, TraceLevel.Verbose, "<-/-> Share - GetAvatarFromByteArrayConverter : Showing user's avatar -> Byte array received from STC is non null / empty.");
                    return bmp;
                }
            }

            // Else show default avatar image
            Logging.Event(TraceModule.People, TraceLevel.Verbose, "<-/-> Share - GetAvatarFromByteArrayConverter : Showing default avatar -> Byte array received from STC is null or empty.");
            // Any input that is not a byte array, including null, or that yields no bitmap shows
            // the default avatar, so the binding always gets an image.
            return AvatarUtilities.GetDefaultAvatarBitmap();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding is one-way; images are never turned back into bytes.
            throw new NotSupportedException();
        }
    }

}
