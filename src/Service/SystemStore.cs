/*
 * Serves the fireplace catalogue from the embedded resource FlueApp.Data.Systems.json, read again
 * on every load and matched by Name; the catalogue cannot change, so any save through the base
 * class throws NotSupportedException.
 */
using FlueApp.Model;
using FlueApp.Service;
using System;
using System.IO;
using Xamarin.Forms;

[assembly: Dependency(typeof(SystemStore))]
namespace FlueApp.Service
{
    /// <summary>
    /// The fireplace catalogue, shipped with the app as the embedded resource Data/Systems.json.
    /// </summary>
    public class SystemStore : JsonSystemStore<FlueAppSystemModel>
    {
        protected override string Read()
        {
            // A missing resource gives a null stream, and the StreamReader constructor then
            // throws.
            using (var stream = typeof(SystemStore).Assembly.GetManifestResourceStream("FlueApp.Data.Systems.json"))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        protected override void Write(string json)
        {
            throw new NotSupportedException("The catalogue ships with the app and cannot be changed.");
        }

        protected override string NameOf(FlueAppSystemModel system)
        {
            return system.Name;
        }
    }
}
