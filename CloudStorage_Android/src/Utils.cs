/*
 * Shortens strings for display and provides two WebViewClient variants. One keeps all navigation
 * inside the WebView and blanks the page on load errors, and the other sends every navigation to
 * an outside app through a view intent.
 */
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Support.V4.Widget;
using pelsaZo;
using Android.App;
using Android.Content;
using System;

namespace CloudStorage_Android{
	public class Utils {

        /// <summary>
        /// A string longer than 30 characters becomes ".." plus its last 31 characters; a
        /// 40-character string is cut from index 9. Shorter strings come back unchanged.
        /// </summary>
        public static string GetLastCharacters(string s)
        {
            if (s.Length > 30)
            {
                return ".." + s.Substring(s.Length - 30 - 1);
            }
            else
            {
                return s;
            }
        }
	}  

    class WebClientErrorFree : WebViewClient
    {
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            view.LoadUrl(url);
            return true;
        }

        public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
        {
            // Replaces the failed page with an empty HTML document.
            view.LoadData("", "text/html", "utf-8");
        }

        public override void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error)
        {
            // Cancel stops the load on any SSL error instead of proceeding.
            handler.Cancel();
        }

    }

    class WebClientLoadOnBrowser : WebClientErrorFree
    {
        readonly Activity _rootHandler;
        public WebClientLoadOnBrowser(Activity mainActivity)
        {
            _rootHandler = mainActivity;
        }

        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            // Returning true keeps the WebView from loading the url itself, and the view intent
            // lets the system pick an app for it.
            _rootHandler.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
            return true;
        }
    }

}
