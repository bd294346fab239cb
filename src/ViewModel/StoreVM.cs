/*
 * Backs the store page: EnrichModel copies the current selection and customer details from the
 * app-wide App.FlueAppSystem state into a StoredModel and notifies bound views. SaveStoredSystem
 * appends a model to the persisted list under a unique title, and EmailStoredSystem turns the same
 * data plus results, dealer and version details into a mail. Customer fields are written through
 * to both the model and the app state. The email's input section reads the stored model, so it
 * shows whatever EnrichModel or the customer setters last put there.
 */
using FlueApp.Lang;
using FlueApp.Model;
using FlueApp.MVVM;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace FlueApp.ViewModel

{
    public class StoreVM : ViewModelBase
    {
        /// <summary>
        /// Created once per view model and changed in place, never replaced, so StoredSystem always
        /// returns this same instance.
        /// </summary>
        private StoredModel _storedSystem;

        public StoreVM()
        {
            _storedSystem = new StoredModel();
        }

        public StoredModel StoredSystem { get => _storedSystem; }
        /// <summary>
        /// True when the selected system's Table1 has at least one row; it is re-notified at the
        /// end of EnrichModel.
        /// </summary>
        public bool FirePlaceSelected => App.FlueAppSystem.SelectedSystem.Table1.Count > 0;

        /// <summary>
        /// Carriage return plus line feed, used as the line break throughout the mail body.
        /// </summary>
        private const string Enter = "\r\n";
        private const string Line = "--------------------------------";

        /// <summary>
        /// The setter writes the value both into the stored model and into the app-wide state,
        /// keeping them in step; it raises no change notification itself.
        /// </summary>
        public string CustomerName
        {
            get => _storedSystem.CustomerName;
            set
            {
                _storedSystem.CustomerName = value;
                App.FlueAppSystem.CustomerName = value;
            }
        }

        public string CustomerEmail

        {
            get => _storedSystem.CustomerEmail;
            set
            {
                _storedSystem.CustomerEmail = value;
                App.FlueAppSystem.CustomerEmail = value;
            }
        }

        public string PurchaseNumber

        {
            get => _storedSystem.PurchaseNumber;
            set
            {
                _storedSystem.PurchaseNumber = value;
                App.FlueAppSystem.PurchaseNumber = value;
            }
        }

        /// <summary>
        /// Pulls every input and customer field from App.FlueAppSystem into the stored model, then
        /// raises change notifications for all exposed values.
        /// </summary>
        public void EnrichModel()
        {
            // Built from the stored model's current customer name, before the CustomerName
            // assignment further down refreshes it, so it can still hold the previous name.
            _storedSystem.Title = CustomerName + "-" + App.FlueAppSystem.SelectedSystem?.Name;
            _storedSystem.Fireplace = App.FlueAppSystem.SelectedSystem?.Name;
            _storedSystem.SelectedTVH = App.FlueAppSystem.SelectedTVH;
            _storedSystem.SelectedBends4530 = App.FlueAppSystem.SelectedBends4530;
            _storedSystem.SelectedBends90 = App.FlueAppSystem.SelectedBends90;
            _storedSystem.SelectedDeg4530HorizontalBend = App.FlueAppSystem.SelectedDeg4530HorizontalBend;
            _storedSystem.SelectedDeg90HorizontalBend = App.FlueAppSystem.SelectedDeg90HorizontalBend;
            _storedSystem.SelectedFluePipes4530 = App.FlueAppSystem.SelectedFluePipes4530;
            _storedSystem.SelectedHF = App.FlueAppSystem.SelectedHF;
            _storedSystem.SelectedSTL = App.FlueAppSystem.SelectedSTL;
            _storedSystem.TotalHorizontalLengthText = App.FlueAppSystem.TotalHorizontalLengthText;
            // Going through the properties writes the app-wide value back to itself and also into
            // the stored model.
            CustomerName = App.FlueAppSystem.CustomerName;
            CustomerEmail = App.FlueAppSystem.CustomerEmail;
            PurchaseNumber = App.FlueAppSystem.PurchaseNumber;
            // Unlike the name lines above, this dereferences SelectedSystem directly, so a
            // selected system must exist when EnrichModel runs.
            _storedSystem.LifeCycle = App.FlueAppSystem.SelectedSystem.ProductLifeCycle;

            // The exposed values below are read-only pass-throughs with no setters that could
            // notify, so every one is announced here for bound views to refresh.
            OnPropertyChanged(nameof(Title));
            OnPropertyChanged(nameof(CustomerName));
            OnPropertyChanged(nameof(CustomerEmail));
            OnPropertyChanged(nameof(PurchaseNumber));
            OnPropertyChanged(nameof(Fireplace));
            OnPropertyChanged(nameof(SelectedTVH));
            OnPropertyChanged(nameof(SelectedBends4530));
            OnPropertyChanged(nameof(SelectedBends90));
            OnPropertyChanged(nameof(SelectedDeg4530HorizontalBend));
            OnPropertyChanged(nameof(SelectedDeg90HorizontalBend));
            OnPropertyChanged(nameof(SelectedFluePipes4530));
            OnPropertyChanged(nameof(SelectedHF));
            OnPropertyChanged(nameof(SelectedSTL));
            OnPropertyChanged(nameof(FirePlaceSelected));
            OnPropertyChanged(nameof(TotalHorizontalLengthText));
            OnPropertyChanged(nameof(LifeCycle));
        }

        public string Title => _storedSystem.Title;
        public string Fireplace => _storedSystem.Fireplace;
        public double SelectedTVH => _storedSystem.SelectedTVH;
        public double SelectedBends4530 => _storedSystem.SelectedBends4530;
        public double SelectedBends90 => _storedSystem.SelectedBends90;
        public double SelectedDeg4530HorizontalBend => _storedSystem.SelectedDeg4530HorizontalBend;
        public double SelectedDeg90HorizontalBend => _storedSystem.SelectedDeg90HorizontalBend;
        public double SelectedFluePipes4530 => _storedSystem.SelectedFluePipes4530;
        public double SelectedHF => _storedSystem.SelectedHF;
        public double SelectedSTL => _storedSystem.SelectedSTL;
        public string TotalHorizontalLengthText => _storedSystem.TotalHorizontalLengthText;
        public int LifeCycle => _storedSystem.LifeCycle;

        /// <summary>
        /// The same address EmailStoredSystem uses as the mail recipient.
        /// </summary>
        public string DealerEmail()
        {
            return App.FlueAppSystem.DealerInfo.DealerEmail;
        }

        private async System.Threading.Tasks.Task<string> GetMessageHtml()
        {
            return await App.FlueAppSystem.TemplateService.GetStoreMessageDetailsAsync();
        }

        /// <summary>
        /// Rejects a model without a customer name, upgrades older stored entries, picks a title
        /// not yet taken, appends the model and writes the whole list back, then restores the
        /// model's base title; true means the list was saved.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> SaveStoredSystem(object sender, StoredModel system)
        {
            // A null or empty customer name stops here, before anything is loaded or written.
            if (string.IsNullOrEmpty(system.CustomerName)) { return false; }
            // Recomputed from the model's own fields, replacing any title set earlier by
            // EnrichModel.
            system.Title = system.CustomerName + "-" + system.Fireplace;
            var systems = await App.FlueAppSystem.StoredSystemStore.GetSystemsAsync();
            bool saved = false;
            int retries = 0;
            // newTitle is the candidate being tried; oldValue keeps the unsuffixed base restored
            // after saving.
            string newTitle = system.Title;
            string oldValue = system.Title;
            try
            {
                while (!saved)
                {
                    bool saveAfterwards = false;
                    // Upgrades older entries in place; after the first pass every entry has
                    // revision 1, so later passes save nothing more.
                    foreach (var x in systems)
                    {
                        if (x.StoredModelRev != 1)
                        {
                            x.Title = string.IsNullOrEmpty(x.Title) ? x.Fireplace : x.Title;
                            x.CreationDate = string.IsNullOrEmpty(x.CreationDate) ? "-" : x.CreationDate;
                            x.StoredModelRev = 1;
                            saveAfterwards = true;
                        }
                    }
                    if (saveAfterwards)
                    {
                        // This write happens even if the new model ends up not being added,
                        // because a later exception only skips the append.
                        await App.FlueAppSystem.StoredSystemStore.SaveSystemsAsync(systems);
                    }

                    // Exact, case-sensitive match; any exception in this loop falls to the catch
                    // below and the method returns false.
                    var sameTitle = systems.FirstOrDefault(x => x.Title.Equals(newTitle));
                    // Set on each pass, so the value from the final, successful pass is the one
                    // kept.
                    system.CreationDate = string.Format("{0:dd-MM-yy H:mm}", DateTime.Now);
                    if (sameTitle == null)
                    {
                        system.Title = newTitle;
                        // Copies the loaded sequence into a list so the new entry can be appended;
                        // the loop then ends.
                        var systemList = systems.ToList();
                        systemList.Add(system);
                        systems = systemList;
                        saved = true;
                    }
                    else
                    {
                        // Suffixes are always built from the unchanged base: if "Cust-Stove" is
                        // taken, retries becomes 1 and "Cust-Stove_1" is tried; if that is taken
                        // too, "Cust-Stove_2", never "Cust-Stove_1_2".
                        newTitle = string.Format("{0}_{1}", system.Title, ++retries);
                    }
                }
            }
            catch
            {
                // The new model is not saved; upgrades already written earlier stay written.
                return false;
            }
            // Outside the try, so an exception from this final write reaches the caller instead of
            // becoming false.
            await App.FlueAppSystem.StoredSystemStore.SaveSystemsAsync(systems);
            // The list holds this same instance, so after the write the caller's model shows the
            // base title again, without any numeric suffix.
            system.Title = oldValue;
            return true;
        }

        /// <summary>
        /// Builds a plain-text summary with sections for input, results, customer, dealer and
        /// version, then opens the mail composer addressed to the dealer e-mail. Returns false if
        /// building the text or composing the mail throws.
        /// </summary>
        internal async System.Threading.Tasks.Task<bool> EmailStoredSystem()
        {
            try
            {
                // Gives, for example, "HomeTitle: Fireplace [Customer]" using the localized home
                // title.
                string subject = AppResources.HomeTitle + ": " + this.StoredSystem.Fireplace + " [" + StoredSystem.CustomerName + "]";
                string body = string.Empty;

                // The body is built by string concatenation in a fixed section order: heading,
                // input, results, customer, dealer, version.
                body += AppResources.HomeTitle.ToUpper() + Enter + Line + Enter;

                body += Enter + Line + Enter;
                body += AppResources.Input.ToUpper() + Enter;
                body += Line;
                body += Enter + AppResources.FirePlace + ": " + StoredSystem.Fireplace + Enter;
                body += string.Format("{0}: {1}{2}", AppResources.StartLength, StoredSystem.SelectedSTL, Enter);
                body += string.Format("{0}: {1}{2}", AppResources.TotalVerticalHeight, StoredSystem.SelectedTVH, Enter);
                body += AppResources.TotalHorizontalLength + ": " + StoredSystem.TotalHorizontalLengthText + Enter;
                body += string.Format("- {0}: {1}{2}", AppResources.HorizontalFlue, StoredSystem.SelectedHF, Enter);
                body += string.Format("- {0}: {1}{2}", AppResources.Bends90degHorizontal, StoredSystem.SelectedDeg90HorizontalBend, Enter);
                body += string.Format("- {0}: {1}{2}", AppResources.Bends45_30degBendsHorizontalDirection, StoredSystem.SelectedDeg4530HorizontalBend, Enter);
                body += string.Format("- {0}: {1}{2}", AppResources.Bends90deg, StoredSystem.SelectedBends90, Enter);
                body += string.Format("- {0}: {1}{2}", AppResources.Bends45_30degBendsVerticalDirection, StoredSystem.SelectedBends4530, Enter);
                body += string.Format("- {0}: {1}{2}", AppResources.FluePipesUnder45_30Gradient, StoredSystem.SelectedFluePipes4530, Enter);

                // The results heading appears only when at least one table is enabled; its
                // asterisk refers to the footnote added after both tables.
                if (App.FlueAppSystem.SelectedSystem.Table1Enabled || App.FlueAppSystem.SelectedSystem.Table2Enabled)
                {
                    body += Enter + Line + Enter;
                    body += AppResources.Result.ToUpper() + "*" + Enter;
                    body += Line;
                }

                if (App.FlueAppSystem.SelectedSystem.Table1Enabled)
                {
                    // Each check reads Good only when the matching app-wide color is exactly
                    // LimeGreen; any other color gives Bad.
                    body += Enter + "100/150: " + (App.FlueAppSystem.ColorValidTotal100150 == Color.LimeGreen ? AppResources.Good : AppResources.Bad);
                    body += Enter + "STL: " + (App.FlueAppSystem.ColorValidStl100150 == Color.LimeGreen ? AppResources.Good : AppResources.Bad);
                    body += Enter + "TVH: " + (App.FlueAppSystem.ColorValidTvhThl100150 == Color.LimeGreen ? AppResources.Good : AppResources.Bad);
                    // Reads the same TvhThl color as the TVH line, so TVH and THL always show the
                    // same verdict.
                    body += Enter + "THL: " + (App.FlueAppSystem.ColorValidTvhThl100150 == Color.LimeGreen ? AppResources.Good : AppResources.Bad);
                    body += Enter;
                    body += AppResources.RestrictorSize + ": " + App.FlueAppSystem.RestrictorValue100150 + Enter;
                    body += AppResources.Hint + ": " + App.FlueAppSystem.ResultText100150 + Enter;
                    body += AppResources.Remark + ": " + App.FlueAppSystem.Remark100150 + Enter;
                }
                // Same layout for the second table, using its own 130200 colors and texts.
                if (App.FlueAppSystem.SelectedSystem.Table2Enabled)
                {
                    body += Enter + "130/200: " + (App.FlueAppSystem.ColorValidTotal130200 == Color.LimeGreen ? AppResources.Good : AppResources.Bad);
                    body += Enter + "STL: " + (App.FlueAppSystem.ColorValidStl130200 == Color.LimeGreen ? AppResources.Good : AppResources.Bad);
                    body += Enter + "TVH: " + (App.FlueAppSystem.ColorValidTvhThl130200 == Color.LimeGreen ? AppResources.Good : AppResources.Bad);
                    body += Enter + "THL: " + (App.FlueAppSystem.ColorValidTvhThl130200 == Color.LimeGreen ? AppResources.Good : AppResources.Bad);
                    body += Enter;
                    body += AppResources.RestrictorSize + ": " + App.FlueAppSystem.RestrictorValue130200 + Enter;
                    body += AppResources.Hint + ": " + App.FlueAppSystem.ResultText130200 + Enter;
                    body += AppResources.Remark + ": " + App.FlueAppSystem.Remark130200 + Enter;
                }
                // Same condition as the results heading, so the footnote appears exactly when that
                // heading does.
                if (App.FlueAppSystem.SelectedSystem.Table1Enabled || App.FlueAppSystem.SelectedSystem.Table2Enabled)
                {
                    body += Enter + "*" + AppResources.OnlyValidForOEM + Enter;
                }

                body += Enter + Line + Enter;
                // Customer details are listed under the localized store-page title.
                body += AppResources.PageStore.ToUpper() + Enter;
                body += Line;
                body += Enter + AppResources.CustomerName + ": " + StoredSystem.CustomerName + Enter;
                body += AppResources.CustomerEmail + ": " + StoredSystem.CustomerEmail + Enter;
                body += AppResources.PurchaseNumber + ": " + StoredSystem.PurchaseNumber + Enter;

                body += Enter + Line + Enter;
                body += AppResources.DealerDetails.ToUpper() + Enter;
                body += Line;
                // Dealer name, phone and e-mail come from the app-wide DealerInfo, not from the
                // stored model.
                body += Enter + AppResources.DealerName + ": " + App.FlueAppSystem.DealerInfo.DealerName + Enter;
                body += AppResources.DealerPhone + ": " + App.FlueAppSystem.DealerInfo.DealerPhone + Enter;
                body += AppResources.DealerEmail + ": " + App.FlueAppSystem.DealerInfo.DealerEmail + Enter;

                body += Enter + Line + Enter;
                body += AppResources.Version.ToUpper() + Enter;
                body += Line;
                body += Enter + AppResources.Version + ": " + AppInfo.VersionString + Enter;
                // Adds the device platform and its OS version after the app version.
                body += string.Format("{0} {1}{2}", DeviceInfo.Platform, DeviceInfo.VersionString, Enter);

                body += Enter;
                // Opens the platform mail composer with the dealer address as the only recipient;
                // failures, such as no mail support on the device, are caught below.
                await Email.ComposeAsync(subject, body, App.FlueAppSystem.DealerInfo.DealerEmail);
            }
            catch (Exception)
            {
                // Any failure while building the text or composing the mail is reported only as
                // false.
                return false;
            }
            return true;
        }
    }
}
