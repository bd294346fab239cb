using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FlueApp.View {
    public partial class Result : BasePage {
    }
}
