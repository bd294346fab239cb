/*
 * Shows the stored flue systems and lets the user load one into the shared App.FlueAppSystem or
 * delete one. Tapping a row copies the system into viewModel.StoredSystem, and OnLoadSelection
 * then copies its fireplace, bend, pipe and customer settings into App.FlueAppSystem before
 * switching to the first tab. A context-menu delete asks for confirmation, removes the entry by
 * title, saves the remaining list and reloads it.
 */
using System;
using System.Linq;
using FlueApp.Model;
using FlueApp.ViewModel;
using FlueApp.Lang;
using Xamarin.Forms;
namespace FlueApp.View
{
    public partial class Stored : BasePage
    {
        private StoredVM viewModel;
        public Stored()
        {
            InitializeComponent();
            BindingContext = viewModel = new StoredVM();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The list is reloaded every time the page appears, so changes saved elsewhere show up
            // here.
            viewModel.LoadStoredSystemsCommand.Execute(null);
        }
        void OnLoadSelection(object sender, System.EventArgs e)
        {
            if(viewModel.StoredSystem == null)
                return;
            // Wait() blocks until SetSystem finishes, so the selection assignments below run only
            // after it completes.
            App.FlueAppSystem.SetSystem(viewModel.StoredSystem.Fireplace).Wait();
            App.FlueAppSystem.SelectedBends4530 = viewModel.StoredSystem.SelectedBends4530;
            App.FlueAppSystem.SelectedBends90 = viewModel.StoredSystem.SelectedBends90;
            App.FlueAppSystem.SelectedDeg4530HorizontalBend = viewModel.StoredSystem.SelectedDeg4530HorizontalBend;
            App.FlueAppSystem.SelectedDeg90HorizontalBend = viewModel.StoredSystem.SelectedDeg90HorizontalBend;
            App.FlueAppSystem.SelectedSTL = viewModel.StoredSystem.SelectedSTL;
            App.FlueAppSystem.SelectedFluePipes4530 = viewModel.StoredSystem.SelectedFluePipes4530;
            App.FlueAppSystem.SelectedHF = viewModel.StoredSystem.SelectedHF;
            App.FlueAppSystem.SelectedTVH = viewModel.StoredSystem.SelectedTVH;
            App.FlueAppSystem.CustomerName = viewModel.StoredSystem.CustomerName;
            App.FlueAppSystem.CustomerEmail = viewModel.StoredSystem.CustomerEmail;
            App.FlueAppSystem.PurchaseNumber = viewModel.StoredSystem.PurchaseNumber;
            App.FlueAppSystem.LifeCycle = viewModel.StoredSystem.LifeCycle;
            // When the page is hosted in a TabbedPage, the first tab is shown after loading.
            if (Parent is TabbedPage tabbedPage)
            {
                tabbedPage.CurrentPage = tabbedPage.Children[0];
            }
        }
        void OnRemoveSelection(object sender, System.EventArgs e)
        {
            if (!(((MenuItem)sender).CommandParameter is StoredModel system))
                return;
            viewModel.StoredSystem = system;
            if (viewModel.StoredSystem == null)
                return;
            if(IsBusy)
                return;
            bool result = false;
            // BeginInvokeOnMainThread queues the lambda, so the lines after it run without waiting
            // for the user's answer.
            Device.BeginInvokeOnMainThread(async () =>
            {
                result = await DisplayAlert(AppResources.Delete, viewModel.StoredSystem.Title ?? "", AppResources.Ok, AppResources.Cancel);
                if (result == true)
                {
                    // Entries are matched by Title, so only the first entry with that title is
                    // removed.
                    var storedSystem = viewModel.StoredSystems.FirstOrDefault(r => r.Title == viewModel.StoredSystem.Title);
                    if (storedSystem != null)

                        viewModel.StoredSystems.Remove(storedSystem);
                    await App.FlueAppSystem.StoredSystemStore.SaveSystemsAsync(viewModel.StoredSystems);
                }
            });
            storedFireplaces.SelectedItem = null;
            IsBusy = false;
            viewModel.LoadStoredSystemsCommand.Execute(null);
        }
        private void StoredFireplacesOnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            // Clearing the selection lets the same row raise ItemSelected again when tapped twice;
            // the null that clearing raises is caught by the type check below.
            storedFireplaces.SelectedItem = null;
            if (!(args.SelectedItem is StoredModel system))
                return;
            viewModel.StoredSystem = system;
            OnLoadSelection(sender, args);
        }
    }
}
