using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// Loads, scales and compares avatar pictures. Every method takes null or empty input and then
    /// returns null (or false), so callers can pass an unset path or avatar straight in.
    /// </summary>
    public static class AvatarUtilities
    {
        /// <summary>
        /// Avatars are kept at 128 pixels wide, the size of the bundled pictures.
        /// </summary>
        private const int AVATAR_SIZE = 128;

        private const string DEFAULT_AVATAR_FILENAME = @"Avatars\Avatar-Generic-Collection-128x128_002.png";

        public static BitmapImage GetBitmapFromFile(string filename)
        {
            return LoadBitmap(filename, 0);
        }

        public static BitmapImage ScaleAvatar(string filename)
        {
            return LoadBitmap(filename, AVATAR_SIZE);
        }

        public static BitmapImage GetBitmapFromByteArray(byte[] byteArray)
        {
            if (byteArray == null || byteArray.Length == 0)
            {
                return null;
            }

            try
            {
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                // OnLoad decodes during EndInit, so the stream is not needed afterwards.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = new MemoryStream(byteArray);
                bitmap.EndInit();
                return bitmap;
            }
            catch (Exception ex)
            {
                Logging.Exception(TraceModule.People, System.Diagnostics.TraceLevel.Warning, ex);
                return null;
            }
        }

        /// <summary>
        /// Encodes the bitmap as PNG, so two bitmaps of the same picture give the same bytes.
        /// </summary>
        public static byte[] GetByteArrayFromBitmap(BitmapImage bitmap)
        {
            if (bitmap == null)
            {
                return null;
            }

            try
            {
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                using (MemoryStream stream = new MemoryStream())
                {
                    encoder.Save(stream);
                    return stream.ToArray();
                }
            }
            catch (Exception ex)
            {
                Logging.Exception(TraceModule.People, System.Diagnostics.TraceLevel.Warning, ex);
                return null;
            }
        }

        /// <summary>
        /// The default avatar as GetByteArrayFromBitmap gives it, so it compares with a picked file.
        /// </summary>
        public static byte[] GetDefaultAvatarByteArray()
        {
            return GetByteArrayFromBitmap(GetDefaultAvatarBitmap());
        }

        public static BitmapImage GetDefaultAvatarBitmap()
        {
            string folder = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            return GetBitmapFromFile(Path.Combine(folder, DEFAULT_AVATAR_FILENAME));
        }

        /// <summary>
        /// A missing avatar on either side is never the same as anything.
        /// </summary>
        public static bool AvatarsAreSame(byte[] avatar1, byte[] avatar2)
        {
            if (avatar1 == null || avatar2 == null || avatar1.Length != avatar2.Length)
            {
                return false;
            }

            for (int i = 0; i < avatar1.Length; i++)
            {
                if (avatar1[i] != avatar2[i])
                {
                    return false;
                }
            }
            return true;
        }

        private static BitmapImage LoadBitmap(string filename, int width)
        {
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
            {
                return null;
            }

            try
            {
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                // OnLoad reads the whole file during EndInit and leaves it unlocked.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.UriSource = new Uri(Path.GetFullPath(filename));
                if (width > 0)
                {
                    bitmap.DecodePixelWidth = width;
                }
                bitmap.EndInit();
                return bitmap;
            }
            catch (Exception ex)
            {
                Logging.Exception(TraceModule.People, System.Diagnostics.TraceLevel.Warning, ex);
                return null;
            }
        }
    }
}
