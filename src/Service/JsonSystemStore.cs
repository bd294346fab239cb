using FlueApp.Interface;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace FlueApp.Service
{
    /// <summary>
    /// Keeps a whole list of T as JSON text. The tasks are finished when returned, since callers
    /// such as Stored.OnLoadSelection block on them.
    /// </summary>
    public abstract class JsonSystemStore<T> : ISystemStore<T>
    {
        /// <summary>
        /// The stored JSON text, or null when nothing is stored yet.
        /// </summary>
        protected abstract string Read();
        protected abstract void Write(string json);
        protected abstract string NameOf(T system);

        private List<T> Load()
        {
            var json = Read();
            return json == null ? new List<T>() : JsonConvert.DeserializeObject<List<T>>(json);
        }

        public Task<IEnumerable<T>> GetSystemsAsync()
        {
            return Task.FromResult<IEnumerable<T>>(Load());
        }

        public Task<T> GetSystemAsync(string fpName)
        {
            return Task.FromResult(Load().FirstOrDefault(x => NameOf(x) == fpName));
        }

        /// <summary>
        /// Adds the system, or replaces the one of the same name.
        /// </summary>
        public Task<bool> SaveSystemAsync(T system)
        {
            var systems = Load();
            systems.RemoveAll(x => NameOf(x) == NameOf(system));
            systems.Add(system);
            return SaveSystemsAsync(systems);
        }

        public Task<bool> SaveSystemsAsync(IEnumerable<T> systems)
        {
            Write(JsonConvert.SerializeObject(systems));
            return Task.FromResult(true);
        }
    }
}
