/*
 * Code-behind for a page that binds to a new StoreVM, sets platform-specific icons on its save and
 * email buttons, and refreshes the view model each time the page appears. The click handlers hand
 * the work to that same view model and report the outcome in alerts.
 */
using System;
using FlueApp.Lang;
using FlueApp.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FlueApp.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Store : BasePage
    {
        /// <summary>
        /// Same instance as BindingContext, so the handlers act on the data the page displays.
        /// </summary>
        private StoreVM storeVm;

        public Store()
        {
            InitializeComponent();
            BindingContext = storeVm = new StoreVM();
            // Android uses its own icon, iOS and UWP share one, and any other platform gets an
            // empty source.
            save.ImageSource = Device.RuntimePlatform.Equals("Android") ? "ic_save_white_18dp.png" :
                Device.RuntimePlatform.Equals("iOS") || Device.RuntimePlatform.Equals("UWP") ? "SaveButton.png" :
                "";
            email.ImageSource = Device.RuntimePlatform.Equals("Android") ? "ic_mail_white_18pt_2x.png" :
                Device.RuntimePlatform.Equals("iOS") || Device.RuntimePlatform.Equals("UWP") ? "MailButton.png" :
                "";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, not only the first.
            storeVm.EnrichModel();
        }

        async void OnSaveClicked(object sender, EventArgs e)
        {
            var isSaved = await storeVm.SaveStoredSystem(sender, storeVm.StoredSystem);
            // Any false result is shown as a missing customer name.
            if (!isSaved)
                await DisplayAlert(AppResources.Failure, AppResources.EnterCustomerName, AppResources.Ok);
            else
                await DisplayAlert(AppResources.Saved, AppResources.DataSaved, AppResources.Ok);
        }

        async void OnEmailClicked(object sender, EventArgs e)
        {
            // The dealer email is checked first, so when both values are missing only this alert
            // shows, and EmailStoredSystem is never called.
            if (string.IsNullOrEmpty(App.FlueAppSystem.DealerInfo.DealerEmail))
            {
                await DisplayAlert(AppResources.Failure, AppResources.NoDealerEmailError, AppResources.Ok);
                return;
            }

            if (string.IsNullOrEmpty(storeVm.StoredSystem.CustomerName))
            {
                await DisplayAlert(AppResources.Failure, AppResources.NoCustomerInformation, AppResources.Ok);
                return;
            }

            // A false result shows the not-sent alert, success shows nothing here.
            var sentEmail = await storeVm.EmailStoredSystem();
            if (!sentEmail)
                await DisplayAlert(AppResources.Failure, AppResources.EmailNotSentError, AppResources.Ok);
        }
    }
}
