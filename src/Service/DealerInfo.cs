using FlueApp.Interface;
using FlueApp.Service;
using Xamarin.Forms;

[assembly: Dependency(typeof(DealerInfo))]
namespace FlueApp.Service
{
    /// <summary>
    /// The dealer's details, kept in the application properties. They are read on each access,
    /// since this service is created before Application.Current exists.
    /// </summary>
    public class DealerInfo : IDealerInfo
    {
        public string DealerName
        {
            get => Get(nameof(DealerName));
            set => Set(nameof(DealerName), value);
        }

        public string DealerPhone
        {
            get => Get(nameof(DealerPhone));
            set => Set(nameof(DealerPhone), value);
        }

        public string DealerEmail
        {
            get => Get(nameof(DealerEmail));
            set => Set(nameof(DealerEmail), value);
        }

        private static string Get(string key)
        {
            return Application.Current.Properties.TryGetValue(key, out var value) ? value as string : null;
        }

        private static void Set(string key, string value)
        {
            Application.Current.Properties[key] = value;
            Application.Current.SavePropertiesAsync();
        }
    }
}
