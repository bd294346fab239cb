/*
 * Holds a hint, restrictor value, STL number, combination validity flag and remark, all settable.
 */
namespace FlueApp.Model
    {
    public class RestrictorModel
    {
        public string Hint { get; set; }
        public string RestrictorValue { get; set; }
        public double STL { get; set; }
        public bool ValidCombinationTVHTHL { get; set; }
        public string Remark { get; set; }
    }
    }
