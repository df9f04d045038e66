// Starts the app on the stand-in device and feeds it commands, one a line, from the terminal or a piped file.
using System;
using System.IO;
using System.Linq;
using StandIn;

var device = new StandIn.Device(Path.Combine(AppContext.BaseDirectory, "CloudStorage_Android.dll"),
    args.Contains("--large"), args.Contains("--fresh"), Console.Out);
device.Start();
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (Console.IsInputRedirected && line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
    device.Execute(line);
}
