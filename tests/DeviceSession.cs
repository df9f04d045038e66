using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

namespace CloudStorage.Tests
{
    /// <summary>
    /// The app on the stand-in device, in a load context of its own: each session starts like a new process,
    /// with the app's static state fresh.
    /// </summary>
    sealed class DeviceSession
    {
        readonly dynamic device;
        public string Output { get; private set; }

        public DeviceSession(bool fresh = true, bool large = false)
        {
            var dir = AppContext.BaseDirectory;
            var type = new AppLoadContext().LoadFromAssemblyPath(Path.Combine(dir, "Android.dll")).GetType("StandIn.Device");
            device = Activator.CreateInstance(type, Path.Combine(dir, "CloudStorage_Android.dll"), large, fresh, (TextWriter)null);
            Output = Checked((string)device.Start());
        }

        /// <summary>Runs the commands in turn; returns what the device printed for the last one.</summary>
        public string Do(params string[] commands)
        {
            foreach (var c in commands) Output = Checked((string)device.Execute(c));
            return Output;
        }

        /// <summary>A fresh start, the licence accepted, logged in as the test user: the root list shows.</summary>
        public static DeviceSession LoggedIn(bool large = false)
        {
            var session = new DeviceSession(large: large);
            session.Do("press positive", "type txtLoginUser " + TestEnv.User, "type txtLoginPwd " + TestEnv.Password, "tap LoginBtnLogin");
            Assert.Contains("activity started: Main", session.Output);
            return session;
        }

        static string Checked(string output)
        {
            Assert.DoesNotContain("* crash", output);
            return output;
        }

        sealed class AppLoadContext : AssemblyLoadContext
        {
            public AppLoadContext() : base(true) { }
            protected override Assembly Load(AssemblyName name)
            {
                var path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                return name.Name is "Android" or "CloudStorage_Android" or "pelsaZo" or "SharpBox" && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
            }
        }
    }
}
