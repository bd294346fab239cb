/*
 * Holds one selectable flue system: its names, two lookup tables, each keyed by two double levels
 * with string cells and each with an integer-keyed header and an enable flag, a life-cycle stage
 * and a flue adjustment.
 */
using System.Collections.Generic;

namespace FlueApp.Model

{
    public class FlueAppSystemModel
    {
        public string Name { get; set; } = string.Empty;
        public string NameOEM { get; set; } = string.Empty;
        public enum ProductLifeCycles
        {
            UnderConstruction = 0,
            InProduction,
            InService
        }

#pragma warning disable CA2227 // Collection properties should be read only
        public IDictionary<int, string> Table1Header = new Dictionary<int, string>();
        public IDictionary<double, IDictionary<double, string>> Table1 { get; set; } = new Dictionary<double, IDictionary<double, string>>();
        public IDictionary<int, string> Table2Header = new Dictionary<int, string>();
        public IDictionary<double, IDictionary<double, string>> Table2 { get; set; } = new Dictionary<double, IDictionary<double, string>>();

        /// <summary>
        /// Kept as an int rather than ProductLifeCycles, so any integer is accepted; StoreVM copies
        /// it into StoredModel.LifeCycle.
        /// </summary>
        public int ProductLifeCycle { get; set; }

        public FlueAdjustment FlueAdjustment { get; set; }

        public bool Table1Enabled { get; set; }
        public bool Table2Enabled { get; set; }
#pragma warning restore CA2227 // Collection properties should be read only
    }
}
