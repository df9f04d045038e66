// Stand-in for the Android runtime and OS classes the app calls (Android.Runtime, Android.OS, Android.Util, Android.Resource).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using StandIn;

namespace Android.Runtime
{
    public static class ResourceIdManager { public static void UpdateIdValues() { } }
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }
    public enum JniHandleOwnership { DoNotTransfer, TransferLocalRef }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Error(string tag, string msg) { Console.Error.WriteLine("E/" + tag + ": " + msg); return 0; }
    }
    public interface IAttributeSet { string GetAttributeValue(string ns, string name); }
    public class DisplayMetrics { public float Density { get; set; } = 1.5f; }
}

namespace Android.OS
{
    public enum BuildVersionCodes { Honeycomb = 11, JellyBeanMr1 = 17 }
    /// <summary>
    /// SdkInt is fixed at API level 17 here, where a device reports its own level.
    /// </summary>
    public static class Build { public static class VERSION { public static BuildVersionCodes SdkInt => BuildVersionCodes.JellyBeanMr1; } }
    public interface IBinder { }
    public interface IParcelable { }

    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public Bundle() { }
        internal Bundle(Bundle other) { foreach (var kv in other.Values) Values[kv.Key] = kv.Value; }
        public void PutString(string key, string value) => Values[key] = value;
        public string GetString(string key) => Values.TryGetValue(key, out var v) ? v as string : null;
    }

    /// <summary>OnPreExecute on the UI thread, DoInBackground on a worker, OnPostExecute back on the UI thread (not after Cancel).</summary>
    public abstract class AsyncTask : Java.Lang.Object
    {
        volatile bool cancelled;
        protected virtual void OnPreExecute() { }
        protected abstract Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params);
        protected virtual void OnPostExecute(Java.Lang.Object result) { }
        /// <summary>
        /// Cancel always returns true and never stops DoInBackground. Android returns false once
        /// the task has finished, and calls OnCancelled in place of OnPostExecute.
        /// </summary>
        public bool Cancel(bool mayInterruptIfRunning) { cancelled = true; return true; }

        public AsyncTask Execute(params Java.Lang.Object[] @params)
        {
            var device = Device.Current;
            OnPreExecute();
            device.BeginBackground();
            Task.Run(() =>
            {
                try
                {
                    Java.Lang.Object result = null;
                    try { result = DoInBackground(@params); }
                    catch (Exception e) { device.Crash(e); return; }
                    device.Post(() => { if (!cancelled) OnPostExecute(result); });
                }
                finally { device.EndBackground(); }
            });
            return this;
        }
    }
}

namespace Android
{
    /// <summary>The platform's own resource ids (android.R).</summary>
    public static class Resource
    {
        public static class String { public const int Cancel = 0x01040000, Ok = 0x0104000a; }
        public static class Id { public const int Home = 0x0102002c, Text1 = 0x01020014, Tabs = 0x01020013, Tabcontent = 0x01020011, List = 0x0102000a; }
        public static class Layout { public const int SelectDialogItem = 0x01090011; }
        public static class Drawable { public const int IcDialogAlert = 0x01080027, IcDialogInfo = 0x0108009b; }
        public static class Animation { public const int FadeIn = 0x010a0000, FadeOut = 0x010a0001, SlideInLeft = 0x010a0002, SlideOutRight = 0x010a0003; }
        public static class Style { public const int ThemeBlack = 0x01030008; }
    }
}
