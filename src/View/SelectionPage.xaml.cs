/*
 * Lists selectable entries, hides the no-data label when there is at least one entry, and can show
 * a header. Picking an entry runs the given command with its name, then pops this page.
 */
using System;
using System.Collections.ObjectModel;
using FlueApp.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FlueApp.View {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectionPage : BasePage {
        private Command<string> _command;
        public SelectionPage(ObservableCollection<SelectionModel> items, Command<string> command) {
            InitializeComponent();
            selectionView.ItemSelected += OnItemSelected;
            selectionView.ItemsSource = items;
            _command = command;

            // The loop only checks whether the source is non-empty: it returns at the first item.
            foreach (var e in selectionView.ItemsSource) {
                lblNoData.IsVisible = false;
                return;
            }
        }
        public SelectionPage(ObservableCollection<SelectionModel> items, Command<string> command, string header) : this(items, command) {
            // A null or empty header leaves the header section untouched.
            if (string.IsNullOrEmpty(header)) return;
            lblHeader.Text = header;
            slHeader.IsVisible = true;
        }
        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs args) {
            // Clearing the selection raises this event with null, which is ignored here.
            if (!(args.SelectedItem is SelectionModel selEntry)) return;
            _command.Execute(selEntry.Name);
            await Navigation.PopAsync();
            // Prevents a background in iOS
            selectionView.SelectedItem = null;
        }
    }
}
