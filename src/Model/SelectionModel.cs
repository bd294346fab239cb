/*
 * Wraps a single settable Name string with no other state.
 */
namespace FlueApp.Model
    {
    public class SelectionModel
    {
        public string Name { get; set; }
    }
    }
