using System;
using System.IO;
using ShareLink.Utility;
using Xunit;

namespace ShareLink.Tests
{
    /// <summary>
    /// The engine tests share the registry, the data folder and static tables, so they run one
    /// after another.
    /// </summary>
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public class EngineCollection
    {
    }

    static class EngineTestEnv
    {
        /// <summary>
        /// Lays the DeviceID file the installer leaves in the install folder, as the analytics
        /// client reads it when made.
        /// </summary>
        public static void LayDeviceID()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + "\\BRIVERIA\\Share Link";
            Directory.CreateDirectory(folder);
            if (!File.Exists(folder + "\\DeviceID"))
            {
                File.WriteAllText(folder + "\\DeviceID", "test-device-id\n");
            }
        }
    }
}
