/*
 * XAML markup extension that resolves its Text key against the app's embedded string resources for
 * the configured culture. It falls back to English when that culture is invalid, and to the key
 * itself when no string exists.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FlueApp.Lang;

namespace FlueApp.Helpers
{
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        const string ResourceId = "FlueApp.Lang.AppResources";

        /// <summary>
        /// Shared by every instance and only created on the first lookup.
        /// </summary>
        static readonly Lazy<ResourceManager> resMgr = new Lazy<ResourceManager>(() =>
                new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly));

        readonly CultureInfo ci;

        public TranslateExtension()
        {
            try
            {
                // An unknown or null culture name throws, so any failure here selects English.
                ci = new CultureInfo(App.FlueAppSystem.CultureName);
            }
            catch
            {
                ci = new CultureInfo("en");
            }
        }

        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
                return "";

            // Returns null when the key is absent from both the culture's resources and the
            // neutral fallback resources.
            var translation = resMgr.Value.GetString(Text, ci);

            if (translation == null)
            {
                translation = Text;
            }
            return translation;
        }
    }
}
