/*
 * Sets up an about page: shows the app version and device platform with OS version in a label,
 * plus a logo image.
 */
using System;
using FlueApp.Lang;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FlueApp.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutUs : BasePage
    {
        public AboutUs()
        {
            InitializeComponent();
            // Yields two lines, for example "Version: 1.0" then "Android 11".
            lblAppInfo.Text = String.Format("{0}: {1}\n{2} {3}",
                AppResources.Version, AppInfo.VersionString,
                DeviceInfo.Platform, DeviceInfo.VersionString);
            imgLogo.Source = "FlueApp.png";
        }
    }
}
