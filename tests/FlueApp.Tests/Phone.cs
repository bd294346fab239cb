using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FlueApp.Tests
{
    /// <summary>
    /// Starts the app as stubs/Host does and works its text screen by the controls' names.
    /// </summary>
    public class Phone
    {
        public Screen Screen { get; }
        public string Text { get; private set; }

        [ModuleInitializer]
        internal static void UseFreshAppData()
        {
            var folder = Path.Combine(Path.GetTempPath(), "FlueApp.Tests." + Guid.NewGuid());
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
        }

        public Phone()
        {
            Platform.Init();
            new App();
            Screen = new Screen();
            Text = Screen.Show();
        }

        /// <summary>
        /// Activates the control shown as "[N] name" (typing text into it when given).
        /// </summary>
        public string Tap(string name, string text = null)
        {
            var match = Regex.Match(Text, @"\[(\d+)\] \*?" + Regex.Escape(name) + @"(?=\*|  | \(disabled\)|\r?$)", RegexOptions.Multiline);
            Assert.True(match.Success, $"No control {name} on:\n{Text}");
            Screen.Command(match.Groups[1].Value + (text == null ? "" : " " + text));
            return Text = Screen.Show();
        }

        public string Back()
        {
            Screen.Command("back");
            return Text = Screen.Show();
        }
    }
}
