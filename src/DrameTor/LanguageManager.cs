/*
 * Switches the process to one culture: the calling thread's formatting and UI cultures now, and
 * the defaults that later threads start with.
 */
using System.Globalization;
using System.Threading;

namespace DrameTor
{
    public static class LanguageManager
    {
        public static void SetLanguage(string cultureCode)
        {
            CultureInfo culture =
                new CultureInfo(cultureCode);

            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;

            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
        }
    }
}
