// Stands in for SharpBox's CloudStorage: a small WebDAV client (PROPFIND, GET, PUT, MKCOL, MOVE, DELETE) with basic authentication.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using AppLimit.CloudComputing.SharpBox.StorageProvider;
using AppLimit.CloudComputing.SharpBox.StorageProvider.WebDav;

namespace AppLimit.CloudComputing.SharpBox
{
    public delegate void FileOperationProgressChanged(object sender, FileDataTransferEventArgs e);

    public class FileDataTransferEventArgs : EventArgs
    {
        public ICloudFileSystemEntry FileSystemEntry { get; set; }
        public long CurrentBytes { get; set; }
        public long TotalBytes { get; set; }
        public int PercentageProgress { get; set; }
        public long TransferRateTotal { get; set; }
        public long TransferRateCurrent { get; set; }
        public TimeSpan OpenTransferTime { get; set; }
        public bool Cancel { get; set; }
        public object CustomnContext { get; set; }
    }

    /// <summary>A WebDAV store; paths are "/"-separated from its root ("/Private/docs").</summary>
    public class CloudStorage
    {
        static readonly XNamespace Dav = "DAV:";
        HttpClient http;
        Uri server;

        /// <summary>Checks the credentials on the root; a refused login throws UnauthorizedAccessException.</summary>
        public void Open(WebDavConfiguration configuration, GenericNetworkCredentials credentials)
        {
            server = configuration.ServiceLocator;
            http = new HttpClient();
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic",
                Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials.UserName + ":" + credentials.Password)));
            Send("PROPFIND", "/", depth: "0").Dispose();
        }

        public ICloudDirectoryEntry GetRoot() { return GetFolder("/", true); }

        public ICloudDirectoryEntry GetFolder(string path) { return GetFolder(path, false); }

        /// <summary>The folder with its entries listed; a missing one is null unless throwOnError.</summary>
        public ICloudDirectoryEntry GetFolder(string path, bool throwOnError)
        {
            path = Norm(path);
            try { return new DirectoryEntry(this, path, DateTime.MinValue, List(path)); }
            catch (HttpRequestException e) when (!throwOnError && e.StatusCode == HttpStatusCode.NotFound) { return null; }
        }

        /// <summary>The entry called name in dir, or null.</summary>
        public ICloudFileSystemEntry GetFile(string name, ICloudDirectoryEntry dir)
        {
            return dir.FirstOrDefault(e => e.Name == name);
        }

        public void UploadFile(Stream stream, string name, ICloudDirectoryEntry dir, FileOperationProgressChanged handler)
        {
            var entry = new FileEntry(this, Norm(((FileEntry)dir).Path + "/" + name), stream.Length, DateTime.Now);
            Send("PUT", entry.Path, new PushContent(entry.Length, s => Copy(stream, s, entry, handler))).Dispose();
        }

        /// <summary>Writes the file at path into targetFolder under its own name.</summary>
        public void DownloadFile(string path, string targetFolder, FileOperationProgressChanged handler)
        {
            path = Norm(path);
            using (var response = Send("GET", path))
            using (var source = response.Content.ReadAsStream())
            {
                var entry = new FileEntry(this, path, response.Content.Headers.ContentLength ?? -1, DateTime.Now);
                using (var target = File.Create(Path.Combine(targetFolder, entry.Name)))
                    Copy(source, target, entry, handler);
            }
        }

        /// <summary>Moves the entry into the folder toFolder, keeping its name.</summary>
        public void MoveFileSystemEntry(string path, string toFolder)
        {
            Send("MOVE", path, destination: toFolder + "/" + Norm(path).Split('/').Last()).Dispose();
        }

        /// <summary>Gives the entry a new name in the same folder.</summary>
        public void RenameFileSystemEntry(string path, string newName)
        {
            path = Norm(path);
            Send("MOVE", path, destination: path.Substring(0, path.LastIndexOf('/')) + "/" + newName).Dispose();
        }

        public void CreateFolder(string path) { Send("MKCOL", path).Dispose(); }

        public void DeleteFileSystemEntry(string path) { Send("DELETE", path).Dispose(); }

        /// <summary>The entries in the folder at path (PROPFIND Depth 1 less the folder itself).</summary>
        internal List<ICloudFileSystemEntry> List(string path)
        {
            var result = new List<ICloudFileSystemEntry>();
            XDocument doc;
            using (var response = Send("PROPFIND", path, depth: "1"))
                doc = XDocument.Load(response.Content.ReadAsStream());
            foreach (var r in doc.Root.Elements(Dav + "response"))
            {
                string href = Uri.UnescapeDataString(new Uri(server, r.Element(Dav + "href").Value).AbsolutePath);
                string p = Norm(href.Substring(server.AbsolutePath.TrimEnd('/').Length));
                if (p == path) continue;
                DateTime modified;
                DateTime.TryParse((string)r.Descendants(Dav + "getlastmodified").FirstOrDefault(), out modified);
                result.Add(r.Descendants(Dav + "collection").Any()
                    ? new DirectoryEntry(this, p, modified, null)
                    : new FileEntry(this, p, (long?)r.Descendants(Dav + "getcontentlength").FirstOrDefault() ?? 0, modified));
            }
            return result;
        }

        HttpResponseMessage Send(string method, string path, HttpContent content = null, string destination = null, string depth = null)
        {
            var request = new HttpRequestMessage(new HttpMethod(method), Url(path)) { Content = content };
            if (depth != null) request.Headers.Add("Depth", depth);
            if (destination != null) request.Headers.Add("Destination", Url(destination));
            var response = http.Send(request, HttpCompletionOption.ResponseHeadersRead);
            if (response.StatusCode == HttpStatusCode.Unauthorized)
                throw new UnauthorizedAccessException("WebDAV login refused for " + server);
            response.EnsureSuccessStatusCode();
            return response;
        }

        string Url(string path)
        {
            return server.AbsoluteUri.TrimEnd('/') + (Norm(path) == "/" ? "/"
                : string.Concat(Norm(path).Split('/').Skip(1).Select(s => "/" + Uri.EscapeDataString(s))));
        }

        internal static string Norm(string path)
        {
            return "/" + string.Join("/", path.Split('/', StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>Copies in blocks, reporting each to handler; a handler that sets Cancel stops the transfer.</summary>
        void Copy(Stream from, Stream to, ICloudFileSystemEntry entry, FileOperationProgressChanged handler)
        {
            var clock = Stopwatch.StartNew();
            var buffer = new byte[65536];
            long done = 0, total = entry.Length;
            int n;
            do
            {
                TimeSpan start = clock.Elapsed;
                n = from.Read(buffer, 0, buffer.Length);
                to.Write(buffer, 0, n);
                done += n;
                var e = new FileDataTransferEventArgs
                {
                    FileSystemEntry = entry, CurrentBytes = done, TotalBytes = total,
                    PercentageProgress = total > 0 ? (int)(done * 100 / total) : 100,
                    TransferRateTotal = (long)(done / Math.Max(clock.Elapsed.TotalSeconds, 1e-3)),
                    TransferRateCurrent = (long)(n / Math.Max((clock.Elapsed - start).TotalSeconds, 1e-3)),
                    OpenTransferTime = clock.Elapsed
                };
                if (handler != null) handler(this, e);
                if (e.Cancel) throw new OperationCanceledException("transfer of " + entry.Name + " cancelled");
            } while (n > 0 && done != total);
        }

        /// <summary>A request body written by a callback, of known length.</summary>
        class PushContent : HttpContent
        {
            readonly long length;
            readonly Action<Stream> write;

            public PushContent(long length, Action<Stream> write) { this.length = length; this.write = write; }

            protected override void SerializeToStream(Stream stream, TransportContext context, CancellationToken token) { write(stream); }

            protected override Task SerializeToStreamAsync(Stream stream, TransportContext context) { return Task.Run(() => write(stream)); }

            protected override bool TryComputeLength(out long length) { length = this.length; return true; }
        }
    }
}
