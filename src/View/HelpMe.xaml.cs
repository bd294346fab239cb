/*
 * Fills the slHelp layout in code with nine title-and-explanation label pairs, then three help
 * images. Each Add appends to the end of slHelp, so the order of the calls is the order shown on
 * screen. Image file names depend on the runtime platform.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FlueApp.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpMe : BasePage
    {
        public HelpMe()
        {
            // Must run first, since slHelp is only assigned by InitializeComponent and every
            // later Add would otherwise hit null.
            InitializeComponent();

            // Each call appends two labels, so these nine calls give eighteen labels in the order
            // listed here.
            AddHelpItem(Lang.AppResources.StartLength, Lang.AppResources.StartLength_help);
            AddHelpItem(Lang.AppResources.TotalVerticalHeight, Lang.AppResources.TotalVerticalHeight_help);
            AddHelpItem(Lang.AppResources.TotalHorizontalLength, Lang.AppResources.TotalHorizontalLength_help);
            AddHelpItem(Lang.AppResources.HorizontalFlue, Lang.AppResources.HorizontalFlue_help);

            AddHelpItem(Lang.AppResources.Bends90degHorizontal, Lang.AppResources.Bends90degHorDirectionHelp);
            AddHelpItem(Lang.AppResources.Bends45_30degBendsHorizontalDirection, Lang.AppResources.Bends45_30degHorDirectionHelp);

            AddHelpItem(Lang.AppResources.Bends90deg, Lang.AppResources.Bends90degHelp);
            AddHelpItem(Lang.AppResources.Bends45_30degBendsVerticalDirection, Lang.AppResources.Bends45_30degHelp);

            AddHelpItem(Lang.AppResources.FluePipesUnder45_30Gradient, Lang.AppResources.FluePipes45or30Gradient_help);

            // Android gets the lowercase name "help1.png", iOS and UWP get "Help1.png", and any
            // other platform gets an empty string as source; the next two images follow the same
            // rule.
            slHelp.Children.Add(new Image()
                {
                    HorizontalOptions = LayoutOptions.Start,
                    Source = Device.RuntimePlatform.Equals("Android")? "help1.png" : 
                        Device.RuntimePlatform.Equals("iOS") || Device.RuntimePlatform.Equals("UWP") ?
                        "Help1.png" : ""
                });

            slHelp.Children.Add(new Image()
            {
                HorizontalOptions = LayoutOptions.Start,
                Source = Device.RuntimePlatform.Equals("Android") ? "help2.png" :
                        Device.RuntimePlatform.Equals("iOS") || Device.RuntimePlatform.Equals("UWP") ?
                        "Help2.png" : ""
            });

            slHelp.Children.Add(new Image()
            {
                HorizontalOptions = LayoutOptions.Start,
                Source = Device.RuntimePlatform.Equals("Android") ? "help3.png" :
                        Device.RuntimePlatform.Equals("iOS") || Device.RuntimePlatform.Equals("UWP") ?
                        "Help3.png" : ""
            });
        }

        /// <summary>
        /// Appends the title label and then the detail label, so each title sits directly above its
        /// text.
        /// </summary>
        private void AddHelpItem(string title, string detail)
        {
            // The resource is read by key and cast through OnPlatform<string>, so a missing
            // "FontBaseBold" key or a resource of another type throws here.
            slHelp.Children.Add(new Label() { Text = title, 
                FontFamily = (string)(OnPlatform<string>)Application.Current.Resources["FontBaseBold"],
                TextColor = Color.Black
                
            });

            // No FontFamily is set here, so only the title label gets the bold font.
            slHelp.Children.Add(new Label() { Text = detail, 
                TextColor = Color.Black,
            });
        }
    }
}
