using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

// The app keeps static state and the servers' data is shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CloudStorage.Tests
{
    /// <summary>Where the running servers and their data are (started by stubs/servers.sh).</summary>
    static class TestEnv
    {
        public const string User = "ana@example.com", Password = "ana-pass";

        public static readonly string Root = FindRoot();
        public static string RunDir => Path.Combine(Root, ".run");
        public static string Storage => Path.Combine(RunDir, "storage");
        public static string WebDavUrl => AppString("appWSPublicPath");
        public static string ServicesUrl => AppString("appWSPrivatePath");

        /// <summary>A string of the app's values/strings.xml: the app's settings.</summary>
        public static string AppString(string name) =>
            XDocument.Load(Path.Combine(Root, "CloudStorage_Android", "Resources", "values", "strings.xml"))
                .Root.Elements("string").First(e => (string)e.Attribute("name") == name).Value;

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "CloudStorage.slnx")))
                dir = dir.Parent;
            return dir?.FullName ?? throw new InvalidOperationException("no checkout above the tests");
        }
    }
}
