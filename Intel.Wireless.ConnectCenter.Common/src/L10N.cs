using System;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Threading;

namespace Intel.Wireless.ConnectCenter.Common
{
    public class L10N
    {
        /// <summary>
        /// Walks from the current UI culture through its parents, such as fr-CA, then fr, then
        /// invariant, looking for fileName in each culture subfolder.
        /// </summary>
        public static String FindResourceFileUsingFallback(String fileName)
        {
            String filePath;
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;

            String dirPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            do
            {
                // Combine the base directory with the culture name
                filePath = Path.Combine(dirPath, culture.Name);
                // Combine with the resource dll filename
                filePath = Path.Combine(filePath, fileName);

                // The invariant culture has an empty name and is its own parent, so the loop must
                // stop here or it would never end.
                if (string.IsNullOrEmpty(culture.Name))
                {
                    break;
                }
                culture = culture.Parent;

            } while (!File.Exists(filePath));

            // Use the fallback if you didn't find it
            if (!File.Exists(filePath))
            {
                // Tries the assembly's neutral resources language as a last choice before giving
                // up.
                CultureInfo fallbackCulture = new IntelResourceManager().GetUltimateFallbackCulture();
                filePath = Path.Combine(Path.Combine(dirPath, fallbackCulture.Name), fileName);
            }

            // Double-check for a surviving invalid path before trying (and failing)
            // to open an invalid path, causing a crash
            if (!File.Exists(filePath))
            {
                // Returns null rather than a path that does not exist, so callers must check for
                // null.
                return null;
            }

            return filePath;
        }

        /// <summary>
        /// Picks the language whose folder holds either resource DLL, trying the current culture's
        /// chain first, then the neutral language, and finally "en".
        /// </summary>
        public static String GetCurrentLanguageCode()
        {
            String folder;
            
            // Start with the current culture
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;

            String dirPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // Search the EXE path, combined with the culture sub-folder,
            // combined with the resource dll filename; if it isn't found
            // fall back along the tree. If even the Fallback fails, punt.
            do
            {
                // Combine the base directory with the culture name
                folder = Path.Combine(dirPath, culture.Name);
                // The invariant culture is never chosen here, because its folder would be the base
                // directory itself.
                if(!String.IsNullOrEmpty(culture.Name) &&
                    Directory.Exists(folder) &&
                    (File.Exists(Path.Combine(folder, "ICCDash.resources.dll")) ||
                    File.Exists(Path.Combine(folder, "CCFManager.resources.dll"))))
                    break;

                culture = culture.Parent;

            } while (!string.IsNullOrEmpty(culture.Name));

            // After the loop, culture is either the match found or the invariant culture, which
            // fails the checks below on a normal install.
            folder = Path.Combine(dirPath, culture.Name);
            
            if (Directory.Exists(folder))
            {
                if(File.Exists(Path.Combine(folder, "ICCDash.resources.dll")) ||
                    File.Exists(Path.Combine(folder, "CCFManager.resources.dll")))
                    return culture.Name.ToLowerInvariant();
            }

            // If it wasn't found before we fell back, try the fallback language
            culture = new IntelResourceManager().GetUltimateFallbackCulture();
            folder = Path.Combine(dirPath, culture.Name);
            if (Directory.Exists(folder))
            {
                if (File.Exists(Path.Combine(folder, "ICCDash.resources.dll")) ||
                    File.Exists(Path.Combine(folder, "CCFManager.resources.dll")))
                    return culture.Name.ToLowerInvariant();
            }

            return "en";
        }
    }
}
