using Xunit;

namespace FlueApp.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheFiveTabsAndTheMainPageControls()
        {
            var phone = new Phone();

            Assert.Contains("[1] *Main*  [2] Store  [3] Stored  [4] Settings  [5] About us", phone.Text);
            foreach (var control in new[] { "ResetButton.png", "HelpButton.png", "flag_en.png", "switch: off", "Flue", "All", "Pipe 100/150", "Pipe 130/200" })
            {
                Assert.Matches(@"\[\d+\] " + System.Text.RegularExpressions.Regex.Escape(control), phone.Text);
            }
        }
    }
}
