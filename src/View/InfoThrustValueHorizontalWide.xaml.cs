/*
 * Code-behind for a compiled XAML page that derives from BasePage.
 */
using FlueApp.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FlueApp.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    
    public partial class InfoThrustValueHorizontalWide : BasePage
    {
		public InfoThrustValueHorizontalWide ()
		{
			// Builds this page's view tree from its paired XAML markup when the page is created.
			InitializeComponent ();
		}
	}
}
