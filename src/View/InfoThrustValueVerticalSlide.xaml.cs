/*
 * Code-behind for a XAML page built on BasePage; the constructor only loads its compiled layout.
 */
using FlueApp.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FlueApp.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfoThrustValueVerticalSlide : BasePage
    {
        public InfoThrustValueVerticalSlide()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
