// Stand-in for the phone's IsolatedStorageSettings: the application's settings, held in memory and
// written by Save to a file in the application's isolated store, from which a new process reads them.
// The values that 芒果新闻 keeps are a bool and lists of strings, and they come back as those types.
using System.Collections.Generic;
using System.Text.Json;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "__ApplicationSettings";
        private static IsolatedStorageSettings applicationSettings;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static IsolatedStorageSettings ApplicationSettings
        {
            get { return applicationSettings ?? (applicationSettings = Load()); }
        }

        public object this[string key]
        {
            get { return values[key]; }
            set { values[key] = value; }
        }

        public bool Contains(string key)
        {
            return values.ContainsKey(key);
        }

        public void Add(string key, object value)
        {
            values.Add(key, value);
        }

        public void Save()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var file = store.CreateFile(FileName))
            {
                JsonSerializer.Serialize(file, values);
            }
        }

        /// <summary>The process ends: the next use reads the file again.</summary>
        internal static void Unload()
        {
            applicationSettings = null;
        }

        private static IsolatedStorageSettings Load()
        {
            var settings = new IsolatedStorageSettings();
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (store.FileExists(FileName))
                {
                    using (var file = store.OpenFile(FileName, FileMode.Open))
                    {
                        foreach (var item in JsonDocument.Parse(file).RootElement.EnumerateObject())
                        {
                            settings.values[item.Name] = item.Value.ValueKind == JsonValueKind.Array
                                ? item.Value.Deserialize<List<string>>() : (object)item.Value.GetBoolean();
                        }
                    }
                }
            }
            return settings;
        }
    }
}
