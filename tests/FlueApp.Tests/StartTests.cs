/*
 * After a reset, checks that the tab row marks Main as current and that each main page control
 * appears as a numbered entry.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace FlueApp.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheFiveTabsAndTheMainPageControls()
        {
            var phone = new Phone();
            phone.Tap("ResetButton.png");

            Assert.Contains("[1] *Main*  [2] Store  [3] Stored  [4] Settings  [5] About us", phone.Text);
            foreach (var control in new[] { "HelpButton.png", "flag_en.png", "switch: off", "Select", "Flue", "All", "Pipe 100/150", "Pipe 130/200" })
            {
                // Any number is accepted, so control order doesn't matter; escaping keeps the dots
                // in file names literal.
                Assert.Matches(@"\[\d+\] " + Regex.Escape(control), phone.Text);
            }
            // The catalogue has loaded: the fireplace button is enabled.
            Assert.DoesNotContain("Select (disabled)", phone.Text);
        }
    }
}
