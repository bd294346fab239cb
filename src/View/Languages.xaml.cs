/*
 * Lets the user pick a language: a tapped cell's StyleId becomes the view model's culture name,
 * then the page closes and the app refreshes.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace  FlueApp.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Languages : BasePage
    {
        public Languages()
        {
            InitializeComponent();
        }

        private async void OnTapped(object sender, EventArgs e)
        {
            // Taps from non-cell senders, or with any other binding context, are ignored.
            if (sender is ViewCell vc)
            {
                if (BindingContext is ViewModel.FlueAppSystemsVM vm)
                {
                    vm.CultureName = vc.StyleId;
                    await App.Current.MainPage.Navigation.PopAsync();
                    App.Refresh();
                }
            }
        }
    }
}
