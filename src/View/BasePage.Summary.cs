using Xamarin.Essentials;
using Xamarin.Forms;

namespace FlueApp.View {
    /// <summary>
    /// Shared base for the app's pages; currently adds nothing to ContentPage.
    /// </summary>
    public partial class BasePage : ContentPage {
        
    }
}
