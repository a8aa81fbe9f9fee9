/*
 * Looks up localized strings by key in the application resources. A missing key gives null, and an
 * entry that is not a string throws on the cast.
 */
using System.Windows;

namespace TunesCare.Helper
{
    public class LanguageHelper
    {
        private static readonly LanguageHelper instance = new LanguageHelper();

        public static LanguageHelper GetInstance()
        {
            return instance;
        }

        public string GetString(string key)
        {
            return (string)Application.Current.Resources[key];
        }
    }
}
