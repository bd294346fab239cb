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
        /// Activates the control shown as "[N] name" (any name when null), the first one after
        /// the text "after".
        /// </summary>
        public string Tap(string name, string after = null)
        {
            return Run(Find(name == null ? "" : Regex.Escape(name) + @"(?=\*|  | \(disabled\)|\r?$)", after));
        }

        /// <summary>
        /// Types the text into the first entry after the label.
        /// </summary>
        public string Type(string label, string text)
        {
            return Run(Find("entry:", label) + " " + text);
        }

        public string Back()
        {
            return Run("back");
        }

        string Find(string pattern, string after)
        {
            var start = after == null ? 0 : Text.IndexOf(after);
            Assert.True(start >= 0, $"No {after} on:\n{Text}");
            var match = new Regex(@"\[(\d+)\] \*?" + pattern, RegexOptions.Multiline).Match(Text, start);
            Assert.True(match.Success, $"No control {pattern} after {after} on:\n{Text}");
            return match.Groups[1].Value;
        }

        string Run(string command)
        {
            Screen.Command(command);
            return Text = Screen.Show();
        }
    }
}
