/*
 * Drives the app through Phone taps and typed entries, and checks saved results by reading
 * App.FlueAppSystem.StoredSystemStore directly. StartWithEmptyStore empties that shared store
 * before choosing a system, so each test that uses it begins with no saved entries. SaveAs runs
 * the whole save flow, including the confirmation. Dealer settings and stored entries outlive a
 * new Phone, which is how persistence is checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FlueApp.Lang;
using FlueApp.Model;
using Xunit;
using static FlueApp.Tests.Phone;

namespace FlueApp.Tests
{
    /// <summary>
    /// Saving, e-mailing, listing, loading and deleting results, and the dealer settings.
    /// </summary>
    public class StoreTests
    {
        static List<StoredModel> Saved()
        {
            // Blocks on the async read and copies the entries into a list so tests can index and
            // count them.
            return App.FlueAppSystem.StoredSystemStore.GetSystemsAsync().Result.ToList();
        }

        /// <summary>
        /// An empty store and Model 60 chosen with STL 0.1, TVH 3 and THL 2.
        /// </summary>
        static Phone StartWithEmptyStore()
        {
            new Phone();
            // Writing an empty array replaces entries saved by earlier tests.
            App.FlueAppSystem.StoredSystemStore.SaveSystemsAsync(new StoredModel[0]).Wait();
            return Start("Model 60", Stl01, "3", "2");
        }

        static void SaveAs(Phone phone, string customerName)
        {
            phone.Tap("Store");
            phone.Type("Customer name", customerName);
            phone.Tap("SaveButton.png");
            // Ok dismisses the confirmation dialog shown after saving.
            phone.Tap("Ok");
        }

        [Fact]
        public void DealerSettingsAreKeptAcrossARestart()
        {
            var phone = new Phone();
            phone.Tap("Settings");
            phone.Type("Dealer name", "Fictional Fires Ltd");
            phone.Type("Dealer e-mail", "dealer@example.com");
            phone.Type("Dealer phone", "555-0100");

            // A second Phone opens Settings afresh, so the values below must come from what was
            // kept, not from the first phone's entries.
            var settings = new Phone().Tap("Settings");

            Assert.Equal("entry: Fictional Fires Ltd", Shown(settings, "Dealer name"));
            Assert.Equal("entry: dealer@example.com", Shown(settings, "Dealer e-mail"));
            Assert.Equal("entry: 555-0100", Shown(settings, "Dealer phone"));
        }

        [Fact]
        public void SaveStoresUniqueTitlesWithTheirDateAndRefusesAnEmptyName()
        {
            var phone = StartWithEmptyStore();
            var store = phone.Tap("Store");
            Assert.Contains("Model 60", store);
            Assert.Contains("Total vertical height (TVH)  3", store);

            phone.Type("Customer name", "");
            // Removing carriage returns lets the expected text use \n whatever line endings the
            // resource text has.
            Assert.StartsWith($"== Failure ==\n{AppResources.EnterCustomerName}", phone.Tap("SaveButton.png").Replace("\r", ""));
            phone.Tap("Ok");
            // A refused save writes nothing.
            Assert.Empty(Saved());

            phone.Type("Customer name", "Anna");
            Assert.StartsWith("== Saved ==", phone.Tap("SaveButton.png"));
            phone.Tap("Ok");
            // Saving the same customer and fireplace again adds the suffix _1 to the title.
            SaveAs(phone, "Anna");

            var saved = Saved();
            Assert.Equal(new[] { "Anna-Model 60", "Anna-Model 60_1" }, saved.Select(s => s.Title));
            // The date is three two-digit fields joined by hyphens, then an hour of one or two
            // digits and two minute digits.
            Assert.Matches(@"^\d\d-\d\d-\d\d \d{1,2}:\d\d$", saved[0].CreationDate);
            Assert.Equal(3, saved[1].SelectedTVH);
        }

        [Fact]
        public void EmailNeedsTheDealerEmailThenTheCustomerNameAndGoesToTheDealer()
        {
            var phone = StartWithEmptyStore();
            phone.Tap("Settings");
            phone.Type("Dealer e-mail", "");
            phone.Tap("Store");
            phone.Type("Customer name", "");

            // Both the dealer e-mail and the customer name are empty here, and the dealer e-mail
            // error is the one shown first.
            Assert.Contains(AppResources.NoDealerEmailError, phone.Tap("MailButton.png"));
            phone.Tap("Ok");
            phone.Tap("Settings");
            phone.Type("Dealer e-mail", "dealer@example.com");
            phone.Tap("Store");
            Assert.Contains(AppResources.NoCustomerInformation, phone.Tap("MailButton.png"));
            phone.Tap("Ok");
            phone.Type("Customer name", "Anna");

            var mail = new StringWriter();
            var console = Console.Out;
            // The mail is written to the console, so Console.Out is redirected to capture it and
            // restored in finally even if the tap throws.
            Console.SetOut(mail);
            try
            {
                phone.Tap("MailButton.png");
            }
            finally
            {
                Console.SetOut(console);
            }
            var text = mail.ToString().Replace("\r", "");
            // The subject carries the fireplace followed by the customer name in brackets.
            Assert.StartsWith("To: dealer@example.com\nSubject: FlueApp: Model 60 [Anna]\n", text);
            Assert.Contains("Total vertical height (TVH): 3\n", text);
            Assert.Contains("100/150: Good\n", text);
            Assert.Contains("Customer name: Anna\n", text);
            Assert.Contains("Dealer e-mail: dealer@example.com\n", text);
        }

        [Fact]
        public void ResultEmailButtonOpensTheStorePageInItsPlace()
        {
            var phone = StartWithEmptyStore();
            phone.Tap("Flue");

            // From the result page, the mail button opens a page titled Result holding the store
            // form, and Back returns to the main tab.
            var store = phone.Tap("MailButton.png");

            Assert.StartsWith("== Result ==", store);
            Assert.Contains("Customer name", store);
            Assert.Contains("[1] *Main*", phone.Back());
        }

        [Fact]
        public void StoredListsResultsLoadsOneAndDeletesOnlyWithOk()
        {
            var phone = StartWithEmptyStore();
            SaveAs(phone, "Anna");
            phone.Tap("Main");
            // The reset clears the main page, so the values checked after loading come from the
            // stored entry.
            phone.Tap("ResetButton.png");

            var stored = phone.Tap("Stored");
            Assert.Matches(@"\[\d+\] Anna-Model 60  \d\d-\d\d-\d\d \d{1,2}:\d\d  \[\d+\] Delete", stored);
            var main = phone.Tap("Anna-Model 60");
            Assert.Contains("[1] *Main*", main);
            Assert.Equal("Model 60", Shown(main, "switch: "));
            Assert.Equal("3", Shown(main, TVH));
            Assert.Equal("2", Shown(main, THL));

            phone.Tap("Stored");
            Assert.StartsWith("== Delete ==\nAnna-Model 60", phone.Tap("Delete").Replace("\r", ""));
            Assert.Contains("Anna-Model 60", phone.Tap("Cancel"));
            Assert.Single(Saved());
            phone.Tap("Delete");
            Assert.DoesNotContain("Anna-Model 60", phone.Tap("Ok"));
            Assert.Empty(Saved());
        }

        [Fact]
        public void OlderEntriesGetTitleDateAndRevisionOnTheNextSave()
        {
            var phone = StartWithEmptyStore();
            // This entry carries only a fireplace and a customer name, with no title, date or
            // revision.
            App.FlueAppSystem.StoredSystemStore.SaveSystemsAsync(new[] { new StoredModel { Fireplace = "Model 75", CustomerName = "Ben" } }).Wait();

            // Saving also fills in the older entry: its title becomes the fireplace name, its date
            // a dash and its revision 1.
            SaveAs(phone, "Anna");

            var older = Saved()[0];
            Assert.Equal("Model 75", older.Title);
            Assert.Equal("-", older.CreationDate);
            Assert.Equal(1, older.StoredModelRev);
        }
    }
}
