/*
 * Launch screen that immediately opens LoginActivity for a result and starts Main when login
 * returns Ok for that request. Exceptions from either launch are caught and dropped, so a failure
 * leaves the splash with nothing started.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using pelsaZo;
using Android.Content.PM;
using Android.Util;
using Java.IO;
using System;

namespace CloudStorage_Android
{
	[Activity(Label = "@string/app_name", Theme = "@style/Theme.Splash", MainLauncher = true, Icon = "@drawable/ic_launcher", NoHistory=true)]
	public class SplashActivity : Activity
	{
        /// <summary>
        /// Request code that ties the login result back to this launch in OnActivityResult.
        /// </summary>
        const int LOGIN_REQ = 16;
        const string LOGTAG = "Splash";
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
            try
            {
                var intent = new Intent();
                intent.SetClass(this, typeof(LoginActivity));
                StartActivityForResult(intent, LOGIN_REQ);
            }
            catch (System.Exception ex) { }
        }
		protected override void OnRestart()
		{
			base.OnRestart();
		}
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {

            // Any other result code or request code starts nothing, and the base handler still
            // runs.
            if (resultCode == Result.Ok)
            {
                if (requestCode == LOGIN_REQ)
                {
                    try
                    {
                        this.StartActivity(typeof(Main));
                    }
                    catch (System.Exception ex) { }
                }
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }

	}
}
