using System;
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Android.Content;
using Android.Views;

namespace CloudStorage_Android
{
  [Activity (Label = "@string/lo_faq_title", 
			Icon="@drawable/ic_action_app",
			HardwareAccelerated=true)]
	public class HelpActivity : Activity
  {
    private WebView _webView;

    protected override void OnCreate (Bundle savedInstanceState)
    {
      base.OnCreate (savedInstanceState);
      if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
      {
        this.SetTheme (Android.Resource.Style.ThemeBlack);
        RequestWindowFeature (WindowFeatures.NoTitle);
      }
      SetContentView (Resource.Layout.layout_tos);
      _webView = FindViewById<WebView> (Resource.Id.layout_tos_content);
      _webView.SetWebViewClient (new WebClientErrorFree ());
      _webView.Settings.JavaScriptEnabled = true;
      _webView.Settings.LoadsImagesAutomatically = true;
      _webView.Settings.SetAppCacheEnabled (true);
      _webView.HorizontalScrollBarEnabled = false;
		int noMPHelp = this.Resources.GetInteger (Resource.Integer.faq_version);
		int multiFragHelp = this.Resources.GetInteger (Resource.Integer.faq_version_multifrag);

		string uri = string.Format (this.Resources.GetString(Resource.String.lo_faq_url), ClipboardManager.IsMultiFragment ? multiFragHelp:noMPHelp);

      _webView.LoadUrl (uri);
    }

    public override bool OnKeyDown (Keycode keyCode, KeyEvent e)
    {
      // Check if the key event was the Back button and if there's history
      if (keyCode == Keycode.Back && _webView.CanGoBack ())
      {
        _webView.GoBack ();
        return true;
      }
      // If it wasn't the Back key or there's no web page history, bubble up to the default
      // system behavior (probably exit the activity)
      return base.OnKeyDown (keyCode, e);
    }
  }
}
