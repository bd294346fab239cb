using System;
using System.IO;
using System.Linq;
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
        public const string STL = "Start length (STL)", TVH = "Total vertical height (TVH)", THL = "Total horizontal length (THL)";
        public const string Stl01 = "Start length up to 0.5 m [STL = 0.1]";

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

        /// <summary>
        /// A fresh start, reset, then the given fireplace (from all systems), STL, TVH and
        /// horizontal flue chosen on their pages.
        /// </summary>
        public static Phone Start(string fireplace = null, string stl = null, string tvh = null, string horizontalFlue = null)
        {
            var phone = new Phone();
            phone.Tap("ResetButton.png");
            if (fireplace != null)
            {
                phone.Tap("switch: off");
                phone.Tap("Select");
                phone.Tap(fireplace);
            }
            if (stl != null)
            {
                phone.Tap(null, STL);
                phone.Tap(stl);
            }
            if (tvh != null)
            {
                phone.Tap(null, TVH);
                phone.Tap(tvh);
            }
            if (horizontalFlue != null)
            {
                phone.Tap(null, THL);
                Pick(phone, "Horizontal flue (m)", horizontalFlue);
                phone.Back();
            }
            return phone;
        }

        public static void Pick(Phone phone, string label, string value)
        {
            phone.Tap(null, label);
            phone.Tap(value);
        }

        public static string[] Rows(string screen)
        {
            return Regex.Matches(screen, @"^\[\d+\] (.*?)\r?$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
        }

        /// <summary>
        /// The text of the first control after the label.
        /// </summary>
        public static string Shown(string screen, string label)
        {
            return Regex.Match(screen.Substring(screen.IndexOf(label)), @"\[\d+\] (.*?)\r?$", RegexOptions.Multiline).Groups[1].Value;
        }
    }
}
