/*
 * Reports the neutral resources language declared on the executing assembly, which callers use as
 * their final fallback culture.
 */
using System.Globalization;
using System.Resources;
using System.Reflection;

namespace Intel.Wireless.ConnectCenter.Common
{
    public class IntelResourceManager : ResourceManager
    {
        public CultureInfo GetUltimateFallbackCulture()
        {
            return ResourceManager.GetNeutralResourcesLanguage(Assembly.GetExecutingAssembly());
        }
    }
}
