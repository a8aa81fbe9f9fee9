// Stand-in for the maker's registry helper.
using Microsoft.Win32;

namespace Peldabex.Util
{
    public static class RegistryHelper
    {
        public static string GetRegistryData(RegistryKey root, string subKey, string name)
        {
            using (var key = root.OpenSubKey(subKey))
            {
                return key?.GetValue(name)?.ToString() ?? "";
            }
        }
    }
}
