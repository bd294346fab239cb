/*
 * Keeps the saved results as one JSON array in StoredSystems.json in the local application data
 * folder, matched by Title, so saving under a stored title replaces that entry.
 */
using FlueApp.Model;
using FlueApp.Service;
using System;
using System.IO;
using Xamarin.Forms;

[assembly: Dependency(typeof(StoredSystemStore))]
namespace FlueApp.Service
{
    /// <summary>
    /// The saved results, kept in a JSON file in the app's local data folder.
    /// </summary>
    public class StoredSystemStore : JsonSystemStore<StoredModel>
    {
        private static string FilePath => Path.Combine(Environment.GetFolderPath(
            Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "StoredSystems.json");

        protected override string Read()
        {
            // No file yet gives null, which the base class reads as an empty list.
            return File.Exists(FilePath) ? File.ReadAllText(FilePath) : null;
        }

        protected override void Write(string json)
        {
            File.WriteAllText(FilePath, json);
        }

        protected override string NameOf(StoredModel system)
        {
            return system.Title;
        }
    }
}
