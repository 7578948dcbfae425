// Stand-in for the NCMB server, not the server: the data store is one JSON file on this machine.
// Its path is the setting NCMB_STORE (environment), by default ncmb_store.json beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace NCMB
{
    internal static class NCMBStore
    {
        private sealed class Entry
        {
            public string className { get; set; }
            public Dictionary<string, JsonElement> fields { get; set; }
        }

        internal static string Path => Environment.GetEnvironmentVariable("NCMB_STORE") ?? System.IO.Path.Combine(AppContext.BaseDirectory, "ncmb_store.json");

        /// <summary>Numbers before text, numbers by value, text by ordinal.</summary>
        internal static readonly Comparer<object> ValueOrder = Comparer<object>.Create((a, b) =>
            a is string || b is string ? string.CompareOrdinal(a?.ToString(), b?.ToString()) : Convert.ToDouble(a).CompareTo(Convert.ToDouble(b)));

        /// <summary>Runs a store call; a file that can't be read or written gives the error.</summary>
        internal static NCMBException Run(Action call)
        {
            try
            {
                call();
                return null;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException)
            {
                return new NCMBException(e);
            }
        }

        internal static void Add(NCMBObject obj)
        {
            List<Entry> entries = Read();
            entries.Add(new Entry { className = obj.className, fields = obj.fields.ToDictionary(f => f.Key, f => JsonSerializer.SerializeToElement(f.Value)) });
            File.WriteAllText(Path, JsonSerializer.Serialize(entries));
        }

        internal static List<NCMBObject> Find(string className)
        {
            return Read().Where(e => e.className == className)
                .Select(e => new NCMBObject(className, e.fields.ToDictionary(f => f.Key, f => Value(f.Value)))).ToList();
        }

        private static List<Entry> Read()
        {
            return File.Exists(Path) ? JsonSerializer.Deserialize<List<Entry>>(File.ReadAllText(Path)) : new List<Entry>();
        }

        private static object Value(JsonElement element)
        {
            if (element.ValueKind == JsonValueKind.Number)
            {
                return element.TryGetInt64(out long whole) ? whole : element.GetDouble();
            }
            return element.ValueKind == JsonValueKind.String ? element.GetString() : element.ToString();
        }
    }
}
