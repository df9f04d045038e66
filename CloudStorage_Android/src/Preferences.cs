/*
 * Settings screen built from an XML preference resource. OnCreate fills read-only summaries for
 * the app version and the private and shared quotas, wires the help entry, and registers for
 * shared-preference changes, which OnDestroy unregisters. The change listener keeps three
 * checkboxes consistent: auto-connect needs both save-user and save-password, so clearing either
 * clears it and checking it checks both. Opening help starts HelpActivity and closes this screen.
 */
using Android.Preferences;
using Android.Content;
using Android.OS;
using Android.App;
using CloudStorage_Android;

/*
 * Settings Activity to display Settings Page
 */
namespace CloudStorage_Android
{
    [Activity(Label="@string/act_settings_Maintitle", Icon="@drawable/appicon", Theme="@android:style/Theme.Holo.DialogWhenLarge")]
    public class Preferences : PreferenceActivity, ISharedPreferencesOnSharedPreferenceChangeListener,Android.Preferences.Preference.IOnPreferenceClickListener
    {
        CheckBoxPreference saveUser;
        CheckBoxPreference savePassword;
        CheckBoxPreference autoConnect;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            #region Details
            // Why "PreferenceFragment" , "PreferenceManager" and "PreferenceScreen" have been deprecated ??
            // In Version 12 and above they wanted to have a more flexible UI and have been deprecated
            // But for backward-compatabilitybut it's still supported but the code may change in a future release.
            // (Further reading for progamatically building ==> http://developer.android.com/guide/topics/ui/settings.html#Programmatic)
            
            // but right now , for apps below version 11 , we preferring this method
            // The two spaces seen in preference screen is for the "Icons" that could be added to the preference screen .
            #endregion 

            AddPreferencesFromResource(Resource.Xml.Preferences);

            Preference versionNumberPref = FindPreference("versionNumber");
            Android.Content.PM.PackageInfo info = this.BaseContext.PackageManager.GetPackageInfo(this.BaseContext.PackageName, Android.Content.PM.PackageInfoFlags.MetaData);
            versionNumberPref.Summary = "v" + info.VersionName;
            versionNumberPref.Selectable = false;

            Preference privatequotaPref = FindPreference("privateQuota");
            float amount = FileManager.GetInstance().GetTotalSpace(FileManager.QuotaType.Private);
            float used = FileManager.GetInstance().GetUsedSpace(FileManager.QuotaType.Private);
            // Used space is shown as a percentage of the total plus the total: used 250 of 1000
            // gives 25 and 1000 in the pattern.
            privatequotaPref.Summary = string.Format(this.Resources.GetString(Resource.String.preferences_quota_pattern), used * 100 / amount, amount);
            privatequotaPref.Selectable = false;

            Preference publicQuota = FindPreference("sharedQuota");
            amount = FileManager.GetInstance().GetTotalSpace(FileManager.QuotaType.Public);
            used = FileManager.GetInstance().GetUsedSpace(FileManager.QuotaType.Public);
            publicQuota.Summary = string.Format(this.Resources.GetString(Resource.String.preferences_quota_pattern), used * 100 / amount, amount);
            publicQuota.Selectable = false;

            saveUser = (CheckBoxPreference)FindPreference("chkSaveUser");
            savePassword = (CheckBoxPreference)FindPreference("chkSavePassword");
            autoConnect = (CheckBoxPreference)FindPreference("chkAutoConnect");

            Preference helpPreference = FindPreference("helpfaq");
            // Older devices get the click event and newer ones the listener interface; both paths
            // end in LoadHelp.
            if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
            {
                helpPreference.PreferenceClick += (object sender, Preference.PreferenceClickEventArgs args) =>
                {
                    this.LoadHelp();
                };
            }
            else
            {
                helpPreference.OnPreferenceClickListener = this;
            }
            // Registered here and unregistered in OnDestroy, so changes are only handled while the
            // screen exists.
            PreferenceManager.GetDefaultSharedPreferences(this.BaseContext).RegisterOnSharedPreferenceChangeListener(this);
        }

        protected override void OnDestroy()
        {
            PreferenceManager.GetDefaultSharedPreferences(this.BaseContext).UnregisterOnSharedPreferenceChangeListener(this);
            base.OnDestroy();
        }

        public void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key)
        {
            // Setting Checked in code writes the preference and calls this method again. Clearing
            // auto-connect or checking the save boxes matches no branch, so the updates do not
            // loop.
            if (key.Equals("chkSaveUser") && !sharedPreferences.GetBoolean("chkSaveUser", true))
            {
                autoConnect.Checked = false;
            }
            else if (key.Equals("chkSavePassword") && !sharedPreferences.GetBoolean("chkSavePassword", true))
            {
                autoConnect.Checked = false;
            }
            else if (key.Equals("chkAutoConnect") && sharedPreferences.GetBoolean("chkAutoConnect", true))
            {
                saveUser.Checked = true;
                savePassword.Checked = true;
            }
        }

        public bool OnPreferenceClick(Preference preference)
        {
            // Returning true marks the help click as handled; other keys fall through to default
            // handling.
            if (preference.Key.Equals("helpfaq"))
            {
                this.LoadHelp();
                return true;
            }
            return false;
        }

        private void LoadHelp()
        {
            this.StartActivity(typeof(HelpActivity));
            // The settings screen is closed, so leaving help does not return to it.
            this.Finish();
        }
    }
}
