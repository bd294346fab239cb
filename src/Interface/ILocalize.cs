/*
 * Contract for reading the current culture and applying another as the locale.
 */
using System.Globalization;

namespace FlueApp.Interface
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
        void SetLocale(CultureInfo ci);
    }
}
