// Stand-in for the Java classes the app calls (java.lang, java.io, java.net) on the stand-in device.
using System.Linq;

namespace Java.Lang
{
    /// <summary>Base of every Java-side object; a .NET string converts to one, as in Mono for Android.</summary>
    public class Object : System.IDisposable
    {
        public Class Class => new Class(GetType());
        public void Dispose() { }
        public static implicit operator Object(string s) => s == null ? null : new String(s);
    }

    public sealed class String : Object
    {
        readonly string value;
        public String(string s) { value = s; }
        public override string ToString() => value;
    }

    public sealed class Class : Object
    {
        public Class(System.Type type) { Type = type; }
        public System.Type Type { get; }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path.Length > 1 ? path.TrimEnd('/') : path; }
        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string CanonicalPath => System.IO.Path.GetFullPath(Path);
        public string Name => System.IO.Path.GetFileName(Path);
        public string Parent => System.IO.Path.GetDirectoryName(Path);
        public bool IsDirectory => System.IO.Directory.Exists(Path);
        public bool CanRead() => System.IO.Directory.Exists(Path) || System.IO.File.Exists(Path);

        /// <summary>The entries of a folder sorted by name, or null when this is not a folder.</summary>
        public File[] ListFiles() => IsDirectory
            ? System.IO.Directory.GetFileSystemEntries(Path).OrderBy(p => p, System.StringComparer.Ordinal).Select(p => new File(p)).ToArray()
            : null;
        public override string ToString() => Path;
    }
}

namespace Java.Net
{
    public static class URLConnection
    {
        /// <summary>The content type that a file name's extension implies, or null.</summary>
        public static string GuessContentTypeFromName(string name) =>
            Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(System.IO.Path.GetExtension(name ?? "").TrimStart('.').ToLowerInvariant());
    }
}
