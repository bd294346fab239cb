/*
 * Read-only hint entry with an integer id and a name; the id-only constructor leaves the name as
 * an empty string, not null.
 */
using FlueApp.Interface;

namespace FlueApp.Model

{
    public class HintModel : IHintModel
    {
        private int id;
        private string name = "";

        public HintModel(int id)
        {
            this.id = id;
        }

        public HintModel(int id, string name) : this(id)
        {
            this.id = id;
            this.name = name;
        }

        public int Id => id;

        public string Name => name;
    }
}
