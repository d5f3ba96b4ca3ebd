/*
 * Converts a file count or a byte size into a coarse bucket label, so that many different values
 * report as a few ranges.
 */
namespace ShareLink.GoogleAnalytics {
  public class GAUtil {

    public static string FileCountToRange (int count) {
      // Counts below 6, including zero and negative values, return the exact number. For example,
      // 9 fails the first two tests and gives "8 - 10".
      if (count < 6) {
        return count.ToString();
      } else if (count < 8) {
        return "6 - 7";
      } else if (count < 11) {
        return "8 - 10";
      } else if (count < 16) {
        return "11 - 15";
      } else if (count < 21) {
        return "16 - 20";
      } else if (count < 31) {
        return "21 - 30";
      } else if (count < 41) {
        return "31 - 40";
      } else if (count < 51) {
        return "41 - 50";
      } else {
        return "> 50";
      }
    }

    public static string FileSizeToDiscrete (long size) {

      // MB
      long mb = 1024 * 1024;
      // Sizes are in bytes, with 1 MB taken as 1,048,576. Each upper bound is exclusive, so
      // exactly 5 MB gives "5MB ~ 10MB".
      if (size < mb) {
        return "< 1MB";

      } else if (size < mb * 5) {
        return "1MB ~ 5MB";

      } else if (size < mb * 10) {
        return "5MB ~ 10MB";

      } else if (size < mb * 50) {
        return "10MB ~ 50MB";

      } else if (size < mb * 100) {
        return "50MB ~ 100MB";

      } else if (size < mb * 500) {
        return "100MB ~ 500MB";

        // GB
      } else if (size < mb * 1024) {
        return "500MB ~ 1GB";

      } else if (size < mb * 1024 * 4) {
        return "1GB ~ 4GB";

      } else {
        return "> 4GB";
      }

    }
  }
}
