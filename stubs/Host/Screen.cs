// Stand-in for the phone's screen: prints the page on top as text, numbers its controls and
// activates them from typed commands, as taps and typing would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    public class Screen
    {
        readonly List<Action<string>> _controls = new List<Action<string>>();
        AlertArguments _alert;
        Page _shown;

        public Screen()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => _alert = alert);
        }

        /// <summary>
        /// The open alert, else the page on top: its labels as text and its controls numbered.
        /// </summary>
        public string Show()
        {
            _controls.Clear();
            var text = new StringBuilder();
            if (_alert != null)
            {
                var alert = _alert;
                text.AppendLine($"== {alert.Title} ==").AppendLine(alert.Message);
                var buttons = new List<string>();
                if (alert.Accept != null)
                    buttons.Add(Control(() => { _alert = null; alert.SetResult(true); }) + alert.Accept);
                if (alert.Cancel != null)
                    buttons.Add(Control(() => { _alert = null; alert.SetResult(false); }) + alert.Cancel);
                return text.AppendLine(string.Join("  ", buttons)).ToString();
            }

            var navigation = (NavigationPage)Application.Current.MainPage;
            var page = navigation.CurrentPage;
            text.AppendLine($"== {page.Title} ==");
            if (page is TabbedPage tabs)
            {
                text.AppendLine(string.Join("  ", tabs.Children.Select(tab =>
                    Control(() => tabs.CurrentPage = tab) + (tab == tabs.CurrentPage ? $"*{tab.Title}*" : tab.Title))));
                page = tabs.CurrentPage;
            }
            // Disappearing and Appearing are sent here, when Show first finds another page on top,
            // not at navigation time as on a phone.
            if (page != _shown)
            {
                _shown?.SendDisappearing();
                _shown = page;
                ((IVisualElementController)page).IsPlatformEnabled = true;
                page.SendAppearing();
                // Appearing may have opened an alert, so Show starts again to print the alert in
                // place of the page.
                if (_alert != null)
                    return Show();
            }
            foreach (var line in Lines(page))
                text.AppendLine(line);
            return text.ToString();
        }

        /// <summary>
        /// "N" activates control N, "N text" types the text into entry N, "back" goes back.
        /// </summary>
        public void Command(string command)
        {
            if (command == "back" && _alert == null)
            {
                Application.Current.MainPage.Navigation.PopAsync();
                return;
            }
            var parts = command.Split(new[] { ' ' }, 2);
            if (int.TryParse(parts[0], out var number) && number >= 1 && number <= _controls.Count)
                _controls[number - 1](parts.Length > 1 ? parts[1] : "");
            else
                Console.WriteLine("Unknown command: " + command);
        }

        string Control(Action action) => Control(text => action());

        string Control(Action<string> action)
        {
            _controls.Add(action);
            return $"[{_controls.Count}] ";
        }

        IEnumerable<string> Lines(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            switch (element)
            {
                case Label label:
                    if (!string.IsNullOrEmpty(label.Text))
                        yield return label.Text;
                    break;
                case Button button:
                    var name = !string.IsNullOrEmpty(button.Text) ? button.Text :
                        (button.ImageSource as FileImageSource)?.File ?? button.StyleId;
                    yield return Control(() => { if (button.IsEnabled) ((IButtonController)button).SendClicked(); })
                        + name + (button.IsEnabled ? "" : " (disabled)");
                    break;
                case Image image:
                    var tap = image.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                    if (tap != null)
                        yield return Control(() => tap.SendTapped(image)) + ((image.Source as FileImageSource)?.File ?? "image");
                    break;
                case Switch toggle:
                    yield return Control(() => toggle.IsToggled = !toggle.IsToggled) + "switch: " + (toggle.IsToggled ? "on" : "off");
                    break;
                case Entry entry:
                    yield return Control(text => entry.Text = text) + "entry: " + entry.Text;
                    break;
                case ListView list:
                    foreach (var cell in ((ITemplatedItemsView<Cell>)list).TemplatedItems)
                        yield return Control(() => list.SelectedItem = cell.BindingContext) + Row(cell);
                    break;
                case TableView table:
                    foreach (var section in table.Root)
                    {
                        yield return section.Title;
                        foreach (var cell in section)
                            yield return Control(() => ((ITableViewController)table).Model.RowSelected(cell)) + Row(cell);
                    }
                    break;
                case StackLayout stack when stack.Orientation == StackOrientation.Horizontal:
                    var line = string.Join("  ", stack.Children.SelectMany(Lines));
                    if (line.Length > 0)
                        yield return line;
                    break;
                case Grid grid:
                    foreach (var row in grid.Children.GroupBy(Grid.GetRow).OrderBy(row => row.Key))
                        yield return string.Join("  ", row.SelectMany(Lines));
                    break;
                default:
                    foreach (var child in ((IElementController)element).LogicalChildren)
                        foreach (var childLine in Lines(child))
                            yield return childLine;
                    break;
            }
        }

        /// <summary>
        /// A list or table row: its labels, then its context actions numbered.
        /// </summary>
        string Row(Cell cell)
        {
            var text = cell is ViewCell viewCell ? string.Join("  ", Lines(viewCell.View)) : "";
            foreach (var action in cell.ContextActions)
                text += "  " + Control(() => ((IMenuItemController)action).Activate()) + action.Text;
            return text;
        }
    }
}
