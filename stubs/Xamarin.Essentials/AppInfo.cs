// Stand-in for Xamarin.Essentials' AppInfo, whose real package throws off a phone.
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        /// <summary>
        /// The version of the running program, as a phone reports the installed app's version.
        /// </summary>
        public static string VersionString =>
            (Assembly.GetEntryAssembly() ?? typeof(AppInfo).Assembly).GetName().Version.ToString();
    }
}
