/*
 * Sets up the application's shared resources and builds its root user interface when the app
 * starts. The constructor registers two value converters, three platform-specific Roboto font
 * families and implicit font styles for Button, Entry and Label. It then runs the shared view
 * model's command that loads systems and calls Refresh. Refresh creates a black tabbed page with
 * five child pages, wraps it in a NavigationPage and installs it as the application's main page.
 * The implicit styles read the "FontBase" resource, so that resource must be registered before
 * them.
 */
using Xamarin.Forms;
using FlueApp.View;
using System;
using Xamarin.Essentials;
using FlueApp.Lang;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using FlueApp.Model;
using FlueApp.ViewModel;
using Xamarin.Forms.PlatformConfiguration;
using FlueApp.Converters;

namespace FlueApp
{
    public class App : Application
    {
        /// <summary>
        /// One static view model shared by the whole app; it is created when the type is
        /// initialised, before the constructor runs.
        /// </summary>
        public static readonly FlueAppSystemsVM FlueAppSystem = new FlueAppSystemsVM();


        public App()
        {
            // Converters are registered under string keys so they can be looked up by name from
            // the application resources.
            Current.Resources.Add("TextSelectWhenEmpty", new TextSelectWhenEmpty());
            Current.Resources.Add("IsEnumEqual", new IsEnumEqual());

            {
                // OnPlatform picks the font value for the running platform. Android and UWP use
                // the "file#family" form, while iOS uses the family name only.
                var defaultFont = new OnPlatform<string>();
                defaultFont.Platforms.Add(new On { Platform = new[] { "Android" }, Value = "Roboto-Regular.ttf#Roboto-Regular" });
                defaultFont.Platforms.Add(new On { Platform = new[] { "iOS" }, Value = "Roboto-Regular" });
                defaultFont.Platforms.Add(new On { Platform = new[] { "UWP" }, Value = "Assets/Fonts/Roboto-Regular.ttf#Roboto" });
                Current.Resources.Add("FontBase", defaultFont);
            }
            {
                var defaultFont = new OnPlatform<string>();
                defaultFont.Platforms.Add(new On { Platform = new[] { "Android" }, Value = "Roboto-Bold.ttf#Roboto-Bold" });
                defaultFont.Platforms.Add(new On { Platform = new[] { "iOS" }, Value = "Roboto-Bold" });
                defaultFont.Platforms.Add(new On { Platform = new[] { "UWP" }, Value = "Assets/Fonts/Roboto-Bold.ttf#Roboto" });
                Current.Resources.Add("FontBaseBold", defaultFont);
            }
            {
                var defaultFont = new OnPlatform<string>();
                defaultFont.Platforms.Add(new On { Platform = new[] { "Android" }, Value = "Roboto-Italic.ttf#Roboto-Italic" });
                defaultFont.Platforms.Add(new On { Platform = new[] { "iOS" }, Value = "Roboto-Italic" });
                defaultFont.Platforms.Add(new On { Platform = new[] { "UWP" }, Value = "Assets/Fonts/Roboto-Italic.ttf#Roboto" });
                Current.Resources.Add("FontBaseItalic", defaultFont);
            }
            {
                // A style added without a key is implicit and applies to every Button. It reads
                // "FontBase", so it must come after that resource is added.
                var style = new Style(typeof(Button));
                style.Setters.Add(new Setter { Property = Button.FontFamilyProperty, Value = Current.Resources["FontBase"] });
                Current.Resources.Add(style);
            }
            {
                var style = new Style(typeof(Entry));
                style.Setters.Add(new Setter { Property = Entry.FontFamilyProperty, Value = Current.Resources["FontBase"] });
                Current.Resources.Add(style);
            }
            {
                var style = new Style(typeof(Label));
                style.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = Current.Resources["FontBase"] });
                Current.Resources.Add(style);
            }

            // The systems command runs with a null parameter before Refresh builds the pages.
            FlueAppSystem.GetSystemsCommand.Execute(null);
            Refresh();
        }

        /// <summary>
        /// Each call builds new page instances and replaces the main page, so state held by the
        /// previous pages is dropped. AppResources strings are read again on every call.
        /// </summary>
        internal static void Refresh()
        {
            var tabPage = new TabbedPage
            {
                BarBackgroundColor = Color.Black,
                BarTextColor = Color.White,
                Title = AppResources.HomeTitle
            };
            // On Android and on iOS or UWP the icon comes from different files; any other platform
            // gets an empty path. Only UWP shows text titles, and elsewhere the title is empty so
            // only the icon appears.
            tabPage.Children.Add(new MainPage
            {
                IconImageSource = Device.RuntimePlatform.Equals("Android") ? "ic_home_white_18pt_2x.png" :
                Device.RuntimePlatform.Equals("iOS") || Device.RuntimePlatform.Equals("UWP") ? "HomeIcon.png" : "",
                Title = Device.RuntimePlatform.Equals("UWP") ? AppResources.PageMain : ""
            });
            tabPage.Children.Add(new Store
            {
                IconImageSource = Device.RuntimePlatform.Equals("Android") ? "ic_mail_white_18pt_2x.png" :
                Device.RuntimePlatform.Equals("iOS") || Device.RuntimePlatform.Equals("UWP") ? "MailButton.png" : "",
                Title = Device.RuntimePlatform.Equals("UWP") ? AppResources.PageStore : ""
            });
            tabPage.Children.Add(new Stored
            {
                IconImageSource = Device.RuntimePlatform.Equals("Android") ? "ic_folder_open_white_18dp.png" :
                Device.RuntimePlatform.Equals("iOS") || Device.RuntimePlatform.Equals("UWP") ? "LoadSelectionButton.png" : "",
                Title = Device.RuntimePlatform.Equals("UWP") ? AppResources.PageStored : ""
            });
            tabPage.Children.Add(new Settings
            {
                IconImageSource = Device.RuntimePlatform.Equals("Android") ? "ic_person_white_18dp.png" :
                Device.RuntimePlatform.Equals("iOS") || Device.RuntimePlatform.Equals("UWP") ? "PersonIcon.png" : "",
                Title = Device.RuntimePlatform.Equals("UWP") ? AppResources.PageSettings : ""
            });
            tabPage.Children.Add(new AboutUs
            {
                IconImageSource = Device.RuntimePlatform.Equals("Android") ? "ic_import_contacts_white_18dp.png" :
                Device.RuntimePlatform.Equals("iOS") || Device.RuntimePlatform.Equals("UWP") ? "ContactsIcon.png" : "",
                Title = Device.RuntimePlatform.Equals("UWP") ? AppResources.PageAboutUs : ""
            });

            // The NavigationPage wrapper provides a navigation stack above the tabs and uses the
            // same black and white bar colours.
            Current.MainPage = new NavigationPage(tabPage)
            {
                BarBackgroundColor = Color.Black,
                BarTextColor = Color.White
            };
        }

        /// <summary>
        /// The lifecycle hooks are empty, so start, sleep and resume do nothing beyond the base
        /// behaviour.
        /// </summary>
        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
