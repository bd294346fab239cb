using Xamarin.Forms.Xaml;

namespace FlueApp.View {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Settings : BasePage {
        
        public Settings() {
            InitializeComponent();
            // The page binds to the shared view model, so settings edit App.FlueAppSystem
            // directly.
            this.BindingContext = App.FlueAppSystem;
        }
    }
}
