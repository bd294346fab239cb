/*
 * Checks the language picker, the Help page reached from the main and THL pages, and the About us
 * tab, through Phone's text screen. The properties file is shared by all tests in a run, so the
 * chosen language carries from test to test; tests that change it put the default back in a
 * finally block.
 */
using System;
using FlueApp.Lang;
using FlueApp.ViewModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using static FlueApp.Tests.Phone;

namespace FlueApp.Tests
{
    /// <summary>
    /// The language switch, the Help pages and the About us tab.
    /// </summary>
    public class LanguageTests
    {
        [Fact]
        public void ChosenLanguageRebuildsThePagesAndIsKeptAcrossARestart()
        {
            // A plain Phone, without Start's reset, so the stored language is what the app starts
            // in.
            var phone = new Phone();
            try
            {
                // The English flag opens the list of 17 languages; choosing one rebuilds the tabs
                // and labels in that language.
                Assert.Equal(17, Rows(phone.Tap("flag_en.png")).Length);
                var german = phone.Tap("Deutsch");
                Assert.Contains("[1] *Hauptseite*  [2] Speichern  [3] Gespeichert  [4] Einstellungen  [5] Über uns", german);
                Assert.Contains("Gesamte vertikale Höhe (TVH)", german);

                phone.Tap("flag_de.png");
                var dutch = phone.Tap("Nederlands");
                Assert.Contains("[1] *Hoofdpagina*  [2] Opslaan  [3] Opgeslagen  [4] Instellingen  [5] Over ons", dutch);
                Assert.Contains("Totale verticale hoogte (TVH)", dutch);

                // The properties are saved and a new Phone starts the app again, which must come
                // up in Dutch from the stored name.
                Application.Current.SavePropertiesAsync().Wait();
                phone = new Phone();
                Assert.Contains("flag_nl.png", phone.Text);
                Assert.Contains("Passende haarden", phone.Text);

                phone.Tap("flag_nl.png");
                Assert.Contains("[1] *Main*  [2] Store", phone.Tap("English"));
            }
            finally
            {
                // Put English back and save it, so later tests that look for English names find
                // them.
                App.FlueAppSystem.CultureName = FlueAppSystemsVM.DefaultCultureName;
                Application.Current.SavePropertiesAsync().Wait();
            }
        }

        [Fact]
        public void HelpFromTheMainAndThlPagesShowsEachTermWithItsText()
        {
            var phone = Start();
            var help = phone.Tap("HelpButton.png").Replace("\r", "");
            phone.Back();
            // A null name taps the first control after the THL label, its current value, which
            // opens the THL page.
            phone.Tap(null, THL);

            // Both Help buttons must give the same page, listing each term followed on the next
            // line by its help text.
            Assert.Equal(help, phone.Tap("HelpButton.png").Replace("\r", ""));
            Assert.StartsWith("== Help ==", help);
            Assert.Contains($"{AppResources.StartLength}\n{AppResources.StartLength_help}\n", help);
            Assert.Contains($"{AppResources.TotalVerticalHeight}\n{AppResources.TotalVerticalHeight_help}\n", help);
            Assert.Contains($"{AppResources.TotalHorizontalLength}\n{AppResources.TotalHorizontalLength_help}\n", help);
            Assert.Contains($"{AppResources.HorizontalFlue}\n{AppResources.HorizontalFlue_help}\n", help);
            Assert.Contains($"{AppResources.Bends90degHorizontal}\n{AppResources.Bends90degHorDirectionHelp}\n", help);
            Assert.Contains($"{AppResources.Bends45_30degBendsHorizontalDirection}\n{AppResources.Bends45_30degHorDirectionHelp}\n", help);
            Assert.Contains($"{AppResources.Bends90deg}\n{AppResources.Bends90degHelp}\n", help);
            Assert.Contains($"{AppResources.Bends45_30degBendsVerticalDirection}\n{AppResources.Bends45_30degHelp}\n", help);
            Assert.Contains($"{AppResources.FluePipesUnder45_30Gradient}\n{AppResources.FluePipes45or30Gradient_help}\n", help);
        }

        [Fact]
        public void AboutUsShowsItsTextsAndTheVersionLine()
        {
            var about = new Phone().Tap("About us").Replace("\r", "");

            Assert.Contains(AppResources.AboutUs + "\n" + AppResources.AboutApp + "\n", about);
            // The version line is built from the Xamarin.Essentials AppInfo and DeviceInfo values.
            Assert.Contains($"Version: {AppInfo.VersionString}\n{DeviceInfo.Platform} {DeviceInfo.VersionString}\n", about);
        }

        [Fact]
        public void StoredNameThatIsNoCultureAndNoStoredNameBothGiveEnglish()
        {
            new Phone();
            var properties = Application.Current.Properties;
            try
            {
                // A stored value that names no culture falls back to English.
                properties[FlueAppSystemsVM.StorageKey] = "no culture";
                Assert.Equal("en", App.FlueAppSystem.CultureName);
                Assert.Equal("en", AppResources.Culture.Name);

                properties.Remove(FlueAppSystemsVM.StorageKey);
                Assert.Equal("en", App.FlueAppSystem.CultureName);
                // Reading CultureName with nothing stored both gives English and stores it.
                Assert.Equal("en", properties[FlueAppSystemsVM.StorageKey]);
            }
            finally
            {
                properties[FlueAppSystemsVM.StorageKey] = FlueAppSystemsVM.DefaultCultureName;
            }
        }
    }
}
