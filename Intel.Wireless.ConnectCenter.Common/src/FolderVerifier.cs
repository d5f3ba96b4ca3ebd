/*
 * Classifies a folder path as unspecified, missing, not writeable or usable, running cheaper
 * checks first and stopping at the first failure. IsFolderValid checks the string, then that the
 * directory exists, then the drive through IsWriteable, and finally proves write access by
 * creating and deleting a probe file; only passing every step yields Ok.
 */
using System;
using System.IO;

namespace Intel.Wireless.ConnectCenter.Common
{
    public class FolderVerifier
    {
        public enum FolderStatusEnum
        {
            Ok,
            DoesNotExist,
            NotWriteable,
            NotSpecified
        }

        public static FolderStatusEnum IsFolderValid(string folderPath)
        {
            if (string.IsNullOrEmpty(folderPath))
            {
                return FolderStatusEnum.NotSpecified;
            }

            if (!Directory.Exists(folderPath))
            {
                return FolderStatusEnum.DoesNotExist;
            }

            if (!IsWriteable(folderPath))
            {
                return FolderStatusEnum.NotWriteable;
            }

            try
            {
                // OpenOrCreate means a leftover file with this fixed name is opened rather than
                // causing a failure, and it is deleted either way.
                string sFile = System.IO.Path.Combine(folderPath, "{6AE04CEB-D61D-40A4-8F0D-BFDFD369A9F8}_ccfdash.xyz");
                FileStream fs = new FileStream(sFile, FileMode.OpenOrCreate, FileAccess.Write);
                fs.Close();
                File.Delete(sFile);
            }
            catch
            {
                // Any exception from creating, closing or deleting the probe, such as access
                // denied, becomes NotWriteable instead of propagating.
                return FolderStatusEnum.NotWriteable;
            }

            return FolderStatusEnum.Ok;
        }

        private static bool IsWriteable(string path)
        {
            bool bCanWrite = true;

            try
            {
                //as a work around for a device that has a blank 
                //CD inserted into its drive start by verifying the
                //free space. If it is Zero then skip the folder 
                //as suitable for saving a file
                //
                DriveInfo drive = new DriveInfo(path);
                // Only a drive that is both full and of type CDRom is rejected; any other drive,
                // or an exception, leaves the result true so the probe write decides.
                if (drive != null)
                {
                    if (drive.AvailableFreeSpace == 0)
                    {
                        if (drive.DriveType == DriveType.CDRom)
                        {
                            bCanWrite = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Exception(e, false);
            }

            return bCanWrite;
        }
    }
}
