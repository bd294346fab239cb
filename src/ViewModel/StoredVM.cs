/*
 * Loads stored entries into StoredSystems when LoadStoredSystemsCommand runs, and holds the one a
 * view picks in StoredSystem. The constructor creates the collection and the command. The load
 * reads from App.FlueAppSystem's StoredSystemStore rather than from a store of its own.
 */
using FlueApp.Model;
using FlueApp.MVVM;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace FlueApp.ViewModel
{
    public class StoredVM : ViewModelBase
    {

        #region Properties

        public ObservableCollection<StoredModel> StoredSystems { get; set; }

        #endregion
        #region Commands
        public ICommand LoadStoredSystemsCommand { get; set; }
        #endregion

        #region StoredSystem

        public StoredModel StoredSystem { get; set; }

        #endregion
        #region Constructor
        public StoredVM()
        {
            StoredSystems = new ObservableCollection<StoredModel>();

            LoadStoredSystemsCommand = new Command(async () =>
            await ExecuteLoadStoredSystemsCommand());
        }

        #endregion

        #region Helper
        private async Task ExecuteLoadStoredSystemsCommand()
        {
            // Skips a load while one is already running.
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                // Clears before loading, so a failure swallowed below leaves an empty or partly
                // filled list; IsBusy is reset in finally either way.
                StoredSystems.Clear();

                var stored = await App.FlueAppSystem.StoredSystemStore.GetSystemsAsync();

                foreach (var store in stored)
                {
                    StoredSystems.Add(store);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
    }
}
