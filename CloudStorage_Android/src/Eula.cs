/*
 * Shows a licence dialog once per app version code. show() reads a boolean preference keyed by a
 * prefix plus the version code and returns at once if it is set. Otherwise it loads the text from
 * an asset named by a string resource, renders it as HTML when it begins with "<", and shows it in
 * a scrolling dialog where OK stores the flag and Cancel finishes the activity.
 */
using System;
using Android.Content;
using Android.Webkit;
using Android.Widget;
using Android.Content.PM;
using Android.Text;
using Android.Preferences;
using Android.Views;
using System.IO;
using Android.App;

namespace CloudStorage_Android
{
	class Eula
	{
		private Activity mActivity;
		/// <summary>
		/// Reflects the stored flag when show() ran; it is not updated when OK is pressed.
		/// </summary>
		public bool hasBeenShown;
		private string EULA_PREFIX = "eula_";

		public Eula(Activity context)
		{
			mActivity = context;
		}

		private PackageInfo getPackageInfo()
		{
			PackageInfo pi = null;
			try
			{
				// Returns null when the package cannot be found.
				pi = mActivity.PackageManager.GetPackageInfo(mActivity.PackageName, PackageInfoFlags.MetaData);
			}
			catch (PackageManager.NameNotFoundException)
			{

			}
			return pi;
		}

		public void show(){
			PackageInfo versionInfo = getPackageInfo();
			// the eulaKey changes every time you increment the version number in the AndroidManifest.xml
			string eulaKey = EULA_PREFIX + versionInfo.VersionCode;
			var prefs = PreferenceManager.GetDefaultSharedPreferences(mActivity.BaseContext);
			hasBeenShown = prefs.GetBoolean(eulaKey, false);
			if (hasBeenShown == true)
			{
				return;
			}
			// Show the Eula
			string title = this.mActivity.GetString(Resource.String.app_name) + " v" + versionInfo.VersionName;
			//Includes the updates as well so users know what changed. 
			string message;
			using (StreamReader sr = new StreamReader (this.mActivity.Assets.Open (this.mActivity.GetString (Resource.String.helpfilename))))
				message = sr.ReadToEnd ();

			AlertDialog.Builder builder = new AlertDialog.Builder(this.mActivity);
			builder.SetTitle(title);
			builder.SetPositiveButton(Android.Resource.String.Ok, (sender, args) =>
			{
				// Mark this version as read.
				var e = prefs.Edit();
				e.PutBoolean(eulaKey, true);
				e.Commit();
			});
            builder.SetNegativeButton(Android.Resource.String.Cancel, (sender, args) =>
            {
                mActivity.Finish();
            });
			TextView tv = new TextView(this.mActivity);
			tv.SetSingleLine(false);
			if (message.StartsWith ("<")) {
				tv.TextFormatted = Html.FromHtml (message);
			}
			else
				tv.Text = message;

			LinearLayout ll = new LinearLayout(this.mActivity);
            ll.LayoutParameters =  new LinearLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			ll.Orientation =  Orientation.Vertical;
			float scale = this.mActivity.Resources.DisplayMetrics.Density;
			// Converts 10 density-independent pixels to pixels with rounding: density 1.5 gives
			// 15.5, truncated to 15.
			int pixels = (int)(10 * scale + 0.5f);
			ll.SetPadding (pixels, pixels, pixels, pixels);
			ll.AddView (tv);
			ScrollView sv = new ScrollView(this.mActivity);
			sv.PageScroll(FocusSearchDirection.Down);
			sv.ScrollbarFadingEnabled = true;
			sv.VerticalFadingEdgeEnabled = false;
			sv.AddView (ll);
			AlertDialog alert = builder.Create();
            alert.SetView(sv);
			alert.Show();
		}
	}
}
