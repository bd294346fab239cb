#pragma warning disable 1591

namespace FlueApp.View {
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class Settings : FlueApp.View.BasePage {
        
        public Settings() {
            InitializeComponent();
            this.BindingContext = App.FlueAppSystem;
        }
    }
}
