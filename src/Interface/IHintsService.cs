/*
 * Generic contract exposing a read-only collection of hint items of type T.
 */
using System.Collections.Generic;

namespace FlueApp.Interface
{
    public interface IHintsService<T>
    {
        ICollection<T> Hints { get; }
    }
}
