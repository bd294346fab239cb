/*
 * Code-behind for the app's main screen. Each button handler either pushes another page or builds
 * a SelectionPage from lists held in the shared App.FlueAppSystem object. Each SelectionPage
 * receives a Command<string> that writes the chosen name back into that same object. Every
 * selection and the reset therefore act on one shared state, which the Result and
 * TotalHorizontalLength pages can then work from.
 */
using System;
using System.Linq;
using FlueApp.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using FlueApp.Model;
using FlueApp.Lang;

namespace FlueApp.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : BasePage
    {
        public MainPage()
        {
            InitializeComponent();

            // File names differ only in case: lowercase on Android and capitalized on iOS and UWP.
            // Any other platform gets no file name at all.
            imgAllFireplaces.Source = Device.RuntimePlatform.Equals("Android") ? "wrench.png" : Device.RuntimePlatform.Equals("iOS") || Device.RuntimePlatform.Equals("UWP") ? "Wrench.png" : "";

        }

        private async void HelpButtonClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new HelpMe());
        }

        /// <summary>
        /// Zeroes every numeric selection and clears the selected system on the shared object. The
        /// option lists, such as TVHs, STLs and Systems, are left untouched.
        /// </summary>
        private void ResetButtonClicked(object sender, EventArgs e)
        {
            App.FlueAppSystem.SelectedBends4530 = 0.0;
            App.FlueAppSystem.SelectedBends90 = 0.0;
            App.FlueAppSystem.SelectedDeg4530HorizontalBend = 0.0;
            App.FlueAppSystem.SelectedDeg90HorizontalBend = 0.0;
            App.FlueAppSystem.SelectedFluePipes4530 = 0.0;
            App.FlueAppSystem.SelectedHF = 0.0;
            App.FlueAppSystem.SelectedSTL = 0.0;
            App.FlueAppSystem.SelectedSystem = null;
            App.FlueAppSystem.SelectedTVH = 0.0;
          
        }

        private async void ResultButtonOnClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Result());
        }

        /// <summary>
        /// The list shows each TVHs entry as text, and the command parses the picked text back into
        /// SelectedTVH.
        /// </summary>
        public async void TvhButtonOnClicked(object sender, System.EventArgs eventArgs)
        {
 
            Command<string> selectCommand = new Command<string>((x) =>
            {
                App.FlueAppSystem.SelectedTVH = Convert.ToDouble(x);

            });
            await Navigation.PushAsync(new SelectionPage(new ObservableCollection<SelectionModel>(App.FlueAppSystem.TVHs.Select(x => new
                SelectionModel { Name = x.ToString() })), selectCommand)
            { Title = AppResources.SelectVerticalHeight });
        }

        private async void StlButtonOnClicked(object sender, System.EventArgs eventArgs)
        {
            Command<string> selectCommand = new Command<string>((x) =>
            {  
                // The picked name is a key from STLs, so the indexer maps it back to the value
                // stored under that key.
                App.FlueAppSystem.SelectedSTL = App.FlueAppSystem.STLs[x];

            });
            await Navigation.PushAsync(new SelectionPage(new ObservableCollection<SelectionModel>(App.FlueAppSystem.STLs.Select(x => new
                SelectionModel { Name = x.Key.ToString() })), selectCommand)
            { Title = AppResources.SelectStartLength });
        }

        private async void FireplaceButtonOnClicked(object sender, System.EventArgs eventArgs)
            {
            // While the shared object reports IsBusy, the click is ignored and no selection page
            // opens.
            if (App.FlueAppSystem.IsBusy)
            {
                return;
            }
            // The lambda is async, so Execute returns before SetSystem finishes; the IsBusy check
            // above is what stops a second page from opening during that time.
            Command<string> selectCommand = new Command<string>(async (fpName) =>
            {
                await App.FlueAppSystem.SetSystem(fpName);
            });
            Page page = null;
            if (chkAllFireplaces.IsToggled)
            {
                page = new SelectionPage(new ObservableCollection<SelectionModel>(App.FlueAppSystem.Systems.Select(x => new
                    SelectionModel { Name = x.Name }))
                    , selectCommand)
                { Title = AppResources.SelectFireplace };
            }
            else
            {

                // With the switch off, only fireplaces whose ProductLifeCycle is InProduction are
                // listed; switching it on lists every system.
                page = new SelectionPage(new ObservableCollection<SelectionModel>(App.FlueAppSystem.Systems.Where(x => x.ProductLifeCycle == (int)FlueAppSystemModel.ProductLifeCycles.InProduction).Select(x => new
                    SelectionModel { Name = x.Name }))
                    , selectCommand)
                { Title = AppResources.SelectFireplace };
            }
            if(page != null)
            {
            await Navigation.PushAsync(page);
            }
        }

        private async void ThlButtonOnClicked(object sender, System.EventArgs eventArgs)
        {
            await Navigation.PushAsync(new TotalHorizontalLength(App.FlueAppSystem) { Title = AppResources.TotalHorizontalLength});
        }

        /// <summary>
        /// The button's own text decides the pipe filter. For example, text equal to
        /// AppResources.Pipe130 gives p130200, and text matching neither resource keeps the default
        /// PipeType.all.
        /// </summary>
        private async void MatchingFPsXButton_Clicked(object sender, EventArgs e)
        {
            String pipeTypeString = ((Button)sender).Text;
            FlueAppSystemsVM.PipeType pt = FlueAppSystemsVM.PipeType.all;
            if(pipeTypeString.Equals(AppResources.Pipe100))
            {
                pt = FlueAppSystemsVM.PipeType.p110150;
            }
            else if (pipeTypeString.Equals(AppResources.Pipe130))
            {
                pt = FlueAppSystemsVM.PipeType.p130200;
            }

            Command<string> selectCommand = new Command<string>(async(fpName) =>
            {
                await App.FlueAppSystem.SetSystem(fpName);
            });

            // Only fireplaces matching the chosen pipe type are listed, and the button text is
            // passed on to the SelectionPage as well.
            System.Collections.Generic.ICollection<String> matchingFireplaces = App.FlueAppSystem.GetMatchingFireplaces(pt);

            await Navigation.PushAsync(new SelectionPage(new ObservableCollection<SelectionModel>(matchingFireplaces.Select(x => new
                    SelectionModel { Name = x }))
                    , selectCommand,pipeTypeString)
            { Title = AppResources.MatchingFireplaces });


        }

        private async void LanguageButtonClicked(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new Languages());
        }
    }
}
