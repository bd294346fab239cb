/*
 * Snapshot of one saved configuration: customer and order details, fireplace, the selected
 * dimension and bend values, horizontal-length text and life-cycle stage; StoreVM fills it and
 * saves lists of these.
 */
namespace FlueApp.Model
    {
    public class StoredModel
    {
        /// <summary>
        /// SaveStoredSystem gives any entry whose revision is not 1 a default Title and
        /// CreationDate, then sets it to 1.
        /// </summary>
        public int StoredModelRev {get;set;}
        public string CustomerName { get; set; }
        public string CustomerEmail { get; set; }
        public string PurchaseNumber { get; set; }
        public string Title { get; set; }
        public string Fireplace { get; set; }

        public double SelectedTVH { get; set; }
        public double SelectedHF { get; set; }
        public double SelectedDeg90HorizontalBend { get; set; }
        public double SelectedDeg4530HorizontalBend { get; set; }
        public double SelectedBends4530 { get; set; }
        public double SelectedFluePipes4530 { get; set; }
        public double SelectedBends90 { get; set; }
        public double SelectedSTL { get; set; }
        public string TotalHorizontalLengthText { get; set; }
        /// <summary>
        /// Preformatted as day-month-year and time text, or "-" for entries upgraded without one.
        /// </summary>
        public string CreationDate { get; set; }
        public int LifeCycle { get; set; }
    }
    }
