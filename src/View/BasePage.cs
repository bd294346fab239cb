/*
 * Base for the app's pages: binds each to the shared App.FlueAppSystem object and sets a gray
 * background.
 */
using Xamarin.Forms;

namespace FlueApp.View
{
    public abstract partial class BasePage : ContentPage
    {
        public BasePage()
        {
            this.BindingContext = App.FlueAppSystem;
            this.BackgroundColor = Color.Gray;
        }
    }
}
