// Stand-in for Android's preference classes the app calls (PreferenceManager, PreferenceActivity, preferences).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using StandIn;

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        /// <summary>
        /// The context argument is ignored in this stub, and every caller gets the device's one
        /// preferences store, unlike Android, which looks up the package's default store through
        /// the context.
        /// </summary>
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => Device.Current.Prefs;
    }

    /// <summary>A settings screen: the preferences of an XML resource, listed.</summary>
    public class PreferenceActivity : App.ListActivity
    {
        internal readonly List<Preference> Preferences = new List<Preference>();
        public void AddPreferencesFromResource(int preferencesResId) => Preferences.AddRange(Device.Current.InflatePreferences(preferencesResId, this));
        public Preference FindPreference(string key) => Preferences.FirstOrDefault(p => p.Key == key);
    }

    public class Preference : Java.Lang.Object
    {
        protected readonly Context Context;
        public Preference(Context context) { Context = context; }
        public string Key { get; internal set; }
        public string Title { get; internal set; }
        public string Summary { get; set; }
        public bool Selectable { get; set; } = true;
        internal bool IsCategory;
        public IOnPreferenceClickListener OnPreferenceClickListener { get; set; }
        public event EventHandler<PreferenceClickEventArgs> PreferenceClick;

        internal virtual void SetDefault(string value) { }
        internal virtual string Describe() => Summary;

        /// <summary>A tap: the preference's own action, then its listener.</summary>
        internal void Tap()
        {
            if (!Selectable || IsCategory) return;
            OnClick();
            if (OnPreferenceClickListener?.OnPreferenceClick(this) != true) PreferenceClick?.Invoke(this, new PreferenceClickEventArgs(this));
        }
        internal virtual void OnClick() { }

        public interface IOnPreferenceClickListener { bool OnPreferenceClick(Preference preference); }
        public class PreferenceClickEventArgs : EventArgs { public PreferenceClickEventArgs(Preference p) { Preference = p; } public Preference Preference { get; } }
    }

    public class CheckBoxPreference : Preference
    {
        public CheckBoxPreference(Context context) : base(context) { }
        /// <summary>Kept in the shared preferences under the key.</summary>
        public bool Checked
        {
            // This stub reads the checked state from the shared preferences on every access,
            // whereas Android's CheckBoxPreference keeps its own checked field and only writes it
            // to storage.
            get => Device.Current.Prefs.GetBoolean(Key, false);
            set => Device.Current.Prefs.Edit().PutBoolean(Key, value).Commit();
        }
        internal override void SetDefault(string value) { if (!Device.Current.Prefs.Contains(Key)) Checked = value == "true"; }
        internal override void OnClick() => Checked = !Checked;
        internal override string Describe() => (Checked ? "[x] " : "[ ] ") + Summary;
    }

    /// <summary>A choice of one entry; its value is kept in the shared preferences under the key.</summary>
    public class ListPreference : Preference
    {
        internal string[] Entries, EntryValues;
        public ListPreference(Context context) : base(context) { }
        public string Value
        {
            get => Device.Current.Prefs.GetString(Key, null);
            set => Device.Current.Prefs.Edit().PutString(Key, value).Commit();
        }
        internal override void SetDefault(string value) { if (!Device.Current.Prefs.Contains(Key)) Value = value; }
        internal override string Describe() => Summary + " = " + (Entries.ElementAtOrDefault(Array.IndexOf(EntryValues, Value)) ?? Value);

        internal override void OnClick() =>
            new App.AlertDialog.Builder(Context).SetTitle(Title)
                .SetItems(Entries, (s, e) => Value = EntryValues[e.Which])
                .SetNegativeButton(Android.Resource.String.Cancel, null).Show();
    }
}
