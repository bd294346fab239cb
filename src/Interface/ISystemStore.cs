/*
 * Asynchronous store contract for type T: load all, load one by name, and save one or many with a
 * success flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FlueApp.Interface
{
    public interface ISystemStore<T>
    {
        Task<IEnumerable<T>> GetSystemsAsync();
        Task<T> GetSystemAsync(string fpName);
        Task<bool> SaveSystemAsync(T system);
        Task<bool> SaveSystemsAsync(IEnumerable<T> systems);
    }
}
