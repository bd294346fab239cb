/*
 * Contract for asynchronously producing a string of store message details.
 */
using System.Threading.Tasks;

namespace FlueApp.Interface
{
    public interface ITemplateService
    {
        Task <string> GetStoreMessageDetailsAsync();
    }
}
