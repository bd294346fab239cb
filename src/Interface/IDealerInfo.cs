/*
 * Contract for an object holding a dealer's name, phone and email.
 */
namespace FlueApp.Interface
{
    public interface IDealerInfo
    {
        string DealerName { get; set; }
        string DealerPhone { get; set; }
        string DealerEmail { get; set; }
    }
}
