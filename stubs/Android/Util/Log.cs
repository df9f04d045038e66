// Stand-in for Android's android.util.Log: writes to standard error.
namespace Android.Util
{
    public static class Log
    {
        public static int Error(string tag, string msg) { System.Console.Error.WriteLine("E/" + tag + ": " + msg); return 0; }
        public static int Debug(string tag, string msg) { return 0; }
        public static int Info(string tag, string msg) { return 0; }
    }
}
