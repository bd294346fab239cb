// Stand-in for Xamarin.Essentials' DeviceInfo: this machine's OS in place of the phone's.
using System;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static string Platform => Environment.OSVersion.Platform.ToString();

        public static string VersionString => Environment.OSVersion.Version.ToString();
    }
}
