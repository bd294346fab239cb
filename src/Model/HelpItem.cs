/*
 * Holds a help title and its detail text as two settable strings.
 */
namespace FlueApp.Model
    {
    public class HelpItem
    {
        public string Title { get; set; }
        public string Detail { get; set; }
    }
    }
