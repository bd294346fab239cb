using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FlueApp.View {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("View\\Result.xaml")]
    public partial class Result : BasePage {
    }
}
