/*
 * Drives the flue system selection screen. The constructor fills the pick lists for the user's
 * inputs, GetSystems loads the systems from SystemStore into Systems, and SetSystem or the
 * SelectedSystem setter picks one. The six length inputs feed TotalHorizontalLength. Every
 * validity, colour, remark and hint property calls GetRestrictor, which reads one cell of the
 * selected system's Table1 or Table2 by SelectedTVH and that length, and reads the matching header
 * STL. All of these are worked out again on each read from the current selections, and CultureName
 * reads and applies the UI language kept in the application properties under StorageKey.
 */
using FlueApp.Lang;

using FlueApp.Helpers;
using FlueApp.Interface;
using FlueApp.Model;
using FlueApp.MVVM;
using FlueApp.Service;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace FlueApp.ViewModel
{
    public class FlueAppSystemsVM : ViewModelBase
    {
        /// <summary>
        /// Chooses which table GetMatchingFireplaces tests: p110150 checks Table1, p130200 checks
        /// Table2, and all accepts a system that passes either.
        /// </summary>
        public enum PipeType
        {
            all,
            p110150,
            p130200
        }

        /// <summary>
        /// Marks put before the STL, TVH and THL labels, and used alone by ValidTotal100150 and
        /// ValidTotal130200.
        /// </summary>
        public const string ValidEmoji = "✓";
        public const string InvalidEmoji = "✗";
        #region Fields

        private string _customerName;
        private string _customerEmail;
        private string _purchaseNumber;
        /// <summary>
        /// Row key of the system tables; GetRestrictor matches it by exact double equality, so only
        /// a value equal to a row key finds a row.
        /// </summary>
        private double _selectedTVH;
        /// <summary>
        /// Compared with the header STL of each table; its values come from the STLs dictionary.
        /// </summary>
        private double _selectedSTL;
        private FlueAppSystemModel _selectedSystem;
        /// <summary>
        /// This field, the four below it and _selectedBends4530 are the six arguments passed to
        /// THLCalculator.Calculate for TotalHorizontalLength.
        /// </summary>
        private double _selectedHF;
        private double _selectedDeg90HorizontalBend;
        private double _selectedDeg4530HorizontalBend;
        private double _selectedBends90;
        private double _selectedPipes4530;
        #endregion

        #region Constructor

        /// <summary>
        /// Fills the seven option lists once; they are plain collections, so later changes to them
        /// would not notify a bound view. Systems stays empty until GetSystemsCommand runs.
        /// </summary>
        public FlueAppSystemsVM()
        {
            GetTVHs();
            GetHFs();
            GetBends90HorizontalDirs();
            GetBends4530HorizontalDirs();
            GetBends90s();
            GetFluePipes4530s();
            GetBends4530s();
        }
        #endregion

        #region Helper
        /// <summary>
        /// Load the flueapp systems.
        /// </summary>
        private async Task GetSystems()
        {
            // The IsBusy guard drops a second load started while one is running instead of queuing
            // it.
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                // Clearing first makes a reload replace the list; Systems is observable, so each
                // Add reaches the bound view.
                Systems.Clear();

                var systems = await SystemStore.GetSystemsAsync();

                foreach (var system in systems)
                {
                    Systems.Add(system);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
                // SystemsLoaded is computed from Systems.Count and has no setter, so it is raised
                // by hand here, after success and after a swallowed failure alike; after a failure
                // Systems holds only the items added before the error.
                OnPropertyChanged("SystemsLoaded");
            }
        }
        #endregion

        #region Properties

        public bool SystemsLoaded => Systems.Count > 0;

        /// <summary>
        /// Each read builds a new Command, so the IsBusy check inside GetSystems is what stops
        /// overlapping loads.
        /// </summary>
        public ICommand GetSystemsCommand => new Command(async () => await GetSystems());

        /// <summary>
        /// Built anew on each read; the keys are localized labels with the STL shown in brackets,
        /// and the values are what a picker writes to SelectedSTL.
        /// </summary>
        public IDictionary<string, double> STLs => new Dictionary<string, double>
        {
            #region flueLengths
            { $"{AppResources.FlueLength0_2} [STL = 0.1]", 0.1 },
            { $"{AppResources.FlueLength0_5} [STL = 0.5]", 0.5 },
            { $"{AppResources.FlueLength1_0} [STL = 1.0]", 1},
            { $"{AppResources.FlueLength1_5} [STL = 1.5]", 1.5 },
            { $"{AppResources.FlueLength2_0} [STL = 2.0]", 2}
            #endregion
        };

        /// <summary>
        /// A result needs a non-empty Table1 and a horizontal length of at most 15; &amp; evaluates
        /// both sides, so TotalHorizontalLength is computed even when Table1 is empty.
        /// </summary>
        public bool ResultAvailable => SelectedSystem.Table1.Count > 0 & TotalHorizontalLength <= 15;

        /// <summary>
        /// Uses the same limit of 15 as ResultAvailable and turns the length display orange-red
        /// above it.
        /// </summary>
        public Color THLValidColor => TotalHorizontalLength <= 15 ? Color.Gainsboro : Color.OrangeRed;

        /// <summary>
        /// Never returns null: a null or empty value is stored back as an empty string on read.
        /// Setting it raises no change notification.
        /// </summary>
        public string CustomerName
        {
            get
            {
                if (string.IsNullOrEmpty(_customerName))
                {
                    _customerName = "";
                }
                return _customerName;
            }
            set => _customerName = value;
        }

        /// <summary>
        /// Same null-to-empty rule as CustomerName.
        /// </summary>
        public string CustomerEmail
        {
            get
            {
                if (string.IsNullOrEmpty(_customerEmail))
                {
                    _customerEmail = "";
                }
                return _customerEmail;
            }
            set => _customerEmail = value;
        }
        /// <summary>
        /// Same null-to-empty rule as CustomerName.
        /// </summary>
        public string PurchaseNumber
        {
            get
            {
                if (string.IsNullOrEmpty(_purchaseNumber))
                {
                    _purchaseNumber = "";
                }
                return _purchaseNumber;
            }
            set => _purchaseNumber = value;
        }

        /// <summary>
        /// Text form of the length for binding; the six input setters raise its change
        /// notification.
        /// </summary>
        public string TotalHorizontalLengthText => $"{TotalHorizontalLength}";

        public ICollection<double> TVHs { get; set; } = new Collection<double>();
        public ICollection<double> HFs { get; set; } = new Collection<double>();
        public ICollection<double> Bends90HorizontalDirs { get; set; } = new Collection<double>();
        public ICollection<double> Bends4530HorizontalDirs { get; set; } = new Collection<double>();
        public ICollection<double> Bends90s { get; set; } = new Collection<double>();
        public ICollection<double> Bends4530s { get; set; } = new Collection<double>();
        public ICollection<double> FluePipes4530s { get; set; } = new Collection<double>();
        public ObservableCollection<FlueAppSystemModel> Systems { get; } = new ObservableCollection<FlueAppSystemModel>();

        /// <summary>
        /// Recomputed on every read from the six selected inputs. GetRestrictor uses it as the
        /// column key of the tables and as the key of their headers, so one input change can move
        /// every check to a different cell.
        /// </summary>
        public int TotalHorizontalLength => THLCalculator.Calculate(SelectedHF, SelectedDeg90HorizontalBend,
            SelectedDeg4530HorizontalBend, SelectedBends4530, SelectedFluePipes4530, SelectedBends90);

        /// <summary>
        /// Returns names in Systems order. The result depends on the filter and also on the current
        /// SelectedTVH, SelectedSTL and length inputs, because the table checks read them.
        /// </summary>
        public ICollection<string> GetMatchingFireplaces(PipeType filter)
        {
            var fireplaces = new Collection<string>();
            foreach (var fireplace in Systems)
            {
                if (MatchingFireplace(fireplace, filter))
                {
                    fireplaces.Add(fireplace.Name);
                }
            }
            return fireplaces;
        }

        /// <summary>
        /// Only systems with ProductLifeCycle InProduction are listed. For "all", a system matches
        /// when either pipe diameter is valid.
        /// </summary>
        private bool MatchingFireplace(FlueAppSystemModel model, PipeType type)
        {
            // Compares against the enum cast to int, since the model keeps ProductLifeCycle as an
            // int.
            if (model.ProductLifeCycle != (int)FlueAppSystemModel.ProductLifeCycles.InProduction)
            {
                return false;
            }
            switch (type)
            {
                case PipeType.p110150:
                    // The checks take the model as a parameter rather than SelectedSystem, so
                    // every listed system is judged against the same current inputs.
                    if (!IsValidTotal100150(model))
                        return false;
                    break;
                case PipeType.p130200:
                    if (!IsValidTotal130200(model))
                        return false;
                    break;
                case PipeType.all:
                    if (!IsValidTotal100150(model) && !IsValidTotal130200(model))
                        return false;
                    break;
                default:
                    return false;
            }
            return true;
        }
        #endregion
        #region Table1 - Pipe110150

        /// <summary>
        /// Red or lime green for the Table1 cell check. The TVH and THL indicators share this one
        /// check, so they always agree.
        /// </summary>
        public Color ColorValidTvhThl100150
        {
            get
            {
                if (!IsValidTvhThl100150)
                {
                    return Color.Red;
                }
                return Color.LimeGreen;
            }
        }
        public bool IsValidTvhThl100150
        {
            get
            {
                return GetRestrictor(SelectedSystem.Table1, SelectedSystem.Table1Header)
                .ValidCombinationTVHTHL;
            }
        }

        public Color ColorValidStl100150
        {
            get
            {
                if (!IsValidStl100150)
                {
                    return Color.Red;
                }
                return Color.LimeGreen;
            }
        }

        public bool IsValidStl100150
        {
            get
            {
                var restrictor = GetRestrictor(SelectedSystem.Table1, SelectedSystem.Table1Header);
                // With STL -1, SelectedSTL >= STL already holds for any SelectedSTL of -1 or more,
                // including the default 0 and every value in STLs.
                return SelectedSTL >= restrictor.STL ||
                    restrictor.STL == -1;
            }

        }

        /// <summary>
        /// The whole-number part of the cell as text, or "x" when the cell is missing or not
        /// numeric.
        /// </summary>
        public string RestrictorValue100150 => GetRestrictor(SelectedSystem.Table1, SelectedSystem.Table1Header)
            .RestrictorValue;

        /// <summary>
        /// Needs both the cell check and SelectedSTL &gt;= header STL. Taking the model as a
        /// parameter lets MatchingFireplace test any system with the current inputs.
        /// </summary>
        private bool IsValidTotal100150(FlueAppSystemModel model)
        {
            var restrictor = GetRestrictor(model.Table1, model.Table1Header);

            return restrictor.ValidCombinationTVHTHL && SelectedSTL >= restrictor.STL;
        }

        public Color ColorValidTotal100150
        {

            get
            {
                if (!IsValidTotal100150(SelectedSystem))
                {
                    return Color.Red;
                }
                return Color.LimeGreen;
            }
        }

        /// <summary>
        /// Name of the hint whose id follows the dot in the cell, or null when the cell has no hint
        /// id or no hint has that id.
        /// </summary>
        public string ResultText100150 => GetRestrictor(SelectedSystem.Table1, SelectedSystem.Table1Header).Hint;
        public string ValidTotal100150 => IsValidTotal100150(SelectedSystem) ?
            ValidEmoji : InvalidEmoji;
        public string ValidStl100150 => IsValidStl100150 ? $"{ValidEmoji} STL" :
            $"{InvalidEmoji} STL";
        public string ValidTvh100150 => IsValidTvhThl100150 ?
           $"{ValidEmoji} TVH" : $"{InvalidEmoji} TVH";
        public string ValidThl100150 => IsValidTvhThl100150 ? $"{ValidEmoji} THL" :
            $"{InvalidEmoji} THL";

        /// <summary>
        /// Empty, the short-STL text, or the not-possible text; the last one wins when both apply.
        /// </summary>
        public string Remark100150
        {
            get
            {
                return GetRestrictor(SelectedSystem.Table1, SelectedSystem.Table1Header).Remark;
            }
        }

        /// <summary>
        /// False for the empty remark that GetRestrictor starts with, so it says whether either
        /// remark was set.
        /// </summary>
        public bool HasRemark100150
        {
            get
            {
                return !string.IsNullOrEmpty(GetRestrictor(SelectedSystem.Table1, SelectedSystem.Table1Header).Remark);
            }
        }

        #endregion
        #region Table2 - Pipe130200
        /// <summary>
        /// Same checks as the Table1 group, reading Table2 and Table2Header instead.
        /// </summary>
        public Color ColorValidTvhThl130200
        {
            get
            {
                if (!IsValidTvhThl130200)
                {
                    return Color.Red;
                }
                return Color.LimeGreen;
            }
        }
        public bool IsValidTvhThl130200
        {
            get
            {
                return GetRestrictor(SelectedSystem.Table2, SelectedSystem.Table2Header)
                    .ValidCombinationTVHTHL;
            }
        }

        public Color ColorValidStl130200
        {
            get
            {
                if (!IsValidStl130200)
                {
                    return Color.Red;
                }
                return Color.LimeGreen;
            }
        }

        public bool IsValidStl130200
        {
            get
            {
                var restrictor = GetRestrictor(SelectedSystem.Table2, SelectedSystem.Table2Header);
                // An STL of -1 means this check passes whatever SelectedSTL is.
                // IsValidTotal130200 has no such exception, so the total can fail while this
                // indicator passes.
                return SelectedSTL >= restrictor.STL ||
                    restrictor.STL == -1;
            }
        }
        public string RestrictorValue130200 => GetRestrictor(SelectedSystem.Table2, SelectedSystem.Table2Header)
            .RestrictorValue;

        /// <summary>
        /// Same rule as IsValidTotal100150, applied to the given model's Table2.
        /// </summary>
        private bool IsValidTotal130200(FlueAppSystemModel model)
        {
            var restrictor = GetRestrictor(model.Table2, model.Table2Header);

            return restrictor.ValidCombinationTVHTHL && SelectedSTL >= restrictor.STL;
        }
        public Color ColorValidTotal130200
        {
            get
            {
                if (!IsValidTotal130200(SelectedSystem))
                {
                    return Color.Red;
                }
                return Color.LimeGreen;
            }
        }

        /// <summary>
        /// Hint name from the Table2 cell, null when there is none.
        /// </summary>
        public string ResultText130200 => GetRestrictor(SelectedSystem.Table2, SelectedSystem.Table2Header).Hint;
        public string ValidTotal130200 => IsValidTotal130200(SelectedSystem) ?
            ValidEmoji : InvalidEmoji;
        public string ValidStl130200 => IsValidStl130200 ?
            $"{ValidEmoji} STL" : $"{InvalidEmoji} STL";
        public string ValidTvh130200 => IsValidTvhThl130200 ?
            $"{ValidEmoji} TVH" : $"{InvalidEmoji} TVH";
        public string ValidThl130200 => IsValidTvhThl130200 ?
            $"{ValidEmoji} THL" : $"{InvalidEmoji} THL";

        public string Remark130200
        {
            get
            {
                return GetRestrictor(SelectedSystem.Table2, SelectedSystem.Table2Header).Remark;
            }
        }

        public bool HasRemark130200
        {
            get
            {
                return !string.IsNullOrEmpty(GetRestrictor(SelectedSystem.Table2, SelectedSystem.Table2Header).Remark);
            }
        }

        #endregion
        #region Helper
        /// <summary>
        /// Builds one RestrictorModel from one table and its header for the current SelectedTVH,
        /// TotalHorizontalLength and SelectedSTL. Every Table1 and Table2 property calls it again,
        /// so one screen reads the same cell many times.
        /// </summary>
        private RestrictorModel GetRestrictor(IDictionary<double, IDictionary<double, string>> systemTable,
            IDictionary<int, string> systemTableHeader)
        {
            int hintId;
            var result = new RestrictorModel();

            // Looks up the row for SelectedTVH, then the cell for TotalHorizontalLength, and
            // splits it on '.'. For example, a cell "3.12" gives restrictor 3 and hint id 12. If
            // either key is missing, the cell reads as "x", an impossible combination.
            var cellParts = (systemTable.FirstOrDefault(x => x.Key == SelectedTVH)
                .Value?.FirstOrDefault(x => x.Key == TotalHorizontalLength)
                .Value ?? "x").Split('.');

            // A cell such as "x" fails to parse, which marks the combination impossible; the part
            // after a dot plays no role in validity.
            result.ValidCombinationTVHTHL = int.TryParse(cellParts[0], out var restrictorValue);

            if (result.ValidCombinationTVHTHL)
            {
                result.RestrictorValue = restrictorValue.ToString();
            }
            else
            {
                result.RestrictorValue = "x";
            }

            // Only a cell with exactly one dot carries a hint id; "3" or "3.1.2" leave Hint unset.
            if (cellParts.Length == 2)
            {
                if (int.TryParse(cellParts[1], out hintId))
                {
                    // Looks the id up in the app-wide HintsService on App.FlueAppSystem, not in
                    // this instance's HintsService property.
                    result.Hint = App.FlueAppSystem.HintsService.Hints.FirstOrDefault(x => x.Id == hintId)?.Name;
                }
            }

            // The header maps each horizontal length to its minimum STL ("-1" for none), parsed
            // with its sign and the invariant culture so that "1.5" reads the same in every
            // language. A header that is missing or doesn't parse becomes 99, which no entry in
            // STLs reaches, so the STL check then fails.
            if (double.TryParse(systemTableHeader.FirstOrDefault(x => x.Key == TotalHorizontalLength).Value,
                    NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var stl))
            {
                result.STL = stl;
            }
            else
            {
                result.STL = 99;
            }
            // Worked case: header "1.5" with SelectedSTL 1.0 gives STL 1.5 and a remark of
            // RemarkStlShort followed by "1.5"; an STL of -1 never triggers it for the values in
            // STLs.
            result.Remark = "";
            if (SelectedSTL < result.STL)
            {
                result.Remark = $"{AppResources.RemarkStlShort}{result.STL.ToString(CultureInfo.InvariantCulture)}";
            }

            // Placed after the STL remark so that an impossible combination replaces it.
            if (!result.ValidCombinationTVHTHL)
            {
                result.Remark = AppResources.RemarkCombNotPossible;
            }

            return result;
        }

        #endregion

        #region UserInput - Table4
        /// <summary>
        /// 0, 0.5, 1.0 and 1.5, then whole numbers 2 to 30, giving 33 values; lookups find only
        /// rows whose keys equal one of these.
        /// </summary>
        private void GetTVHs()
        {
            TVHs.Add(0.0);
            TVHs.Add(0.5);
            TVHs.Add(1.0);
            TVHs.Add(1.5);
            for (int tvh = 2; tvh <= 30; tvh++)
            {
                TVHs.Add(tvh);
            }
        }
        /// <summary>
        /// 21 values from 0 to 10 in steps of 0.5; 0.5 is exact in binary, so repeated addition
        /// reaches 10.0 exactly and the loop includes it.
        /// </summary>
        private void GetHFs()
        {
            for (double hf = 0.0; hf <= 10.0; hf += 0.5)
            {
                HFs.Add(hf);
            }
        }

        /// <summary>
        /// Seven values, 0 to 6.
        /// </summary>
        private void GetBends90HorizontalDirs()
        {
            Bends90HorizontalDirs.Add(0);
            Bends90HorizontalDirs.Add(1);
            Bends90HorizontalDirs.Add(2);
            Bends90HorizontalDirs.Add(3);
            Bends90HorizontalDirs.Add(4);
            Bends90HorizontalDirs.Add(5);
            Bends90HorizontalDirs.Add(6);
        }


        /// <summary>
        /// Nine values, 0 to 8.
        /// </summary>
        private void GetBends4530HorizontalDirs()
        {
            for (int bend = 0; bend <= 8; bend++)
            {
                Bends4530HorizontalDirs.Add(bend);
            }
        }
        /// <summary>
        /// Eleven values, 0 to 10.
        /// </summary>
        private void GetBends90s()
        {
            for (int bend = 0; bend <= 10; bend++)
            {
                Bends90s.Add(bend);
            }
        }

        /// <summary>
        /// Sixteen values, 0 to 15.
        /// </summary>
        private void GetBends4530s()
        {
            for (int bend = 0; bend <= 15; bend++)
            {
                Bends4530s.Add(bend);
            }
        }
        /// <summary>
        /// 0, 0.5, 1 and 1.5, then 2 to 15, giving 18 values.
        /// </summary>
        private void GetFluePipes4530s()
        {
            FluePipes4530s.Add(0);
            FluePipes4530s.Add(0.5);
            FluePipes4530s.Add(1);
            FluePipes4530s.Add(1.5);
            for (int pipe = 2; pipe <= 15; pipe++)
            {
                FluePipes4530s.Add(pipe);
            }
        }
        /// <summary>
        /// Raises only its own name; properties that read it through GetRestrictor show new values
        /// when a view reads them again.
        /// </summary>
        public double SelectedTVH
        {
            get => _selectedTVH;
            set
            {
                _selectedTVH = value;
                OnPropertyChanged("SelectedTVH");
            }
        }

        /// <summary>
        /// Likewise raises only SelectedSTL.
        /// </summary>
        public double SelectedSTL
        {
            get => _selectedSTL;
            set
            {
                _selectedSTL = value;
                OnPropertyChanged("SelectedSTL");
            }
        }

        /// <summary>
        /// Never returns null: a null field is replaced on read by a new, empty FlueAppSystemModel,
        /// so the getters that dereference SelectedSystem have an object to work on. Setting null
        /// therefore resets the selection to an empty model.
        /// </summary>
        public FlueAppSystemModel SelectedSystem
        {
            get
            {
                if (_selectedSystem == null)
                {
                    _selectedSystem = new FlueAppSystemModel();
                }
                return _selectedSystem;
            }
            set
            {
                _selectedSystem = value;
                OnPropertyChanged("ResultAvailable");
                OnPropertyChanged("SelectedSystem");
            }
        }
        /// <summary>
        /// Each of the six length inputs raises ResultAvailable, THLValidColor and
        /// TotalHorizontalLengthText, because all three derive from TotalHorizontalLength.
        /// </summary>
        public double SelectedHF
        {
            get => _selectedHF;
            set
            {
                _selectedHF = value;
                OnPropertyChanged("ResultAvailable");
                OnPropertyChanged("THLValidColor");
                OnPropertyChanged("TotalHorizontalLengthText");
                OnPropertyChanged("SelectedHF");
            }
        }

        public double SelectedDeg90HorizontalBend
        {
            get => _selectedDeg90HorizontalBend;
            set
            {
                _selectedDeg90HorizontalBend = value;
                OnPropertyChanged("ResultAvailable");
                OnPropertyChanged("THLValidColor");
                OnPropertyChanged("TotalHorizontalLengthText");
                OnPropertyChanged("SelectedDeg90HorizontalBend");
            }
        }

        public double SelectedDeg4530HorizontalBend
        {
            get => _selectedDeg4530HorizontalBend;
            set
            {
                _selectedDeg4530HorizontalBend = value;
                OnPropertyChanged("ResultAvailable");
                OnPropertyChanged("THLValidColor");
                OnPropertyChanged("TotalHorizontalLengthText");
                OnPropertyChanged("SelectedDeg4530HorizontalBend");
            }
        }

        public double SelectedBends90
        {
            get => _selectedBends90;
            set
            {
                _selectedBends90 = value;
                OnPropertyChanged("ResultAvailable");
                OnPropertyChanged("THLValidColor");
                OnPropertyChanged("TotalHorizontalLengthText");
                OnPropertyChanged("SelectedBends90");
            }
        }

        private double _selectedBends4530;
        public double SelectedBends4530
        {
            get => _selectedBends4530;
            set
            {
                _selectedBends4530 = value;
                OnPropertyChanged("ResultAvailable");
                OnPropertyChanged("THLValidColor");
                OnPropertyChanged("TotalHorizontalLengthText");
                OnPropertyChanged("SelectedBends4530");
            }
        }

        public double SelectedFluePipes4530
        {
            get => _selectedPipes4530;
            set
            {
                _selectedPipes4530 = value;
                OnPropertyChanged("ResultAvailable");
                OnPropertyChanged("THLValidColor");
                OnPropertyChanged("TotalHorizontalLengthText");
                OnPropertyChanged("SelectedFluePipes4530");
            }
        }

        private int _lifeCycle;
        public int LifeCycle
        {
            get => _lifeCycle;

            set => _lifeCycle = value;
        }

        /// <summary>
        /// Awaits the store for the named system and makes it the selection through the
        /// SelectedSystem setter; a null result becomes an empty model on the next read.
        /// </summary>
        public async Task SetSystem(string fpName)
        {
            SelectedSystem = await SystemStore.GetSystemAsync(fpName);
            OnPropertyChanged("ResultAvailable");
            OnPropertyChanged("SelectedSystem");
        }

        #endregion

        #region Multilanguage
        public IDealerInfo DealerInfo { get; } = DependencyService.Get<IDealerInfo>();
        public IHintsService<HintModel> HintsService { get; } = new HintsService();

        /// <summary>
        /// Reading this reads CultureName, whose getter also applies the culture; the file name is
        /// built from the two-letter name, as in flag_de.png.
        /// </summary>
        public string CultureImage => $"flag_{CultureName}.png";

        /// <summary>
        /// The getter has side effects. On first use it stores a default language, and on every
        /// read it sets the thread cultures and AppResources.Culture from the stored value.
        /// </summary>
        public string CultureName
        {
            get
            {
                lock (_cultureLock)
                {
                    string cultureDefault = string.Empty;

                    if (!Application.Current.Properties.TryGetValue(StorageKey, out object value))
                    {
                        // Only iOS and android has native settings for resume system language automatically. 
                        if (Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS)
                        {
                            cultureDefault = DependencyService.Get<ILocalize>().GetCurrentCultureInfo()
                                .TwoLetterISOLanguageName;
                        }

                        // On other platforms cultureDefault stays empty, and it ends up as
                        // DefaultCultureName because the empty string is not in the supported
                        // list.
                        if(!_supportedCultureNames.Contains(cultureDefault))
                        {
                            cultureDefault = DefaultCultureName;
                        }

                        // Add puts the default into the in-memory properties only; this getter
                        // does not save it to storage.
                        Application.Current.Properties.Add(StorageKey, cultureDefault);
                    }

                    // The stored value takes precedence over _cultureName, so a value assigned
                    // without a stored key is replaced here.
                    _cultureName = $"{Application.Current.Properties[StorageKey]}";

                    try
                    {
                        Thread.CurrentThread.CurrentCulture = new CultureInfo(_cultureName);
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(_cultureName);
                        AppResources.Culture = new CultureInfo(_cultureName);
                    }
                    catch
                    {
                        // Any name that CultureInfo rejects falls back to DefaultCultureName for
                        // both thread cultures and the resources.
                        _cultureName = DefaultCultureName;
                        Thread.CurrentThread.CurrentCulture = new CultureInfo(_cultureName);
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(_cultureName);
                        AppResources.Culture = new CultureInfo(_cultureName);
                    }
                }

                return _cultureName;
            }

            set
            {
                lock (_cultureLock)
                {
                    // Writes only when the key already exists and the value differs; otherwise
                    // storage is left as it is, and the next read of CultureName restores the
                    // stored language.
                    if (Application.Current.Properties.TryGetValue(StorageKey, out object _) &&
                        $"{Application.Current.Properties[StorageKey]}" != value)
                    {
                        Application.Current.Properties[StorageKey] = value;
                        // The save runs in the background without being awaited, so the setter
                        // returns before the properties reach storage, and an exception there is
                        // not observed here.
                        Task.Run(async () => await Application.Current.SavePropertiesAsync());
                    }
                }

                _cultureName = value;
                // Raising CultureImage makes a bound view read it, which runs the CultureName
                // getter and applies the new culture.
                OnPropertyChanged("CultureImage");
            }
        }

        public ICommand LanguageCommand { get; }

        public const string DefaultCultureName = "en";
        public const string StorageKey = "selectedLanguage";

        private string _cultureName = string.Empty;
        private readonly object _cultureLock = new object();

        /// <summary>
        /// Seventeen two-letter names; Contains compares them case-sensitively with the device or
        /// stored name.
        /// </summary>
        private static readonly IEnumerable<string> _supportedCultureNames =
            new string[]
            {
                    "cs",
                    "da",
                    "de",
                    "el",
                    "en",
                    "es",
                    "fr",
                    "he",
                    "hu",
                    "it",
                    "nl",
                    "nn",
                    "pl",
                    "pt",
                    "ro",
                    "ru",
                    "tr"
            };
        #endregion
        /// <summary>
        /// These services and stores are resolved once for each view model instance, when it is
        /// constructed.
        /// </summary>
        public ITemplateService TemplateService { get; } = DependencyService.Get<ITemplateService>();
        public ISystemStore<FlueAppSystemModel> SystemStore { get; } = DependencyService.Get<ISystemStore<FlueAppSystemModel>>();
        public ISystemStore<StoredModel> StoredSystemStore { get; } = DependencyService.Get<ISystemStore<StoredModel>>();
    }

}
