/*
 * Sets a platform-specific mail icon, swaps this page for a Store page when the mail button is
 * clicked, and opens an info page matching the selected system's flue adjustment.
 */
using System;
using FlueApp.Lang;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FlueApp.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Result : BasePage
	{
		public Result()
		{
			InitializeComponent();
			// Android and iOS/UWP use different image files; any other platform gets an empty
			// source.
			email.ImageSource =
				Device.RuntimePlatform.Equals("Android") ? "ic_mail_white_18pt_2x.png" :
				Device.RuntimePlatform.Equals("iOS") || Device.RuntimePlatform.Equals("UWP") ? "MailButton.png" : "";
		}

		async void Email_Clicked(object sender, EventArgs e)
		{
			await Navigation.PushAsync(new Store() { Title = AppResources.Result });
			// Removed after the push, so going back from Store skips this page.
			Navigation.RemovePage(this);
		}

		private async void ShowInfo(object sender, EventArgs e)
		{
			Page page;

			switch (App.FlueAppSystem.SelectedSystem.FlueAdjustment)
			{
				case FlueApp.Model.FlueAdjustment.StuwWaardeHorizontalWide:
					page = new InfoThrustValueHorizontalWide();
					break;

				case FlueApp.Model.FlueAdjustment.StuwWaardeVerticalWide:
					page = new InfoThrustValueVerticalWide();
					break;

				case FlueApp.Model.FlueAdjustment.StuwWaardeCeilingPlateWide:
					page = new InfoThrustValueCeilingPlateWide();
					break;

				case FlueApp.Model.FlueAdjustment.StuwWaardeVerticalSlide:
					page = new InfoThrustValueVerticalSlide();
					break;

				// Other adjustments have no info page, so nothing opens.
				default:
					return;
			}

			await Navigation.PushAsync(page);
		}
	}
}
