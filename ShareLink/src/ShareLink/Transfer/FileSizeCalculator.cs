/*
 * Formats a byte count with 1024-based units and two decimals.
 */
namespace ShareLink.Transfer
{
    public class FileSizeCalculator
    {
        /// <summary>
        /// Values under 1024 print whole, e.g. 1023 gives "1023 B" and 1536 gives "1.50 KB"; from
        /// 1073741824 up everything is shown in GB.
        /// </summary>
        public static string FileSizeToString(long size)
        {
            if (size < 1024L)
            {
                return size.ToString() + " B";
            }
            if (size < 1048576L)
            {
                double kiloBytes = size / 1024.0;
                return kiloBytes.ToString("f2") + " KB";
            }
            if (size < 1073741824L)
            {
                double megaBytes = size / 1048576.0;
                return megaBytes.ToString("f2") + " MB";
            }
            return (size / 1073741824.0).ToString("f2") + " GB";
        }
    }
}
