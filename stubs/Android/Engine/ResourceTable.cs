// The stand-in device's resources: ids and names from the app's Resource class, values, layouts, menus and
// preference screens from the app's resource files, the manifest and the contacts provider.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Content;
using Android.Database;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    /// <summary>Maps resource ids to names and back, and reads the app's values.</summary>
    internal sealed class ResourceTable
    {
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        readonly Dictionary<(string, int), string> names = new Dictionary<(string, int), string>();
        readonly Dictionary<(string, string), int> ids = new Dictionary<(string, string), int>();
        readonly Dictionary<(string, string), string> values = new Dictionary<(string, string), string>();
        readonly Dictionary<string, string[]> arrays = new Dictionary<string, string[]>();
        readonly string resDir;
        readonly bool large;

        public ResourceTable(Assembly app, string appDir, bool large)
        {
            resDir = Path.Combine(appDir, "Resources");
            this.large = large;
            var resource = app.GetTypes().First(t => t.Name == "Resource" && t.DeclaringType == null && t.GetNestedTypes().Any());
            AddIds(resource, n => n);
            AddIds(typeof(Android.Resource), n => "android:" + Regex.Replace(n, "(?<=[a-z0-9])([A-Z])", "_$1").ToLowerInvariant());
            // Only these two platform strings get values here. Any other android string id has a
            // name from Android.Resource, but Value throws for it, while a real device has a value
            // for each.
            values[("string", "android:ok")] = "OK";
            values[("string", "android:cancel")] = "Cancel";
            // Only the unqualified values folder is read. Android would also pick values folders
            // with qualifiers such as a locale or screen size.
            foreach (var file in Directory.GetFiles(Path.Combine(resDir, "values"), "*.xml"))
                foreach (var e in XDocument.Load(file).Root.Elements())
                {
                    string name = (string)e.Attribute("name"), kind = e.Name.LocalName;
                    if (kind.EndsWith("array")) arrays[name] = e.Elements("item").Select(i => Resolve(Unescape(i.Value))).ToArray();
                    else values[(kind, name)] = Unescape(e.Value);
                }
        }

        void AddIds(Type resource, Func<string, string> name)
        {
            foreach (var kind in resource.GetNestedTypes())
                foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral))
                {
                    string k = kind.Name.ToLowerInvariant(), n = name(f.Name);
                    int id = (int)f.GetRawConstantValue();
                    names[(k, id)] = n;
                    ids[(k, n)] = id;
                }
        }

        static string Unescape(string s)
        {
            s = s.Trim();
            if (s.Length > 1 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            return Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);
        }

        public string Name(string kind, int id) => names.TryGetValue((kind, id), out var n) ? n : null;

        public int Id(string kind, string name) =>
            ids.TryGetValue((kind, name), out var id) ? id : throw new KeyNotFoundException("no resource " + kind + "/" + name);

        public string Value(string kind, int id)
        {
            var name = Name(kind, id) ?? throw new KeyNotFoundException("no " + kind + " resource " + id);
            return values.TryGetValue((kind, name), out var v) ? Resolve(v) : throw new KeyNotFoundException("no value for " + kind + "/" + name);
        }

        public string[] Array(int id) => arrays[Name("array", id)];

        /// <summary>The value a "@kind/name" reference names; other text as it is.</summary>
        public string Resolve(string raw)
        {
            var m = Regex.Match(raw ?? "", "^@(android:)?(\\w+)/(\\w+)$");
            if (!m.Success) return raw;
            string kind = m.Groups[2].Value, name = m.Groups[1].Value + m.Groups[3].Value;
            return kind == "array" ? raw : Value(kind, Id(kind, name));
        }

        /// <summary>The id a "@+id/name", "@id/name", "@android:id/name" or "@drawable/name" attribute names.</summary>
        public int Ref(string raw)
        {
            var m = Regex.Match(raw, "^@\\+?(android:)?(\\w+)/(\\w+)$");
            return Id(m.Groups[2].Value, m.Groups[1].Value + m.Groups[3].Value);
        }

        /// <summary>The XML file of a layout, menu or xml resource; a large screen prefers layout-large.</summary>
        public XElement Load(string kind, int id)
        {
            var name = Name(kind, id) ?? throw new KeyNotFoundException("no " + kind + " resource " + id);
            var file = Path.Combine(resDir, kind + "-large", name + ".xml");
            // Only the large qualifier is tried, falling back to the plain folder. Android weighs
            // many more qualifiers.
            if (!large || !File.Exists(file)) file = Path.Combine(resDir, kind, name + ".xml");
            return XDocument.Load(file).Root;
        }
    }

    /// <summary>A layout element's attributes, as a view's constructor gets them.</summary>
    internal sealed class AttributeSet : IAttributeSet
    {
        readonly XElement element;
        public AttributeSet(XElement element) { this.element = element; }
        public string GetAttributeValue(string ns, string name) => (string)element.Attribute(XName.Get(name, ns ?? ""));
    }

    internal sealed class Manifest
    {
        public string Package;
        public int VersionCode;
        public string VersionName;
        public Manifest(string file)
        {
            var root = XDocument.Load(file).Root;
            Package = (string)root.Attribute("package");
            VersionCode = (int)root.Attribute(ResourceTable.AndroidNs + "versionCode");
            VersionName = (string)root.Attribute(ResourceTable.AndroidNs + "versionName");
        }
    }

    /// <summary>Shared preferences kept in an XML file, as Android keeps them; listeners hear each changed key.</summary>
    internal sealed class Prefs : ISharedPreferences
    {
        readonly string file;
        readonly Dictionary<string, object> map = new Dictionary<string, object>();
        readonly List<ISharedPreferencesOnSharedPreferenceChangeListener> listeners = new List<ISharedPreferencesOnSharedPreferenceChangeListener>();

        public Prefs(string file)
        {
            this.file = file;
            if (File.Exists(file))
                foreach (var e in XDocument.Load(file).Root.Elements())
                    map[(string)e.Attribute("name")] = e.Name == "boolean" ? (object)((string)e.Attribute("value") == "true") : e.Value;
        }

        public bool GetBoolean(string key, bool defValue) { lock (map) return map.TryGetValue(key, out var v) && v is bool b ? b : defValue; }
        public string GetString(string key, string defValue) { lock (map) return map.TryGetValue(key, out var v) && v is string s ? s : defValue; }
        public bool Contains(string key) { lock (map) return map.ContainsKey(key); }
        public ISharedPreferencesEditor Edit() => new Editor(this);
        public void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener) => listeners.Add(listener);
        public void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener) => listeners.Remove(listener);

        sealed class Editor : ISharedPreferencesEditor
        {
            readonly Prefs prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            public Editor(Prefs prefs) { this.prefs = prefs; }
            public ISharedPreferencesEditor PutString(string key, string value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) { changes[key] = value; return this; }

            public bool Commit()
            {
                List<string> changed;
                lock (prefs.map)
                {
                    changed = changes.Where(c => !prefs.map.TryGetValue(c.Key, out var old) || !Equals(old, c.Value)).Select(c => c.Key).ToList();
                    foreach (var c in changes) prefs.map[c.Key] = c.Value;
                    Directory.CreateDirectory(Path.GetDirectoryName(prefs.file));
                    new XElement("map", prefs.map.Select(kv => kv.Value is bool b
                        ? new XElement("boolean", new XAttribute("name", kv.Key), new XAttribute("value", b ? "true" : "false"))
                        : new XElement("string", new XAttribute("name", kv.Key), kv.Value))).Save(prefs.file);
                }
                foreach (var key in changed)
                    foreach (var l in prefs.listeners.ToList()) l.OnSharedPreferenceChanged(prefs, key);
                // Commit always returns true here and a failed save throws, where Android's Commit
                // returns false.
                return true;
            }
        }
    }

    /// <summary>The device's contacts, read from contacts.txt: id;name;phones;e-mail addresses (lists split by ",").</summary>
    internal sealed class ContactsProvider
    {
        readonly List<string[]> contacts;
        public ContactsProvider(string file) =>
            contacts = File.ReadAllLines(file).Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(l => l.Split(';')).ToList();

        static IEnumerable<string> List(string s) => s.Split(',').Select(x => x.Trim()).Where(x => x != "");

        public ICursor Query(Android.Net.Uri uri, string selection, string[] args)
        {
            var column = selection?.Split('=')[0].Trim();
            var wanted = contacts.Where(c => column == null || c[0] == args[0]);
            switch (uri.Path)
            {
                case "/contacts":
                    return new Cursor(new[] { "_id", "display_name", "has_phone_number" },
                        wanted.Select(c => new[] { c[0], c[1], List(c[2]).Any() ? "1" : "0" }));
                case "/data/phones":
                    return new Cursor(new[] { "contact_id", "data1" }, wanted.SelectMany(c => List(c[2]).Select(p => new[] { c[0], p })));
                case "/data/emails":
                    return new Cursor(new[] { "contact_id", "data1" }, wanted.SelectMany(c => List(c[3]).Select(p => new[] { c[0], p })));
                default:
                    return null;
            }
        }

        sealed class Cursor : ICursor
        {
            readonly string[] columns;
            readonly List<string[]> rows;
            int position = -1;
            public Cursor(string[] columns, IEnumerable<string[]> rows) { this.columns = columns; this.rows = rows.ToList(); }
            public bool MoveToFirst() { position = 0; return rows.Count > 0; }
            public bool MoveToNext() { position++; return position < rows.Count; }
            public bool IsAfterLast => position >= rows.Count;
            public int GetColumnIndex(string columnName) => System.Array.IndexOf(columns, columnName);
            public int GetColumnIndexOrThrow(string columnName) =>
                GetColumnIndex(columnName) is int i && i >= 0 ? i : throw new ArgumentException("no column " + columnName);
            public string GetString(int columnIndex) => rows[position][columnIndex];
            public void Close() { }
        }
    }
}
