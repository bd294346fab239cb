/*
 * Lets the user pick values for flue parts (sloped pipes, vertical and horizontal bends,
 * horizontal flue) from numeric lists held by a shared view model. Each click handler builds
 * SelectionModel items from one list and pushes a SelectionPage with a command that writes the
 * picked value back to the matching Selected property. The view model is also the page's binding
 * context.
 */
using FlueApp.Model;
using FlueApp.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FlueApp.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TotalHorizontalLength : BasePage
    {
        /// <summary>
        /// Kept so the click handlers can write selections to the same instance used for binding.
        /// </summary>
        FlueAppSystemsVM vm;

        public TotalHorizontalLength(FlueAppSystemsVM vm)
        {
            InitializeComponent();
            // Assigns field and binding context in one step, so both refer to the same view model.
            BindingContext = this.vm = vm;
        }

        async void HelpButtonClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new HelpMe());
        }

        private async void FluePipesUnder4530Clicked(object sender, EventArgs eventArgs)
        {

            // The command gets the picked item's name and parses it back to double; 1.5 becomes
            // "1.5" and back to 1.5, both steps using the current culture. A name that is not a
            // number would throw here.
            var command = new Command<string>(x => vm.SelectedFluePipes4530 = Convert.ToDouble(x));
            // A new collection is built on each click, so the page shows the list as it is at that
            // moment.
            await Navigation.PushAsync(new SelectionPage(new ObservableCollection<SelectionModel>(vm.FluePipes4530s.Select(x => new SelectionModel { Name = x.ToString() })), command) { Title = Lang.AppResources.FluePipesUnder45_30Gradient });
        }
        private async void Bends4530VClicked(object sender, EventArgs eventArgs)
        {

            var command = new Command<string>(x => vm.SelectedBends4530 = Convert.ToDouble(x));
            await Navigation.PushAsync(new SelectionPage(new ObservableCollection<SelectionModel>(vm.Bends4530s.Select(x => new SelectionModel { Name = x.ToString() })), command) { Title = Lang.AppResources.Bends45_30degBendsVerticalDirection });
        }
        private async void Deg90BendsClicked(object sender, EventArgs eventArgs)
        {

            var command = new Command<string>(x => vm.SelectedBends90 = Convert.ToDouble(x));
            await Navigation.PushAsync(new SelectionPage(new ObservableCollection<SelectionModel>(vm.Bends90s.Select(x => new SelectionModel { Name = x.ToString() })), command) { Title = Lang.AppResources.Bends90deg });
        }

        private async void Bends4530HClicked(object sender, EventArgs eventArgs)
        {

            // Horizontal bends use their own list and property, separate from the vertical ones
            // above.
            var command = new Command<string>(x => vm.SelectedDeg4530HorizontalBend = Convert.ToDouble(x));
            await Navigation.PushAsync(new SelectionPage(new ObservableCollection<SelectionModel>(vm.Bends4530HorizontalDirs.Select(x => new SelectionModel { Name = x.ToString() })), command) { Title = Lang.AppResources.Bends45_30degBendsHorizontalDirection });
        }
        private async void Deg90HorDirClicked(object sender, EventArgs eventArgs)
        {

            var command = new Command<string>(x => vm.SelectedDeg90HorizontalBend = Convert.ToDouble(x));
            await Navigation.PushAsync(new SelectionPage(new ObservableCollection<SelectionModel>(vm.Bends90HorizontalDirs.Select(x => new SelectionModel { Name = x.ToString() })), command) { Title = Lang.AppResources.Bends90degHorizontal });
        }
        private async void HorizontalFlueClicked(object sender, EventArgs eventArgs)
        {

            var command = new Command<string>(x => vm.SelectedHF = Convert.ToDouble(x));
            // Horizontal flue values follow the same pick-and-parse path as the other handlers.
            await Navigation.PushAsync(new SelectionPage(new ObservableCollection<SelectionModel>(vm.HFs.Select(x => new SelectionModel { Name = x.ToString() })), command) { Title = Lang.AppResources.HorizontalFlue });
        }


    }
}
